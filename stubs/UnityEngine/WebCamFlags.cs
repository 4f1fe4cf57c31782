// Stand-in for Unity's UnityEngine.WebCamFlags: the named values the Lua wraps register.
namespace UnityEngine
{
    [System.Flags]
    public enum WebCamFlags
    {
        FrontFacing = 1,
        AutoFocusPointSupported = 2,
    }
}
