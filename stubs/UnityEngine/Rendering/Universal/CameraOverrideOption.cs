// Stand-in for the Universal Render Pipeline's UnityEngine.Rendering.Universal.CameraOverrideOption:
// whether a camera turns a pipeline feature off, on, or follows the pipeline asset.
namespace UnityEngine.Rendering.Universal
{
    public enum CameraOverrideOption
    {
        Off = 0,
        On = 1,
        UsePipelineSettings = 2,
    }
}
