// Stand-in for Unity's UnityEngine.ParticleSystem.Particle: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public partial class ParticleSystem
    {
        public struct Particle
        {
        }
    }
}
