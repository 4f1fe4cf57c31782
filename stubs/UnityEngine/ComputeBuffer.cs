// Stand-in for Unity's UnityEngine.ComputeBuffer: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public sealed class ComputeBuffer
    {
    }
}
