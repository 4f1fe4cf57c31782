// Stand-in for Unity's UnityEngine.Rendering.Universal.ScriptableRenderPassInput: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering.Universal
{
    [System.Flags] public enum ScriptableRenderPassInput
    {
    }
}
