// Stand-in for Unity's UnityEngine.RuntimeAnimatorController: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }
}
