// Stand-in for Unity's UnityEngine.Rendering.RenderStateBlock: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering
{
    public struct RenderStateBlock
    {
    }
}
