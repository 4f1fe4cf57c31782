// Stand-in for Unity's UnityEngine.MatchTargetWeightMask: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public struct MatchTargetWeightMask
    {
        public float rotationWeight { get; set; }
        public MatchTargetWeightMask(UnityEngine.Vector3 positionXYZWeight, float rotationWeight) { this.positionXYZWeight = positionXYZWeight; this.rotationWeight = rotationWeight; }
        public UnityEngine.Vector3 positionXYZWeight { get; set; }
    }
}
