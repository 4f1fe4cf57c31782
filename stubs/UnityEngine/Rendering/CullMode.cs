// Stand-in for Unity's UnityEngine.Rendering.CullMode: the named values the Lua wraps register.
namespace UnityEngine.Rendering
{
    public enum CullMode
    {
        Off = 0,
        Front = 1,
        Back = 2,
    }
}
