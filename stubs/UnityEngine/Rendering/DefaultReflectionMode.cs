// Stand-in for Unity's UnityEngine.Rendering.DefaultReflectionMode: the named values the Lua wraps register.
namespace UnityEngine.Rendering
{
    public enum DefaultReflectionMode
    {
        Skybox = 0,
        Custom = 1,
    }
}
