// Stand-in for Unity's UnityEngine.SortingLayer: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public struct SortingLayer
    {
    }
}
