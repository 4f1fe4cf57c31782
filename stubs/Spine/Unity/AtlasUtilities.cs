// Stand-in for spine-unity's AttachmentTools.AtlasUtilities: a Unity Sprite as a Spine atlas region on a
// page drawn with the given material (optionally with a premultiplied-alpha copy of its texture).
using UnityEngine;

namespace Spine.Unity.AttachmentTools
{
    public static class AtlasUtilities
    {
        public static AtlasRegion ToAtlasRegion(this Sprite s, Material material)
        {
            Texture2D tex = s.texture;
            Rect r = s.rect;
            int texWidth = tex != null ? tex.width : (int)r.width;
            int texHeight = tex != null ? tex.height : (int)r.height;
            var page = new AtlasPage { name = material.name, width = texWidth, height = texHeight, rendererObject = material };
            return new AtlasRegion
            {
                page = page,
                name = s.name,
                x = (int)r.x,
                y = texHeight - (int)r.y - (int)r.height,
                width = (int)r.width,
                height = (int)r.height,
                originalWidth = (int)r.width,
                originalHeight = (int)r.height,
                // Spine's v runs down the texture, Unity's y up.
                u = texWidth == 0 ? 0 : r.x / texWidth,
                u2 = texWidth == 0 ? 0 : r.xMax / texWidth,
                v = texHeight == 0 ? 0 : 1f - r.yMax / texHeight,
                v2 = texHeight == 0 ? 0 : 1f - r.y / texHeight
            };
        }

        /// <summary>Same region, on a copy of the sprite's texture whose colours are multiplied by their alpha.</summary>
        public static AtlasRegion ToAtlasRegionPMAClone(this Sprite s, Material materialPropertySource, TextureFormat textureFormat = TextureFormat.RGBA32, bool mipmaps = false)
        {
            Texture2D source = s.texture;
            var clone = new Texture2D(source.width, source.height, textureFormat, mipmaps) { name = source.name + "-pma-" };
            Color[] pixels = source.GetPixels();
            for (int i = 0; i < pixels.Length; i++)
            {
                Color c = pixels[i];
                pixels[i] = new Color(c.r * c.a, c.g * c.a, c.b * c.a, c.a);
            }
            clone.SetPixels(pixels);
            clone.Apply();
            var material = new Material(materialPropertySource) { mainTexture = clone };
            var sprite = Sprite.Create(clone, s.rect, new Vector2(s.pivot.x / s.rect.width, s.pivot.y / s.rect.height), s.pixelsPerUnit);
            sprite.name = s.name;
            return sprite.ToAtlasRegion(material);
        }
    }
}
