// Stand-in for Unity's UnityEngine.BoundingSphere: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public struct BoundingSphere
    {
    }
}
