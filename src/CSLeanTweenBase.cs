/*
 * Defines the shared contract for composable tweens. Each node can play, stop and destroy, and it
 * reports completion through two callbacks: one wired by a parent container with the child's slot
 * index, and one set by the caller. The LeanTween-backed subclass builds its descriptor once per
 * run and applies the stored delay, ease and time-scale settings. It then routes LeanTween's
 * completion back into those two callbacks.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public abstract class CSLeanBase
{
    public enum animTypes
    {
        normal = 0,
        sequence,
        parallel
    }
    /// <summary>
    /// Fixed argument passed back to onBaseComplete; the containers set it to the child's slot
    /// index.
    /// </summary>
    protected int onBaseCompleteArgs;
    protected System.Object onCompleteArgs;
    protected Action<int> onBaseComplete;
    protected Action<System.Object> onComplete;
    public TextMesh text;
    public Transform transform;

    //0 normal 1 sequence 2 parallel
    public int animType;

    public abstract void Play();

    ~CSLeanBase()
    {
        onBaseComplete = null;
        onComplete = null;
    }

    public virtual void Stop()
    {
    }

    public virtual void Destroy()
    {

    }

    public void SetBaseComplete(Action<int> cb, int args)
    {
        onBaseComplete = cb;
        onBaseCompleteArgs = args;
    }

    public void SetComplete(Action<System.Object> cb, System.Object args = null)
    {
        onComplete = cb;
        onCompleteArgs = args;
    }

    /// <summary>
    /// The parent is notified before the caller's callback, so a container's bookkeeping is already
    /// updated when user code sees the completion.
    /// </summary>
    public void BaseComplete()
    {
        NoticeBaseComplete();
        NoticeComplete();
    }

    public void NoticeComplete()
    {
        if (onComplete != null)
        {
            onComplete.Invoke(onCompleteArgs);
        }
    }

    public void NoticeBaseComplete()
    {
        if (onBaseComplete != null)
        {
            onBaseComplete.Invoke(onBaseCompleteArgs);
        }
    }

    /// <summary>
    /// Default for leaf tweens: rebinds the target transform and text, then lets the subclass take
    /// the new end value through SetToPos.
    /// </summary>
    public virtual void SetChildAnimsParam(Transform transform, TextMesh text, float toPos)
    {
        this.transform = transform;
        this.text = text;
        SetToPos(toPos);
    }

    public virtual void SetChildAnimsParam(Transform transform, TextMesh text, float[] toPosAry) { }

    public virtual void SetChildAnimsParam(Transform transform, TextMesh text, float[][] toPosAry) { }

    public virtual void SetToPos(float toPos) { }

    public virtual void SetFlyingItemTag(int tag) { }
}

public abstract class CSLeanBaseTween : CSLeanBase
{
    protected LTDescr tween;
    protected LeanTweenType ease = LeanTweenType.linear;
    protected float delay;
    protected int loopNum = 1;
    protected bool timeScale;
    protected int tweenId;
    protected string name;

    public abstract LTDescr OnTween();

    public override void Play()
    {
        // A stored descriptor means a run is in progress or was stopped without Destroy, because
        // OnComplete and Destroy are the only places that clear it.
        if (tween != null)
        {
            Debug.LogErrorFormat("LeanTween动效不能重复播放，类型[{0}]", name);
            return;
        }
        tween = OnTween();
        if (tween == null)
        {
            Debug.LogError("没有创建lean tween对象");
        }

        // A zero or negative delay leaves LeanTween's own default in place.
        if (delay > 0)
        {
            tween.setDelay(delay);
        }
        tween.setEase(ease);
        // When timeScale is true the tween follows Unity's time scale; the default false makes it
        // ignore it.
        tween.setIgnoreTimeScale(!timeScale);
        tween.setOnComplete(OnComplete);
        // The id is kept so that Stop can cancel by id.
        tweenId = tween.id;
    }

    public void OnComplete()
    {
        // Cleared before notifying, so a callback that plays this node again is accepted.
        tween = null;
        BaseComplete();
    }

    public void SetTimeScale(bool flag)
    {
        timeScale = flag;
    }

    public void SetDelay(float delay)
    {
        this.delay = delay;
    }

    public void SetEase(LeanTweenType ease)
    {
        this.ease = ease;
    }

    public override void Stop()
    {
        if (tween == null)
        {
            return;
        }

        // Passing false cancels without running OnComplete, so no completion is reported and tween
        // stays set until Destroy.
        LeanTween.cancel(tweenId, false);
    }

    public override void Destroy()
    {
        Stop();

        tween = null;
    }
}
