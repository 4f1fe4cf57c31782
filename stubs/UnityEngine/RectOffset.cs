// Stand-in for Unity's UnityEngine.RectOffset: padding around a rectangle. Only the type is used (the delegate
// factory's DOTween getter/setter and Action kinds for it).
namespace UnityEngine
{
    public class RectOffset
    {
    }
}
