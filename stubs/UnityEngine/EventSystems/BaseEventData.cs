// Stand-in for Unity's UnityEngine.EventSystems.BaseEventData: an event sent by an event system.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }
}
