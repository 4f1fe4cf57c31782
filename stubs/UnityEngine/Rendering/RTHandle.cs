// Stand-in for Unity's UnityEngine.Rendering.RTHandle: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering
{
    public class RTHandle
    {
    }
}
