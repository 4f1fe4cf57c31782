// Stand-in for Unity's UnityEngine.EventSystems.AxisEventData: a navigation (move) event.
namespace UnityEngine.EventSystems
{
    public class AxisEventData : BaseEventData
    {
        public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }
    }
}
