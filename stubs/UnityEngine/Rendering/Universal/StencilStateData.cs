// Stand-in for Unity's UnityEngine.Rendering.Universal.StencilStateData: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering.Universal
{
    public class StencilStateData
    {
    }
}
