// Stand-in for Unity's UnityEngine.OperatingSystemFamily: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum OperatingSystemFamily
    {
        Other = 0,
        MacOSX = 1,
        Windows = 2,
        Linux = 3,
    }
}
