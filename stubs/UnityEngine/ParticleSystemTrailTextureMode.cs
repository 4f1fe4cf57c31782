// Stand-in for Unity's UnityEngine.ParticleSystemTrailTextureMode: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ParticleSystemTrailTextureMode
    {
        Stretch = 0,
        Tile = 1,
        DistributePerSegment = 2,
        RepeatPerSegment = 3,
        Static = 4,
    }
}
