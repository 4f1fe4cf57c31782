// Stand-in for Unity's UnityEngine.UI.HorizontalOrVerticalLayoutGroup: a layout group that lines its
// children up in one direction; holds the spacing between them.
namespace UnityEngine.UI
{
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }
}
