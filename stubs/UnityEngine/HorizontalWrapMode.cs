// Stand-in for Unity's UnityEngine.HorizontalWrapMode: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum HorizontalWrapMode
    {
        Wrap = 0,
        Overflow = 1,
    }
}
