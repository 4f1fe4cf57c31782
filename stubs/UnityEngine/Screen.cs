// Stand-in for Unity's UnityEngine.Screen: a fixed virtual screen size.
namespace UnityEngine
{
    public sealed class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
    }
}
