// Stand-in for Unity's UnityEngine.Collider2D: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }
}
