// Stand-in for Unity's UnityEngine.Input: the input devices. There is no keyboard or touch screen here, so no touch
// is reported. The mouse is the host's: before each frame it puts it somewhere and holds or releases its left button
// (SetMouse); that frame reports the button going down or up. Until then it stays at the origin, not pressed.
namespace UnityEngine
{
    public static class Input
    {
        static bool s_Held, s_Down, s_Up;

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return 0; } }

        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }

        /// <summary>The host's mouse for the coming frame: where it is and whether its left button is held.</summary>
        public static void SetMouse(Vector3 position, bool held)
        {
            s_Down = held && !s_Held;
            s_Up = !held && s_Held;
            s_Held = held;
            mousePosition = position;
        }

        /// <summary>As in Unity, asking for a touch that is not there (any index, as none are) throws.</summary>
        public static Touch GetTouch(int index)
        {
            throw new System.ArgumentException("Index out of bounds.", "index");
        }
    }
}
