// Stand-in for Unity's UnityEngine.Rendering.Universal.CopyDepthMode: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering.Universal
{
    public enum CopyDepthMode
    {
    }
}
