// Stand-in for Unity's UnityEngine.LightmapsMode: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum LightmapsMode
    {
        NonDirectional = 0,
        CombinedDirectional = 1,
    }
}
