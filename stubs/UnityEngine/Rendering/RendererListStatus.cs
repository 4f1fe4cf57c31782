// Stand-in for Unity's UnityEngine.Rendering.RendererListStatus: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering
{
    public enum RendererListStatus
    {
    }
}
