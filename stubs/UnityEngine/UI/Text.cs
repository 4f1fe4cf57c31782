// Stand-in for Unity's UnityEngine.UI.Text: a UI graphic showing a string; holds its values.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public Font font { get; set; }

        internal override void FillPlaceholder() { base.FillPlaceholder(); font = new Font(name) { material = new Material((Shader)null) { name = name } }; }

        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }

        /// <summary>The width the text needs on one line: the sum of its glyphs' advances in the font.</summary>
        public virtual float preferredWidth
        {
            get
            {
                float width = 0;
                if (font == null || text == null) return width;
                foreach (char c in text)
                {
                    CharacterInfo info;
                    if (font.GetCharacterInfo(c, out info, fontSize, fontStyle)) width += info.advance;
                }
                return width;
            }
        }

        // An estimate, as nothing is laid out here: a character is as wide as its glyph's advance, or
        // fontSize when the font has no glyph for it; a line wraps where it outgrows the rect's width;
        // each line is fontSize high.
        public virtual float preferredHeight
        {
            get
            {
                if (string.IsNullOrEmpty(text)) return 0;
                float maxWidth = rectTransform != null ? rectTransform.rect.width : 0;
                int lines = 1;
                float x = 0;
                foreach (char c in text)
                {
                    if (c == '\n') { lines++; x = 0; continue; }
                    CharacterInfo info;
                    float w = font != null && font.GetCharacterInfo(c, out info, fontSize, fontStyle) ? info.advance : fontSize;
                    if (maxWidth > 0 && x > 0 && x + w > maxWidth) { lines++; x = 0; }
                    x += w;
                }
                return lines * fontSize;
            }
        }
    }
}
