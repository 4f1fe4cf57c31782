// Stand-in for Unity's UnityEngine.Collision: what a 3D physics contact reports; there is no physics
// here, so nothing sends one.
namespace UnityEngine
{
    public class Collision
    {
        public GameObject gameObject { get; set; }
        public Transform transform { get { return gameObject != null ? gameObject.transform : null; } }
    }
}
