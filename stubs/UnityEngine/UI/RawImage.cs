// Stand-in for Unity's UnityEngine.UI.RawImage: a UI graphic showing a texture (or the part uvRect picks of
// it); SetNativeSize sizes the rectangle to that part in pixels.
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public override Texture mainTexture { get { return texture != null ? texture : base.mainTexture; } }

        public void SetNativeSize()
        {
            if (texture != null && rectTransform != null)
                rectTransform.sizeDelta = new Vector2(texture.width * uvRect.width, texture.height * uvRect.height);
        }
    }
}
