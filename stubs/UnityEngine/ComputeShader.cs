// Stand-in for Unity's UnityEngine.ComputeShader: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    /// <summary>
    /// Every Set method, Dispatch and the keyword switches do nothing here, and each query returns
    /// its default: FindKernel gives 0, HasKernel, IsSupported and IsKeywordEnabled give false, and
    /// the thread-group sizes come back as 0. In Unity these read the compiled shader, and Dispatch
    /// runs the kernel on the GPU.
    /// </summary>
    public sealed class ComputeShader : Object
    {
        public void SetFloat(int arg0, float arg1) { }
        public void SetFloat(string arg0, float arg1) { }
        public void SetInt(int arg0, int arg1) { }
        public void SetInt(string arg0, int arg1) { }
        public void SetVector(int arg0, UnityEngine.Vector4 arg1) { }
        public void SetVector(string arg0, UnityEngine.Vector4 arg1) { }
        public void SetMatrix(int arg0, UnityEngine.Matrix4x4 arg1) { }
        public void SetMatrix(string arg0, UnityEngine.Matrix4x4 arg1) { }
        public void SetVectorArray(int arg0, UnityEngine.Vector4[] arg1) { }
        public void SetVectorArray(string arg0, UnityEngine.Vector4[] arg1) { }
        public void SetMatrixArray(int arg0, UnityEngine.Matrix4x4[] arg1) { }
        public void SetMatrixArray(string arg0, UnityEngine.Matrix4x4[] arg1) { }
        public void SetTexture(int arg0, int arg1, UnityEngine.Texture arg2) { }
        public void SetTexture(int arg0, string arg1, UnityEngine.Texture arg2) { }
        public void SetTexture(int arg0, int arg1, UnityEngine.Texture arg2, int arg3) { }
        public void SetTexture(int arg0, string arg1, UnityEngine.Texture arg2, int arg3) { }
        public void SetTexture(int arg0, int arg1, UnityEngine.RenderTexture arg2, int arg3, UnityEngine.Rendering.RenderTextureSubElement arg4) { }
        public void SetTexture(int arg0, string arg1, UnityEngine.RenderTexture arg2, int arg3, UnityEngine.Rendering.RenderTextureSubElement arg4) { }
        public void SetTextureFromGlobal(int arg0, int arg1, int arg2) { }
        public void SetTextureFromGlobal(int arg0, string arg1, string arg2) { }
        public void SetBuffer(int arg0, int arg1, UnityEngine.ComputeBuffer arg2) { }
        public void SetBuffer(int arg0, int arg1, UnityEngine.GraphicsBuffer arg2) { }
        public void SetBuffer(int arg0, string arg1, UnityEngine.ComputeBuffer arg2) { }
        public void SetBuffer(int arg0, string arg1, UnityEngine.GraphicsBuffer arg2) { }
        public void GetKernelThreadGroupSizes(int arg0, out uint arg1, out uint arg2, out uint arg3) { arg1 = default; arg2 = default; arg3 = default; }
        public void Dispatch(int arg0, int arg1, int arg2, int arg3) { }
        public void EnableKeyword(string arg0) { }
        public void EnableKeyword(ref UnityEngine.Rendering.LocalKeyword arg0) { }
        public void DisableKeyword(string arg0) { }
        public void DisableKeyword(ref UnityEngine.Rendering.LocalKeyword arg0) { }
        public bool IsKeywordEnabled(string arg0) { return default; }
        public bool IsKeywordEnabled(ref UnityEngine.Rendering.LocalKeyword arg0) { return default; }
        public void SetKeyword(ref UnityEngine.Rendering.LocalKeyword arg0, bool arg1) { }
        public bool IsSupported(int arg0) { return default; }
        public void SetFloats(string arg0, float[] arg1) { }
        public int FindKernel(string arg0) { return default; }
        public void SetFloats(int arg0, float[] arg1) { }
        public void SetInts(string arg0, int[] arg1) { }
        public void SetInts(int arg0, int[] arg1) { }
        public void SetBool(string arg0, bool arg1) { }
        public void SetBool(int arg0, bool arg1) { }
        public void SetConstantBuffer(int arg0, UnityEngine.ComputeBuffer arg1, int arg2, int arg3) { }
        public void SetConstantBuffer(string arg0, UnityEngine.ComputeBuffer arg1, int arg2, int arg3) { }
        public void SetConstantBuffer(int arg0, UnityEngine.GraphicsBuffer arg1, int arg2, int arg3) { }
        public void SetConstantBuffer(string arg0, UnityEngine.GraphicsBuffer arg1, int arg2, int arg3) { }
        public void DispatchIndirect(int arg0, UnityEngine.ComputeBuffer arg1) { }
        public void DispatchIndirect(int arg0, UnityEngine.GraphicsBuffer arg1) { }
        public void DispatchIndirect(int arg0, UnityEngine.ComputeBuffer arg1, uint arg2) { }
        public void DispatchIndirect(int arg0, UnityEngine.GraphicsBuffer arg1, uint arg2) { }
        public bool HasKernel(string arg0) { return default; }
        public UnityEngine.Rendering.LocalKeywordSpace keywordSpace { get; set; }
        public string[] shaderKeywords { get; set; }
        public UnityEngine.Rendering.LocalKeyword[] enabledKeywords { get; set; }
    }
}
