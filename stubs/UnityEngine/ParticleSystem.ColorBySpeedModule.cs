// Stand-in for Unity's UnityEngine.ParticleSystem.ColorBySpeedModule: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public partial class ParticleSystem
    {
        public struct ColorBySpeedModule
        {
            public bool enabled { get; set; }
            public UnityEngine.ParticleSystem.MinMaxGradient color { get; set; }
            public UnityEngine.Vector2 range { get; set; }
        }
    }
}
