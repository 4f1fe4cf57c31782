// Stand-in for the Universal Render Pipeline's UnityEngine.Rendering.Universal.CameraExtensions: reaches
// the pipeline's settings component of a camera.
namespace UnityEngine.Rendering.Universal
{
    public static class CameraExtensions
    {
        /// <summary>The camera's UniversalAdditionalCameraData, added to its object the first time.</summary>
        public static UniversalAdditionalCameraData GetUniversalAdditionalCameraData(this Camera camera)
        {
            UniversalAdditionalCameraData data = camera.gameObject.GetComponent<UniversalAdditionalCameraData>();
            return data != null ? data : camera.gameObject.AddComponent<UniversalAdditionalCameraData>();
        }
    }
}
