// Stand-in for Unity's UnityEngine.CullingGroup: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    /// <summary>
    /// Nothing is culled here: IsVisible gives false and QueryIndices 0, unlike Unity, which tests
    /// the bounding spheres.
    /// </summary>
    public class CullingGroup
    {
        public delegate void StateChanged(CullingGroupEvent sphere);
        public void SetBoundingSphereCount(int arg0) { }
        public void EraseSwapBack(int arg0) { }
        public int QueryIndices(bool arg0, int[] arg1, int arg2) { return default; }
        public int QueryIndices(int arg0, int[] arg1, int arg2) { return default; }
        public int QueryIndices(bool arg0, int arg1, int[] arg2, int arg3) { return default; }
        public bool IsVisible(int arg0) { return default; }
        public int GetDistance(int arg0) { return default; }
        public void SetBoundingDistances(float[] arg0) { }
        public void SetDistanceReferencePoint(UnityEngine.Vector3 arg0) { }
        public void SetDistanceReferencePoint(UnityEngine.Transform arg0) { }
        public UnityEngine.CullingGroup.StateChanged onStateChanged { get; set; }
        public bool enabled { get; set; }
        public UnityEngine.Camera targetCamera { get; set; }
        public void Dispose() { }
        public void SetBoundingSpheres(UnityEngine.BoundingSphere[] arg0) { }
    }
}
