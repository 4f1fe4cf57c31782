// Stand-in for Unity's UnityEngine.BoundingSphere: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public struct BoundingSphere
    {
        public UnityEngine.Vector3 position;
        public float radius;
        public BoundingSphere(UnityEngine.Vector4 packedSphere) { position = new Vector3(packedSphere.x, packedSphere.y, packedSphere.z); radius = packedSphere.w; }
        public BoundingSphere(UnityEngine.Vector3 pos, float rad) { position = pos; radius = rad; }
    }
}
