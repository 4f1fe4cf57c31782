// Stand-in for the Universal Render Pipeline's UnityEngine.Rendering.Universal.UniversalAdditionalCameraData:
// the pipeline's per-camera settings, kept as a component on the camera's object; holds its values.
namespace UnityEngine.Rendering.Universal
{
    public class UniversalAdditionalCameraData : MonoBehaviour
    {
        public CameraOverrideOption requiresColorOption { get; set; } = CameraOverrideOption.UsePipelineSettings;
        public CameraOverrideOption requiresDepthOption { get; set; } = CameraOverrideOption.UsePipelineSettings;
        public bool renderPostProcessing { get; set; }
    }
}
