// Stand-in for Unity's UnityEngine.TextureWrapMode: what a texture shows outside 0..1.
namespace UnityEngine
{
    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1,
        Mirror = 2,
        MirrorOnce = 3
    }
}
