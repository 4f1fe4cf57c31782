// Stand-in for LeanTween's LTDescr: one running tween. It waits out its delay, then reads its
// start value, and each frame writes the eased value between start and end until its time is
// spent; then it writes the end value and calls its completion callback once.
using System;
using UnityEngine;

public class LTDescr
{
    public delegate Vector3 EaseTypeDelegate();
    public delegate void ActionMethodDelegate();

    public int id;
    public float time;
    public float delay;
    public float passed;
    public LeanTweenType tweenType = LeanTweenType.linear;
    public bool useEstimatedTime;
    public GameObject trans;
    internal bool started;
    internal bool done;
    internal Action onStart;
    internal Action<float> onRatio;
    internal Action onCompleteAction;

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        tweenType = easeType;
        return this;
    }

    public LTDescr setIgnoreTimeScale(bool useUnScaledTime)
    {
        useEstimatedTime = useUnScaledTime;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        onCompleteAction = onComplete;
        return this;
    }

    /// <summary>Advances by dt; true once the tween has ended (and its callback has run).</summary>
    internal bool Step(float dt)
    {
        if (done) return true;
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f) return false;
            dt = -delay;
            delay = 0f;
        }
        if (!started)
        {
            started = true;
            if (onStart != null) onStart();
        }
        passed += dt;
        float ratio = time <= 0f ? 1f : Mathf.Clamp01(passed / time);
        if (onRatio != null) onRatio(Ease(tweenType, ratio));
        if (ratio < 1f) return false;
        done = true;
        if (onCompleteAction != null) onCompleteAction();
        return true;
    }

    internal static float Ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return 1f - (1f - t) * (1f - t);
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case LeanTweenType.easeInCubic: return t * t * t;
            case LeanTweenType.easeOutCubic: return 1f - Pow(1f - t, 3);
            case LeanTweenType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * Pow(1f - t, 3);
            case LeanTweenType.easeInQuart: return Pow(t, 4);
            case LeanTweenType.easeOutQuart: return 1f - Pow(1f - t, 4);
            case LeanTweenType.easeInOutQuart: return t < 0.5f ? 8f * Pow(t, 4) : 1f - 8f * Pow(1f - t, 4);
            case LeanTweenType.easeInQuint: return Pow(t, 5);
            case LeanTweenType.easeOutQuint: return 1f - Pow(1f - t, 5);
            case LeanTweenType.easeInOutQuint: return t < 0.5f ? 16f * Pow(t, 5) : 1f - 16f * Pow(1f - t, 5);
            case LeanTweenType.easeInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
            case LeanTweenType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
            case LeanTweenType.easeInOutSine: return (float)(0.5 - 0.5 * Math.Cos(t * Math.PI));
            case LeanTweenType.easeOutBack:
                {
                    const float s = 1.70158f;
                    float u = t - 1f;
                    return 1f + u * u * ((s + 1f) * u + s);
                }
            // Any other type eases linearly in this stub, including an int from Lua that names no
            // member here; LeanTween itself also has curves such as back, bounce and elastic.
            default: return t;
        }
    }

    static float Pow(float v, int n)
    {
        float r = 1f;
        for (int i = 0; i < n; i++) r *= v;
        return r;
    }
}
