// Stand-in for Unity's UnityEngine.RenderTextureDescriptor: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public struct RenderTextureDescriptor
    {
    }
}
