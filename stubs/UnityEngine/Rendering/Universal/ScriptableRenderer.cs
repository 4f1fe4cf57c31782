// Stand-in for Unity's UnityEngine.Rendering.Universal.ScriptableRenderer: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering.Universal
{
    public abstract class ScriptableRenderer
    {
    }
}
