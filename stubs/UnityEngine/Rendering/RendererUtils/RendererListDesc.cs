// Stand-in for Unity's UnityEngine.Rendering.RendererUtils.RendererListDesc: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering.RendererUtils
{
    public struct RendererListDesc
    {
    }
}
