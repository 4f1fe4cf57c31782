// Stand-in for Unity's UnityEngine.TextureFormat: pixel formats of a Texture2D (the ones the code names).
namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        R16 = 9,
        RGBA4444 = 13,
        BGRA32 = 14,
        RHalf = 15,
        RGHalf = 16,
        RGBAHalf = 17,
        RFloat = 18,
        RGFloat = 19,
        RGBAFloat = 20,
        ETC2_RGBA8 = 47,
        ASTC_4x4 = 48,
        ASTC_6x6 = 50
    }
}
