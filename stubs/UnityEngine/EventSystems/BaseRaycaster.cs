// Stand-in for Unity's UnityEngine.EventSystems.BaseRaycaster: holds the values the Lua wraps set and read.
namespace UnityEngine.EventSystems
{
    public abstract class BaseRaycaster : UIBehaviour
    {
    }
}
