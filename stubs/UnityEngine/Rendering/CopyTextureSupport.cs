// Stand-in for Unity's UnityEngine.Rendering.CopyTextureSupport: the named values the Lua wraps register.
namespace UnityEngine.Rendering
{
    public enum CopyTextureSupport
    {
        None = 0,
        Basic = 1,
        Copy3D = 2,
        DifferentTypes = 3,
        TextureToRT = 4,
        RTToTexture = 5,
    }
}
