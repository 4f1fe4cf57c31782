// Stand-in for Unity's UnityEngine.Rendering.ComputeQueueType: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering
{
    public enum ComputeQueueType
    {
    }
}
