// Stand-in for Unity's UnityEngine.ScreenCapture: nothing is rendered, so a capture only remembers the path it
// was asked to write.
namespace UnityEngine
{
    public static class ScreenCapture
    {
        public static string lastPath { get; private set; }

        public static void CaptureScreenshot(string filename)
        {
            lastPath = filename;
        }
    }
}
