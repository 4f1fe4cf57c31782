// Stand-in for Unity's UnityEngine.ParticleSystem.EmitParams: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public partial class ParticleSystem
    {
        public struct EmitParams
        {
            /// <summary>
            /// The Reset methods do nothing here. In Unity each one drops its override, so that
            /// Emit falls back to the system's own setting.
            /// </summary>
            public void ResetVelocity() { }
            public void ResetAxisOfRotation() { }
            public void ResetRotation() { }
            public void ResetAngularVelocity() { }
            public void ResetStartSize() { }
            public void ResetStartColor() { }
            public void ResetRandomSeed() { }
            public void ResetStartLifetime() { }
            public void ResetMeshIndex() { }
            public UnityEngine.ParticleSystem.Particle particle { get; set; }
            public UnityEngine.Vector3 position { get; set; }
            public bool applyShapeToPosition { get; set; }
            public UnityEngine.Vector3 velocity { get; set; }
            public float startLifetime { get; set; }
            public float startSize { get; set; }
            public UnityEngine.Vector3 startSize3D { get; set; }
            public UnityEngine.Vector3 axisOfRotation { get; set; }
            public float rotation { get; set; }
            public UnityEngine.Vector3 rotation3D { get; set; }
            public float angularVelocity { get; set; }
            public UnityEngine.Vector3 angularVelocity3D { get; set; }
            public UnityEngine.Color32 startColor { get; set; }
            public uint randomSeed { get; set; }
            public void ResetPosition() { }
            public int meshIndex { get; set; }
        }
    }
}
