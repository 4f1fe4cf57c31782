// Stand-in for Unity's UnityEngine.Rendering.ReflectionCubemapCompression: the named values the Lua wraps register.
namespace UnityEngine.Rendering
{
    public enum ReflectionCubemapCompression
    {
        Uncompressed = 0,
        Compressed = 1,
        Auto = 2,
    }
}
