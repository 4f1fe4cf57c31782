// Stand-in for Unity's UnityEngine.CompositeCollider2D: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public sealed class CompositeCollider2D : Collider2D
    {
        public enum GeometryType { Outlines = 0, Polygons = 1 }
        public enum GenerationType { Synchronous = 0, Manual = 1 }
    }
}
