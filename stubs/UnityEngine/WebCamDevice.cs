// Stand-in for Unity's UnityEngine.WebCamDevice: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public struct WebCamDevice
    {
    }
}
