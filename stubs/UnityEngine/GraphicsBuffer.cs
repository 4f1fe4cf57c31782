// Stand-in for Unity's UnityEngine.GraphicsBuffer: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class GraphicsBuffer
    {
    }
}
