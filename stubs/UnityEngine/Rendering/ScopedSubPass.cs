// Stand-in for Unity's UnityEngine.Rendering.ScopedSubPass: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering
{
    public struct ScopedSubPass : System.IDisposable
    {
        public void Dispose() { }
    }
}
