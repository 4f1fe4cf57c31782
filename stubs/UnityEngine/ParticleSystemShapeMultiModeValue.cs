// Stand-in for Unity's UnityEngine.ParticleSystemShapeMultiModeValue: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ParticleSystemShapeMultiModeValue
    {
        Random = 0,
        Loop = 1,
        PingPong = 2,
        BurstSpread = 3,
    }
}
