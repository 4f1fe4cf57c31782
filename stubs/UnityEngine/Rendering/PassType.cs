// Stand-in for Unity's UnityEngine.Rendering.PassType: the named values the Lua wraps register.
namespace UnityEngine.Rendering
{
    public enum PassType
    {
        Normal = 0,
        Vertex = 1,
        VertexLM = 2,
        ForwardBase = 3,
        ForwardAdd = 4,
        ShadowCaster = 5,
        Deferred = 6,
        Meta = 7,
        MotionVectors = 8,
        ScriptableRenderPipeline = 9,
        ScriptableRenderPipelineDefaultUnlit = 10,
        GrabPass = 11,
    }
}
