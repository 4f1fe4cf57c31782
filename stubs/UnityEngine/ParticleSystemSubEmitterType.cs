// Stand-in for Unity's UnityEngine.ParticleSystemSubEmitterType: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ParticleSystemSubEmitterType
    {
        Birth = 0,
        Collision = 1,
        Death = 2,
        Trigger = 3,
        Manual = 4,
    }
}
