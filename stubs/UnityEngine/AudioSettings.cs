// Stand-in for Unity's UnityEngine.AudioSettings: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public sealed class AudioSettings
    {
    }
}
