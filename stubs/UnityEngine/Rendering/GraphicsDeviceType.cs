// Stand-in for Unity's UnityEngine.Rendering.GraphicsDeviceType: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType
    {
    }
}
