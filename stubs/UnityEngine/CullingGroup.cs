// Stand-in for Unity's UnityEngine.CullingGroup: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class CullingGroup
    {
    }
}
