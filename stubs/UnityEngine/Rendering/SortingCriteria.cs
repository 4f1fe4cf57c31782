// Stand-in for Unity's UnityEngine.Rendering.SortingCriteria: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering
{
    public enum SortingCriteria
    {
    }
}
