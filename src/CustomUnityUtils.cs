/*
 * Static helpers, marked [CustomLuaClass], that change Unity transforms, colors, UI components,
 * particle effects, Spine skeletons and combined meshes from plain float, int and string
 * arguments. Most setters fill a shared static scratch field (vector3_1, vector2, color or
 * quaternion) and then assign it to a Unity property. Some members need setup first: Initialize
 * supplies the LuaState for the ById setters, SetBattleCamera supplies the camera for
 * WorldToUIPointSingle, InitRoadCell must precede CombineRoadMeshes, and InitPreviewCell must
 * precede CombinetPreviewMeshes. The rest covers component lookup and creation, synthetic pointer
 * events, instantiation with auto-releaser bookkeeping, Android display queries and timing
 * helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using LitJson;
using LuaInterface;
using Game.Asset;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.Universal;
using Coffee.UIExtensions;
using Game.Logic;
using Game;
using Spine;
using Spine.Unity;

[CustomLuaClass]
public static class CustomUnityUtils
{
    public static int Version = 1001;

    /// <summary>
    /// Resolved once in the static initializer, so these layer names must exist in the project's
    /// layer settings. LayerMask.NameToLayer returns -1 for a missing name, and that -1 would then
    /// be passed on to CSLayerUtils.TranslateLayer.
    /// </summary>
    private static int customLayer3 = LayerMask.NameToLayer("CustomLayer3");
    private static int customLayer5 = LayerMask.NameToLayer("CustomLayer5");
    private static int customLayer9 = LayerMask.NameToLayer("CustomLayer9");
    /// <summary>
    /// Maps an effect node's name to a role: "top" gives 1 and "bottom" gives -1.
    /// ChangeEffectLayers looks names up here by exact, case-sensitive match, so a node named "Top"
    /// falls through to the default branch.
    /// </summary>
    private static Dictionary<string, int> dicEffectNodeNameToInt = new Dictionary<string, int>
    {
        { "top", 1 },
        { "bottom", -1 },
    };

    /// <summary>
    /// Scratch values reused by the setters below. A helper fills a field, then the caller assigns
    /// the struct to a Unity property, which copies it. The content is only meaningful until the
    /// next setter overwrites it, so no code should rely on these fields across calls.
    /// </summary>
    private static Vector3 vector3_1;
    private static Vector3 vector3_2;
    private static Vector2 vector2;
    private static Color color;
    private static Quaternion quaternion;

    /// <summary>
    /// One stopwatch shared by WatchStart and WatchStop. Starting a second measurement before the
    /// first is stopped discards the first.
    /// </summary>
    private static Stopwatch watch = new Stopwatch();

    /// <summary>
    /// Null until Initialize runs. SetPositionById and SetLocalPositionById read from it without a
    /// check, so Initialize has to be called before either of them.
    /// </summary>
    private static LuaState luaState;

    /// <summary>
    /// Holds the last non-null camera passed to SetBattleCamera. WorldToUIPointSingle reads it
    /// without a check, so SetBattleCamera must have run first.
    /// </summary>
    private static Camera battleCamera;

    public static void Initialize()
    {
        luaState = GameContext.GetInstance().LuaState;
    }

    /// <summary>
    /// Applies the common LeanTween options in one call. The delay is set only when it is positive,
    /// so 0 or a negative value leaves the descriptor's existing delay. The int ease is cast
    /// straight to LeanTweenType, so the caller must pass that enum's numeric value. The callback
    /// becomes the completion handler.
    /// </summary>
    public static void SetTweenCompleted(LTDescr tween, int ease, bool ignoreTimeScale, float delay, Action callback)
    {
        if (delay > 0)
            tween.setDelay(delay);
        tween.setEase((LeanTweenType)ease);
        tween.setIgnoreTimeScale(ignoreTimeScale);
        tween.setOnComplete(callback);
    }

    #region 工具
    /// <summary>
    /// GameObject.Find searches only active objects, accepts a slash-separated path and returns
    /// null when nothing matches.
    /// </summary>
    public static GameObject FindGameObject(string name)
    {
        return GameObject.Find(name);
    }
    /// <summary>
    /// Transform.Find searches only below this transform, and a "a/b" path walks deeper. A missing
    /// child gives null instead of an exception.
    /// </summary>
    public static GameObject FindNodeGameObject(this Transform transform, string name)
    {
        Transform _trans = transform.Find(name);
        if (_trans != null) return _trans.gameObject;
        return null;
    }
    /// <summary>
    /// Uses Unity's overloaded equality, so an object that has been destroyed but is still
    /// referenced reports true, just like a real null.
    /// </summary>
    public static bool IsNull(UnityEngine.Object gameObject)
    {
        return gameObject == null;
    }
    public static bool IsUnityObject(System.Object obj)
    {
        return (obj is UnityEngine.Object);
    }
    /// <summary>
    /// Compares the exact runtime type, so a subclass does not count. obj must not be null, because
    /// GetType would throw.
    /// </summary>
    public static bool IsUnityGameObject(System.Object obj)
    {
        return obj.GetType() == Il2cppType.TypeOfGameObject;
    }
    /// <summary>
    /// Accepts exactly Transform or RectTransform. It has the same non-null precondition as
    /// IsUnityGameObject.
    /// </summary>
    public static bool IsTransform(System.Object obj)
    {
        Type objType = obj.GetType();
        return (objType == Il2cppType.TypeOfTransform || objType == typeof(RectTransform));
    }

    /// <summary>
    /// Sets the layer on this object, then recurses depth-first into every child, active or not, so
    /// the whole subtree ends up on targetLayer. The childCount check only lets leaves return
    /// early.
    /// </summary>
    public static void ChangeLayers(this GameObject gameObject, int targetLayer)
    {
        gameObject.layer = targetLayer;
        Transform objTransform = gameObject.transform;
        int childCount = objTransform.childCount;
        if (childCount <= 0) return;
        for (int i = 0; i < childCount; i++)
        {
            ChangeLayers(objTransform.GetChild(i).gameObject, targetLayer);
        }
    }
    /// <summary>
    /// First pass of effect layering. The layer is translated for groupIndex and applied to this
    /// node. If the node is named "top" or "bottom", its local Y moves to the matching offset
    /// divided by effectScale, and its subtree goes to the bool overload. Any other node passes the
    /// same offsets on to its children. Example: with topOffsetY 2 and effectScale 0.5, a "top"
    /// node ends at local Y 4 and keeps its X and Z.
    /// </summary>
    public static void ChangeEffectLayers(int groupIndex, GameObject gameObject, int targetLayer, float topOffsetY, float bottomOffsetY, float effectScale)
    {
        targetLayer = CSLayerUtils.TranslateLayer(targetLayer, groupIndex);
        gameObject.layer = targetLayer;
        Transform objTransform = gameObject.transform;

        int childCount = objTransform.childCount;
        // A leaf returns before the name lookup. A childless node named "top" or "bottom"
        // therefore gets the translated layer but no Y offset.
        if (childCount <= 0) return;
        int outValue;
        bool isFind = dicEffectNodeNameToInt.TryGetValue(gameObject.name, out outValue);
        bool isTop = isFind && outValue == 1;
        bool isBottom = isFind && outValue == -1;

        Vector3 objPosition = objTransform.localPosition;
        if (isTop)
        {
            SetLocalPosition(objTransform, objPosition.x, topOffsetY / effectScale, objPosition.z);
        }
        else if (isBottom)
        {
            SetLocalPosition(objTransform, objPosition.x, bottomOffsetY / effectScale, objPosition.z);
        }

        // Non-short-circuit OR, which behaves like || here because both bools are already
        // computed. Once a marker node is found, the offsets are no longer passed down, so a
        // nested "top" or "bottom" below it is not repositioned.
        if (isTop | isBottom)
        {
            for (int i = 0; i < childCount; i++)
            {
                ChangeEffectLayers(groupIndex, objTransform.GetChild(i).gameObject, targetLayer, isTop, isBottom);
            }
        }
        else
        {
            for (int i = 0; i < childCount; i++)
            {
                ChangeEffectLayers(groupIndex, objTransform.GetChild(i).gameObject, targetLayer, topOffsetY, bottomOffsetY, effectScale);
            }
        }
    }
    /// <summary>
    /// Subtree pass under a marker node. "top" subtrees go to CustomLayer5 and "bottom" subtrees to
    /// CustomLayer3, each translated for groupIndex. With both flags false, the incoming
    /// targetLayer is used unchanged. The flags are passed down, so every descendant ends up on the
    /// same layer.
    /// </summary>
    public static void ChangeEffectLayers(int groupIndex, GameObject gameObject, int targetLayer, bool isTop, bool isBottom)
    {
        if (isTop)
        {
            targetLayer = CSLayerUtils.TranslateLayer(customLayer5, groupIndex);
        }
        else if (isBottom)
        {
            targetLayer = CSLayerUtils.TranslateLayer(customLayer3, groupIndex);
        }
        gameObject.layer = targetLayer;
        Transform objTransform = gameObject.transform;
        int childCount = objTransform.childCount;
        if (childCount <= 0) return;
        for (int i = 0; i < childCount; i++)
        {
            ChangeEffectLayers(groupIndex, objTransform.GetChild(i).gameObject, targetLayer, isTop, isBottom);
        }
    }

    /// <summary>
    /// Plays only when gameObject is activeSelf, not activeInHierarchy, so an active child under an
    /// inactive parent still calls Play. The animator may belong to a different object from the one
    /// checked. A null gameObject skips the call.
    /// </summary>
    public static void PlayAnimator(GameObject gameObject, Animator animator, string animName)
    {
        if (gameObject != null && gameObject.activeSelf)
        {
            animator.Play(animName);
        }
    }
    /// <summary>
    /// Uses the same guard as PlayAnimator. blendTime is given in seconds, not as a fraction of the
    /// state's length.
    /// </summary>
    public static void CrossFadeInFixedTime(this GameObject gameObject, Animator animator, string animName, float blendTime)
    {
        if (gameObject != null && gameObject.activeSelf)
        {
            animator.CrossFadeInFixedTime(animName, blendTime);
        }
    }

    /// <summary>
    /// SetParent without a flag keeps the world pose. ToLuaShortcut.Normalized is then applied to
    /// the reparented transform.
    /// </summary>
    public static void SetParentNormalized(this Transform transform, Transform parent)
    {
        transform.SetParent(parent);
        ToLuaShortcut.Normalized(transform);
    }
    /// <summary>
    /// worldPositionStays is passed through before the same ToLuaShortcut.Normalized call.
    /// </summary>
    public static void SetParentNormalizedStays(Transform transform, Transform parent, bool worldPositionStays)
    {
        transform.SetParent(parent, worldPositionStays);
        ToLuaShortcut.Normalized(transform);
    }
    /// <summary>
    /// After reparenting and ToLuaShortcut.Normalized, ChangeLayers moves the whole subtree to
    /// targetLayer.
    /// </summary>
    public static void SetParentNormalizedLayer(this Transform transform, Transform parent, int targetLayer)
    {
        transform.SetParent(parent);
        ToLuaShortcut.Normalized(transform);
        ChangeLayers(transform.gameObject, targetLayer);
    }

    /// <summary>
    /// Reparents while keeping the world pose, then overwrites local rotation with zero, scale with
    /// one and position with (x, y, z). The result under parent therefore does not depend on where
    /// the object was before. With the default arguments it sits exactly at the parent's origin.
    /// </summary>
    public static void SetParentNormalizedPosition(this Transform transform, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        transform.SetParent(parent);
        SetLocalEulerAngles(transform, 0, 0, 0);
        SetLocalScale(transform, 1, 1, 1);
        SetLocalPosition(transform, x, y, z);
    }
    /// <summary>
    /// Performs the same reset but positions through the anchored position, whose z is set to 0.
    /// The cast throws if transform is a plain Transform rather than a RectTransform.
    /// </summary>
    public static void SetParentNormalizedAnchoredPosition(Transform transform, Transform parent, float x, float y)
    {
        transform.SetParent(parent);
        SetLocalEulerAngles(transform, 0, 0, 0);
        SetLocalScale(transform, 1, 1, 1);
        SetAnchoredPosition((RectTransform)transform, x, y);
    }
    /// <summary>
    /// scaleZ defaults to 1, so callers can size only X and Y. The position ends at the parent's
    /// origin.
    /// </summary>
    public static void SetParentNormalizedScale(this Transform transform, Transform parent, float scaleX, float scaleY, float scaleZ = 1)
    {
        transform.SetParent(parent);
        SetLocalEulerAngles(transform, 0, 0, 0);
        SetLocalScale(transform, scaleX, scaleY, scaleZ);
        SetLocalPosition(transform, 0, 0, 0);
    }
    /// <summary>
    /// Does the same as SetParentNormalizedScale, then moves the whole subtree to targetLayer.
    /// </summary>
    public static void SetParentNormalizedLayerAndScale(this Transform transform, Transform parent, int targetLayer, float scaleX, float scaleY, float scaleZ)
    {
        transform.SetParent(parent);
        SetLocalEulerAngles(transform, 0, 0, 0);
        SetLocalScale(transform, scaleX, scaleY, scaleZ);
        SetLocalPosition(transform, 0, 0, 0);
        ChangeLayers(transform.gameObject, targetLayer);
    }
    public static void SetParentNormalizedPositionAndScale(this Transform transform, Transform parent, float x, float y, float z, float scaleX, float scaleY, float scaleZ)
    {
        transform.SetParent(parent);
        SetLocalEulerAngles(transform, 0, 0, 0);
        SetLocalScale(transform, scaleX, scaleY, scaleZ);
        SetLocalPosition(transform, x, y, z);
    }

    /// <summary>
    /// The four values are stored as raw quaternion components without normalization, so the caller
    /// must supply a unit quaternion. The default w = 1 makes (0, 0, 0) the identity rotation.
    /// </summary>
    public static void SetRotation(this Transform transform, float x, float y, float z, float w = 1)
    {
        setQuaternion(x, y, z, w);
        transform.rotation = quaternion;
    }
    /// <summary>
    /// Setting forward rotates the transform so that its Z axis points along (x, y, z). A zero
    /// vector gives it no direction to turn to.
    /// </summary>
    public static void SetForward(Transform transform, float x, float y, float z)
    {
        setVector3_1(x, y, z);
        transform.forward = vector3_1;
    }
    public static void SetPosition(this Transform transform, float x, float y, float z)
    {
        setVector3_1(x, y, z);
        transform.position = vector3_1;
    }
    public static void SetLocalPosition(this Transform transform, float x, float y, float z)
    {
        setVector3_1(x, y, z);
        transform.localPosition = vector3_1;
    }
    /// <summary>
    /// Reads the current local position and replaces only X. The Y and Z variants below follow the
    /// same pattern.
    /// </summary>
    public static void SetLocalPositionX(this Transform transform, float x)
    {
        setVector3_1(x, transform.localPosition.y, transform.localPosition.z);
        transform.localPosition = vector3_1;
    }
    public static void SetLocalPositionY(this Transform transform, float y)
    {
        setVector3_1(transform.localPosition.x, y, transform.localPosition.z);
        transform.localPosition = vector3_1;
    }
    public static void SetLocalPositionZ(Transform transform, float z)
    {
        setVector3_1(transform.localPosition.x, transform.localPosition.y, z);
        transform.localPosition = vector3_1;
    }
    /// <summary>
    /// Resolves the transform from luaState by its id through GetObject&lt;Transform&gt;, so
    /// Initialize must have run. The transform then gets the world position (x, y, z).
    /// </summary>
    public static void SetPositionById(int transformId, float x, float y, float z)
    {
        Transform transform = luaState.GetObject<Transform>(transformId);
        setVector3_1(x, y, z);
        transform.position = vector3_1;
    }
    public static void SetLocalPositionById(int transformId, float x, float y, float z)
    {
        Transform transform = luaState.GetObject<Transform>(transformId);
        setVector3_1(x, y, z);
        transform.localPosition = vector3_1;
    }
    /// <summary>
    /// The only setter here with a null guard. A null or destroyed transform is skipped silently.
    /// </summary>
    public static void SetLocalScale(this Transform transform, float x, float y, float z)
    {
        if (transform == null) return;
        setVector3_1(x, y, z);
        transform.localScale = vector3_1;
    }
    /// <summary>
    /// Negating X mirrors the object, and applying it twice restores the original scale. The FlipY
    /// variant negates Y in the same way.
    /// </summary>
    public static void SetLocalScaleFlipX(Transform transform)
    {
        Vector3 scale = transform.localScale;
        setVector3_1(scale.x * -1, scale.y, scale.z);
        transform.localScale = vector3_1;
    }
    public static void SetLocalScaleFlipY(Transform transform)
    {
        Vector3 scale = transform.localScale;
        setVector3_1(scale.x, scale.y * -1, scale.z);
        transform.localScale = vector3_1;
    }
    public static void SetLocalScaleSingle(this Transform transform, float value)
    {
        setVector3_1(value, value, value);
        transform.localScale = vector3_1;
    }
    public static float GetLocalScaleX(Transform transform)
    {
        return transform.localScale.x;
    }
    public static float GetLocalScaleY(Transform transform)
    {
        return transform.localScale.y;
    }
    public static float GetLocalScaleZ(Transform transform)
    {
        return transform.localScale.z;
    }
    public static void SetLocalPositionSingle(Transform transform, float value)
    {
        setVector3_1(value, value, value);
        transform.localPosition = vector3_1;
    }
    public static void SetLocalEulerAnglesSingle(Transform transform, float value)
    {
        setVector3_1(value, value, value);
        transform.localEulerAngles = vector3_1;
    }
    public static void SetEulerAngles(this Transform transform, float x, float y, float z)
    {
        setVector3_1(x, y, z);
        transform.eulerAngles = vector3_1;
    }
    public static void SetLocalEulerAngles(this Transform transform, float x, float y, float z)
    {
        setVector3_1(x, y, z);
        transform.localEulerAngles = vector3_1;
    }
    /// <summary>
    /// Writes anchoredPosition3D with z forced to 0, so any existing Z offset on the RectTransform
    /// is cleared.
    /// </summary>
    public static void SetAnchoredPosition(this RectTransform transform, float x, float y)
    {
        setVector3_1(x, y, 0);
        transform.anchoredPosition3D = vector3_1;
    }
    /// <summary>
    /// The Vector3 getter is narrowed to a Vector2, which drops z, and the write sets z to 0. Only
    /// X changes within the 2D anchored position.
    /// </summary>
    public static void SetAnchoredPositionX(this RectTransform transform, float x)
    {
        Vector2 anchoredPos = transform.anchoredPosition3D;
        setVector3_1(x, anchoredPos.y, 0);
        transform.anchoredPosition3D = vector3_1;
    }
    public static void SetAnchoredPositionY(this RectTransform transform, float y)
    {
        Vector2 anchoredPos = transform.anchoredPosition3D;
        setVector3_1(anchoredPos.x, y, 0);
        transform.anchoredPosition3D = vector3_1;
    }
    public static void SetPivot(RectTransform transform, float x, float y)
    {
        setVector2(x, y);
        transform.pivot = vector2;
    }
    public static void SetSizeDelta(this RectTransform transform, float x, float y)
    {
        setVector2(x, y);
        transform.sizeDelta = vector2;
    }
    /// <summary>
    /// Keeps the current height and changes only the width. SetSizeDeltaHeight keeps the width
    /// instead.
    /// </summary>
    public static void SetSizeDeltaWidth(this RectTransform transform, float x)
    {
        Vector2 size = transform.sizeDelta;
        setVector2(x, size.y);
        transform.sizeDelta = vector2;
    }
    public static void SetSizeDeltaHeight(this RectTransform transform, float y)
    {
        Vector2 size = transform.sizeDelta;
        setVector2(size.x, y);
        transform.sizeDelta = vector2;
    }
    public static void SetAnchorMin(RectTransform transform, float x, float y)
    {
        setVector2(x, y);
        transform.anchorMin = vector2;
    }
    public static void SetAnchorMax(RectTransform transform, float x, float y)
    {
        setVector2(x, y);
        transform.anchorMax = vector2;
    }
    public static void SetAnchorMinAndMax(RectTransform transform, float x1, float y1, float x2, float y2)
    {
        SetAnchorMin(transform, x1, y1);
        SetAnchorMax(transform, x2, y2);
    }

    /// <summary>
    /// Components are used exactly as given and are not clamped here. The Image, Text, TextMesh and
    /// OutlineEx setters below share the same scratch color.
    /// </summary>
    public static void SetSpriteRendererColor(this SpriteRenderer render, float r, float g, float b, float a)
    {
        setColor(r, g, b, a);
        render.color = color;
    }
    public static void SetImageColor(Image image, float r, float g, float b, float a)
    {
        setColor(r, g, b, a);
        image.color = color;
    }
    public static void SetTextColor(Text text, float r, float g, float b, float a)
    {
        setColor(r, g, b, a);
        text.color = color;
    }
    public static void SetTextMeshColor(TextMesh text, float r, float g, float b, float a)
    {
        setColor(r, g, b, a);
        text.color = color;
    }
    public static void SetOutlineColor(OutlineEx outline, float r, float g, float b, float a)
    {
        setColor(r, g, b, a);
        outline.OutlineColor = color;
    }

    /// <summary>
    /// GameObject counterparts of the Transform setters, reached through gameObject.transform.
    /// </summary>
    public static void SetObjLocalPosition(this GameObject gameObject, float x, float y, float z)
    {
        setVector3_1(x, y, z);
        gameObject.transform.localPosition = vector3_1;
    }
    public static void SetObjLocalScale(this GameObject gameObject, float x, float y, float z)
    {
        setVector3_1(x, y, z);
        gameObject.transform.localScale = vector3_1;
    }
    public static void SetObjLocalScaleFlipX(GameObject gameObject)
    {
        Vector3 scale = gameObject.transform.localScale;
        setVector3_1(scale.x * -1, scale.y, scale.z);
        gameObject.transform.localScale = vector3_1;
    }
    public static void SetObjLocalScaleFlipY(GameObject gameObject)
    {
        Vector3 scale = gameObject.transform.localScale;
        setVector3_1(scale.x, scale.y * -1, scale.z);
        gameObject.transform.localScale = vector3_1;
    }
    public static void SetObjLocalEulerAngles(this GameObject gameObject, float x, float y, float z)
    {
        setVector3_1(x, y, z);
        gameObject.transform.localEulerAngles = vector3_1;
    }
    /// <summary>
    /// Snaps srcTransform onto destTransform's world position, then shifts it by (offsetX, offsetY)
    /// in local space, that is, in the units of srcTransform's parent.
    /// </summary>
    public static void SynTransformPosition(RectTransform srcTransform, RectTransform destTransform, float offsetX, float offsetY)
    {
        srcTransform.position = destTransform.position;
        srcTransform.localPosition += new Vector3(offsetX, offsetY, 0);
    }

    /// <summary>
    /// These helpers only write fields. Nothing takes effect until a caller assigns the field to a
    /// Unity property.
    /// </summary>
    private static void setVector2(float x, float y)
    {
        vector2.x = x;
        vector2.y = y;
    }
    private static void setVector3_1(float x, float y, float z)
    {
        vector3_1.x = x;
        vector3_1.y = y;
        vector3_1.z = z;
    }
    private static void setVector3_2(float x, float y, float z)
    {
        vector3_2.x = x;
        vector3_2.y = y;
        vector3_2.z = z;
    }
    private static void setColor(float r, float g, float b, float a)
    {
        color.r = r;
        color.g = g;
        color.b = b;
        color.a = a;
    }
    /// <summary>
    /// Public, unlike the vector helpers. SetRotation reads the quaternion field right after
    /// calling it.
    /// </summary>
    public static void setQuaternion(float x, float y, float z, float w)
    {
        quaternion.x = x;
        quaternion.y = y;
        quaternion.z = z;
        quaternion.w = w;
    }
    #endregion

    #region 自定义事件
    /// <summary>
    /// ExecuteEvents.Execute sends the event only to handlers on clickObj itself, with no bubbling
    /// to its parents. It returns whether a handler ran, and that result is dropped here.
    /// </summary>
    public static void PointerDownHandler(GameObject clickObj, PointerEventData pointerEventData)
    {
        ExecuteEvents.Execute(clickObj, pointerEventData, ExecuteEvents.pointerDownHandler);
    }
    public static void PointerUpHandler(GameObject clickObj, PointerEventData pointerEventData)
    {
        ExecuteEvents.Execute(clickObj, pointerEventData, ExecuteEvents.pointerUpHandler);
    }
    public static void PointerClickHandler(GameObject clickObj, PointerEventData pointerEventData)
    {
        ExecuteEvents.Execute(clickObj, pointerEventData, ExecuteEvents.pointerClickHandler);
    }
    /// <summary>
    /// The overloads without event data build a fresh PointerEventData on EventSystem.current, so
    /// position, delta and button keep their default values. They need an active EventSystem.
    /// </summary>
    public static void PointerClickHandler(GameObject clickObj)
    {
        ExecuteEvents.Execute(clickObj, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
    }
    public static void PointerIntializePotentialDragHandler(GameObject clickObj, PointerEventData pointerEventData)
    {
        ExecuteEvents.Execute(clickObj, pointerEventData, ExecuteEvents.initializePotentialDrag);
    }
    public static void PointerIntializePotentialDragHandler(GameObject clickObj)
    {
        ExecuteEvents.Execute(clickObj, new PointerEventData(EventSystem.current), ExecuteEvents.initializePotentialDrag);
    }
    public static void PointerBeginDragHandler(GameObject clickObj, PointerEventData pointerEventData)
    {
        ExecuteEvents.Execute(clickObj, pointerEventData, ExecuteEvents.beginDragHandler);
    }
    public static void PointerBeginDragHandler(GameObject clickObj)
    {
        ExecuteEvents.Execute(clickObj, new PointerEventData(EventSystem.current), ExecuteEvents.beginDragHandler);
    }
    public static void PointerDragHandler(GameObject clickObj, PointerEventData pointerEventData)
    {
        ExecuteEvents.Execute(clickObj, pointerEventData, ExecuteEvents.dragHandler);
    }
    public static void PointerDragHandler(GameObject clickObj)
    {
        ExecuteEvents.Execute(clickObj, new PointerEventData(EventSystem.current), ExecuteEvents.dragHandler);
    }
    public static void PointerEndDragHandler(GameObject clickObj, PointerEventData pointerEventData)
    {
        ExecuteEvents.Execute(clickObj, pointerEventData, ExecuteEvents.endDragHandler);
    }
    public static void PointerEndDragHandler(GameObject clickObj)
    {
        ExecuteEvents.Execute(clickObj, new PointerEventData(EventSystem.current), ExecuteEvents.endDragHandler);
    }
    #endregion

    /// <summary>
    /// These lookups return null when the component is absent and never add one.
    /// </summary>
    public static AssetAutoReleaser GetAssetAutoReleaserComponent(this GameObject gameObject)
    {
        return gameObject.GetComponent<AssetAutoReleaser>();
    }
    public static AssetAutoReleaser GetAssetAutoReleaserTransform(Transform transform)
    {
        return transform.GetComponent<AssetAutoReleaser>();
    }
    public static IconAutoReleaser GetIconAutoReleaserComponent(GameObject gameObject)
    {
        return gameObject.GetComponent<IconAutoReleaser>();
    }
    public static IconAutoReleaser GetIconAutoReleaserTransform(Transform transform)
    {
        return transform.GetComponent<IconAutoReleaser>();
    }
    /// <summary>
    /// Get-or-add: a second call returns the existing AssetAutoReleaser instead of adding another.
    /// AddIconAutoReleaser and AddUIShiny follow the same pattern.
    /// </summary>
    public static AssetAutoReleaser AddAssetAutoReleaser(GameObject gameObject)
    {
        AssetAutoReleaser assetAutoReleaser = gameObject.GetComponent<AssetAutoReleaser>();
        if (assetAutoReleaser == null) assetAutoReleaser = gameObject.AddComponent<AssetAutoReleaser>();
        return assetAutoReleaser;
    }
    public static IconAutoReleaser AddIconAutoReleaser(GameObject gameObject)
    {
        IconAutoReleaser iconAutoReleaser = gameObject.GetComponent<IconAutoReleaser>();
        if (iconAutoReleaser == null) iconAutoReleaser = gameObject.AddComponent<IconAutoReleaser>();
        return iconAutoReleaser;
    }

    public static LineRenderer GetLineRendererTransform(Transform transform)
    {
        return transform.GetComponent<LineRenderer>();
    }
    public static LineRenderer GetLineRendererGameObject(this GameObject gameObject)
    {
        return gameObject.GetComponent<LineRenderer>();
    }

    /// <summary>
    /// Needs a MeshFilter on the object, or the property access throws. sharedMesh is the mesh
    /// asset itself, so edits to it affect every user of that mesh.
    /// </summary>
    public static Mesh GetSharedMesh(this GameObject gameObject)
    {
        return gameObject.GetComponent<MeshFilter>().sharedMesh;
    }

    public static Text GetTextComponent(Transform transform)
    {
        return transform.GetComponent<Text>();
    }
    public static Slider GetSliderComponent(this Transform transform)
    {
        return transform.GetComponent<Slider>();
    }
    public static RawImage GetRawImageComponent(Transform transform)
    {
        return transform.GetComponent<RawImage>();
    }
    public static RectTransform GetRectTransformComponent(this Transform transform)
    {
        return transform.GetComponent<RectTransform>();
    }
    public static Button GetButtonComponent(this Transform transform)
    {
        return transform.GetComponent<Button>();
    }
    public static CustomButton GetCustomButtonComponent(Transform transform)
    {
        return transform.GetComponent<CustomButton>();
    }
    public static TextMesh GetTextMeshComponent(Transform transform)
    {
        return transform.GetComponent<TextMesh>();
    }
    public static DummyImage GetDummyImageComponent(Transform transform)
    {
        return transform.GetComponent<DummyImage>();
    }
    public static Image GetImageComponent(Transform transform)
    {
        return transform.GetComponent<Image>();
    }
    public static Image GetGameObjectImageComponent(GameObject gameObject)
    {
        return gameObject.GetComponent<Image>();
    }
    public static TransitionButton GetTransitionButtonComponent(Transform transform)
    {
        return transform.GetComponent<TransitionButton>();
    }
    public static SpriteRenderer GetSpriteRendererComponent(this Transform transform)
    {
        return transform.GetComponent<SpriteRenderer>();
    }
    public static Animator GetAnimatorComponent(this Transform transform)
    {
        return transform.GetComponent<Animator>();
    }
    public static CanvasGroup GetCanvasGroupComponent(this Transform transform)
    {
        return transform.GetComponent<CanvasGroup>();
    }
    public static Canvas GetCanvasComponent(this Transform transform)
    {
        return transform.GetComponent<Canvas>();
    }
    public static MeshRenderer GetMeshRendererComponent(Transform transform)
    {
        return transform.GetComponent<MeshRenderer>();
    }

    /// <summary>
    /// These methods return null when the named child is missing. A child that exists but lacks the
    /// component also gives null, from the component lookup.
    /// </summary>
    public static Slider GetNodeSliderComponent(this Transform transform, string name)
    {
        return transform.Find(name)?.GetComponent<Slider>();
    }
    public static RawImage GetNodeRawImageComponent(Transform transform, string name)
    {
        return transform.Find(name)?.GetComponent<RawImage>();
    }
    public static Canvas GetNodeCanvasComponent(this Transform transform, string name)
    {
        Transform _trans = transform.Find(name);
        if (_trans != null) return _trans.GetComponent<Canvas>();
        return null;
    }
    public static CanvasGroup GetNodeCanvasGroupComponent(this Transform transform, string name)
    {
        Transform _trans = transform.Find(name);
        if (_trans != null) return _trans.GetComponent<CanvasGroup>();
        return null;
    }
    public static Animator GetNodeAnimatorComponent(this Transform transform, string name)
    {
        Transform _trans = transform.Find(name);
        if (_trans != null) return _trans.GetComponent<Animator>();
        return null;
    }
    public static CircleImage GetNodeCircleImageComponent(Transform transform, string name)
    {
        Transform _trans = transform.Find(name);
        if (_trans != null) return _trans.GetComponent<CircleImage>();
        return null;
    }
    public static Button GetNodeButtonComponent(this Transform transform, string name)
    {
        Transform _trans = transform.Find(name);
        if (_trans != null) return _trans.GetComponent<Button>();
        return null;
    }
    public static ScrollRect GetNodeScrollRectComponent(Transform transform,string name)
    {
        Transform _trans = transform.Find(name);
        if (_trans != null) return _trans.GetComponent<ScrollRect>();
        return null;
    }
    public static Image GetNodeImageComponent(this Transform transform, string name)
    {
        Transform _trans = transform.Find(name);
        if (_trans != null) return _trans.GetComponent<Image>();
        return null;
    }
    public static Text GetNodeTextComponent(this Transform transform, string name)
    {
        Transform _trans = transform.Find(name);
        if (_trans != null) return _trans.GetComponent<Text>();
        return null;
    }
    public static OutlineEx GetNodeOutlineExComponent(this Transform transform, string name)
    {
        Transform _trans = transform.Find(name);
        if (_trans != null) return _trans.GetComponent<OutlineEx>();
        return null;
    }
    public static InputField GetNodeInputFieldComponent(this Transform transform, string name)
    {
        Transform _trans = transform.Find(name);
        if (_trans != null) return _trans.GetComponent<InputField>();
        return null;
    }
    public static Toggle GetNodeToggleComponent(Transform transform, string name)
    {
        Transform _trans = transform.Find(name);
        if (_trans != null) return _trans.GetComponent<Toggle>();
        return null;
    }
    public static Toggle GetToggleComponent(Transform transform)
    {
        return transform.GetComponent<Toggle>();
    }

    /// <summary>
    /// The true argument includes inactive descendants, and the object itself is searched as well.
    /// </summary>
    public static ParticleSystem[] GetParticleSystemComponentsInChildren(GameObject gameObject)
    {
        return gameObject.GetComponentsInChildren<ParticleSystem>(true);
    }
    /// <summary>
    /// Moves the effect to (x, y, z), then deactivates and reactivates it in the same call. The
    /// re-enable is what restarts particle systems set to play on awake, and anything else hooked
    /// to OnEnable also runs again.
    /// </summary>
    public static void RestartParticleEffect(GameObject gameObject, float x, float y, float z)
    {
        setVector3_1(x, y, z);
        gameObject.transform.localPosition = vector3_1;
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
    /// <summary>
    /// ParticleSystem.main returns a module struct that writes through to its system, so setting a
    /// field on the local copy changes the particle system. Inactive children are included.
    /// </summary>
    public static void SetParticleSystemUseUnscaledTime(this GameObject gameObject, bool flag)
    {
        ParticleSystem[] particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>(true);
        foreach (ParticleSystem p in particleSystems)
        {
            var main = p.main;
            main.useUnscaledTime = flag;
        }
    }
    /// <summary>
    /// Despite their plural names, these two return only the first active match on the object or
    /// its children, or null.
    /// </summary>
    public static SpriteRenderer GetSpriteRendererComponentsInChildren(GameObject gameObject)
    {
        return gameObject.GetComponentInChildren<SpriteRenderer>();
    }
    public static Renderer GetRendererComponentsInChildren(GameObject gameObject)
    {
        return gameObject.GetComponentInChildren<Renderer>();
    }
    public static UnityEngine.Animation FindAnimationComponent(Transform transform, string name)
    {
        Transform _trans = transform.Find(name);
        if (_trans != null)
            return _trans.GetComponent<UnityEngine.Animation>();
        return null;
    }
    /// <summary>
    /// Toggles enabled and returns the Animation found, or null. A missing child or a missing
    /// component leaves everything unchanged.
    /// </summary>
    public static UnityEngine.Animation SetAnimationEnabled(Transform transform, string name, bool enabled)
    {
        UnityEngine.Animation anim = null;
        Transform _trans = transform.Find(name);
        if (_trans != null)
        {
            anim = _trans.GetComponent<UnityEngine.Animation>();
            if (anim != null)
                anim.enabled = enabled;
        }
        return anim;
    }
    public static Text FindTextComponent(this Transform transform, string name)
    {
        Transform _trans = transform.Find(name);
        if (_trans != null)
            return _trans.GetComponent<Text>();
        return null;
    }
    public static SpriteRenderer FindSpriteRendererComponent(this Transform transform, string name)
    {
        Transform _trans = transform.Find(name);
        if (_trans != null)
            return _trans.GetComponent<SpriteRenderer>();
        return null;
    }
    public static TextMesh FindTextMeshComponent(Transform transform, string name)
    {
        Transform _trans = transform.Find(name);
        if (_trans != null)
            return _trans.GetComponent<TextMesh>();
        return null;
    }
    /// <summary>
    /// The named child must exist, because Find's result is used directly. After that, the
    /// truthiness check skips the assignment when the child has no TextMesh.
    /// </summary>
    public static void SetTextMesh(this Transform transform, string name, string text)
    {
        TextMesh textMesh = transform.Find(name).GetComponent<TextMesh>();
        if (textMesh)
            textMesh.text = text;
    }
    public static void SetGameObjectTextMeshFont(GameObject gameObject, Font font)
    {
        TextMesh textMesh = gameObject.GetComponent<TextMesh>();
        if (textMesh)
            textMesh.font = font;
    }
    /// <summary>
    /// Both the named child and its SpriteRenderer must exist. Neither lookup result is checked for
    /// null.
    /// </summary>
    public static void SetSpriteRendererSprite(GameObject gameObject, string nodeName, Sprite sprite)
    {
        Transform _trans = gameObject.transform.Find(nodeName);
        SpriteRenderer spriteRenderer = _trans.GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = sprite;
    }
    /// <summary>
    /// Activates gameObject through SetSmartActive first, since an Animator on an inactive object
    /// does not play. animName is then played on the named child's Animator, which must exist.
    /// </summary>
    public static void PlayGameObjectAnimator(GameObject gameObject, string nodeName, string animName)
    {
        gameObject.SetSmartActive(true);
        Transform _trans = gameObject.transform.Find(nodeName);
        Animator anim = _trans.GetComponent<Animator>();
        anim.Play(animName);
    }
    public static void PlayTransformAnimator(Transform transform, string nodeName, string animName)
    {
        transform.SetSmartActive(true);
        Transform _trans = transform.Find(nodeName);
        Animator anim = _trans.GetComponent<Animator>();
        anim.Play(animName);
    }
    /// <summary>
    /// Keeps the current RGB and replaces only alpha, routed through the shared scratch color. The
    /// TextMesh and Image variants work the same way.
    /// </summary>
    public static void SetTextAlpha(Text text, float alpha)
    {
        setColor(text.color.r, text.color.g, text.color.b, alpha);
        text.color = color;
    }
    public static void SetTextMeshAlpha(TextMesh text, float alpha)
    {
        setColor(text.color.r, text.color.g, text.color.b, alpha);
        text.color = color;
    }
    public static void SetImageAlpha(Image image, float alpha)
    {
        setColor(image.color.r, image.color.g, image.color.b, alpha);
        image.color = color;
    }

    /// <summary>
    /// Builds a UI Spine object from raw exported text assets. The skin is assigned to mat before
    /// the atlas is created, so the atlas page uses that texture. The atlas then backs a
    /// SkeletonDataAsset at scale 0.01, which multiplies exported units by 0.01.
    /// GetSkeletonData(true) parses the data before the asset is handed to the SkeletonGraphic, and
    /// raycastTarget is turned off so the graphic does not catch UI input.
    /// </summary>
    public static void CreateSkeletonGraphic(TextAsset skeletonDataStatic, TextAsset atlasDataStatic, Material mat, Texture2D skin, out GameObject spineObj, out SkeletonGraphic skeletonAnimation, out SkeletonDataAsset skeletonData, out SpineAtlasAsset atlasData)
    {
        spineObj = new GameObject();
        spineObj.AddComponent<RectTransform>();
        skeletonAnimation = spineObj.AddComponent<SkeletonGraphic>();
        mat.mainTexture = skin;

        atlasData = SpineAtlasAsset.CreateRuntimeInstance(atlasDataStatic, new Material[1] { mat }, false, null);
        skeletonData = SkeletonDataAsset.CreateRuntimeInstance(skeletonDataStatic, new AtlasAssetBase[1] { atlasData }, false, 0.01f);
        skeletonData.GetSkeletonData(true);

        skeletonAnimation.material = mat;
        skeletonAnimation.skeletonDataAsset = skeletonData;
        skeletonAnimation.raycastTarget = false;
    }
    /// <summary>
    /// Same build plus an additive highlight. A new material from highLightShader is named from
    /// spineId, so id 42 gives "42-Additive", and is textured with the skin. It is registered as
    /// the additive replacement for the page named skin.name + ".png", so the texture's name must
    /// match the atlas page name. Blend-mode materials are switched on before the data is parsed,
    /// and hGraphicMat becomes the component's additive material.
    /// </summary>
    public static void CreateSkeletonGraphicWithHighLight(TextAsset skeletonDataStatic, TextAsset atlasDataStatic, Material mat, Material hGraphicMat, Shader highLightShader, int spineId, Texture2D skin, out GameObject spineObj, out SkeletonGraphic skeletonAnimation, out SkeletonDataAsset skeletonData, out SpineAtlasAsset atlasData, out Material highLightMat)
    {
        highLightMat = new Material(highLightShader);
        highLightMat.name = spineId + "-Additive";
        highLightMat.mainTexture = skin;

        spineObj = new GameObject();
        spineObj.AddComponent<RectTransform>();
        skeletonAnimation = spineObj.AddComponent<SkeletonGraphic>();
        mat.mainTexture = skin;

        atlasData = SpineAtlasAsset.CreateRuntimeInstance(atlasDataStatic, new Material[1] { mat }, false, null);
        skeletonData = SkeletonDataAsset.CreateRuntimeInstance(skeletonDataStatic, new AtlasAssetBase[1] { atlasData }, false, 0.01f);
        skeletonData.blendModeMaterials.applyAdditiveMaterial = true;

        BlendModeMaterials.ReplacementMaterial replacementMaterial = new BlendModeMaterials.ReplacementMaterial();
        replacementMaterial.pageName = skin.name + ".png";
        replacementMaterial.material = highLightMat;
        skeletonData.blendModeMaterials.additiveMaterials.Add(replacementMaterial);
        skeletonData.blendModeMaterials.RequiresBlendModeMaterials = true;
        skeletonData.isUpgradingBlendModeMaterials = false;
        skeletonData.GetSkeletonData(true);

        skeletonAnimation.allowMultipleCanvasRenderers = true;
        skeletonAnimation.material = mat;
        skeletonAnimation.skeletonDataAsset = skeletonData;
        skeletonAnimation.raycastTarget = false;
        // Mesh settings are replaced after the data asset is assigned: no premultiplied vertex
        // colors, zero z spacing and no clipping.
        SetSpineSetting(skeletonAnimation.MeshGenerator, false, 0, false);
        skeletonAnimation.additiveMaterial = hGraphicMat;
    }
    /// <summary>
    /// Same as CreateSkeletonGraphic, except that the data is parsed through GetSkeletonDataSingle
    /// with actionName instead of GetSkeletonData.
    /// </summary>
    public static void CreateSingleAnimSkeletonGraphic(TextAsset skeletonDataStatic, TextAsset atlasDataStatic, Material mat, Texture2D skin, string actionName, out GameObject spineObj, out SkeletonGraphic skeletonAnimation, out SkeletonDataAsset skeletonData, out SpineAtlasAsset atlasData)
    {
        spineObj = new GameObject();
        spineObj.AddComponent<RectTransform>();
        skeletonAnimation = spineObj.AddComponent<SkeletonGraphic>();
        mat.mainTexture = skin;

        atlasData = SpineAtlasAsset.CreateRuntimeInstance(atlasDataStatic, new Material[1] { mat }, false, null);
        skeletonData = SkeletonDataAsset.CreateRuntimeInstance(skeletonDataStatic, new AtlasAssetBase[1] { atlasData }, false, 0.01f);
        skeletonData.GetSkeletonDataSingle(true, actionName);

        skeletonAnimation.material = mat;
        skeletonAnimation.skeletonDataAsset = skeletonData;
        skeletonAnimation.raycastTarget = false;
    }
    /// <summary>
    /// Highlight variant of CreateSingleAnimSkeletonGraphic. Its steps match
    /// CreateSkeletonGraphicWithHighLight except for the single-action parse.
    /// </summary>
    public static void CreateSingleAnimSkeletonGraphicWithHighLight(TextAsset skeletonDataStatic, TextAsset atlasDataStatic, Material mat, Material hGraphicMat, Shader highLightShader, int spineId, Texture2D skin, string actionName, out GameObject spineObj, out SkeletonGraphic skeletonAnimation, out SkeletonDataAsset skeletonData, out SpineAtlasAsset atlasData, out Material highLightMat)
    {
        highLightMat = new Material(highLightShader);
        highLightMat.name = spineId + "-Additive";
        highLightMat.mainTexture = skin;

        spineObj = new GameObject();
        spineObj.AddComponent<RectTransform>();
        skeletonAnimation = spineObj.AddComponent<SkeletonGraphic>();
        mat.mainTexture = skin;

        atlasData = SpineAtlasAsset.CreateRuntimeInstance(atlasDataStatic, new Material[1] { mat }, false, null);
        skeletonData = SkeletonDataAsset.CreateRuntimeInstance(skeletonDataStatic, new AtlasAssetBase[1] { atlasData }, false, 0.01f);
        skeletonData.blendModeMaterials.applyAdditiveMaterial = true;

        BlendModeMaterials.ReplacementMaterial replacementMaterial = new BlendModeMaterials.ReplacementMaterial();
        replacementMaterial.pageName = skin.name + ".png";
        replacementMaterial.material = highLightMat;
        skeletonData.blendModeMaterials.additiveMaterials.Add(replacementMaterial);
        skeletonData.blendModeMaterials.RequiresBlendModeMaterials = true;
        skeletonData.isUpgradingBlendModeMaterials = false;
        skeletonData.GetSkeletonDataSingle(true, actionName);

        skeletonAnimation.allowMultipleCanvasRenderers = true;
        skeletonAnimation.material = mat;
        skeletonAnimation.skeletonDataAsset = skeletonData;
        skeletonAnimation.raycastTarget = false;
        SetSpineSetting(skeletonAnimation.MeshGenerator, false, 0, false);
        skeletonAnimation.additiveMaterial = hGraphicMat;
    }

    /// <summary>
    /// Assigns a whole new Settings struct. tintBlack, calculateTangents, addNormals and
    /// immutableTriangles are therefore reset to false on each call, not just the three passed
    /// fields.
    /// </summary>
    public static void SetSpineSetting(MeshGenerator meshGenerator, bool pmaVertexColors, float zSpacing, bool useClipping)
    {
        meshGenerator.settings = new MeshGenerator.Settings
        {
            pmaVertexColors = pmaVertexColors,
            zSpacing = zSpacing,
            useClipping = useClipping,
            tintBlack = false,
            calculateTangents = false,
            addNormals = false,
            immutableTriangles = false
        };
    }

    public static SkeletonGraphic AddSkeletonGraphic(GameObject gameObject)
    {
        return gameObject.AddComponent<SkeletonGraphic>();
    }

    public static EventTrigger AddEventTrigger(GameObject gameObject)
    {
        return gameObject.AddComponent<EventTrigger>();
    }
    public static EventTrigger GetEventTriggerGameObject(GameObject gameObject)
    {
        return gameObject.GetComponent<EventTrigger>();
    }
    public static EventTrigger GetEventTriggerTransform(Transform transform)
    {
        return transform.GetComponent<EventTrigger>();
    }
    public static UnitEffectInfo GetUnitEffectInfo(this GameObject gameObject)
    {
        return gameObject.GetComponent<UnitEffectInfo>();
    }

    public static AudioSource AddAudioSource(GameObject gameObject)
    {
        return gameObject.AddComponent<AudioSource>();
    }
    public static RectTransform AddRectTransformComponent(this GameObject gameObject)
    {
        return gameObject.AddComponent<RectTransform>();
    }
    public static Text AddTextComponent(GameObject gameObject)
    {
        return gameObject.AddComponent<Text>();
    }
    public static TextMesh AddTextMeshComponent(GameObject gameObject)
    {
        return gameObject.AddComponent<TextMesh>();
    }
    public static Image AddImageComponent(GameObject gameObject)
    {
        return gameObject.AddComponent<Image>();
    }
    public static DummyImage AddDummyImageComponent(GameObject gameObject)
    {
        return gameObject.AddComponent<DummyImage>();
    }
    public static Button AddButtonComponent(GameObject gameObject)
    {
        return gameObject.AddComponent<Button>();
    }
    public static Canvas AddCanvasComponent(GameObject gameObject)
    {
        return gameObject.AddComponent<Canvas>();
    }
    public static CanvasGroup AddCanvasGroupComponent(GameObject gameObject)
    {
        return gameObject.AddComponent<CanvasGroup>();
    }
    public static Animator AddAnimatorComponent(GameObject gameObject)
    {
        return gameObject.AddComponent<Animator>();
    }
    public static OutlineEx AddOutlineExComponent(GameObject gameObject)
    {
        return gameObject.AddComponent<OutlineEx>();
    }

    public static UIShiny AddUIShiny(Image image)
    {
        UIShiny uiShiny = image.GetComponent<UIShiny>();
        if (uiShiny == null)
            uiShiny = image.gameObject.AddComponent<UIShiny>();
        return uiShiny;
    }

    /// <summary>
    /// type 1 clears masking, 2 shows particles only inside a SpriteMask, and 3 only outside one.
    /// Any other value returns before any renderer is touched. The setting applies to every
    /// ParticleSystemRenderer under effectObj, inactive ones included. Example: type 2 on an effect
    /// with three emitters sets all three to VisibleInsideMask.
    /// </summary>
    public static void SetEffectMasking(GameObject effectObj, int type)
    {
        SpriteMaskInteraction smi = SpriteMaskInteraction.None;
        switch (type)
        {
            case 1: smi = SpriteMaskInteraction.None; break;
            case 2: smi = SpriteMaskInteraction.VisibleInsideMask; break;
            case 3: smi = SpriteMaskInteraction.VisibleOutsideMask; break;
            default: return;
        }
        ParticleSystemRenderer[] renderers = effectObj.GetComponentsInChildren<ParticleSystemRenderer>(true);
        foreach (ParticleSystemRenderer r in renderers)
        {
            r.maskInteraction = smi;
        }
    }

    /// <summary>
    /// Returns only the millisecond part, 0 to 999, of the current local time, which wraps every
    /// second. It is not an elapsed count.
    /// </summary>
    public static int GetMillisecond()
    {
        return DateTime.Now.Millisecond;
    }

    /// <summary>
    /// Reset comes before Start, so each measurement begins from zero instead of adding to the
    /// previous one.
    /// </summary>
    public static void WatchStart()
    {
        watch.Reset();
        watch.Start();
    }
    /// <summary>
    /// Returns elapsed time as fractional milliseconds, so 1.5 ms comes back as 1.5.
    /// </summary>
    public static double WatchStop()
    {
        watch.Stop();
        return watch.Elapsed.TotalMilliseconds;
    }
    /// <summary>
    /// A new list is made on each call, and the results come back in EventSystem's sorted order.
    /// </summary>
    public static List<RaycastResult> RaycastAll(PointerEventData pointerData)
    {
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointerData, results);
        return results;
    }

    /// <summary>
    /// Raycasts all modules at screenPosition and returns true at the first hit on the "UI" or
    /// "TopUI" layer. Hits on other layers are ignored, so a world object under the pointer gives
    /// false. If a layer name is missing, NameToLayer gives -1 and no object can match it.
    /// </summary>
    public static bool IsPointerOverGameObjectV1(Vector2 screenPosition)
    {
        var pointerData = new PointerEventData(EventSystem.current);
        pointerData.position = screenPosition;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointerData, results);

        int uiLayer = LayerMask.NameToLayer("UI");
        int topUILayer = LayerMask.NameToLayer("TopUI");
        for (int i = 0; i < results.Count; i++)
        {
            if (results[i].gameObject.layer == uiLayer ||
                results[i].gameObject.layer == topUILayer)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Finds a match anywhere in str unless the pattern is anchored with ^ or $. A malformed
    /// pattern throws ArgumentException.
    /// </summary>
    public static bool IsMatch(string str, string pattern)
    {
        return Regex.IsMatch(str, pattern);
    }

    /// <summary>
    /// The as-cast gives null for an object that is not a TextAsset, and reading .text on that null
    /// throws.
    /// </summary>
    public static string ObjectToTextAsset(UnityEngine.Object assetObj)
    {
        return (assetObj as TextAsset).text;
    }

    /// <summary>
    /// Hashes the whole array with MD5 and writes each of the 16 bytes as two lowercase hex digits,
    /// giving 32 characters. "x2" zero-pads, so byte 0x0A becomes "0a", not "a".
    /// </summary>
    public static string GetMd5(byte[] byteArray)
    {
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] hashStr = md5.ComputeHash(byteArray);
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hashStr.Length; i++)
        {
            sb.Append(hashStr[i].ToString("x2"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Expects the Universal Render Pipeline as the active pipeline asset. The renderer's feature
    /// list is read through the non-public "rendererFeatures" property by reflection. The two
    /// features with these exact names are switched off when type is 0 and on for any other value.
    /// All other features are left alone.
    /// </summary>
    public static void SetAliasing(Transform transPostProcessing, int type)
    {
        var pipeline = (GraphicsSettings.currentRenderPipeline as UniversalRenderPipelineAsset);
        foreach (var feature in (pipeline.scriptableRenderer.GetType().GetProperty("rendererFeatures", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(pipeline.scriptableRenderer, null) as List<ScriptableRendererFeature>))
        {
            if (feature.name.Equals("WLOutlineFeatureOpaques") || feature.name.Equals("WLOutlineFeature"))
            {
                if (type == 0)
                {
                    feature.SetActive(false);
                }
                else
                {
                    feature.SetActive(true);
                }
            }
        }
    }

    public static void ChangeBloom(Transform transPostProcessing, bool isOpen)
    {
    }

    /// <summary>
    /// The copy is made without a parent and then moved under parent with SetParent, whose default
    /// keeps the copy's world pose while changing its parent.
    /// </summary>
    public static GameObject Instantiate(GameObject original)
    {
        return GameObject.Instantiate(original);
    }
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        GameObject newGameObject = GameObject.Instantiate(original);
        newGameObject.transform.SetParent(parent);
        return newGameObject;
    }
    /// <summary>
    /// instantiateInWorldSpace is passed as worldPositionStays. true keeps the world pose, and
    /// false keeps the copy's current local values, which then become relative to parent.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Transform parent, bool instantiateInWorldSpace)
    {
        GameObject newGameObject = GameObject.Instantiate(original);
        newGameObject.transform.SetParent(parent, instantiateInWorldSpace);
        return newGameObject;
    }
    /// <summary>
    /// Activation through SetSmartActive happens after parenting.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Transform parent, bool instantiateInWorldSpace, bool active)
    {
        GameObject newGameObject = GameObject.Instantiate(original);
        newGameObject.transform.SetParent(parent, instantiateInWorldSpace);
        newGameObject.SetSmartActive(active);
        return newGameObject;
    }
    /// <summary>
    /// original must be a GameObject, or the cast throws. After parenting,
    /// AssetManager.AddAssetAutoReleaser ties the new instance to path.
    /// </summary>
    public static GameObject PopGameObject(UnityEngine.Object original, Transform parent, string path)
    {
        GameObject newGameObject = (GameObject)GameObject.Instantiate(original);
        newGameObject.transform.SetParent(parent);
        AssetManager.AddAssetAutoReleaser(newGameObject, path);
        return newGameObject;
    }
    public static GameObject PopGameObject(UnityEngine.Object original, Transform parent, bool instantiateInWorldSpace, string path)
    {
        GameObject newGameObject = (GameObject)GameObject.Instantiate(original);
        newGameObject.transform.SetParent(parent, instantiateInWorldSpace);
        AssetManager.AddAssetAutoReleaser(newGameObject, path);
        return newGameObject;
    }
    /// <summary>
    /// Instantiate here resolves to this class's one-argument overload. OnClone is called on the
    /// IAutoReleaser components of original, not of the copy. With cloneAll, every implementer in
    /// the hierarchy is notified, inactive ones included; otherwise only one on the root, if there
    /// is one.
    /// </summary>
    public static GameObject CloneGameObject(GameObject original, bool cloneAll)
    {
        var newGameObject = Instantiate(original);
        if (cloneAll)
        {
            IAutoReleaser[] list = original.GetComponentsInChildren<IAutoReleaser>(true);
            foreach (var item in list)
            {
                item.OnClone();
            }
        }
        else
        {
            IAutoReleaser component = original.GetComponent<IAutoReleaser>();
            if (component != null)
            {
                component.OnClone();
            }
        }
        return newGameObject;
    }
    /// <summary>
    /// Follows the same notification rules as CloneGameObject, with the copy parented through the
    /// three-argument Instantiate.
    /// </summary>
    public static GameObject CloneGameObjectByParent(GameObject original, Transform parent, bool instantiateInWorldSpace, bool cloneAll)
    {
        var newGameObject = Instantiate(original, parent, instantiateInWorldSpace);
        if (cloneAll)
        {
            IAutoReleaser[] list = original.GetComponentsInChildren<IAutoReleaser>(true);
            foreach (var item in list)
            {
                item.OnClone();
            }
        }
        else
        {
            IAutoReleaser component = original.GetComponent<IAutoReleaser>();
            if (component != null)
            {
                component.OnClone();
            }
        }
        return newGameObject;
    }
    /// <summary>
    /// Builds a bare object that draws another MeshRenderer's mesh. Lighting probes, shadows and
    /// occlusion are switched off, a MeshFilter is added for RenderExistingMesh, and that
    /// component's CloneSpine gets the source renderer and npcMat. The source's local pose is
    /// copied while the clone is still at the scene root. SetParent with worldPositionStays false
    /// then keeps those values under parentTransform.
    /// </summary>
    public static GameObject CloneSpine(string name, MeshRenderer renderer, Material npcMat, Transform parentTransform)
    {
        var clone = new GameObject(name);
        Renderer r = clone.AddComponent<MeshRenderer>();
        r.receiveShadows = false;
        r.reflectionProbeUsage = ReflectionProbeUsage.Off;
        r.shadowCastingMode = ShadowCastingMode.Off;
        r.lightProbeUsage = LightProbeUsage.Off;
        r.allowOcclusionWhenDynamic = false;
        clone.AddComponent<MeshFilter>();
        var renderExistingMesh = clone.AddComponent<RenderExistingMesh>();
        if (renderExistingMesh != null)
        {
            renderExistingMesh.CloneSpine(renderer, npcMat);
        }

        Transform t = clone.transform;
        Transform r_t = renderer.transform;
        t.localScale = r_t.localScale;
        t.localEulerAngles = r_t.localEulerAngles;
        t.localPosition = r_t.localPosition;
        t.SetParent(parentTransform, false);
        return clone;
    }
    /// <summary>
    /// Reuses an object made by CloneSpine. It renames the object, re-points RenderExistingMesh if
    /// present, and repeats the same pose copy and parenting.
    /// </summary>
    public static void ResetCloneSpine(string name, MeshRenderer renderer, Material npcMat, Transform parentTransform, GameObject go)
    {
        go.name = name;
        var renderExistingMesh = go.GetComponent<RenderExistingMesh>();
        if (renderExistingMesh != null)
        {
            renderExistingMesh.CloneSpine(renderer, npcMat);
        }

        Transform t = go.transform;
        Transform r_t = renderer.transform;
        t.localScale = r_t.localScale;
        t.localEulerAngles = r_t.localEulerAngles;
        t.localPosition = r_t.localPosition;
        t.SetParent(parentTransform, false);
    }
    /// <summary>
    /// Textures mat with skin, builds a runtime atlas from atlasDataStatic and passes it to
    /// SpineBindingManager for slotName on the UI skeleton. Each call creates a new atlas asset.
    /// </summary>
    public static void SetSpineEquip(SkeletonGraphic skeletonAnimation, TextAsset atlasDataStatic, Material mat, Texture2D skin, string bindingName, string slotName)
    {
        mat.mainTexture = skin;
        SpineAtlasAsset atlasData = SpineAtlasAsset.CreateRuntimeInstance(atlasDataStatic, new Material[1] { mat }, false, null);
        SpineBindingManager.SetBindingObjectUI(skeletonAnimation, atlasData, bindingName, slotName);
    }
    /// <summary>
    /// Scene-skeleton counterpart of SetSpineEquip. skin can be any Texture, and scale, which
    /// defaults to 1, is passed to SpineBindingManager.SetBindingObject.
    /// </summary>
    public static void SetBattleSpineEquip(SkeletonAnimation skeletonAnimation, TextAsset atlasDataStatic, Material mat, Texture skin, string bindingName, string slotName, float scale = 1)
    {
        mat.mainTexture = skin;
        SpineAtlasAsset atlasData = SpineAtlasAsset.CreateRuntimeInstance(atlasDataStatic, new Material[1] { mat }, false, null);
        SpineBindingManager.SetBindingObject(skeletonAnimation, atlasData, bindingName, slotName, scale);
    }
    /// <summary>
    /// Clears the named texture property on the material asset itself, so every renderer that
    /// shares mat loses the texture.
    /// </summary>
    public static void CleanMaterialTexture(Material mat, string name)
    {
        mat.SetTexture(name, null);
    }
    /// <summary>
    /// Destroy is deferred until the end of the frame. DestroyImmediate below removes the object at
    /// once, and with allowDestroyingAssets set to true it can also remove asset objects, not just
    /// scene instances.
    /// </summary>
    public static void Destroy(UnityEngine.Object obj)
    {
        GameObject.Destroy(obj);
    }
    public static void DestroyImmediate(UnityEngine.Object obj)
    {
        GameObject.DestroyImmediate(obj, true);
    }
    /// <summary>
    /// The value from GetAssetBundleOffsetLengh is passed as LoadFromFile's offset argument, with
    /// CRC 0 meaning no check. That many bytes at the start of the file are skipped before the
    /// bundle data is read.
    /// </summary>
    public static AssetBundle LoadAssetBundleFromFile(string path)
    {
        UInt64 length = 0;
        length = GameContext.GetInstance().GetAssetBundleOffsetLengh();
        return AssetBundle.LoadFromFile(path, 0, length);
    }

    public static bool OverlapCollider(Collider2D c1, Collider2D c2)
    {
        ContactFilter2D cf = new ContactFilter2D();
        cf.useTriggers = true;
        cf.SetLayerMask(LayerMask.NameToLayer("UI"));
        cf.useLayerMask = true;
        List<Collider2D> results = new List<Collider2D>();
        c1.OverlapCollider(cf.NoFilter(), results);
        return false;
    }

    /// <summary>
    /// Thin forwarder; the scaling itself happens in Game.Logic.Utils.SetScaleMode.
    /// </summary>
    public static void SetScaleMode(bool isOpen, float scale)
    {
        Game.Logic.Utils.SetScaleMode(isOpen, scale);
    }

    /// <summary>
    /// Sets the static RenderingUtils.flipScene field, which stays set until the next call changes
    /// it.
    /// </summary>
    public static void SetFlipMode(bool isOpen)
    {
        RenderingUtils.flipScene = isOpen;
    }

    /// <summary>
    /// Finds only active TrailRenderers, because includeInactive is not passed. Clear erases the
    /// points already emitted, so an object moved instantly does not draw a streak from its old
    /// place. The GameObject overload below works the same way.
    /// </summary>
    public static void CleanTrailRenderer(Transform root)
    {
        TrailRenderer[] origTrailArr = root.GetComponentsInChildren<TrailRenderer>();
        foreach (TrailRenderer item in origTrailArr)
        {
            item.Clear();
        }
    }
    public static void CleanObjectTrailRenderer(GameObject root)
    {
        TrailRenderer[] origTrailArr = root.GetComponentsInChildren<TrailRenderer>();
        foreach (TrailRenderer item in origTrailArr)
        {
            item.Clear();
        }
    }
    /// <summary>
    /// Maps in two steps. First, camera projects point to screen pixels. Then the UI camera from
    /// GameContext maps those pixels into canvas's local rect space. The return value is false when
    /// the screen ray misses the canvas plane, and the out values are written in either case.
    /// </summary>
    public static bool WorldToUIPoint(Camera camera, RectTransform canvas, Vector3 point, out float localX, out float localY)
    {
        Vector3 pos = camera.WorldToScreenPoint(point);
        Vector2 canvasPos;
        bool flag = RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas, pos, GameContext.GetInstance().UICamera, out canvasPos);
        localX = canvasPos.x;
        localY = canvasPos.y;
        return flag;
    }

    /// <summary>
    /// Ignores null, so the previous camera stays in place and cannot be cleared here.
    /// </summary>
    public static void SetBattleCamera(Camera camera)
    {
        if (camera != null)
            battleCamera = camera;
    }

    /// <summary>
    /// Maps through viewport coordinates: battleCamera gives 0 to 1 across the view, and the result
    /// is centered on the canvas middle and scaled by sizeDelta. Example: viewport (0.75, 0.5) on a
    /// 1080 by 1920 canvas gives (0.25 × 1080, 0) = (270, 0). The return value is true in every
    /// case.
    /// </summary>
    public static bool WorldToUIPointSingle(RectTransform canvas, Vector3 point, out float localX, out float localY)
    {
        Vector2 canvasPos = canvas.transform.GetComponent<RectTransform>().sizeDelta;
        Vector2 pos = battleCamera.WorldToViewportPoint(point);
        localX = (pos.x - 0.5f) * canvasPos.x;
        localY = (pos.y - 0.5f) * canvasPos.y;
        return true;
    }

    /// <summary>
    /// Casts a ray from screen point position through camera, tested against colliderNode only and
    /// up to 100 world units. A hit returns the hit point's X and Z and drops Y. A miss sets both
    /// to 0 and returns false, so check the return value rather than testing for zero.
    /// </summary>
    public static bool ColliderRaycast(Camera camera, Collider colliderNode, Vector3 position, out float x, out float z)
    {
        Ray ray = camera.ScreenPointToRay(position);
        RaycastHit hit;
        bool flag = colliderNode.Raycast(ray, out hit, 100f);
        if (flag)
        {
            x = hit.point.x;
            z = hit.point.z;
            return flag;
        }
        x = 0;
        z = 0;
        return flag;
    }

    /// <summary>
    /// Converts bytes to kilobytes. The int cast overflows above about 2 TB.
    /// </summary>
    public static int GetTotalMemory(bool force)
    {
        return (int)(GC.GetTotalMemory(force) / 1024L);
    }

    /// <summary>
    /// Both ints are cast straight to Unity enums, so they must be valid enum values, for example 2
    /// for two skin weights. antiAliasing is set to 0, which turns MSAA off.
    /// </summary>
    public static void InitQualitySettings(int boneNum, int anisotropicFiltering)
    {
        QualitySettings.skinWeights = (SkinWeights)boneNum;
        QualitySettings.anisotropicFiltering = (AnisotropicFiltering)anisotropicFiltering;
        QualitySettings.antiAliasing = 0;
    }
    /// <summary>
    /// Android only. Looks up the system dimension resource navigation_bar_height through JNI and
    /// returns its size in pixels. getIdentifier returns 0 when the resource does not exist, and
    /// then 0 is returned.
    /// </summary>
    public static int GetAndroidExtHeight()
    {
        int height = 0;
        using (var elementViewClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject activity = elementViewClass.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject resources = activity.Call<AndroidJavaObject>("getResources");
            int resourceId = resources.Call<int>("getIdentifier", "navigation_bar_height", "dimen", "android");
            if (resourceId > 0)
            {
                height = resources.Call<int>("getDimensionPixelSize", resourceId);
                return height;
            }
        }
        return height;
    }

    /// <summary>
    /// Android only. Reads the UnityPlayer's view and its mSoftInputDialog through JNI field
    /// access, and returns 0 when either is missing. The result is the screen height minus the
    /// visible window frame's height, plus the input dialog's decor view height. Example:
    /// systemHeight 2400, a visible frame of 1500 and a decor of 120 give 2400 - 1500 + 120 = 1020.
    /// </summary>
    public static int GetKeyBoardHeight()
    {
        int totalHeight = 0;
        using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            var unity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            var view = unity.Get<AndroidJavaObject>("mUnityPlayer").Call<AndroidJavaObject>("getView");
            var dialog = unity.Get<AndroidJavaObject>("mUnityPlayer").Get<AndroidJavaObject>("mSoftInputDialog");

            if (view == null || dialog == null)
            {
                return 0;
            }

            var decorHeight = 0;

            {
                var decorView = dialog.Call<AndroidJavaObject>("getWindow").Call<AndroidJavaObject>("getDecorView");

                if (decorView != null)
                {
                    decorHeight = decorView.Call<int>("getHeight");
                }
            }

            using (var rect = new AndroidJavaObject("android.graphics.Rect"))
            {
                view.Call("getWindowVisibleDisplayFrame", rect);

                totalHeight = Display.main.systemHeight - rect.Call<int>("height") + decorHeight;
            }
        }

        return totalHeight;
    }

    /// <summary>
    /// Road-combine state shared by InitRoadCell and CombineRoadMeshes: the root that is moved for
    /// each block, its nine children named "1" to "9", and the mesh filters that the indexes select
    /// from.
    /// </summary>
    private static Transform roadTransform;
    private const int NINE_CELL = 9;
    private static Transform[] subTransform = new Transform[NINE_CELL];
    private static MeshFilter[] indexMesh;
    private const string MESH_NAME = "CombineRoadMeshes";
    private const string COMBINE_OBJECT_NAME = "CombineRoadObject";
    /// <summary>
    /// Must run before CombineRoadMeshes. Children are found by name, and a missing one leaves a
    /// null slot that CombineRoadMeshes reads without a check.
    /// </summary>
    public static void InitRoadCell(GameObject roadObj, MeshFilter[] meshFilters)
    {
        roadTransform = roadObj.transform;
        indexMesh = meshFilters;

        for (int i = 0; i < NINE_CELL; i++)
        {
            subTransform[i] = roadTransform.Find((i + 1).ToString());
        }
    }
    /// <summary>
    /// Merges one nine-cell block for each entry of veces. For block i, the shared root moves to
    /// veces[i] first, because each child's localToWorldMatrix is read right after and depends on
    /// that position. The root is left at the last block's position. indexs[i][j] is 1-based into
    /// the mesh filters, so 1 selects meshFilters[0].
    /// </summary>
    public static GameObject CombineRoadMeshes(Vector3[] veces, int[][] indexs, Material mat, int layer)
    {
        // Leaves room for four tangents per cell, so 2 blocks need 2 × 9 × 4 = 72 entries.
        Vector4[] oldTangets = new Vector4[veces.Length * NINE_CELL * 4];
        CombineInstance[] combines = new CombineInstance[veces.Length * NINE_CELL];
        Mesh target = new Mesh();
        target.name = MESH_NAME;

        for (int i = 0; i < veces.Length; i++)
        {
            roadTransform.localPosition = veces[i];
            int[] index = indexs[i];

            for (int j = 0; j < NINE_CELL; j++)
            {
                int idx = index[j];
                Mesh mesh = indexMesh[idx - 1].sharedMesh;
                combines[i * NINE_CELL + j].mesh = mesh;
                combines[i * NINE_CELL + j].transform = subTransform[j].localToWorldMatrix;
                Vector4[] tangets = mesh.tangents;

                // Copies the source mesh's first four tangents unchanged into slot (i × 9 + j) × 4
                // + k; for example, block 1, cell 2, tangent 3 lands at (9 + 2) × 4 + 3 = 47. This
                // matches CombineMeshes' vertex order only when every cell mesh has exactly four
                // vertices, because Mesh.tangents must match the vertex count.
                for (int k = 0; k < 4; k++)
                {
                    oldTangets[(i * NINE_CELL + j) * 4 + k] = tangets[k];
                }
            }
        }
        // Merges everything into a single submesh using the captured matrices. The copied tangents
        // then replace the ones CombineMeshes produced.
        target.CombineMeshes(combines, true, true);
        target.tangents = oldTangets.ToArray();

        GameObject go = new GameObject(COMBINE_OBJECT_NAME);
        Renderer r = go.AddComponent<MeshRenderer>();
        r.receiveShadows = false;
        r.reflectionProbeUsage = ReflectionProbeUsage.Off;
        r.shadowCastingMode = ShadowCastingMode.Off;
        r.lightProbeUsage = LightProbeUsage.Off;
        r.sharedMaterial = mat;
        MeshFilter mf = go.AddComponent<MeshFilter>();
        // UploadMeshData(true) sends the mesh to the GPU and frees the CPU copy, so scripts cannot
        // read or edit it afterwards.
        target.UploadMeshData(true);
        mf.mesh = target;
        go.layer = layer;
        return go;
    }
    /// <summary>
    /// Preview cache filled by InitPreviewCell: one transform plus its shared material and mesh,
    /// which CombinetPreviewMeshes repeats.
    /// </summary>
    private static Transform previewTransform = null;
    private static Material previewMaterial = null;
    private static Mesh previewMesh = null;
    private const string MESH_PREVIEW_NAME = "CombinePreviewMeshes";
    private const string COMBINE_PREVIEW_OBJ_NAME = "CombinePreviewObject";
    public static void InitPreviewCell(GameObject previewObj)
    {
        previewTransform = previewObj.transform;
        previewMaterial = previewObj.GetComponent<MeshRenderer>().sharedMaterial;
        previewMesh = previewObj.GetComponent<MeshFilter>().sharedMesh;
    }
    public static VerticesAllAnimationAsset LoadVerticesAnimation(TextAsset textAsset)
    {
        return null;
    }

    /// <summary>
    /// Uses the same technique as CombineRoadMeshes with a single mesh: the preview transform moves
    /// to each position and its matrix is captured, so InitPreviewCell must run first. The preview
    /// object is left at the last position. An empty veces gives an object with an empty mesh.
    /// </summary>
    public static GameObject CombinetPreviewMeshes(Vector3[] veces, int layer)
    {
        CombineInstance[] combines = new CombineInstance[veces.Length];
        Mesh target = new Mesh();
        target.name = MESH_PREVIEW_NAME;
        for (int i = 0; i < veces.Length; i++)
        {
            previewTransform.localPosition = veces[i];
            combines[i].mesh = previewMesh;
            combines[i].transform = previewTransform.localToWorldMatrix;
        }
        target.CombineMeshes(combines, true, true);
        GameObject go = new GameObject(COMBINE_PREVIEW_OBJ_NAME);
        Renderer r = go.AddComponent<MeshRenderer>();
        r.receiveShadows = false;
        r.reflectionProbeUsage = ReflectionProbeUsage.Off;
        r.shadowCastingMode = ShadowCastingMode.Off;
        r.lightProbeUsage = LightProbeUsage.Off;
        r.sharedMaterial = previewMaterial;
        MeshFilter mf = go.AddComponent<MeshFilter>();
        target.UploadMeshData(true);
        mf.mesh = target;
        go.layer = layer;
        return go;
    }

    /// <summary>
    /// Writes to sharedMaterials, which are the material assets themselves, so every renderer using
    /// them changes and no per-renderer copy is made. The color and vector variants work the same
    /// way.
    /// </summary>
    public static void UpdateMaterialsFloat(Renderer renderer, string name, float number)
    {
        Material[] materialArr = renderer.sharedMaterials;
        foreach (Material item in materialArr)
        {
            item.SetFloat(name, number);
        }
    }
    public static void UpdateMaterialsColor(Renderer renderer, string name, Color color)
    {
        Material[] materialArr = renderer.sharedMaterials;
        foreach (Material item in materialArr)
        {
            item.SetColor(name, color);
        }
    }
    public static void UpdateMaterialsVector(Renderer renderer, string name, Vector4 vec)
    {
        Material[] materialArr = renderer.sharedMaterials;
        foreach (Material item in materialArr)
        {
            item.SetVector(name, vec);
        }
    }

    /// <summary>
    /// Copies renderer's material list onto gameObject's MeshRenderer, which must exist. Both
    /// renderers then reference the same material assets.
    /// </summary>
    public static void SetSharedMaterials(GameObject gameObject, MeshRenderer renderer)
    {
        gameObject.GetComponent<MeshRenderer>().sharedMaterials = renderer.sharedMaterials;
    }
    /// <summary>
    /// Returns the names in the skeleton data's animation order. skeletonAnimation.state must
    /// already exist.
    /// </summary>
    public static string[] GetSpineAnimationNames(this SkeletonAnimation skeletonAnimation)
    {
        Spine.Animation[] anims = skeletonAnimation.state.Data.SkeletonData.Animations.ToArray();
        string[] animNames = new string[anims.Length];
        for (int i = 0; i < anims.Length; i++)
        {
            animNames[i] = anims[i].Name;
        }
        return animNames;
    }

    /// <summary>
    /// True when no child is activeSelf, including when there are no children. The loop stops at
    /// the first active child. A child that is activeSelf under an inactive parent still counts as
    /// shown.
    /// </summary>
    public static bool CheckChildrenAllHidden(Transform transform)
    {
        var childCount = transform.childCount;
        var flag = true;
        for (var i = 0; i < childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                flag = false;
                break;
            }
        }

        return flag;
    }

    /// <summary>
    /// Times four loops of count iterations each: an empty loop, an integer sum, VInt3 and VFactor
    /// operations, and Dictionary writes and reads. Each duration is the difference of two
    /// Game.Logic.Utils.GetTimeInMillisecond readings and is appended as its own line. The last
    /// line is wrapped in a rich-text color tag.
    /// </summary>
    public static string Test(int count)
    {
        StringBuilder str = new StringBuilder();
        long timeLast = 0;
        long timeNow = 0;

        timeLast = Game.Logic.Utils.GetTimeInMillisecond();
        for (int i = 1; i <= count; i++)
        {

        }
        timeNow = Game.Logic.Utils.GetTimeInMillisecond();
        str.Append("c#空循环1w次耗时:" + (timeNow - timeLast));
        str.AppendLine();

        timeLast = Game.Logic.Utils.GetTimeInMillisecond();
        int number = 1;
        for (int i = 1; i <= count; i++)
        {
            number += i;
        }
        timeNow = Game.Logic.Utils.GetTimeInMillisecond();
        str.Append("c#简单运算1w次耗时:" + (timeNow - timeLast));
        str.AppendLine();

        timeLast = Game.Logic.Utils.GetTimeInMillisecond();
        VInt3 vInt = new VInt3(0, 0, 0);
        VFactor vFactor = new VFactor(99, 88);
        VInt3 vInt2 = new VInt3(0, 0, 0);
        for (int i = 1; i <= count; i++)
        {
            vInt.x = i;
            vInt.y = i;
            vInt.z = i;
            vFactor /= i;
            vInt += vInt2;
        }
        timeNow = Game.Logic.Utils.GetTimeInMillisecond();
        str.Append("c#定点库运算1w次耗时:" + (timeNow - timeLast));
        str.AppendLine();

        timeLast = Game.Logic.Utils.GetTimeInMillisecond();
        Dictionary<int, int> dicInt = new Dictionary<int, int>();
        for (int i = 1; i <= count; i++)
        {
            dicInt[i] = i;
            var a = dicInt[i];
        }
        timeNow = Game.Logic.Utils.GetTimeInMillisecond();
        str.AppendFormat("<color=#ff0000>c# 字典运算1w次耗时:{0}</color>", timeNow - timeLast);
        str.AppendLine();
        return str.ToString();
    }

    /// <summary>
    /// Shows or hides each named slot by setting its alpha to 1 or 0 through a byte cast. Every
    /// name must exist, because FindSlot's result is used directly. SetSlotShowSingle does the same
    /// for one name.
    /// </summary>
    public static void SetSlotShow(this Skeleton skeleton, string[] names, bool isShow)
    {
        int length = names.Length;
        for (int i = 0; i < length; i++)
        {
            Slot slot = skeleton.FindSlot(names[i]);
            slot.A = (byte)(isShow ? 1 : 0);
        }
    }
    public static void SetSlotShowSingle(this Skeleton skeleton, string name, bool isShow)
    {
        Slot slot = skeleton.FindSlot(name);
        slot.A = (byte)(isShow ? 1 : 0);
    }

    //后面这些代码是用于构造容量比较大,不规则的表的案例
    private static int[] GetArrayIntLua(object luaTable)
    {
        // Flattens a Lua array table into int[]. Each element goes through Convert.ToInt32, which
        // rounds a fractional number to the nearest even integer, so 2.5 becomes 2 and 3.5 becomes
        // 4.
        var arrayTable = ((LuaTable)luaTable).ToArrayTable();
        var ret = new int[arrayTable.Length];
        for (int j = 0; j < arrayTable.Length; j++)
        {
            ret[j] = Convert.ToInt32(arrayTable.ElementAt(j));
        }
        return ret;
    }
    private static int[][] GetArrayArrayIntLua(object luaTable)
    {
        // Two-level version of the conversion. Every outer element must itself be a LuaTable, or
        // the cast throws. Inner arrays may differ in length, which gives a jagged result.
        var arrayTable = ((LuaTable)luaTable).ToArrayTable();
        var ret = new int[arrayTable.Length][];
        for (int j = 0; j < arrayTable.Length; j++)
        {
            var innerArrayTable = ((LuaTable)arrayTable.ElementAt(j)).ToArrayTable();
            var innerRet = new int[innerArrayTable.Length];
            for (int k = 0; k < innerArrayTable.Length; k++)
            {
                innerRet[k] = Convert.ToInt32(innerArrayTable.ElementAt(k));
            }
            ret[j] = innerRet;
        }
        return ret;
    }
    private static int[][][] GetArrayArrayArrayIntLua(object luaTable)
    {
        // Three-level version of the same conversion. For example, {{{1,2},{3}},{}} becomes an
        // outer array of two whose inner arrays have lengths 2 and 0.
        var arrayTable = ((LuaTable)luaTable).ToArrayTable();
        var ret = new int[arrayTable.Length][][];
        for (int j = 0; j < arrayTable.Length; j++)
        {
            var innerArrayTable = ((LuaTable)arrayTable.ElementAt(j)).ToArrayTable();
            var innerRet = new int[innerArrayTable.Length][];
            for (int k = 0; k < innerArrayTable.Length; k++)
            {
                var innerInnerArrayTable = ((LuaTable)innerArrayTable.ElementAt(k)).ToArrayTable();
                var innerInnerRet = new int[innerInnerArrayTable.Length];
                for (int m = 0; m < innerInnerArrayTable.Length; m++)
                {
                    innerInnerRet[m] = Convert.ToInt32(innerInnerArrayTable.ElementAt(m));
                }
                innerRet[k] = innerInnerRet;
            }
            ret[j] = innerRet;
        }
        return ret;
    }

    //测试Lua解析大表耗时
    public static void TestLuaToCS()
    {
        // Measures how long it takes to convert the Lua global LevelShortGateData4's
        // data_level_gate table into LevelGateInfo arrays keyed by int. The elapsed milliseconds
        // are reported through Debug.LogError.
        var startTime = Game.Logic.Utils.GetTimeInMillisecond();

        GameContext gameContext = GameContext.GetInstance();
        Dictionary<int, Game.BussinessData.LevelGateInfo[]> gateShortDict = new Dictionary<int, Game.BussinessData.LevelGateInfo[]>();
        var data_level_gate = (LuaTable)gameContext.LuaState["LevelShortGateData4"];
        var tableData = (LuaTable)data_level_gate["data_level_gate"];
        var dictTable = tableData.ToDictTable();
        // Keys are converted to int and added with Dictionary.Add, so two Lua keys that convert to
        // the same int throw.
        foreach (DictionaryEntry item in dictTable)
        {
            int key = Convert.ToInt32(item.Key);
            var arrayData = ((LuaTable)item.Value).ToArrayTable();
            Game.BussinessData.LevelGateInfo[] array = new Game.BussinessData.LevelGateInfo[arrayData.Length];
            for (int i = 0; i < arrayData.Length; i++)
            {
                Game.BussinessData.LevelGateInfo tData = new Game.BussinessData.LevelGateInfo();
                LuaTable levelGate = (LuaTable)arrayData.ElementAt(i);
                tData.gate_id = Convert.ToInt32(levelGate["gate_id"]);
                tData.settle_gate_id = Convert.ToInt32(levelGate["settle_gate_id"]);
                tData.startRound = Convert.ToInt32(levelGate["startRound"]);
                tData.time = Convert.ToInt32(levelGate["time"]);
                tData.lineIds = GetArrayIntLua(levelGate["lineIds"]);
                tData.lev = Convert.ToInt32(levelGate["lev"]);
                tData.monster_interval = Convert.ToInt32(levelGate["monster_interval"]);
                tData.npc_list = GetArrayArrayIntLua(levelGate["npc_list"]);
                tData.skill_list = GetArrayIntLua(levelGate["skill_list"]);
                tData.is_boss_gate = Convert.ToInt32(levelGate["is_boss_gate"]);
                tData.unit_tips_id = Convert.ToInt32(levelGate["unit_tips_id"]);
                tData.sp_factor = Convert.ToInt32(levelGate["sp_factor"]);
                // Float fields use the invariant culture, so a string value with a '.' decimal
                // point parses the same under any device locale.
                tData.phy_factor = Convert.ToSingle(levelGate["phy_factor"], System.Globalization.CultureInfo.InvariantCulture);
                tData.hp_factor = Convert.ToSingle(levelGate["hp_factor"], System.Globalization.CultureInfo.InvariantCulture);
                tData.total_sp = Convert.ToInt32(levelGate["total_sp"]);
                tData.carriage_npc_list = GetArrayArrayArrayIntLua(levelGate["carriage_npc_list"]);
                tData.carriage_interval = Convert.ToInt32(levelGate["carriage_interval"]);
                array[i] = tData;
            }
            gateShortDict.Add(key, array);
        }
        var endTime = Game.Logic.Utils.GetTimeInMillisecond();
        UnityEngine.Debug.LogError("解析LevelShortGateData4耗时:" + (endTime - startTime));
    }
}
