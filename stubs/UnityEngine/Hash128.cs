// Stand-in for Unity's UnityEngine.Hash128: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public struct Hash128
    {
    }
}
