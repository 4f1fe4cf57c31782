// Stand-in for Unity's UnityEngine.ParticleSystem.Burst: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public partial class ParticleSystem
    {
        public struct Burst
        {
            public float time { get; set; }
            public UnityEngine.ParticleSystem.MinMaxCurve count { get; set; }
            public short minCount { get { return (short)count.constantMin; } set { MinMaxCurve c = count; c.constantMin = value; c.mode = ParticleSystemCurveMode.TwoConstants; count = c; } }
            public short maxCount { get { return (short)count.constantMax; } set { MinMaxCurve c = count; c.constantMax = value; c.mode = ParticleSystemCurveMode.TwoConstants; count = c; } }
            public int cycleCount { get; set; }
            public float repeatInterval { get; set; }
            public float probability { get; set; }
            public Burst(float time, short count) : this(time, new MinMaxCurve(count), 1, 0.01f) { }
            public Burst(float time, MinMaxCurve count) : this(time, count, 1, 0.01f) { }
            public Burst(float time, short minCount, short maxCount) : this(time, new MinMaxCurve(minCount, maxCount), 1, 0.01f) { }

            public Burst(float time, MinMaxCurve count, int cycleCount, float repeatInterval) : this()
            {
                this.time = time; this.count = count; this.cycleCount = cycleCount; this.repeatInterval = repeatInterval; probability = 1f;
            }

            public Burst(float time, short minCount, short maxCount, int cycleCount, float repeatInterval)
                : this(time, new MinMaxCurve(minCount, maxCount), cycleCount, repeatInterval) { }
        }
    }
}
