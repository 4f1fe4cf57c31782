// Stand-in for Unity's UnityEngine.Keyframe: one key of an AnimationCurve.
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's, this Keyframe has no tangent weights.
    /// </summary>
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value) : this() { this.time = time; this.value = value; }

        public Keyframe(float time, float value, float inTangent, float outTangent) : this(time, value)
        {
            this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }
}
