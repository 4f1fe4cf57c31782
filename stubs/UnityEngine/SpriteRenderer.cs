// Stand-in for Unity's UnityEngine.SpriteRenderer: draws a sprite; here it only holds its values.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        internal override void FillPlaceholder() { base.FillPlaceholder(); sprite = Resources.BlankSprite(name); }

        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; }
        public SpriteMaskInteraction maskInteraction { get; set; }
    }
}
