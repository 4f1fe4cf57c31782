// Stand-in for Unity's UnityEngine.UI.Graphic: holds the values the Lua wraps set and read.
namespace UnityEngine.UI
{
    public abstract class Graphic : UnityEngine.EventSystems.UIBehaviour
    {
    }
}
