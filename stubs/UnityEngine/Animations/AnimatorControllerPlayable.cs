// Stand-in for Unity's UnityEngine.Animations.AnimatorControllerPlayable: holds the values the Lua wraps set and read.
namespace UnityEngine.Animations
{
    public struct AnimatorControllerPlayable
    {
    }
}
