// Stand-in for Unity's UnityEngine.Display: the screen's size in pixels, taken from Screen.
namespace UnityEngine
{
    public class Display
    {
        public delegate void DisplaysUpdatedDelegate();
        public static Display main { get; } = new Display();
        public static Display[] displays { get; } = { main };

        public int systemWidth { get { return Screen.width; } }
        public int systemHeight { get { return Screen.height; } }
        public int renderingWidth { get { return Screen.width; } }
        public int renderingHeight { get { return Screen.height; } }
    }
}
