// Stand-in for Unity's UnityEngine.ParticleSystemSimulationSpace: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ParticleSystemSimulationSpace
    {
        Local = 0,
        World = 1,
        Custom = 2,
    }
}
