// Stand-in for Unity's UnityEngine.EdgeCollider2D: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class EdgeCollider2D : Collider2D
    {
        /// <summary>
        /// SetPoints stores nothing and returns false here; Unity replaces the points, returning
        /// true.
        /// </summary>
        public bool SetPoints(System.Collections.Generic.List<global::UnityEngine.Vector2> arg0) { return default; }
        public float edgeRadius { get; set; }
        public int edgeCount { get; set; }
        public int pointCount { get; set; }
        public global::UnityEngine.Vector2[] points { get; set; }
        public bool useAdjacentStartPoint { get; set; }
        public bool useAdjacentEndPoint { get; set; }
        public global::UnityEngine.Vector2 adjacentStartPoint { get; set; }
        public global::UnityEngine.Vector2 adjacentEndPoint { get; set; }
        public void Reset() { }
        public int GetPoints(System.Collections.Generic.List<global::UnityEngine.Vector2> arg0) { return default; }
    }
}
