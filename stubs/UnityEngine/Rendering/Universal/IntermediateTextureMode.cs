// Stand-in for Unity's UnityEngine.Rendering.Universal.IntermediateTextureMode: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering.Universal
{
    public enum IntermediateTextureMode
    {
    }
}
