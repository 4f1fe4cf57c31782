// Stand-in for Unity's UnityEngine.AudioConfiguration: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public struct AudioConfiguration
    {
    }
}
