// Stand-in for Unity's UnityEngine.AudioSpeakerMode: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public enum AudioSpeakerMode
    {
    }
}
