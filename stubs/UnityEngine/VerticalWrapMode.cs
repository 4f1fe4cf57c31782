// Stand-in for Unity's UnityEngine.VerticalWrapMode: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum VerticalWrapMode
    {
        Truncate = 0,
        Overflow = 1,
    }
}
