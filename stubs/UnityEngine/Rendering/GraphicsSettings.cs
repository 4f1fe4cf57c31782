// Stand-in for Unity's UnityEngine.Rendering.GraphicsSettings: the render pipeline asset in use; only held.
namespace UnityEngine.Rendering
{
    public sealed class GraphicsSettings : Object
    {
        public static RenderPipelineAsset defaultRenderPipeline { get; set; }

        public static RenderPipelineAsset currentRenderPipeline
        {
            get { return defaultRenderPipeline; }
        }
    }
}
