// Stand-in for Unity's UnityEngine.SpriteDrawMode: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum SpriteDrawMode
    {
        Simple = 0,
        Sliced = 1,
        Tiled = 2,
    }
}
