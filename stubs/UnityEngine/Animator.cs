// Stand-in for Unity's UnityEngine.Animator: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
    }
}
