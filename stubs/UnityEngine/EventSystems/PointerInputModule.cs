// Stand-in for Unity's UnityEngine.EventSystems.PointerInputModule: holds the values the Lua wraps set and read.
namespace UnityEngine.EventSystems
{
    public abstract partial class PointerInputModule : BaseInputModule
    {
    }
}
