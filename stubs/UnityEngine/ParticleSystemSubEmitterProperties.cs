// Stand-in for Unity's UnityEngine.ParticleSystemSubEmitterProperties: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ParticleSystemSubEmitterProperties
    {
        InheritNothing = 0,
        InheritEverything = 1,
        InheritColor = 2,
        InheritSize = 3,
        InheritRotation = 4,
        InheritLifetime = 5,
        InheritDuration = 6,
    }
}
