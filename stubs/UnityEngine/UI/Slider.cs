// Stand-in for Unity's UnityEngine.UI.Slider: a value in 0..1 that a bar shows in its direction; setting a
// different value calls onValueChanged with it.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public enum Direction
        {
            LeftToRight,
            RightToLeft,
            BottomToTop,
            TopToBottom
        }

        [System.Serializable]
        public class SliderEvent : Events.UnityEvent<float>
        {
        }

        private float m_Value;

        public Direction direction { get; set; }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
