// Stand-in for Unity's UnityEngine.Rendering.Universal.CameraData: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering.Universal
{
    public struct CameraData
    {
    }
}
