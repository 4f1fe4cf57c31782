// Stand-in for Unity's UnityEngine.Rendering.RenderBufferLoadAction: the named values the Lua wraps register.
namespace UnityEngine.Rendering
{
    public enum RenderBufferLoadAction
    {
        Load = 0,
        Clear = 1,
        DontCare = 2,
    }
}
