// Stand-in for Unity's UnityEngine.LineRenderer: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public sealed class LineRenderer : Renderer
    {
    }
}
