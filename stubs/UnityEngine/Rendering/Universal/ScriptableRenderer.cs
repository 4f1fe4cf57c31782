// Stand-in for Unity's UnityEngine.Rendering.Universal.ScriptableRenderer: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering.Universal
{
    public abstract class ScriptableRenderer
    {
        public class RenderingFeatures
        {
        }
        /// <summary>The renderer's features; not public in URP either.</summary>
        protected System.Collections.Generic.List<ScriptableRendererFeature> rendererFeatures { get; } = new System.Collections.Generic.List<ScriptableRendererFeature>();
        public void Dispose() { }
        public void ConfigureCameraTarget(global::UnityEngine.Rendering.RTHandle arg0, global::UnityEngine.Rendering.RTHandle arg1) { }
        public void Setup(global::UnityEngine.Rendering.ScriptableRenderContext arg0, ref global::UnityEngine.Rendering.Universal.RenderingData arg1) { }
        public void SetupLights(global::UnityEngine.Rendering.ScriptableRenderContext arg0, ref global::UnityEngine.Rendering.Universal.RenderingData arg1) { }
        public void SetupCullingParameters(ref global::UnityEngine.Rendering.ScriptableCullingParameters arg0, ref global::UnityEngine.Rendering.Universal.CameraData arg1) { }
        public void FinishRendering(global::UnityEngine.Rendering.CommandBuffer arg0) { }
        public void Execute(global::UnityEngine.Rendering.ScriptableRenderContext arg0, ref global::UnityEngine.Rendering.Universal.RenderingData arg1) { }
        /// <summary>
        /// EnqueuePass discards the pass here, whereas URP adds it to the passes the renderer runs
        /// for the camera.
        /// </summary>
        public void EnqueuePass(global::UnityEngine.Rendering.Universal.ScriptableRenderPass arg0) { }
        public global::UnityEngine.Rendering.RTHandle cameraColorTargetHandle { get; set; }
        public global::UnityEngine.Rendering.RTHandle cameraDepthTargetHandle { get; set; }
        public global::UnityEngine.Rendering.Universal.ScriptableRenderer.RenderingFeatures supportedRenderingFeatures { get; set; }
        public global::UnityEngine.Rendering.GraphicsDeviceType[] unsupportedGraphicsDeviceTypes { get; set; }
        public int SupportedCameraStackingTypes() { return default; }
        public bool SupportsCameraStackingType(global::UnityEngine.Rendering.Universal.CameraRenderType arg0) { return default; }
        public static void SetCameraMatrices(global::UnityEngine.Rendering.CommandBuffer arg0, ref global::UnityEngine.Rendering.Universal.CameraData arg1, bool arg2) { }
    }
}
