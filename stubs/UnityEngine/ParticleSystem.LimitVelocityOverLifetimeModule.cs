// Stand-in for Unity's UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public partial class ParticleSystem
    {
        public struct LimitVelocityOverLifetimeModule
        {
            /// <summary>
            /// These values live only in this struct value. In Unity, a module's setters write
            /// through to its particle system.
            /// </summary>
            public float limitXMultiplier { get; set; }
            public UnityEngine.ParticleSystem.MinMaxCurve limitY { get; set; }
            public float limitYMultiplier { get; set; }
            public UnityEngine.ParticleSystem.MinMaxCurve limitZ { get; set; }
            public float limitZMultiplier { get; set; }
            public UnityEngine.ParticleSystem.MinMaxCurve limit { get; set; }
            public float limitMultiplier { get; set; }
            public float dampen { get; set; }
            public bool separateAxes { get; set; }
            public UnityEngine.ParticleSystemSimulationSpace space { get; set; }
            public UnityEngine.ParticleSystem.MinMaxCurve drag { get; set; }
            public float dragMultiplier { get; set; }
            public bool multiplyDragByParticleSize { get; set; }
            public bool multiplyDragByParticleVelocity { get; set; }
            public bool enabled { get; set; }
            public UnityEngine.ParticleSystem.MinMaxCurve limitX { get; set; }
        }
    }
}
