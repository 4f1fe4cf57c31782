// Stand-in for Unity's UnityEngine.UI.Image: a UI graphic showing a sprite; holds its values.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }

        float m_FillAmount = 1f;

        /// <summary>How much of a filled image shows, 0..1.</summary>
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        // The game's own Image also keeps the keys its sprite was loaded by and, by name, the sprites of
        // that atlas it has shown.
        readonly System.Collections.Generic.Dictionary<string, Sprite> m_MultipleSprites = new System.Collections.Generic.Dictionary<string, Sprite>();
        public string materialKey { get; set; }
        public string spriteKey { get; set; }

        public Sprite GetMultipleSprite(string name)
        {
            Sprite sprite;
            return name != null && m_MultipleSprites.TryGetValue(name, out sprite) ? sprite : null;
        }

        public void SetMultipleSprite(string name, Sprite sprite)
        {
            m_MultipleSprites[name] = sprite;
        }

        /// <summary>Sizes the rectangle to the sprite's in pixels.</summary>
        public void SetNativeSize()
        {
            if (sprite != null && rectTransform != null)
                rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }
}
