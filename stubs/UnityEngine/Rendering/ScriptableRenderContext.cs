// Stand-in for Unity's UnityEngine.Rendering.ScriptableRenderContext: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering
{
    public struct ScriptableRenderContext
    {
    }
}
