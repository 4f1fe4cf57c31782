// Stand-in for Unity's UnityEngine.Rendering.Universal.ScriptableRendererData: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering.Universal
{
    public abstract class ScriptableRendererData : ScriptableObject
    {
    }
}
