// Stand-in for Unity's UnityEngine.ParticleSystem.CustomDataModule: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public partial class ParticleSystem
    {
        public struct CustomDataModule
        {
            /// <summary>
            /// Every getter here returns the default value and every setter ignores its arguments,
            /// so nothing set is read back, unlike Unity, where the module keeps these values.
            /// </summary>
            public int GetVectorComponentCount(UnityEngine.ParticleSystemCustomData arg0) { return default; }
            public void SetVector(UnityEngine.ParticleSystemCustomData arg0, int arg1, UnityEngine.ParticleSystem.MinMaxCurve arg2) { }
            public UnityEngine.ParticleSystem.MinMaxCurve GetVector(UnityEngine.ParticleSystemCustomData arg0, int arg1) { return default; }
            public void SetColor(UnityEngine.ParticleSystemCustomData arg0, UnityEngine.ParticleSystem.MinMaxGradient arg1) { }
            public UnityEngine.ParticleSystem.MinMaxGradient GetColor(UnityEngine.ParticleSystemCustomData arg0) { return default; }
            public bool enabled { get; set; }
            public void SetMode(UnityEngine.ParticleSystemCustomData arg0, UnityEngine.ParticleSystemCustomDataMode arg1) { }
            public UnityEngine.ParticleSystemCustomDataMode GetMode(UnityEngine.ParticleSystemCustomData arg0) { return default; }
            public void SetVectorComponentCount(UnityEngine.ParticleSystemCustomData arg0, int arg1) { }
        }
    }
}
