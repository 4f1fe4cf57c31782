// Stand-in for Unity's UnityEngine.LocationServiceStatus: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum LocationServiceStatus
    {
        Stopped = 0,
        Initializing = 1,
        Running = 2,
        Failed = 3,
    }
}
