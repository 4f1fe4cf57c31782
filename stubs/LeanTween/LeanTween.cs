// Stand-in for LeanTween (the tween library): each call starts an LTDescr on a target, and a
// hidden "~LeanTween" GameObject, whose Update the engine calls each frame, steps all tweens with
// Time.deltaTime (or Time.unscaledDeltaTime when a tween ignores the time scale).
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class LeanTween : MonoBehaviour
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static int nextId;
    static GameObject _tweenEmpty;

    /// <summary>The shared object that hosts LeanTween's updater and tweens with no target of their own.</summary>
    public static GameObject tweenEmpty
    {
        get
        {
            if (_tweenEmpty == null)
            {
                _tweenEmpty = new GameObject("~LeanTween");
                _tweenEmpty.AddComponent<LeanTween>();
                DontDestroyOnLoad(_tweenEmpty);
            }
            return _tweenEmpty;
        }
    }

    void Update()
    {
        LTDescr[] running = tweens.ToArray();
        foreach (LTDescr d in running)
        {
            float dt = d.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
            // A tween whose target GameObject has been destroyed keeps stepping here and still
            // runs its completion callback, only skipping the setter; LeanTween removes such a
            // tween without calling back.
            if (d.Step(dt)) tweens.Remove(d);
        }
    }

    static LTDescr Start(GameObject target, float time, Action onStart, Action<float> onRatio)
    {
        GameObject host = tweenEmpty;
        LTDescr d = new LTDescr();
        // Ids here are a plain running count; LeanTween's ids combine a pool index with a counter,
        // so an id from one does not match the other.
        d.id = ++nextId;
        d.trans = target != null ? target : host;
        d.time = time;
        d.onStart = onStart;
        d.onRatio = onRatio;
        tweens.Add(d);
        return d;
    }

    static LTDescr TweenVector(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 to, float time)
    {
        Vector3 from = Vector3.zero;
        return Start(t.gameObject, time, () => from = get(), r => { if (t != null) set(Vector3.LerpUnclamped(from, to, r)); });
    }

    internal static LTDescr TweenFloat(GameObject target, Func<float> get, Action<float> set, float to, float time)
    {
        float from = 0f;
        return Start(target, time, () => from = get(), r => { if (target != null) set(Mathf.LerpUnclamped(from, to, r)); });
    }

    public static LTDescr move3d(Transform t, Vector3 to, float time)
    {
        return TweenVector(t, () => t.position, v => t.position = v, to, time);
    }

    public static LTDescr moveX(Transform t, float to, float time)
    {
        return TweenFloat(t.gameObject, () => t.position.x, x => { Vector3 p = t.position; p.x = x; t.position = p; }, to, time);
    }

    public static LTDescr moveY(Transform t, float to, float time)
    {
        return TweenFloat(t.gameObject, () => t.position.y, y => { Vector3 p = t.position; p.y = y; t.position = p; }, to, time);
    }

    public static LTDescr moveZ(Transform t, float to, float time)
    {
        return TweenFloat(t.gameObject, () => t.position.z, z => { Vector3 p = t.position; p.z = z; t.position = p; }, to, time);
    }

    public static LTDescr moveLocal(Transform t, Vector3 to, float time)
    {
        return TweenVector(t, () => t.localPosition, v => t.localPosition = v, to, time);
    }

    public static LTDescr moveLocalX(Transform t, float to, float time)
    {
        return TweenFloat(t.gameObject, () => t.localPosition.x, x => { Vector3 p = t.localPosition; p.x = x; t.localPosition = p; }, to, time);
    }

    public static LTDescr moveLocalY(Transform t, float to, float time)
    {
        return TweenFloat(t.gameObject, () => t.localPosition.y, y => { Vector3 p = t.localPosition; p.y = y; t.localPosition = p; }, to, time);
    }

    public static LTDescr moveLocalZ(Transform t, float to, float time)
    {
        return TweenFloat(t.gameObject, () => t.localPosition.z, z => { Vector3 p = t.localPosition; p.z = z; t.localPosition = p; }, to, time);
    }

    public static LTDescr moveAnchored(RectTransform t, Vector2 to, float time)
    {
        return TweenVector(t, () => t.anchoredPosition, v => t.anchoredPosition = v, to, time);
    }

    public static LTDescr moveAnchoredX(RectTransform t, float to, float time)
    {
        return TweenFloat(t.gameObject, () => t.anchoredPosition.x, x => { Vector2 p = t.anchoredPosition; p.x = x; t.anchoredPosition = p; }, to, time);
    }

    public static LTDescr moveAnchoredY(RectTransform t, float to, float time)
    {
        return TweenFloat(t.gameObject, () => t.anchoredPosition.y, y => { Vector2 p = t.anchoredPosition; p.y = y; t.anchoredPosition = p; }, to, time);
    }

    /// <summary>Scales uniformly: every axis of localScale goes to the same value.</summary>
    public static LTDescr scale(Transform t, float to, float time)
    {
        return TweenVector(t, () => t.localScale, v => t.localScale = v, new Vector3(to, to, to), time);
    }

    public static LTDescr scaleto(Transform t, Vector3 to, float time)
    {
        return TweenVector(t, () => t.localScale, v => t.localScale = v, to, time);
    }

    public static LTDescr scaleX(Transform t, float to, float time)
    {
        return TweenFloat(t.gameObject, () => t.localScale.x, x => { Vector3 s = t.localScale; s.x = x; t.localScale = s; }, to, time);
    }

    public static LTDescr scaleY(Transform t, float to, float time)
    {
        return TweenFloat(t.gameObject, () => t.localScale.y, y => { Vector3 s = t.localScale; s.y = y; t.localScale = s; }, to, time);
    }

    public static LTDescr scaleZ(Transform t, float to, float time)
    {
        return TweenFloat(t.gameObject, () => t.localScale.z, z => { Vector3 s = t.localScale; s.z = z; t.localScale = s; }, to, time);
    }

    public static LTDescr rotateLocal(Transform t, Vector3 to, float time)
    {
        return TweenVector(t, () => t.localEulerAngles, v => t.localEulerAngles = v, to, time);
    }

    public static LTDescr rotateLocalZ(Transform t, float to, float time)
    {
        return TweenFloat(t.gameObject, () => t.localEulerAngles.z, z => { Vector3 e = t.localEulerAngles; e.z = z; t.localEulerAngles = e; }, to, time);
    }

    public static LTDescr rotateZ(Transform t, float to, float time)
    {
        return TweenFloat(t.gameObject, () => t.eulerAngles.z, z => { Vector3 e = t.eulerAngles; e.z = z; t.eulerAngles = e; }, to, time);
    }

    public static LTDescr textMeshAlpha(TextMesh text, float to, float time)
    {
        return TweenFloat(text.gameObject, () => text.color.a, a => { Color c = text.color; c.a = a; text.color = c; }, to, time);
    }

    /// <summary>Tweens a plain number from `from` to `to`, handing each value to the callback.</summary>
    public static LTDescr valueCallback(Transform t, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Start(t != null ? t.gameObject : null, time, null, r => { if (callOnUpdate != null) callOnUpdate(Mathf.LerpUnclamped(from, to, r)); });
    }

    /// <summary>Stops the tween with this id; its completion callback runs only when callOnComplete is true.</summary>
    public static void cancel(int uniqueId, bool callOnComplete)
    {
        for (int i = 0; i < tweens.Count; i++)
        {
            LTDescr d = tweens[i];
            if (d.id != uniqueId || d.done) continue;
            d.done = true;
            tweens.RemoveAt(i);
            if (callOnComplete && d.onCompleteAction != null) d.onCompleteAction();
            return;
        }
    }

    /// <summary>Stops every tween without calling back.</summary>
    public static void cancelAll()
    {
        foreach (LTDescr d in tweens) d.done = true;
        tweens.Clear();
    }

    /// <summary>Drops all tweens and the updater object, so the next tween starts afresh.</summary>
    public static void clear()
    {
        cancelAll();
        if (_tweenEmpty != null) Destroy(_tweenEmpty);
        _tweenEmpty = null;
    }
}
