// Stand-in for Unity's UnityEngine.Camera: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class Camera : Behaviour
    {

        public delegate void CameraCallback(Camera cam);

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; }
        public RenderTexture targetTexture { get; set; }
        public bool allowHDR { get; set; } = true;
        public bool allowMSAA { get; set; } = true;
        public bool useOcclusionCulling { get; set; } = true;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : (int)(Screen.width * rect.width); } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : (int)(Screen.height * rect.height); } }
        public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }

        /// <summary>The first enabled camera on an active GameObject tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.s_All)
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    var cam = (Camera)go.FindComponent(typeof(Camera));
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        // Point in the camera's space: x right, y up, z the distance along its forward axis.
        Vector3 ToCameraSpace(Vector3 position)
        {
            return Quaternion.Inverse(transform.rotation) * (position - transform.position);
        }

        /// <summary>Half the view's height and width at distance z.</summary>
        Vector2 HalfExtents(float z)
        {
            float halfHeight = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(halfHeight * aspect, halfHeight);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var p = ToCameraSpace(position);
            var half = HalfExtents(p.z);
            if (half.x == 0 || half.y == 0) return new Vector3(0.5f, 0.5f, p.z);
            return new Vector3(0.5f + p.x / (2f * half.x), 0.5f + p.y / (2f * half.y), p.z);
        }

        /// <summary>
        /// Scales the viewport point by the pixel size only, where Unity also adds the viewport
        /// rect's offset on screen, so results differ when rect does not start at the corner.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var half = HalfExtents(position.z);
            var p = new Vector3((position.x - 0.5f) * 2f * half.x, (position.y - 0.5f) * 2f * half.y, position.z);
            return transform.position + transform.rotation * p;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        /// <summary>
        /// Divides by the pixel size without first removing the viewport rect's offset, as Unity
        /// does, so an offset camera maps screen points differently here.
        /// </summary>
        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(pixelWidth == 0 ? 0 : position.x / pixelWidth, pixelHeight == 0 ? 0 : position.y / pixelHeight, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var viewport = ScreenToViewportPoint(position);
            var near = ViewportToWorldPoint(new Vector3(viewport.x, viewport.y, nearClipPlane));
            var far = ViewportToWorldPoint(new Vector3(viewport.x, viewport.y, nearClipPlane + 1f));
            return new Ray(near, far - near);
        }
    }
}
