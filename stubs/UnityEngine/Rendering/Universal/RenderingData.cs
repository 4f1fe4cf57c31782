// Stand-in for Unity's UnityEngine.Rendering.Universal.RenderingData: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering.Universal
{
    public struct RenderingData
    {
    }
}
