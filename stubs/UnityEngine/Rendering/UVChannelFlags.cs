// Stand-in for Unity's UnityEngine.Rendering.UVChannelFlags: the named values the Lua wraps register.
namespace UnityEngine.Rendering
{
    [System.Flags]
    public enum UVChannelFlags
    {
        UV0 = 1,
        UV1 = 2,
        UV2 = 4,
        UV3 = 8,
    }
}
