using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A RawImage whose texture is loaded by path when asked (for a dynamic atlas of size spec under the
/// atlas key, or atlasName). The load answers through OnGetImageCallBack, or OnGetMaterialCallBack
/// when the picture comes as a material, with the path it was for; an answer for a path no longer
/// current is dropped, so only the last SetImage shows. inUVRect picks the part of the picture to
/// show, in fractions of it.
/// </summary>
public class UIDynamicRawImage : RawImage
{
    public DynamicAtlasSpec spec = DynamicAtlasSpec.Size_1024;
    public string atlasName;
    public string currentPath;

    private string atlasKey;
    private bool autoNativeSize;
    private UnityAction<RawImage> callback;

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

    public void SetImage(string path, bool autoNativeSize, Rect inUVRect, UnityAction<RawImage> cb = null)
    {
        currentPath = path;
        this.autoNativeSize = autoNativeSize;
        callback = cb;
        UIDynamicImage.Load(path, inUVRect, OnGetImageCallBack);
    }

    public void SimpleSetImage(string path, bool nativeSize, UnityAction<RawImage> cb = null)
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
        Show(tex, texRect);
    }

    /// <summary>The answer of a load as a material: matRect is the part of its texture (in pixels) that path is.</summary>
    public void OnGetMaterialCallBack(Sprite inSprite, Material mat, Rect matRect, string path)
    {
        if (path != currentPath)
        {
            return;
        }
        material = mat;
        Show(mat != null ? mat.mainTexture : null, matRect);
    }

    private void Show(Texture tex, Rect texRect)
    {
        texture = tex;
        if (tex != null && tex.width > 0 && tex.height > 0)
        {
            uvRect = new Rect(texRect.x / tex.width, texRect.y / tex.height, texRect.width / tex.width, texRect.height / tex.height);
        }
        if (autoNativeSize)
        {
            SetNativeSize();
        }
        UnityAction<RawImage> cb = callback;
        callback = null;
        if (cb != null)
        {
            cb(this);
        }
    }
}
