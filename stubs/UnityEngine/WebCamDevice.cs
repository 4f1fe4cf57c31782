// Stand-in for Unity's UnityEngine.WebCamDevice: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public struct WebCamDevice
    {
        public string depthCameraName { get; set; }
        public bool isAutoFocusPointSupported { get; set; }
        public UnityEngine.Resolution[] availableResolutions { get; set; }
        public string name { get; set; }
        public bool isFrontFacing { get; set; }
        public UnityEngine.WebCamKind kind { get; set; }
    }
}
