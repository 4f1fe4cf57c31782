// Stand-in for Unity's UnityEngine.Rendering.ShadowDrawingSettings: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering
{
    public struct ShadowDrawingSettings
    {
    }
}
