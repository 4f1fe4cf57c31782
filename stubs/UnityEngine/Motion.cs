// Stand-in for Unity's UnityEngine.Motion: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class Motion : Object
    {
    }
}
