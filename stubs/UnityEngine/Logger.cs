// Stand-in for Unity's UnityEngine.Logger: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class Logger
    {
    }
}
