// Stand-in for Unity's UnityEngine.LightmapData: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public sealed class LightmapData
    {
        public UnityEngine.Texture2D lightmapColor { get; set; }
        public UnityEngine.Texture2D lightmapDir { get; set; }
        public UnityEngine.Texture2D shadowMask { get; set; }
    }
}
