// Stand-in for Unity's UnityEngine.CameraType: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum CameraType
    {
        Game = 0,
        SceneView = 1,
        Preview = 2,
        VR = 3,
        Reflection = 4,
    }
}
