// Stand-in for Unity's UnityEngine.Rendering.LightProbeUsage: the named values the Lua wraps register.
namespace UnityEngine.Rendering
{
    public enum LightProbeUsage
    {
        Off = 0,
        BlendProbes = 1,
        UseProxyVolume = 2,
        CustomProvided = 3,
    }
}
