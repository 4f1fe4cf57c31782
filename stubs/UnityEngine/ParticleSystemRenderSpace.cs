// Stand-in for Unity's UnityEngine.ParticleSystemRenderSpace: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ParticleSystemRenderSpace
    {
        View = 0,
        World = 1,
        Local = 2,
        Facing = 3,
        Velocity = 4,
    }
}
