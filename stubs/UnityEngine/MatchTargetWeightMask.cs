// Stand-in for Unity's UnityEngine.MatchTargetWeightMask: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public struct MatchTargetWeightMask
    {
    }
}
