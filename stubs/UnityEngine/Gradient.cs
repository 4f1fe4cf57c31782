// Stand-in for Unity's UnityEngine.Gradient: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class Gradient
    {
    }
}
