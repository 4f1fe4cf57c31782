// Stand-in for Unity's UnityEngine.Rendering.Universal.UniversalRenderPipelineAsset: the URP settings
// asset; its values are only held.
namespace UnityEngine.Rendering.Universal
{
    public class UniversalRenderPipelineAsset : RenderPipelineAsset
    {
        public float renderScale { get; set; } = 1f;
        public ScriptableRenderer scriptableRenderer { get; set; }
    }
}
