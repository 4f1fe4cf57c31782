// Stand-in for Unity's UnityEngine.EventSystems.BaseInputModule: holds the values the Lua wraps set and read.
namespace UnityEngine.EventSystems
{
    public abstract class BaseInputModule : UIBehaviour
    {
    }
}
