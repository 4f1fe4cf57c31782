// Stand-in for Unity's UnityEngine.RenderBuffer: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public struct RenderBuffer
    {
        public System.IntPtr GetNativeRenderBufferPtr() { return default; }
    }
}
