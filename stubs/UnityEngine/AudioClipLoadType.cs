// Stand-in for Unity's UnityEngine.AudioClipLoadType: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum AudioClipLoadType
    {
        DecompressOnLoad = 0,
        CompressedInMemory = 1,
        Streaming = 2,
    }
}
