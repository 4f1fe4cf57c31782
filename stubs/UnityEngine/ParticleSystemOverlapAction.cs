// Stand-in for Unity's UnityEngine.ParticleSystemOverlapAction: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ParticleSystemOverlapAction
    {
        Ignore = 0,
        Kill = 1,
        Callback = 2,
    }
}
