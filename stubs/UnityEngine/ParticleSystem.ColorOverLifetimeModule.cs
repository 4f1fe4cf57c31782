// Stand-in for Unity's UnityEngine.ParticleSystem.ColorOverLifetimeModule: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public partial class ParticleSystem
    {
        public struct ColorOverLifetimeModule
        {
            public UnityEngine.ParticleSystem.MinMaxGradient color { get; set; }
            public bool enabled { get; set; }
        }
    }
}
