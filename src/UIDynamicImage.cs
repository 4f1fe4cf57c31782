using Game.Asset;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// An Image whose picture is loaded by path when asked (for a dynamic atlas of size spec under the
/// atlas key). The load answers through OnGetImageCallBack with the path it was for; an answer for
/// a path no longer current is dropped, so only the last SetImage shows. inUVRect picks the part of
/// the picture to show, in fractions of it.
/// </summary>
public class UIDynamicImage : Image
{
    public DynamicAtlasSpec spec = DynamicAtlasSpec.Size_1024;
    public string currentPath;

    private string atlasKey;
    private bool autoNativeSize;
    private UnityAction<Image> callback;

    public void SetSpec(DynamicAtlasSpec inSpec)
    {
        spec = inSpec;
    }

    public DynamicAtlasSpec GetSpec()
    {
        return spec;
    }

    public void SetAtlasKey(string inAtlasKey)
    {
        atlasKey = inAtlasKey;
    }

    public string GetAtlasKey()
    {
        return atlasKey;
    }

    public void SetImage(string path, bool autoNativeSize, Rect inUVRect, UnityAction<Image> cb = null)
    {
        currentPath = path;
        this.autoNativeSize = autoNativeSize;
        callback = cb;
        Load(path, inUVRect, OnGetImageCallBack);
    }

    /// <summary>
    /// Loads the picture at path (a sprite or a texture) and hands answer the sprite, its texture, the
    /// part inUVRect of it in pixels, and path. Shared with UIDynamicRawImage.
    /// </summary>
    internal static void Load(string path, Rect inUVRect, System.Action<Sprite, Texture, Rect, string> answer)
    {
        AssetManager.GetGameObject(path, ETaskPriority.Critical, obj =>
        {
            Sprite loaded = obj as Sprite;
            Texture tex = loaded != null ? loaded.texture : obj as Texture;
            Rect texRect = tex == null ? default(Rect)
                : new Rect(inUVRect.x * tex.width, inUVRect.y * tex.height, inUVRect.width * tex.width, inUVRect.height * tex.height);
            answer(loaded, tex, texRect, path);
        });
    }

    public void SimpleSetImage(string path, bool nativeSize, UnityAction<Image> cb = null)
    {
        SetImage(path, nativeSize, new Rect(0f, 0f, 1f, 1f), cb);
    }

    /// <summary>The answer of a load: texRect is the part of tex (in pixels) that path is.</summary>
    public void OnGetImageCallBack(Sprite inSprite, Texture tex, Rect texRect, string path)
    {
        if (path != currentPath)
        {
            return;
        }
        Texture2D tex2D = tex as Texture2D;
        if (tex2D != null && (inSprite == null || inSprite.rect != texRect))
        {
            inSprite = Sprite.Create(tex2D, texRect, new Vector2(0.5f, 0.5f));
        }
        sprite = inSprite;
        if (autoNativeSize)
        {
            SetNativeSize();
        }
        UnityAction<Image> cb = callback;
        callback = null;
        if (cb != null)
        {
            cb(this);
        }
    }
}
