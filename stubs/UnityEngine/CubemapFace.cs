// Stand-in for Unity's UnityEngine.CubemapFace: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum CubemapFace
    {
        Unknown = 0,
        PositiveX = 1,
        NegativeX = 2,
        PositiveY = 3,
        NegativeY = 4,
        PositiveZ = 5,
        NegativeZ = 6,
    }
}
