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
    }
}
