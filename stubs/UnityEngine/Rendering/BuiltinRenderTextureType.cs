// Stand-in for Unity's UnityEngine.Rendering.BuiltinRenderTextureType: the named values the Lua wraps register.
namespace UnityEngine.Rendering
{
    public enum BuiltinRenderTextureType
    {
        /// <summary>
        /// Unity numbers these from PropertyName = -4.
        /// </summary>
        PropertyName = 0,
        BufferPtr = 1,
        RenderTexture = 2,
        BindableTexture = 3,
        None = 4,
        CurrentActive = 5,
        CameraTarget = 6,
        Depth = 7,
        DepthNormals = 8,
        ResolvedDepth = 9,
        GBuffer0 = 10,
        GBuffer1 = 11,
        GBuffer2 = 12,
        GBuffer3 = 13,
        Reflections = 14,
        MotionVectors = 15,
        GBuffer4 = 16,
        GBuffer5 = 17,
        GBuffer6 = 18,
        GBuffer7 = 19,
    }
}
