// Stand-in for Unity's UnityEngine.ParticleSystem.MinMaxCurve: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public partial class ParticleSystem
    {
        public struct MinMaxCurve
        {
            public float Evaluate(float time) { return Evaluate(time, 1f); }

            public float Evaluate(float time, float lerpFactor)
            {
                switch (mode)
                {
                    case ParticleSystemCurveMode.Constant: return constantMax;
                    case ParticleSystemCurveMode.TwoConstants: return Mathf.Lerp(constantMin, constantMax, lerpFactor);
                    // Here and in the two-curve case below, a null curve evaluates to 0, where
                    // Unity's MinMaxCurve throws on it.
                    case ParticleSystemCurveMode.Curve: return (curveMax != null ? curveMax.Evaluate(time) : 0f) * curveMultiplier;
                    default:
                        float min = curveMin != null ? curveMin.Evaluate(time) : 0f;
                        float max = curveMax != null ? curveMax.Evaluate(time) : 0f;
                        return Mathf.Lerp(min, max, lerpFactor) * curveMultiplier;
                }
            }

            public UnityEngine.ParticleSystemCurveMode mode { get; set; }
            public float curveMultiplier { get; set; }
            public UnityEngine.AnimationCurve curveMax { get; set; }
            public UnityEngine.AnimationCurve curveMin { get; set; }
            public float constantMax { get; set; }
            public float constantMin { get; set; }
            public float constant { get { return constantMax; } set { constantMax = value; } }
            public UnityEngine.AnimationCurve curve { get { return curveMax; } set { curveMax = value; } }

            public MinMaxCurve(float constant) : this() { mode = ParticleSystemCurveMode.Constant; constantMax = constant; }

            public MinMaxCurve(float multiplier, AnimationCurve curve) : this()
            {
                mode = ParticleSystemCurveMode.Curve; curveMultiplier = multiplier; curveMax = curve;
            }

            public MinMaxCurve(float min, float max) : this() { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; }

            public MinMaxCurve(float multiplier, AnimationCurve min, AnimationCurve max) : this()
            {
                mode = ParticleSystemCurveMode.TwoCurves; curveMultiplier = multiplier; curveMin = min; curveMax = max;
            }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }
    }
}
