// Stand-in for Unity's UnityEngine.LightmapSettings: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public sealed class LightmapSettings : Object
    {
        public static UnityEngine.LightmapsMode lightmapsMode { get; set; }
        public static UnityEngine.LightProbes lightProbes { get; set; }
        public static UnityEngine.LightmapData[] lightmaps { get; set; }
    }
}
