// Stand-in for Unity's UnityEngine.AnimationCurve: a curve through keyframes, evaluated by straight lines
// between neighbouring keys and held flat before the first and after the last.
namespace UnityEngine
{
    public class AnimationCurve
    {
        private Keyframe[] m_Keys;

        public AnimationCurve() { m_Keys = new Keyframe[0]; }

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get { return (Keyframe[])m_Keys.Clone(); }
            set
            {
                m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                System.Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
            }
        }

        public int length { get { return m_Keys.Length; } }

        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            for (int i = 1; i < m_Keys.Length; i++)
            {
                if (time > m_Keys[i].time) continue;
                Keyframe a = m_Keys[i - 1], b = m_Keys[i];
                float span = b.time - a.time;
                // Values between two keys are blended along a straight line and the keys' tangents
                // are ignored, unlike Unity, which follows each key's in and out tangents.
                return span <= 0f ? b.value : Mathf.Lerp(a.value, b.value, (time - a.time) / span);
            }
            return m_Keys[m_Keys.Length - 1].value;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }

        public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
        {
            return Linear(timeStart, value, timeEnd, value);
        }
    }
}
