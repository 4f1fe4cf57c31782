// Stand-in for Unity's UnityEngine.BoneWeight: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public struct BoneWeight
    {
    }
}
