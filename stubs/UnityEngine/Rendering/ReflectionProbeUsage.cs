// Stand-in for Unity's UnityEngine.Rendering.ReflectionProbeUsage: the named values the Lua wraps register.
namespace UnityEngine.Rendering
{
    public enum ReflectionProbeUsage
    {
        Off = 0,
        BlendProbes = 1,
        BlendProbesAndSkybox = 2,
        Simple = 3,
    }
}
