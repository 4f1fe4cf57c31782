// Stand-in for Unity's UnityEngine.Rendering.RenderPipelineAsset: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering
{
    public abstract class RenderPipelineAsset : ScriptableObject
    {
    }
}
