// Stand-in for Unity's UnityEngine.Rendering.RenderQueue: the named values the Lua wraps register.
namespace UnityEngine.Rendering
{
    public enum RenderQueue
    {
        Background = 0,
        Geometry = 1,
        AlphaTest = 2,
        GeometryLast = 3,
        Transparent = 4,
        Overlay = 5,
    }
}
