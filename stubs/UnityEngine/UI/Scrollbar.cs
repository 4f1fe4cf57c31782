// Stand-in for Unity's UnityEngine.UI.Scrollbar: holds the values the Lua wraps set and read.
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEngine.Events.UnityEvent<float> { }

        float m_Value;

        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        public float size { get; set; } = 0.2f;

        /// <summary>0..1; a change is sent to onValueChanged.</summary>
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
