// Stand-in for Unity's UnityEngine.UI.CanvasUpdate: holds the values the Lua wraps set and read.
namespace UnityEngine.UI
{
    public enum CanvasUpdate
    {
    }
}
