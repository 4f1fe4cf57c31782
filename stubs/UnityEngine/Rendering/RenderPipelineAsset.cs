// Stand-in for Unity's UnityEngine.Rendering.RenderPipelineAsset: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering
{
    /// <summary>
    /// Each of these is a plain settable property that starts out null here; in Unity they are
    /// read-only, and each render pipeline overrides them.
    /// </summary>
    public abstract class RenderPipelineAsset : ScriptableObject
    {
        public string[] prefixedRenderingLayerMaskNames { get; set; }
        public UnityEngine.Material defaultMaterial { get; set; }
        public UnityEngine.Shader autodeskInteractiveShader { get; set; }
        public UnityEngine.Shader autodeskInteractiveTransparentShader { get; set; }
        public UnityEngine.Shader autodeskInteractiveMaskedShader { get; set; }
        public UnityEngine.Shader terrainDetailLitShader { get; set; }
        public UnityEngine.Shader terrainDetailGrassShader { get; set; }
        public UnityEngine.Shader terrainDetailGrassBillboardShader { get; set; }
        public UnityEngine.Material defaultParticleMaterial { get; set; }
        public UnityEngine.Material defaultLineMaterial { get; set; }
        public UnityEngine.Material defaultTerrainMaterial { get; set; }
        public UnityEngine.Material defaultUIMaterial { get; set; }
        public UnityEngine.Material defaultUIOverdrawMaterial { get; set; }
        public UnityEngine.Material defaultUIETC1SupportedMaterial { get; set; }
        public UnityEngine.Material default2DMaterial { get; set; }
        public UnityEngine.Material default2DMaskMaterial { get; set; }
        public UnityEngine.Shader defaultShader { get; set; }
        public UnityEngine.Shader defaultSpeedTree7Shader { get; set; }
        public UnityEngine.Shader defaultSpeedTree8Shader { get; set; }
        public string renderPipelineShaderTag { get; set; }
        public string[] renderingLayerMaskNames { get; set; }
    }
}
