// Stand-in for Unity's UnityEngine.IMECompositionMode: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum IMECompositionMode
    {
        Auto = 0,
        On = 1,
        Off = 2,
    }
}
