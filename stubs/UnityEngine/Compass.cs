// Stand-in for Unity's UnityEngine.Compass: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class Compass
    {
    }
}
