// Stand-in for Unity's UnityEngine.UI.Scrollbar: holds the values the Lua wraps set and read.
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
    }
}
