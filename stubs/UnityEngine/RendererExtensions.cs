// Stand-in for Unity's UnityEngine.RendererExtensions: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public static class RendererExtensions
    {
        public static void UpdateGIMaterials(UnityEngine.Renderer arg0) { }
    }
}
