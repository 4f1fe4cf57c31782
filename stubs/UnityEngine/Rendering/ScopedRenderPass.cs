// Stand-in for Unity's UnityEngine.Rendering.ScopedRenderPass: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering
{
    public struct ScopedRenderPass : System.IDisposable
    {
        public void Dispose() { }
    }
}
