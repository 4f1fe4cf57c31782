/*
 * Non-animated steps built on CSLeanBase. Most Play overrides perform one immediate action, such
 * as toggling an object, calling a callback, setting scale, position or sprite, playing a sound or
 * driving an Animator, and then call BaseComplete. CSDelayTween, and CSCallBackTween when its time
 * is positive, instead register a TimerManager timer and call BaseComplete from its callback, so
 * completion arrives later. The Destroy overrides call base.Destroy first, then null the
 * references they hold and hand any timer to TimerManager.RemoveTimer.
 */
using Game.Bussiness;
using Game.Logic;
using LuaInterface;
using UnityEngine;

public class CSActiveTween : CSLeanBase
{
    GameObject gameObject;
    bool toActive;

    public CSActiveTween(GameObject gameObject, bool toActive)
    {
        this.gameObject = gameObject;
        this.toActive = toActive;
    }

    public CSActiveTween(Transform transform, bool toActive)
    {
        // gameObject is read at construction, so a null transform throws here and not in Play.
        this.gameObject = transform.gameObject;
        this.toActive = toActive;
    }

    public override void Play()
    {
        ToLuaShortcut.SetSmartActive(gameObject, toActive);
        BaseComplete();
    }
}

public class CSCallBackParamTween : CSLeanBase
{
    UnityEngine.Events.UnityAction<Transform> cb;
    Transform param;

    public CSCallBackParamTween(UnityEngine.Events.UnityAction<Transform> cb, Transform param)
    {
        this.param = param;
        this.cb = cb;
    }

    public override void Destroy()
    {
        base.Destroy();
        param = null;
        cb = null;
    }
    public override void Play()
    {
        // cb is nulled in Destroy, so Play must run before Destroy or this call throws.
        cb(param);
        BaseComplete();
    }
}

public class CSCallBackTween : CSLeanBase
{
    UnityEngine.Events.UnityAction cb;

    float time;
    TimerAction timer;

    public CSCallBackTween(UnityEngine.Events.UnityAction cb)
    {
        this.cb = cb;
    }
    public CSCallBackTween(float time, UnityEngine.Events.UnityAction cb)
    {
        this.time = time;
        this.cb = cb;
    }

    public override void Play()
    {
        // A zero or negative time, including the default from the one-argument constructor, runs
        // cb at once. For example, time 0.5 defers cb and BaseComplete to the timer callback,
        // while time 0 runs both inside Play.
        if(time > 0)
        {
            timer = TimerManager.Instance.AddTimer(1, time, (args) =>
            {
                cb();
                BaseComplete();
            }, 0);
        }
        else
        {
            cb();
            BaseComplete();
        }
    }

    public override void Destroy()
    {
        base.Destroy();
        cb = null;

        if(timer != null)
        {
            // The reference is then cleared, so a second Destroy skips this block.
            TimerManager.Instance.RemoveTimer(timer);
            timer = null;
        }
    }
}

public class CSDelayTween : CSLeanBase
{
    float time;
    TimerAction timer;

    public CSDelayTween(float time)
    {
        this.time = time;
    }

    public override void Play()
    {
        // Play returns immediately, and BaseComplete runs only from the timer callback.
        timer = TimerManager.Instance.AddTimer(1, time, (args) =>
        {
            BaseComplete();
        }, 0);
    }

    public override void Destroy()
    {
        base.Destroy();
        if (timer != null)
        {
            TimerManager.Instance.RemoveTimer(timer);
            timer = null;
        }
    }
}

public class CSEnableAnimatorTween : CSLeanBase
{
    Animator animator;
    bool toActive;

    public CSEnableAnimatorTween(Animator animator, bool toActive)
    {
        this.animator = animator;
        this.toActive = toActive;
    }

    public override void Play()
    {
        // Unity's overloaded null check also skips a destroyed Animator, and BaseComplete runs in
        // either case.
        if(animator != null)
        {
            animator.enabled = toActive;
        }
        BaseComplete();
    }
}

public class CSPlayAnimatorTween : CSLeanBase
{
    Animator animator;
    string name;

    public CSPlayAnimatorTween(Animator animator, string name)
    {
        this.animator = animator;
        this.name = name;
    }

    public override void Play()
    {
        // As in CSEnableAnimatorTween, a missing Animator is skipped but completion is still
        // signalled.
        if(animator != null)
        {
            animator.Play(name);
        }
        BaseComplete();
    }
}

public class CSScaleImmediateTween : CSLeanBase
{
    float scale;

    public CSScaleImmediateTween(Transform transform, float scale)
    {
        this.transform = transform;
        this.scale = scale;
    }

    public override void Play()
    {
        // The single value is applied to all three axes, so scale 2 gives (2, 2, 2).
        CustomUnityUtils.SetLocalScale(transform, scale, scale, scale);
        BaseComplete();
    }
}

public class CSSetPositionImmediateTween : CSLeanBase
{
    Vector3 position;

    public CSSetPositionImmediateTween(Transform transform, Vector3 position)
    {
        this.transform = transform;
        this.position = position;
    }

    public override void Play()
    {
        CustomUnityUtils.SetPosition(transform, position.x, position.y, position.z);
        BaseComplete();
    }
}

public class CSSetSpriteSameAtlasTween : CSLeanBase
{
    UnityEngine.UI.Image image;
    string name;

    public CSSetSpriteSameAtlasTween(UnityEngine.UI.Image image, string name)
    {
        this.image = image;
        this.name = name;
    }

    public override void Play()
    {
        ToLuaShortcut.SetSpriteSameAtlas(image, name, false);
        BaseComplete();
    }
}

public class CSSoundPlayTween : CSLeanBase
{
    int soundId;
    AudioSourceType type;

    public CSSoundPlayTween(int soundId, AudioSourceType type)
    {
        this.soundId = soundId;
        this.type = type;
    }

    public override void Play()
    {
        // While PlayerGuideCtrl reports guiding, no sound plays but the step still completes. The
        // early return keeps BaseComplete from running twice.
        if(Facade.GetCtrl<PlayerGuideCtrl>().IsInGuiding())
        {
            BaseComplete();
            return;
        }
        // Only the UI, VOICE and SKILL types play a sound, and any other AudioSourceType goes
        // straight to BaseComplete.
        if(type == AudioSourceType.UI)
        {
            CSSoundManager.Instance.Play(soundId, false);
        }
        else if(type == AudioSourceType.VOICE)
        {
            CSSoundManager.Instance.PlayVoice(soundId, false);
        }
        else if(type == AudioSourceType.SKILL)
        {
            CSSoundManager.Instance.PlaySkill(soundId, false, false, false);
        }
        BaseComplete();
    }
}

public class CSUIEffectLoaderActiveTween : CSLeanBase
{
    UIEffectLoader loader;
    bool toActive;

    public CSUIEffectLoaderActiveTween(UIEffectLoader loader, bool toActive)
    {
        this.loader = loader;
        this.toActive = toActive;
    }
    public override void Play()
    {
        // loader must be non-null, because unlike the Animator steps nothing checks it here.
        loader.SetActive(toActive);
        BaseComplete();
    }
}
