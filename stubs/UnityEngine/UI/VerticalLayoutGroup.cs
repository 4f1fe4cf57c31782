// Stand-in for Unity's UnityEngine.UI.VerticalLayoutGroup: lines its children up from top to bottom.
namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
