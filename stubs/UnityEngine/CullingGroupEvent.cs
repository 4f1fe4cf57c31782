// Stand-in for Unity's UnityEngine.CullingGroupEvent: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public struct CullingGroupEvent
    {
    }
}
