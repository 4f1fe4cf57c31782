// Stand-in for Unity's UnityEngine.Rendering.ColorWriteMask: the named values the Lua wraps register.
namespace UnityEngine.Rendering
{
    [System.Flags]
    public enum ColorWriteMask
    {
        Alpha = 1,
        Blue = 2,
        Green = 4,
        Red = 8,
        All = 15,
    }
}
