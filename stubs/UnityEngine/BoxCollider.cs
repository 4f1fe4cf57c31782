// Stand-in for Unity's UnityEngine.BoxCollider: a box-shaped 3D collider; holds its size (there is no
// physics here, see Collider).
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }
}
