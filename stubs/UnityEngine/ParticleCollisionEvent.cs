// Stand-in for Unity's UnityEngine.ParticleCollisionEvent: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public struct ParticleCollisionEvent
    {
    }
}
