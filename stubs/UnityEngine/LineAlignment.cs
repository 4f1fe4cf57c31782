// Stand-in for Unity's UnityEngine.LineAlignment: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public enum LineAlignment
    {
    }
}
