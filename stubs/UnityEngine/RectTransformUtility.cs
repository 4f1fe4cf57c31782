// Stand-in for Unity's UnityEngine.RectTransformUtility: screen points onto a RectTransform's plane. With
// no camera (an overlay canvas) a screen point is a point of the world's xy plane.
namespace UnityEngine
{
    public sealed class RectTransformUtility
    {
        /// <summary>
        /// Private in this stub; in Unity this method is public, so callers outside the class can
        /// only reach it through ScreenPointToLocalPointInRectangle or
        /// RectangleContainsScreenPoint.
        /// </summary>
        static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector3.zero;
            Ray ray = cam == null
                ? new Ray(new Vector3(screenPoint.x, screenPoint.y, -100f), Vector3.forward)
                : cam.ScreenPointToRay(screenPoint);
            Vector3 normal = rect.rotation * Vector3.back;
            float denominator = Vector3.Dot(ray.direction, normal);
            if (Mathf.Abs(denominator) < 1e-6f) return false;
            float distance = Vector3.Dot(rect.position - ray.origin, normal) / denominator;
            if (distance < 0) return false;
            worldPoint = ray.GetPoint(distance);
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 worldPoint;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out worldPoint)) return false;
            localPoint = rect.InverseTransformPoint(worldPoint);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 localPoint;
            return ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out localPoint) && rect.rect.Contains(localPoint);
        }
    }
}
