// Stand-in for Unity's UnityEngine.ParticleSystemCollisionMode: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ParticleSystemCollisionMode
    {
        Collision3D = 0,
        Collision2D = 1,
    }
}
