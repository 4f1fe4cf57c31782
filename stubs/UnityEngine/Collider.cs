// Stand-in for Unity's UnityEngine.Collider: a 3D physics shape. There is no physics here: a ray query
// intersects a BoxCollider's box (its size about the object's origin, in the object's transform), entered from
// outside, as the engine's does; other shapes never hit.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            var box = this as BoxCollider;
            if (box == null)
                return false;
            // In the box's own space the ray is origin + t * dir with the same t as in the world.
            Vector3 origin = transform.InverseTransformPoint(ray.origin);
            Vector3 dir = transform.InverseTransformPoint(ray.origin + ray.direction) - origin;
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float half = box.size[i] * 0.5f;
                if (dir[i] == 0f)
                {
                    if (origin[i] < -half || origin[i] > half)
                        return false;
                    continue;
                }
                float t1 = (-half - origin[i]) / dir[i], t2 = (half - origin[i]) / dir[i];
                enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            }
            if (enter > exit || enter < 0f || enter > maxDistance)
                return false;
            hitInfo = new RaycastHit { point = ray.GetPoint(enter), distance = enter, collider = this };
            return true;
        }
    }
}
