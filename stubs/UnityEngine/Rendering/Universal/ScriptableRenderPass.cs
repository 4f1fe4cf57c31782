// Stand-in for Unity's UnityEngine.Rendering.Universal.ScriptableRenderPass: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering.Universal
{
    public abstract class ScriptableRenderPass
    {
        public void ConfigureColorStoreAction(global::UnityEngine.Rendering.RenderBufferStoreAction arg0) { }
        public void ConfigureColorStoreAction(global::UnityEngine.Rendering.RenderBufferStoreAction arg0, uint arg1) { }
        public void ConfigureColorStoreActions(global::UnityEngine.Rendering.RenderBufferStoreAction[] arg0) { }
        public void ConfigureDepthStoreAction(global::UnityEngine.Rendering.RenderBufferStoreAction arg0) { }
        public void ResetTarget() { }
        public void ConfigureTarget(global::UnityEngine.Rendering.RTHandle arg0) { }
        public void ConfigureTarget(global::UnityEngine.Rendering.RTHandle[] arg0) { }
        public void ConfigureTarget(global::UnityEngine.Rendering.RTHandle arg0, global::UnityEngine.Rendering.RTHandle arg1) { }
        public void ConfigureTarget(global::UnityEngine.Rendering.RTHandle[] arg0, global::UnityEngine.Rendering.RTHandle arg1) { }
        public void ConfigureClear(global::UnityEngine.Rendering.Universal.ClearFlag arg0, global::UnityEngine.Color arg1) { }
        /// <summary>
        /// OnCameraSetup, Configure, OnCameraCleanup and OnFinishCameraStackRendering are empty
        /// non-virtual methods here, so a subclass cannot override them; URP declares them virtual.
        /// </summary>
        public void OnCameraSetup(global::UnityEngine.Rendering.CommandBuffer arg0, ref global::UnityEngine.Rendering.Universal.RenderingData arg1) { }
        public void Configure(global::UnityEngine.Rendering.CommandBuffer arg0, global::UnityEngine.RenderTextureDescriptor arg1) { }
        public void OnCameraCleanup(global::UnityEngine.Rendering.CommandBuffer arg0) { }
        public void OnFinishCameraStackRendering(global::UnityEngine.Rendering.CommandBuffer arg0) { }
        /// <summary>
        /// Execute is an empty, non-virtual method here, whereas URP declares it abstract, so every
        /// pass there must implement it.
        /// </summary>
        public void Execute(global::UnityEngine.Rendering.ScriptableRenderContext arg0, ref global::UnityEngine.Rendering.Universal.RenderingData arg1) { }
        /// <summary>
        /// None of the Blit overloads records anything into the command buffer, whereas URP adds a
        /// blit to it.
        /// </summary>
        public void Blit(global::UnityEngine.Rendering.CommandBuffer arg0, global::UnityEngine.Rendering.RTHandle arg1, global::UnityEngine.Rendering.RTHandle arg2) { }
        public void Blit(global::UnityEngine.Rendering.CommandBuffer arg0, ref global::UnityEngine.Rendering.Universal.RenderingData arg1, UnityEngine.Material arg2) { }
        public void Blit(global::UnityEngine.Rendering.CommandBuffer arg0, global::UnityEngine.Rendering.RTHandle arg1, global::UnityEngine.Rendering.RTHandle arg2, UnityEngine.Material arg3) { }
        public void Blit(global::UnityEngine.Rendering.CommandBuffer arg0, ref global::UnityEngine.Rendering.Universal.RenderingData arg1, UnityEngine.Material arg2, int arg3) { }
        public void Blit(global::UnityEngine.Rendering.CommandBuffer arg0, ref global::UnityEngine.Rendering.Universal.RenderingData arg1, global::UnityEngine.Rendering.RTHandle arg2, UnityEngine.Material arg3) { }
        public void Blit(global::UnityEngine.Rendering.CommandBuffer arg0, global::UnityEngine.Rendering.RTHandle arg1, global::UnityEngine.Rendering.RTHandle arg2, UnityEngine.Material arg3, int arg4) { }
        public void Blit(global::UnityEngine.Rendering.CommandBuffer arg0, ref global::UnityEngine.Rendering.Universal.RenderingData arg1, global::UnityEngine.Rendering.RTHandle arg2, UnityEngine.Material arg3, int arg4) { }
        public global::UnityEngine.Rendering.DrawingSettings CreateDrawingSettings(global::UnityEngine.Rendering.ShaderTagId arg0, ref global::UnityEngine.Rendering.Universal.RenderingData arg1, global::UnityEngine.Rendering.SortingCriteria arg2) { return default; }
        public global::UnityEngine.Rendering.DrawingSettings CreateDrawingSettings(System.Collections.Generic.List<global::UnityEngine.Rendering.ShaderTagId> arg0, ref global::UnityEngine.Rendering.Universal.RenderingData arg1, global::UnityEngine.Rendering.SortingCriteria arg2) { return default; }
        public global::UnityEngine.Rendering.Universal.RenderPassEvent renderPassEvent { get; set; }
        public global::UnityEngine.Rendering.RTHandle[] colorAttachmentHandles { get; set; }
        public global::UnityEngine.Rendering.RTHandle colorAttachmentHandle { get; set; }
        public global::UnityEngine.Rendering.RTHandle depthAttachmentHandle { get; set; }
        public global::UnityEngine.Rendering.RenderBufferStoreAction[] colorStoreActions { get; set; }
        public void FrameCleanup(global::UnityEngine.Rendering.CommandBuffer arg0) { }
        public global::UnityEngine.Rendering.RenderBufferStoreAction depthStoreAction { get; set; }
        public global::UnityEngine.Rendering.Universal.ScriptableRenderPassInput input { get; set; }
        public global::UnityEngine.Rendering.Universal.ClearFlag clearFlag { get; set; }
        public global::UnityEngine.Color clearColor { get; set; }
        public static global::UnityEngine.Rendering.RTHandle k_CameraTarget { get; set; }
        public void ConfigureInput(global::UnityEngine.Rendering.Universal.ScriptableRenderPassInput arg0) { }
    }
}
