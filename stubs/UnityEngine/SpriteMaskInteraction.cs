// Stand-in for Unity's UnityEngine.SpriteMaskInteraction: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public enum SpriteMaskInteraction
    {

        None = 0,
        VisibleInsideMask = 1,
        VisibleOutsideMask = 2
    }
}
