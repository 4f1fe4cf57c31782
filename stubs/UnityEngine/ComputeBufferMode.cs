// Stand-in for Unity's UnityEngine.ComputeBufferMode: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public enum ComputeBufferMode
    {
    }
}
