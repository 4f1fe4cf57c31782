// Stand-in for Unity's UnityEngine.ParticleSystem.SubEmittersModule: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public partial class ParticleSystem
    {
        public struct SubEmittersModule
        {
            /// <summary>
            /// Adding, removing and setting sub-emitters change nothing here, and every getter
            /// returns the default. In Unity these edit the system's list, and subEmittersCount
            /// follows it.
            /// </summary>
            public void RemoveSubEmitter(int arg0) { }
            public void RemoveSubEmitter(UnityEngine.ParticleSystem arg0) { }
            public void SetSubEmitterSystem(int arg0, UnityEngine.ParticleSystem arg1) { }
            public void SetSubEmitterType(int arg0, UnityEngine.ParticleSystemSubEmitterType arg1) { }
            public void SetSubEmitterProperties(int arg0, UnityEngine.ParticleSystemSubEmitterProperties arg1) { }
            public void SetSubEmitterEmitProbability(int arg0, float arg1) { }
            public UnityEngine.ParticleSystem GetSubEmitterSystem(int arg0) { return default; }
            public UnityEngine.ParticleSystemSubEmitterType GetSubEmitterType(int arg0) { return default; }
            public UnityEngine.ParticleSystemSubEmitterProperties GetSubEmitterProperties(int arg0) { return default; }
            public float GetSubEmitterEmitProbability(int arg0) { return default; }
            public bool enabled { get; set; }
            public int subEmittersCount { get; set; }
            public void AddSubEmitter(UnityEngine.ParticleSystem arg0, UnityEngine.ParticleSystemSubEmitterType arg1, UnityEngine.ParticleSystemSubEmitterProperties arg2) { }
            public void AddSubEmitter(UnityEngine.ParticleSystem arg0, UnityEngine.ParticleSystemSubEmitterType arg1, UnityEngine.ParticleSystemSubEmitterProperties arg2, float arg3) { }
        }
    }
}
