// Stand-in for Unity's UnityEngine.Rendering.Universal.UniversalRendererData: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering.Universal
{
    public class UniversalRendererData : ScriptableRendererData
    {
        public sealed class ShaderResources
        {
        }
        public UnityEngine.Rendering.Universal.PostProcessData postProcessData { get; set; }
        public UnityEngine.Rendering.Universal.UniversalRendererData.ShaderResources shaders { get; set; }
        public UnityEngine.LayerMask opaqueLayerMask { get; set; }
        public UnityEngine.LayerMask transparentLayerMask { get; set; }
        public UnityEngine.Rendering.Universal.StencilStateData defaultStencilState { get; set; }
        public bool shadowTransparentReceive { get; set; }
        public UnityEngine.Rendering.Universal.RenderingMode renderingMode { get; set; }
        public UnityEngine.Rendering.Universal.DepthPrimingMode depthPrimingMode { get; set; }
        public UnityEngine.Rendering.Universal.CopyDepthMode copyDepthMode { get; set; }
        public bool accurateGbufferNormals { get; set; }
        public UnityEngine.Rendering.Universal.IntermediateTextureMode intermediateTextureMode { get; set; }
    }
}
