// Stand-in for Unity's UnityEngine.ParticleSystem.MinMaxGradient: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public partial class ParticleSystem
    {
        public struct MinMaxGradient
        {
        }
    }
}
