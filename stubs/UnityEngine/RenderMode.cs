// Stand-in for Unity's UnityEngine.RenderMode: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2,
    }
}
