// Stand-in for Unity's UnityEngine.UILineInfo: a line of generated text. Only the type is used (the delegate
// factory's Predicate/Action/Comparison kinds for it).
namespace UnityEngine
{
    public struct UILineInfo
    {
    }
}
