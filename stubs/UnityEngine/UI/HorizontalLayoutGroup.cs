// Stand-in for Unity's UnityEngine.UI.HorizontalLayoutGroup: lines its children up from left to right.
namespace UnityEngine.UI
{
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
