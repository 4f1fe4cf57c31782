// Stand-in for Unity's UnityEngine.UI.ContentSizeFitter: holds the values the Lua wraps set and read.
namespace UnityEngine.UI
{
    public class ContentSizeFitter : UnityEngine.EventSystems.UIBehaviour
    {
        public enum FitMode { Unconstrained = 0, MinSize = 1, PreferredSize = 2 }
    }
}
