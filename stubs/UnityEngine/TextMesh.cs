// Stand-in for Unity's UnityEngine.TextMesh: 3D text; here it only holds its values.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public float lineSpacing { get; set; } = 1f;
        public float offsetZ { get; set; }
        public TextAnchor anchor { get; set; }
        public TextAlignment alignment { get; set; }
        public bool richText { get; set; } = true;
        public Color color { get; set; } = Color.white;
    }

    public enum TextAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2
    }
}
