// Stand-in for Unity's UnityEngine.AnimationClip: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class AnimationClip : Motion
    {
    }
}
