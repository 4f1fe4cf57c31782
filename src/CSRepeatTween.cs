/*
 * Replays one child tween a set number of times. The child is restarted each time it reports
 * completion, and this node reports its own completion after the last run. A repeatNum of zero or
 * less never ends on its own.
 */
using LuaInterface;
using UnityEngine.Events;

[CustomLuaClass]
public class CSRepeatTween : CSLeanBase
{
    CSLeanBase anim = null;
    int repeatNum;
    int repeatCount;
    int playCount;
    bool isComplete;

    public CSRepeatTween(CSLeanBase anim, int repeatNum = 1)
    {
        this.anim = anim;
        repeatCount = 0;
        isComplete = false;
        this.repeatNum = repeatNum;
        if (anim != null)
        {
            anim.SetBaseComplete(OnPlayComplete, 0);
        }
    }

    public override void Play()
    {
        if (anim == null)
        {
            Complete();
            return;
        }
        PlayAnim();
    }

    public void PlayAnim()
    {
        ++playCount;
        anim.Play();
    }

    public void OnPlayComplete(int index)
    {
        ++repeatCount;
        // Example: with repeatNum 3, the third report makes repeatCount 3 and completes; with
        // repeatNum 0 the child keeps replaying.
        isComplete = (repeatNum > 0 && repeatCount >= repeatNum);
        if (isComplete)
        {
            Complete();
            return;
        }
        PlayAnim();
    }

    public void Complete()
    {
        // Counters are reset before notifying, so the callback can replay from scratch.
        playCount = 0;
        repeatCount = 0;
        isComplete = false;
        BaseComplete();
    }

    public override void Stop()
    {
        if (playCount <= 0 || isComplete)
        {
            return;
        }
        anim.Stop();
    }

    public override void Destroy()
    {
        if (anim != null)
        {
            anim.Destroy();
            anim = null;
        }
        repeatCount = 0;
        playCount = 0;
        isComplete = false;
    }
}
