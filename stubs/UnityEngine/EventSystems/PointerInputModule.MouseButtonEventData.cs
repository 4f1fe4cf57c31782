// Stand-in for Unity's UnityEngine.EventSystems.PointerInputModule.MouseButtonEventData: holds the values the Lua wraps set and read.
namespace UnityEngine.EventSystems
{
    public partial class PointerInputModule
    {
        public class MouseButtonEventData
        {
            public UnityEngine.EventSystems.PointerEventData buttonData { get; set; }
            public UnityEngine.EventSystems.PointerEventData.FramePressState buttonState { get; set; }
            public bool PressedThisFrame() { return default; }
            public bool ReleasedThisFrame() { return default; }
        }
    }
}
