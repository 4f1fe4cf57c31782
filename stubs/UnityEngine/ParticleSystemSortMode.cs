// Stand-in for Unity's UnityEngine.ParticleSystemSortMode: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ParticleSystemSortMode
    {
        None = 0,
        Distance = 1,
        OldestInFront = 2,
        YoungestInFront = 3,
        Depth = 4,
        DistanceReverse = 5,
        DepthReverse = 6,
    }
}
