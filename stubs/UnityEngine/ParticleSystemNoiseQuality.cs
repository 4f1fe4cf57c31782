// Stand-in for Unity's UnityEngine.ParticleSystemNoiseQuality: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ParticleSystemNoiseQuality
    {
        Low = 0,
        Medium = 1,
        High = 2,
    }
}
