// Stand-in for Unity's UnityEngine.Profiling.Profiler: named samples for the editor's profiler; here they
// only keep how deep the open samples nest.
namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        static int depth;

        public static void BeginSample(string name)
        {
            depth++;
        }

        public static void EndSample()
        {
            if (depth > 0) depth--;
        }
    }
}
