// Stand-in for Unity's UnityEngine.UI.ScrollRect: the scroll view's content and viewport rectangles and
// its axes; scrolling itself is left to the components that use it.
namespace UnityEngine.UI
{
    public class ScrollRect : EventSystems.UIBehaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true;
        public bool vertical = true;
        public Vector2 velocity;

        public class ScrollRectEvent : UnityEngine.Events.UnityEvent<Vector2> { }

        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        // The game's own ScrollRect can be told to skip work while scrolling; the flag is held.
        public bool isOptimizeScroll { get; set; }

        // Dragging is not simulated: a drag passed on by another handler only stops the inertia.
        public virtual void OnBeginDrag(EventSystems.PointerEventData eventData) { velocity = Vector2.zero; }
        public virtual void OnDrag(EventSystems.PointerEventData eventData) { }
        public virtual void OnEndDrag(EventSystems.PointerEventData eventData) { }
    }
}
