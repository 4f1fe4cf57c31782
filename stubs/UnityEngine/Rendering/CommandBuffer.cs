// Stand-in for Unity's UnityEngine.Rendering.CommandBuffer: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering
{
    public class CommandBuffer
    {
    }
}
