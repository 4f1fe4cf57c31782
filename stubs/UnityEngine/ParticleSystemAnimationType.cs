// Stand-in for Unity's UnityEngine.ParticleSystemAnimationType: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ParticleSystemAnimationType
    {
        WholeSheet = 0,
        SingleRow = 1,
    }
}
