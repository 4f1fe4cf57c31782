// Stand-in for Unity's UnityEngine.ParticleCollisionEvent: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public struct ParticleCollisionEvent
    {
        public UnityEngine.Vector3 intersection { get; set; }
        public UnityEngine.Vector3 normal { get; set; }
        public UnityEngine.Vector3 velocity { get; set; }
        public UnityEngine.Component colliderComponent { get; set; }
    }
}
