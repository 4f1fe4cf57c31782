// Stand-in for Unity's UnityEngine.Resolution: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public struct Resolution
    {
    }
}
