// Stand-in for Unity's UnityEngine.Effector2D: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class Effector2D : Behaviour
    {
    }
}
