// Stand-in for Unity's UnityEngine.UI.DefaultControls.Resources: holds the values the Lua wraps set and read.
namespace UnityEngine.UI
{
    public static partial class DefaultControls
    {
        public struct Resources
        {
        }
        public static UnityEngine.GameObject CreateRawImage(UnityEngine.UI.DefaultControls.Resources arg0) { return default; }
        public static UnityEngine.GameObject CreateSlider(UnityEngine.UI.DefaultControls.Resources arg0) { return default; }
        public static UnityEngine.GameObject CreateScrollbar(UnityEngine.UI.DefaultControls.Resources arg0) { return default; }
        public static UnityEngine.GameObject CreateToggle(UnityEngine.UI.DefaultControls.Resources arg0) { return default; }
        public static UnityEngine.GameObject CreateInputField(UnityEngine.UI.DefaultControls.Resources arg0) { return default; }
        public static UnityEngine.GameObject CreateDropdown(UnityEngine.UI.DefaultControls.Resources arg0) { return default; }
        public static UnityEngine.GameObject CreateScrollView(UnityEngine.UI.DefaultControls.Resources arg0) { return default; }
        public static UnityEngine.GameObject CreatePanel(UnityEngine.UI.DefaultControls.Resources arg0) { return default; }
        public static UnityEngine.GameObject CreateButton(UnityEngine.UI.DefaultControls.Resources arg0) { return default; }
        public static UnityEngine.GameObject CreateText(UnityEngine.UI.DefaultControls.Resources arg0) { return default; }
        public static UnityEngine.GameObject CreateImage(UnityEngine.UI.DefaultControls.Resources arg0) { return default; }
    }
}
