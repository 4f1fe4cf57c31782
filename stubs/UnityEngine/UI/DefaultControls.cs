// Stand-in for Unity's UnityEngine.UI.DefaultControls: each Create* makes a new UI GameObject, with a
// RectTransform, named after the control.
namespace UnityEngine.UI
{
    public static partial class DefaultControls
    {
        /// <summary>
        /// Each Create* here ignores resources and returns a bare object with only a RectTransform,
        /// whereas Unity's also adds the control's components and children.
        /// </summary>
        private static GameObject Create(string name) { return new GameObject(name, typeof(RectTransform)); }

        public static GameObject CreatePanel(Resources resources) { return Create("Panel"); }
        public static GameObject CreateButton(Resources resources) { return Create("Button"); }
        public static GameObject CreateText(Resources resources) { return Create("Text"); }
        public static GameObject CreateImage(Resources resources) { return Create("Image"); }
        public static GameObject CreateRawImage(Resources resources) { return Create("RawImage"); }
        public static GameObject CreateSlider(Resources resources) { return Create("Slider"); }
        public static GameObject CreateScrollbar(Resources resources) { return Create("Scrollbar"); }
        public static GameObject CreateToggle(Resources resources) { return Create("Toggle"); }
        public static GameObject CreateInputField(Resources resources) { return Create("InputField"); }
        public static GameObject CreateDropdown(Resources resources) { return Create("Dropdown"); }
        public static GameObject CreateScrollView(Resources resources) { return Create("Scroll View"); }
    }
}
