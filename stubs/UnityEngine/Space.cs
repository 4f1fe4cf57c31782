// Stand-in for Unity's UnityEngine.Space: whether a transform operation works in world or local axes.
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }
}
