// Stand-in for Unity's UnityEngine.FogMode: how fog thickens with distance.
namespace UnityEngine
{
    public enum FogMode
    {
        Linear = 1,
        Exponential = 2,
        ExponentialSquared = 3
    }
}
