// Stand-in for Unity's UnityEngine.Rendering.ScriptableRenderContext: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering
{
    public struct ScriptableRenderContext
    {
        private System.IntPtr m_Ptr;

        public bool Equals(ScriptableRenderContext other) { return m_Ptr == other.m_Ptr; }

        public override bool Equals(object obj) { return obj is ScriptableRenderContext && Equals((ScriptableRenderContext)obj); }

        public override int GetHashCode() { return m_Ptr.GetHashCode(); }

        public static bool operator ==(ScriptableRenderContext left, ScriptableRenderContext right) { return left.Equals(right); }

        public static bool operator !=(ScriptableRenderContext left, ScriptableRenderContext right) { return !left.Equals(right); }

        /// <summary>
        /// Every renderer-list factory in this stub returns a default RendererList and ignores its
        /// arguments, whereas Unity builds a list of the renderers to draw.
        /// </summary>
        public UnityEngine.Rendering.RendererList CreateShadowRendererList(ref UnityEngine.Rendering.ShadowDrawingSettings arg0) { return default; }
        public UnityEngine.Rendering.RendererList CreateSkyboxRendererList(UnityEngine.Camera arg0) { return default; }
        public UnityEngine.Rendering.RendererList CreateSkyboxRendererList(UnityEngine.Camera arg0, UnityEngine.Matrix4x4 arg1, UnityEngine.Matrix4x4 arg2) { return default; }
        public UnityEngine.Rendering.RendererList CreateSkyboxRendererList(UnityEngine.Camera arg0, UnityEngine.Matrix4x4 arg1, UnityEngine.Matrix4x4 arg2, UnityEngine.Matrix4x4 arg3, UnityEngine.Matrix4x4 arg4) { return default; }
        public void PrepareRendererListsAsync(System.Collections.Generic.List<UnityEngine.Rendering.RendererList> arg0) { }
        public UnityEngine.Rendering.RendererListStatus QueryRendererListStatus(UnityEngine.Rendering.RendererList arg0) { return default; }
        public void BeginRenderPass(int arg0, int arg1, int arg2, Unity.Collections.NativeArray<UnityEngine.Rendering.AttachmentDescriptor> arg3) { }
        public void BeginRenderPass(int arg0, int arg1, int arg2, int arg3, Unity.Collections.NativeArray<UnityEngine.Rendering.AttachmentDescriptor> arg4) { }
        public void BeginRenderPass(int arg0, int arg1, int arg2, Unity.Collections.NativeArray<UnityEngine.Rendering.AttachmentDescriptor> arg3, int arg4) { }
        public void BeginRenderPass(int arg0, int arg1, int arg2, int arg3, Unity.Collections.NativeArray<UnityEngine.Rendering.AttachmentDescriptor> arg4, int arg5) { }
        /// <summary>
        /// The scoped variants return a default struct whose Dispose does nothing, whereas in Unity
        /// disposing the scope ends the pass.
        /// </summary>
        public UnityEngine.Rendering.ScopedRenderPass BeginScopedRenderPass(int arg0, int arg1, int arg2, Unity.Collections.NativeArray<UnityEngine.Rendering.AttachmentDescriptor> arg3) { return default; }
        public UnityEngine.Rendering.ScopedRenderPass BeginScopedRenderPass(int arg0, int arg1, int arg2, Unity.Collections.NativeArray<UnityEngine.Rendering.AttachmentDescriptor> arg3, int arg4) { return default; }
        public void BeginSubPass(Unity.Collections.NativeArray<int> arg0) { }
        public void BeginSubPass(Unity.Collections.NativeArray<int> arg0, Unity.Collections.NativeArray<int> arg1) { }
        public void BeginSubPass(Unity.Collections.NativeArray<int> arg0, bool arg1) { }
        public void BeginSubPass(Unity.Collections.NativeArray<int> arg0, Unity.Collections.NativeArray<int> arg1, bool arg2) { }
        public void BeginSubPass(Unity.Collections.NativeArray<int> arg0, bool arg1, bool arg2) { }
        public void BeginSubPass(Unity.Collections.NativeArray<int> arg0, Unity.Collections.NativeArray<int> arg1, bool arg2, bool arg3) { }
        public UnityEngine.Rendering.ScopedSubPass BeginScopedSubPass(Unity.Collections.NativeArray<int> arg0) { return default; }
        public UnityEngine.Rendering.ScopedSubPass BeginScopedSubPass(Unity.Collections.NativeArray<int> arg0, Unity.Collections.NativeArray<int> arg1) { return default; }
        public UnityEngine.Rendering.ScopedSubPass BeginScopedSubPass(Unity.Collections.NativeArray<int> arg0, bool arg1) { return default; }
        public UnityEngine.Rendering.ScopedSubPass BeginScopedSubPass(Unity.Collections.NativeArray<int> arg0, Unity.Collections.NativeArray<int> arg1, bool arg2) { return default; }
        public UnityEngine.Rendering.ScopedSubPass BeginScopedSubPass(Unity.Collections.NativeArray<int> arg0, bool arg1, bool arg2) { return default; }
        public UnityEngine.Rendering.ScopedSubPass BeginScopedSubPass(Unity.Collections.NativeArray<int> arg0, Unity.Collections.NativeArray<int> arg1, bool arg2, bool arg3) { return default; }
        public void EndSubPass() { }
        public void EndRenderPass() { }
        /// <summary>
        /// Submit does nothing here; Unity sends all scheduled commands to the render loop, so
        /// nothing recorded through this stub is executed.
        /// </summary>
        public void Submit() { }
        public bool SubmitForRenderPassValidation() { return default; }
        /// <summary>
        /// The draw, shadow and command-buffer calls below ignore their arguments and draw or
        /// schedule nothing.
        /// </summary>
        public void DrawRenderers(UnityEngine.Rendering.CullingResults arg0, ref UnityEngine.Rendering.DrawingSettings arg1, ref UnityEngine.Rendering.FilteringSettings arg2) { }
        public void DrawRenderers(UnityEngine.Rendering.CullingResults arg0, ref UnityEngine.Rendering.DrawingSettings arg1, ref UnityEngine.Rendering.FilteringSettings arg2, ref UnityEngine.Rendering.RenderStateBlock arg3) { }
        public void DrawRenderers(UnityEngine.Rendering.CullingResults arg0, ref UnityEngine.Rendering.DrawingSettings arg1, ref UnityEngine.Rendering.FilteringSettings arg2, Unity.Collections.NativeArray<UnityEngine.Rendering.ShaderTagId> arg3, Unity.Collections.NativeArray<UnityEngine.Rendering.RenderStateBlock> arg4) { }
        public void DrawRenderers(UnityEngine.Rendering.CullingResults arg0, ref UnityEngine.Rendering.DrawingSettings arg1, ref UnityEngine.Rendering.FilteringSettings arg2, UnityEngine.Rendering.ShaderTagId arg3, bool arg4, Unity.Collections.NativeArray<UnityEngine.Rendering.ShaderTagId> arg5, Unity.Collections.NativeArray<UnityEngine.Rendering.RenderStateBlock> arg6) { }
        public void DrawShadows(ref UnityEngine.Rendering.ShadowDrawingSettings arg0) { }
        public void ExecuteCommandBuffer(UnityEngine.Rendering.CommandBuffer arg0) { }
        public void ExecuteCommandBufferAsync(UnityEngine.Rendering.CommandBuffer arg0, UnityEngine.Rendering.ComputeQueueType arg1) { }
        public void SetupCameraProperties(UnityEngine.Camera arg0, bool arg1) { }
        public void SetupCameraProperties(UnityEngine.Camera arg0, bool arg1, int arg2) { }
        public void StereoEndRender(UnityEngine.Camera arg0) { }
        public void StereoEndRender(UnityEngine.Camera arg0, int arg1) { }
        public void StereoEndRender(UnityEngine.Camera arg0, int arg1, bool arg2) { }
        public void StartMultiEye(UnityEngine.Camera arg0) { }
        public void StartMultiEye(UnityEngine.Camera arg0, int arg1) { }
        public void StopMultiEye(UnityEngine.Camera arg0) { }
        public void DrawSkybox(UnityEngine.Camera arg0) { }
        public void InvokeOnRenderObjectCallback() { }
        public void DrawGizmos(UnityEngine.Camera arg0, UnityEngine.Rendering.GizmoSubset arg1) { }
        public void DrawWireOverlay(UnityEngine.Camera arg0) { }
        public static void EmitGeometryForCamera(UnityEngine.Camera arg0) { }
        public void DrawUIOverlay(UnityEngine.Camera arg0) { }
        /// <summary>
        /// Cull returns default culling results without reading the parameters, whereas Unity runs
        /// culling for the camera.
        /// </summary>
        public UnityEngine.Rendering.CullingResults Cull(ref UnityEngine.Rendering.ScriptableCullingParameters arg0) { return default; }
        public UnityEngine.Rendering.RendererList CreateRendererList(UnityEngine.Rendering.RendererUtils.RendererListDesc arg0) { return default; }
        public UnityEngine.Rendering.RendererList CreateRendererList(ref UnityEngine.Rendering.RendererListParams arg0) { return default; }
    }
}
