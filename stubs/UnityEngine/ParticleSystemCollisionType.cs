// Stand-in for Unity's UnityEngine.ParticleSystemCollisionType: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ParticleSystemCollisionType
    {
        Planes = 0,
        World = 1,
    }
}
