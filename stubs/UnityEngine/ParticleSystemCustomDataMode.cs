// Stand-in for Unity's UnityEngine.ParticleSystemCustomDataMode: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ParticleSystemCustomDataMode
    {
        Disabled = 0,
        Vector = 1,
        Color = 2,
    }
}
