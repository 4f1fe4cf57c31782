// Stand-in for Unity's UnityEngine.AnimatorControllerParameter: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class AnimatorControllerParameter
    {
    }
}
