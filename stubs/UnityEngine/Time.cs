// Stand-in for Unity's UnityEngine.Time: the frame clock. PlayerLoop.Step advances it one frame at a time;
// realtimeSinceStartup is the real clock.
using System.Diagnostics;

namespace UnityEngine
{
    public class Time
    {
        private static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        private static double s_Time;
        private static double s_UnscaledTime;
        private static float s_TimeScale = 1f;

        public static float time { get { return (float)s_Time; } }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get { return (float)s_UnscaledTime; } }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float unscaledDelta)
        {
            frameCount++;
            unscaledDeltaTime = unscaledDelta;
            // Not capped here, unlike Unity, which limits deltaTime to Time.maximumDeltaTime (a
            // third of a second by default).
            deltaTime = unscaledDelta * s_TimeScale;
            s_UnscaledTime += unscaledDelta;
            s_Time += deltaTime;
        }
    }
}
