// Stand-in for Unity's UnityEngine.Behaviour: a component that can be enabled or disabled.
namespace UnityEngine
{
    /// <summary>
    /// Setting enabled calls only the empty OnEnabledChanged hook, whereas Unity sends OnEnable or
    /// OnDisable.
    /// </summary>
    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_GameObject != null && !m_Destroyed) OnEnabledChanged();
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }

        internal virtual void OnEnabledChanged() { }
    }
}
