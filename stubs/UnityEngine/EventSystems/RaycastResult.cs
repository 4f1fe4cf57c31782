// Stand-in for Unity's UnityEngine.EventSystems.RaycastResult: one hit of an event-system raycast.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }
}
