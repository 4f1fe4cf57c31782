// Stand-in for URP's UnityEngine.Rendering.Universal.UniversalRenderer: the pipeline's default renderer, with no
// features; nothing is drawn.
namespace UnityEngine.Rendering.Universal
{
    public sealed class UniversalRenderer : ScriptableRenderer
    {
    }
}
