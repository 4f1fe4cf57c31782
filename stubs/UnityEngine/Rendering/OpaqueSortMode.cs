// Stand-in for Unity's UnityEngine.Rendering.OpaqueSortMode: the named values the Lua wraps register.
namespace UnityEngine.Rendering
{
    public enum OpaqueSortMode
    {
        Default = 0,
        FrontToBack = 1,
        NoDistanceSort = 2,
    }
}
