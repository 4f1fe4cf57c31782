// Stand-in for Unity's UnityEngine.ParticleSystemRenderer: how a particle system draws; only held here.
namespace UnityEngine
{
    public class ParticleSystemRenderer : Renderer
    {
        public SpriteMaskInteraction maskInteraction { get; set; }
        public Mesh mesh { get; set; }
        public ParticleSystemRenderSpace alignment { get; set; }
    }
}
