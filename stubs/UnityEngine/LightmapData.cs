// Stand-in for Unity's UnityEngine.LightmapData: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public sealed class LightmapData
    {
    }
}
