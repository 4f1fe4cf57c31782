// Stand-in for Unity's UnityEngine.CustomRenderTextureInitializationSource: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum CustomRenderTextureInitializationSource
    {
        TextureAndColor = 0,
        Material = 1,
    }
}
