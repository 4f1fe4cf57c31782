// Stand-in for Unity's UnityEngine.ParticleSystemGradientMode: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ParticleSystemGradientMode
    {
        Color = 0,
        Gradient = 1,
        TwoColors = 2,
        TwoGradients = 3,
        RandomColor = 4,
    }
}
