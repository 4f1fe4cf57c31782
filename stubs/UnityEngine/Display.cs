// Stand-in for Unity's UnityEngine.Display: the screen's size in pixels, taken from Screen.
namespace UnityEngine
{
    public class Display
    {
        public delegate void DisplaysUpdatedDelegate();
        public static Display main { get; } = new Display();

        public int systemHeight { get { return Screen.height; } }
    }
}
