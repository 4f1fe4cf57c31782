// Stand-in for Unity's UnityEngine.ParticleSystemInheritVelocityMode: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ParticleSystemInheritVelocityMode
    {
        Initial = 0,
        Current = 1,
    }
}
