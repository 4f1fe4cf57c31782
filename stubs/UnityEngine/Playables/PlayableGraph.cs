// Stand-in for Unity's UnityEngine.Playables.PlayableGraph: holds the values the Lua wraps set and read.
namespace UnityEngine.Playables
{
    public struct PlayableGraph
    {
    }
}
