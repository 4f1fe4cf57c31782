// Stand-in for Unity's UnityEngine.ParticleSystemScalingMode: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ParticleSystemScalingMode
    {
        Hierarchy = 0,
        Local = 1,
        Shape = 2,
    }
}
