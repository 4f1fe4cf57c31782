// Stand-in for Unity's UnityEngine.UI.ILayoutElement: a UI element that reports its layout sizes. Only the
// type is used (the delegate factory's Func<ILayoutElement, float> kind).
namespace UnityEngine.UI
{
    public interface ILayoutElement
    {
    }
}
