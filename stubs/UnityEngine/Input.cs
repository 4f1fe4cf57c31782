// Stand-in for Unity's UnityEngine.Input: the input devices. There is no touch screen here, so no touch is reported.
// The mouse is the host's: before each frame it puts it somewhere and holds or releases its left button (SetMouse);
// that frame reports the button going down or up. Until then it stays at the origin, not pressed. So is the keyboard:
// before each frame the host gives what it types in that frame (SetKeys), which inputString reports.
namespace UnityEngine
{
    public static class Input
    {
        static bool s_Held, s_Down, s_Up;

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return 0; } }

        /// <summary>The characters typed this frame: '\b' a backspace, '\n' the return key.</summary>
        public static string inputString { get; private set; } = "";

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

        /// <summary>The host's keyboard for the coming frame: what it types (nothing when null).</summary>
        public static void SetKeys(string typed)
        {
            inputString = typed ?? "";
        }

        /// <summary>As in Unity, asking for a touch that is not there (any index, as none are) throws.</summary>
        public static Touch GetTouch(int index)
        {
            throw new System.ArgumentException("Index out of bounds.", "index");
        }
    }
}
