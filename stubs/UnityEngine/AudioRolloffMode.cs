// Stand-in for Unity's UnityEngine.AudioRolloffMode: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1,
        Custom = 2,
    }
}
