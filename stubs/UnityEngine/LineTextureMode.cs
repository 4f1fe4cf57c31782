// Stand-in for Unity's UnityEngine.LineTextureMode: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public enum LineTextureMode
    {
    }
}
