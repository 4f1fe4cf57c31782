// Stand-in for Unity's UnityEngine.UI.GraphicRaycaster: holds the values the Lua wraps set and read.
namespace UnityEngine.UI
{
    public class GraphicRaycaster : UnityEngine.EventSystems.BaseRaycaster
    {
        public enum BlockingObjects { None = 0, TwoD = 1, ThreeD = 2, All = 3 }
    }
}
