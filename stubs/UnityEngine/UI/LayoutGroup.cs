// Stand-in for Unity's UnityEngine.UI.LayoutGroup: holds the values the Lua wraps set and read.
namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UnityEngine.EventSystems.UIBehaviour
    {
    }
}
