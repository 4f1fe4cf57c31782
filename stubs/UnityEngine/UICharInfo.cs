// Stand-in for Unity's UnityEngine.UICharInfo: a character of generated text. Only the type is used (the
// delegate factory's Predicate/Action/Comparison kinds for it).
namespace UnityEngine
{
    public struct UICharInfo
    {
    }
}
