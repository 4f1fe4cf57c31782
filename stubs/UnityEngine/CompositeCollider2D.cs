// Stand-in for Unity's UnityEngine.CompositeCollider2D: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    /// <summary>
    /// GetPath and GetPathPointCount return 0 and GenerateGeometry does nothing, unlike Unity,
    /// which builds the merged paths.
    /// </summary>
    public sealed class CompositeCollider2D : Collider2D
    {
        public enum GeometryType { Outlines = 0, Polygons = 1 }
        public enum GenerationType { Synchronous = 0, Manual = 1 }
        public int GetPath(int arg0, UnityEngine.Vector2[] arg1) { return default; }
        public int GetPath(int arg0, System.Collections.Generic.List<UnityEngine.Vector2> arg1) { return default; }
        public UnityEngine.CompositeCollider2D.GeometryType geometryType { get; set; }
        public UnityEngine.CompositeCollider2D.GenerationType generationType { get; set; }
        public bool useDelaunayMesh { get; set; }
        public float vertexDistance { get; set; }
        public float edgeRadius { get; set; }
        public float offsetDistance { get; set; }
        public int pathCount { get; set; }
        public int pointCount { get; set; }
        public void GenerateGeometry() { }
        public int GetPathPointCount(int arg0) { return default; }
    }
}
