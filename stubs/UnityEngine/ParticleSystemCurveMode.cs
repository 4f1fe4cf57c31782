// Stand-in for Unity's UnityEngine.ParticleSystemCurveMode: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public enum ParticleSystemCurveMode
    {
        Constant = 0,
        Curve = 1,
        TwoCurves = 2,
        TwoConstants = 3,
    }
}
