// Stand-in for Unity's UnityEngine.AudioDataLoadState: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum AudioDataLoadState
    {
        Unloaded = 0,
        Loading = 1,
        Loaded = 2,
        Failed = 3,
    }
}
