// Stand-in for Unity's UnityEngine.EventSystems.EventSystem: the scene's event system; the last one enabled is
// current. No raycaster exists here, so RaycastAll finds nothing.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_Systems = new List<EventSystem>();

        public static EventSystem current
        {
            get { return s_Systems.Count > 0 ? s_Systems[s_Systems.Count - 1] : null; }
            set
            {
                s_Systems.Remove(value);
                if (value != null) s_Systems.Add(value);
            }
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            current = this;
        }

        protected override void OnDisable()
        {
            s_Systems.Remove(this);
            base.OnDisable();
        }
    }
}
