// Stand-in for Unity's UnityEngine.GUIUtility: only the copy buffer (the system clipboard in Unity),
// kept in memory here.
namespace UnityEngine
{
    public class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }
}
