// Stand-in for Unity's UnityEngine.AnimatorControllerParameter: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class AnimatorControllerParameter
    {
        public int nameHash { get; set; }
        public UnityEngine.AnimatorControllerParameterType type { get; set; }
        public float defaultFloat { get; set; }
        public int defaultInt { get; set; }
        public bool defaultBool { get; set; }
    }
}
