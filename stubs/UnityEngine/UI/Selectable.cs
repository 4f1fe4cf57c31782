// Stand-in for Unity's UnityEngine.UI.Selectable: holds the values the Lua wraps set and read.
namespace UnityEngine.UI
{
    public class Selectable : UnityEngine.EventSystems.UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }
}
