// Stand-in for Unity's UnityEngine.LightmapSettings: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public sealed class LightmapSettings : Object
    {
    }
}
