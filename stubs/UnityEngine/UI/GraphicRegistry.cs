// Stand-in for Unity's UnityEngine.UI.GraphicRegistry: holds the values the Lua wraps set and read.
namespace UnityEngine.UI
{
    public class GraphicRegistry
    {
        public static GraphicRegistry instance { get; } = new GraphicRegistry();
        /// <summary>
        /// Registering keeps nothing here and these getters return null, whereas Unity's return the
        /// registered graphics, or an empty list when there are none.
        /// </summary>
        public static System.Collections.Generic.IList<UnityEngine.UI.Graphic> GetGraphicsForCanvas(UnityEngine.Canvas arg0) { return default; }
        public static System.Collections.Generic.IList<UnityEngine.UI.Graphic> GetRaycastableGraphicsForCanvas(UnityEngine.Canvas arg0) { return default; }
        public static void RegisterGraphicForCanvas(UnityEngine.Canvas arg0, UnityEngine.UI.Graphic arg1) { }
        public static void RegisterRaycastGraphicForCanvas(UnityEngine.Canvas arg0, UnityEngine.UI.Graphic arg1) { }
        public static void UnregisterGraphicForCanvas(UnityEngine.Canvas arg0, UnityEngine.UI.Graphic arg1) { }
        public static void UnregisterRaycastGraphicForCanvas(UnityEngine.Canvas arg0, UnityEngine.UI.Graphic arg1) { }
    }
}
