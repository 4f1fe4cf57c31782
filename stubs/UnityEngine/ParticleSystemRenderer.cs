// Stand-in for Unity's UnityEngine.ParticleSystemRenderer: how a particle system draws; only held here.
namespace UnityEngine
{
    public class ParticleSystemRenderer : Renderer
    {
        public Material trailMaterial { get; set; }
        public SpriteMaskInteraction maskInteraction { get; set; }
        public Mesh mesh { get; set; }
        public ParticleSystemRenderSpace alignment { get; set; }
        public ParticleSystemSortMode sortMode { get; set; }
        public float sortingFudge { get; set; }
        public float minParticleSize { get; set; }
        public float maxParticleSize { get; set; } = 0.5f;
    }
}
