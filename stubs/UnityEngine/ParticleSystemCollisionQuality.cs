// Stand-in for Unity's UnityEngine.ParticleSystemCollisionQuality: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ParticleSystemCollisionQuality
    {
        High = 0,
        Medium = 1,
        Low = 2,
    }
}
