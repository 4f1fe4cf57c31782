// Stand-in for Unity's UnityEngine.EdgeCollider2D: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class EdgeCollider2D : Collider2D
    {
    }
}
