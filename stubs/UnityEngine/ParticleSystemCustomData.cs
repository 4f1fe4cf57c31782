// Stand-in for Unity's UnityEngine.ParticleSystemCustomData: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ParticleSystemCustomData
    {
        Custom1 = 0,
        Custom2 = 1,
    }
}
