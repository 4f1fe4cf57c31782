// Stand-in for Unity's UnityEngine.Rendering.Universal.ScriptableRenderPass: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering.Universal
{
    public abstract class ScriptableRenderPass
    {
    }
}
