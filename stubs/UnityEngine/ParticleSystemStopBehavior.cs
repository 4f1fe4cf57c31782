// Stand-in for Unity's UnityEngine.ParticleSystemStopBehavior: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ParticleSystemStopBehavior
    {
        StopEmittingAndClear = 0,
        StopEmitting = 1,
    }
}
