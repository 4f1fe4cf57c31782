// Stand-in for Unity's UnityEngine.Input: the input devices. There is no mouse, keyboard or touch screen
// here, so no button is ever pressed, no touch is reported and the pointer stays at the origin.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }

        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }

        /// <summary>As in Unity, asking for a touch that is not there (any index, as none are) throws.</summary>
        public static Touch GetTouch(int index)
        {
            throw new System.ArgumentException("Index out of bounds.", "index");
        }
    }
}
