// Stand-in for Unity's UnityEngine.EventSystems.PointerEventData: a pointer (touch or mouse) event.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public enum FramePressState
        {
            Pressed = 0,
            Released = 1,
            PressedAndReleased = 2,
            NotChanged = 3
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public int pointerId { get; set; } = -1;

        public Vector2 position { get; set; }

        public Vector2 delta { get; set; }

        public Vector2 scrollDelta { get; set; }
    }
}
