// Stand-in for Unity's UnityEngine.CharacterInfo: one glyph of a font (pixel bounds, advance and the four
// corner UVs in the font texture).
namespace UnityEngine
{
    public struct CharacterInfo
    {
        public int index;
        public int size;
        public FontStyle style;

        public int advance { get; set; }
        public int minX { get; set; }
        public int maxX { get; set; }
        public int minY { get; set; }
        public int maxY { get; set; }
        public int glyphWidth { get; set; }
        public int glyphHeight { get; set; }

        public Vector2 uvBottomLeft { get; set; }
        public Vector2 uvBottomRight { get; set; }
        public Vector2 uvTopLeft { get; set; }
        public Vector2 uvTopRight { get; set; }
    }
}
