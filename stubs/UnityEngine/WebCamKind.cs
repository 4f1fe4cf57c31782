// Stand-in for Unity's UnityEngine.WebCamKind: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public enum WebCamKind
    {
    }
}
