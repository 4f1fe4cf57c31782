/*
 * Extension and helper methods that shorten common Unity work: resetting transforms, changing
 * active state only when needed, reparenting, finding children, binding button clicks with
 * captured arguments, swapping an Image to another sprite of its atlas, adding EventTrigger
 * entries and reading anchored positions. The setters write into shared static scratch values, so
 * each write must be used before the next setter call overwrites it. The sprite lookup shares a
 * static path cache across all images.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Game.Asset;
using Game.Bussiness;

public static class ToLuaShortcut
{
    /// <summary>
    /// Scratch values reused by the methods here; because they are structs, assigning one to a
    /// Transform property copies its current contents.
    /// </summary>
    static Vector3 vector3_1 = new Vector3();
    static Vector3 vector3_2 = new Vector3();
    static Vector2 vector2 = new Vector2();
    static Color color = new Color();
    static Quaternion quaternion = new Quaternion();
    static void setVector2(float x, float y)
    {
        vector2.x = x;
        vector2.y = y;
    }

    static void setVector3_1(float x, float y, float z)
    {
        vector3_1.x = x;
        vector3_1.y = y;
        vector3_1.z = z;
    }

    static void setVector3_2(float x, float y, float z)
    {
        vector3_2.x = x;
        vector3_2.y = y;
        vector3_2.z = z;
    }

    static void setColor(float r, float g, float b, float a)
    {
        color.r = r;
        color.g = g;
        color.b = b;
        color.a = a;
    }

    public static void setQuaternion(float x, float y, float z, float w)
    {
        quaternion.x = x;
        quaternion.y = y;
        quaternion.z = z;
        quaternion.w = w;
    }

    /// <summary>
    /// Resets local rotation and position to zero and scale to one; vector3_1 is reused, so
    /// rotation and position must be assigned before it is set to (1, 1, 1).
    /// </summary>
    public static void Normalized(this Transform transform)
    {
        setVector3_1(0f, 0f, 0f);

        transform.localEulerAngles = vector3_1;
        transform.localPosition = vector3_1;
        setVector3_1(1, 1, 1);
        transform.localScale = vector3_1;
    }

    public static void Normalized(this GameObject gameObject)
    {
        Normalized(gameObject.transform);
    }

    /// <summary>
    /// Calls SetActive only when activeSelf differs from the request, so repeated calls with the
    /// same value do nothing. An object inactive only because of its parent still counts as active
    /// here.
    /// </summary>
    public static void SetSmartActive(this GameObject gameObject, bool active)
    {
        bool isActive = gameObject.activeSelf;
        if (!active && isActive)
        {
            gameObject.SetActive(false);
        }
        else if (active && !isActive)
        {
            gameObject.SetActive(true);
        }
    }

    public static void SetActive(this Transform transform, bool active)
    {
        transform.gameObject.SetActive(active);
    }

    public static void SetSmartActive(this Transform transform, bool active)
    {
        // Unlike the other overloads, this one returns quietly for a null Transform and tests the
        // GameObject with Unity's bool conversion, which is false for destroyed objects.
        if (transform == null)
        {
            return;
        }

        GameObject gameObject = transform.gameObject;
        if (gameObject)
        {
            bool isActive = gameObject.activeSelf;
            if (!active && isActive)
            {
                gameObject.SetActive(false);
            }
            else if (active && !isActive)
            {
                gameObject.SetActive(true);
            }
        }
    }

    public static void SetActive(this MaskableGraphic image, bool active)
    {
        image.gameObject.SetActive(active);
    }

    public static void SetSmartActive(this MaskableGraphic image, bool active)
    {
        GameObject gameObject = image.gameObject;
        bool isActive = gameObject.activeSelf;
        if (!active && isActive)
        {
            gameObject.SetActive(false);
        }
        else if (active && !isActive)
        {
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Reading .material gives this renderer its own material instance instead of editing the
    /// shared material.
    /// </summary>
    public static void SetTexture(this MeshRenderer meshRenderer, string name, Texture2D texture)
    {
        meshRenderer.material.SetTexture(name, texture);
    }

    public static void SetLocalScale(this MeshRenderer meshRenderer, float x, float y, float z)
    {
        setVector3_1(x, y, z);
        meshRenderer.transform.localScale = vector3_1;
    }

    public static void SetLocalPosition(this MeshRenderer meshRenderer, float x, float y, float z)
    {
        setVector3_1(x, y, z);
        meshRenderer.transform.localPosition = vector3_1;
    }


    public static void SetFloat(this MeshRenderer meshRenderer, string name, float value)
    {
        meshRenderer.material.SetFloat(name, value);
    }

    public static void SetActive(this Selectable button, bool active)
    {
        button.gameObject.SetActive(active);
    }

    public static void SetSmartActive(this Selectable button, bool active)
    {
        GameObject gameObject = button.gameObject;
        bool isActive = gameObject.activeSelf;
        if (!active && isActive)
        {
            gameObject.SetActive(false);
        }
        else if (active && !isActive)
        {
            gameObject.SetActive(true);
        }
    }

    public static void SetActive(this ScrollRect scroll, bool active)
    {
        scroll.gameObject.SetActive(active);
    }

    public static void SetSmartActive(this ScrollRect scroll, bool active)
    {
        GameObject gameObject = scroll.gameObject;
        bool isActive = gameObject.activeSelf;
        if (!active && isActive)
        {
            gameObject.SetActive(false);
        }
        else if (active && !isActive)
        {
            gameObject.SetActive(true);
        }
    }

    public static void SetActive(this Canvas canvas, bool active)
    {
        canvas.gameObject.SetActive(active);
    }

    public static void SetSmartActive(this Canvas canvas, bool active)
    {
        GameObject gameObject = canvas.gameObject;
        bool isActive = gameObject.activeSelf;
        if (!active && isActive)
        {
            gameObject.SetActive(false);
        }
        else if (active && !isActive)
        {
            gameObject.SetActive(true);
        }
    }

    public static void SetActive(this CanvasGroup canvas, bool active)
    {
        canvas.gameObject.SetActive(active);
    }

    public static void SetSmartActive(this CanvasGroup canvas, bool active)
    {
        GameObject gameObject = canvas.gameObject;
        bool isActive = gameObject.activeSelf;
        if (!active && isActive)
        {
            gameObject.SetActive(false);
        }
        else if (active && !isActive)
        {
            gameObject.SetActive(true);
        }
    }

    public static void SetParent(this GameObject gameObject, Transform parent)
    {
        // Passing false keeps the local position, rotation and scale relative to the new parent
        // rather than the world pose.
        gameObject.transform.SetParent(parent, false);
    }

    public static void SetParent(this GameObject gameObject, Transform parent, bool worldPositionStay)
    {
        gameObject.transform.SetParent(parent, worldPositionStay);
    }

    public static Transform Find(this Button button, string name)
    {
        return button.transform.Find(name);
    }

    public static Transform Find(this Image image, string name)
    {
        return image.transform.Find(name);
    }

    public static Transform Find(this Text text, string name)
    {
        return text.transform.Find(name);
    }

    /// <summary>
    /// Every SetClick overload first removes all runtime listeners, so each call replaces the
    /// previous handler instead of stacking; listeners set in the Inspector are persistent and
    /// RemoveAllListeners leaves them.
    /// </summary>
    public static void SetClick(this Button btn, UnityAction cb)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(cb);
    }

    public static void SetClick(this Button btn, UnityAction<int> cb, int arg1)
    {
        btn.onClick.RemoveAllListeners();
        // The arguments are captured when SetClick runs, so later changes to the caller's
        // variables do not reach the callback, although reference arguments still point to the
        // same object.
        btn.onClick.AddListener(() =>
        {
            cb(arg1);
        });
    }

    public static void SetClick(this Button btn, UnityAction<OptResult> cb, OptResult arg1)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            cb(arg1);
        });
    }

    public static void SetClick(this Button btn, UnityAction<RampartSkillInfo> cb, RampartSkillInfo arg1)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            cb(arg1);
        });
    }

    public static void SetClick(this Button btn, UnityAction<LizardDetailMonsterItem, int> cb, LizardDetailMonsterItem arg1, int arg2)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            cb(arg1, arg2);
        });
    }

    public static void SetClick(this Button btn, UnityAction<GroupIndexMountSkillInfo> cb, GroupIndexMountSkillInfo arg1)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            cb(arg1);
        });
    }

    public static void SetClick(this Button btn, UnityAction<bool, BattleRogueItem> cb, bool arg1, BattleRogueItem arg2)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            cb(arg1, arg2);
        });
    }

    public static void SetClick(this Button btn, UnityAction<bool> cb, bool arg1)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            cb(arg1);
        });
    }

    public static void SetClick(this Button btn, UnityAction<string> cb, string arg1)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            cb(arg1);
        });
    }

    public static void SetClick(this Button btn, UnityAction<int, int> cb, int arg1, int arg2)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            cb(arg1, arg2);
        });
    }

    public static void SetClick(this Button btn, UnityAction<bool, int, int> cb, bool arg1, int arg2, int arg3)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            cb(arg1, arg2, arg3);
        });
    }

    public static void SetClick(this Button btn, UnityAction<bool, object> cb, bool arg1, object arg2)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            cb(arg1, arg2);
        });
    }

    public static void SetClick(this Button btn, UnityAction<RectTransform, int> cb, RectTransform arg1, int arg2)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            cb(arg1, arg2);
        });
    }

    public static void SetClick(this Button btn, UnityAction<RectTransform, string> cb, RectTransform arg1, string arg2)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            cb(arg1, arg2);
        });
    }

    /// <summary>
    /// Maps an atlas key, the image's materialKey, to the folder path cut from a sprite key;
    /// entries are added on the first successful lookup and never removed.
    /// </summary>
    private static Dictionary<string, string> atlasPaths = new Dictionary<string, string>();
    /// <summary>
    /// First asks GetMultipleSprite for the sprite. If that returns null, it loads the named
    /// sub-object from the atlas's physical path and stores it with SetMultipleSprite. A missing
    /// key, path or asset returns without changing the image, which also skips SetNativeSize.
    /// </summary>
    public static void SetSpriteSameAtlas(this Image image, string name, bool nativeSize = false)
    {
        var sprite = image.GetMultipleSprite(name);
        if (sprite != null)
        {
            image.sprite = sprite;
        }
        else
        {
            string atlasKey = image.materialKey;
            if (string.IsNullOrEmpty(atlasKey)) return;

            string physicalPath = GetPhysicalPath(atlasKey, image.spriteKey);
            if (physicalPath == null) return;

            UnityEngine.Object subObject = AssetManager.GetSubObjectByPhysicalPath(physicalPath, name);
            if (subObject == null) return;

            // 更新缓存
            image.sprite = (Sprite)subObject;
            image.SetMultipleSprite(name, (Sprite)subObject);
        }

        if (nativeSize)
            image.SetNativeSize();
    }

    /// <summary>
    /// A cached path for atlasKey is returned even when a different spriteKey is passed.
    /// </summary>
    private static string GetPhysicalPath(string atlasKey, string spriteKey)
    {
        // 缓存优先
        if (atlasPaths.TryGetValue(atlasKey, out var cachedPath))
            return cachedPath;

        // Uses the first occurrence of the marker; without it null is returned and nothing is
        // cached, so a later call tries again.
        int pos = spriteKey.IndexOf("folderSprite");
        if (pos == -1) return null;

        // Keeps everything before the marker plus its first six characters, e.g.
        // "a/b/folderSprite/x" has pos 4 and yields "a/b/folder".
        string path = spriteKey.Substring(0, pos + 5 + 1);
        atlasPaths[atlasKey] = path; // 更新缓存
        return path;
    }

    /// <summary>
    /// Creates a new entry for the event type, wraps cb as its listener and appends it to
    /// self.triggers, then returns that entry; each call adds another entry, even for the same
    /// type.
    /// </summary>
    public static EventTrigger.Entry AddEvent(this EventTrigger self, EventTriggerType eventType, Action<BaseEventData> cb)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();

        entry.eventID = eventType;
        entry.callback.AddListener(delegate (BaseEventData pointerData)
        {
            cb(pointerData);
        });

        self.triggers.Add(entry);
        return entry;
    }

    /// <summary>
    /// Returns the 2D anchoredPosition widened to a Vector3 with z 0 for a RectTransform, and null
    /// for a plain Transform.
    /// </summary>
    public static Vector3? GetAnchoredPosition(this Transform transform)
    {
        if (transform is RectTransform rect)
            return rect.anchoredPosition;

        return null;
    }
}
