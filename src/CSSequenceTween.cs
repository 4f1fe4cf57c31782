/*
 * Plays child tweens one after another. Each child reports back on completion, which starts the
 * next, and the sequence completes after the last one finishes. index holds the 1-based position
 * of the running step, or 0 when idle. The pooled flying-item path relies on the three
 * SetChildAnimsParam overloads to retarget steps, and on Destroy keeping the steps when a tag is
 * set.
 */
using UnityEngine.Events;

public class CSSequenceTween : CSLeanBase
{
    CSLeanBase[] anims;
    int animNum;
    int index;
    bool isComplete;
    bool isRunning = true;
    int flyingItemAnimTag = -1;

    public CSSequenceTween(params CSLeanBase[] anims)
    {
        animType = (int)animTypes.sequence;
        this.anims = anims;
        animNum = anims.Length;
        index = 0;
        for (int i = 0; i < animNum; ++i)
        {
            // Every step reports to OnPlayComplete; the slot index goes unused, since index
            // already tracks the position.
            anims[i].SetBaseComplete(OnPlayComplete, i);
        }
    }

    public override void SetChildAnimsParam(UnityEngine.Transform transform, UnityEngine.TextMesh text,
        float[][] toPosAry)
    {
        for (int i = 0; i < animNum; ++i)
        {
            var anim = anims[i];
            if (anim.animType == (int)animTypes.sequence || anim.animType == (int)animTypes.parallel)
            {
                anim.SetChildAnimsParam(transform, text, toPosAry[i]);
            }
        }
    }


    public override void SetChildAnimsParam(UnityEngine.Transform transform, UnityEngine.TextMesh text,
        float[] toPosAry)
    {
        // Step i receives toPosAry[i] through its own float overload; for example, steps {delay,
        // moveY} with {0, y+30} give the move step y+30.
        for (int i = 0; i < animNum; ++i)
        {
            anims[i].SetChildAnimsParam(transform, text, toPosAry[i]);
        }
    }

    /// <summary>
    /// One value for the whole sequence: each step is moved onto the reused item and keeps its own target.
    /// </summary>
    public override void SetChildAnimsParam(UnityEngine.Transform transform, UnityEngine.TextMesh text, float toPos)
    {
        for (int i = 0; i < animNum; ++i)
        {
            anims[i].transform = transform;
            anims[i].text = text;
        }
    }

    public override void SetFlyingItemTag(int tag)
    {
        flyingItemAnimTag = tag;
    }

    public override void Play()
    {
        isRunning = true;
        PlayAnim();
    }

    public void PlayAnim()
    {
        // Example with 3 steps: calls 1 to 3 play steps 0 to 2, and the fourth call, from the last
        // step's completion, makes index 4 > 3 and completes.
        ++index;
        isComplete = (index > animNum);
        // After Destroy, a late report ends the sequence instead of starting the next step.
        if (isComplete || !isRunning)
        {
            Complete();
            return;
        }
        var finalIndex = index - 1;
        if (anims == null)
        {
            UnityEngine.Debug.LogErrorFormat(
                "CSSequenceTween PlayAnim anims为null[animNum:{0}][finalIndex:{1}]。看一下是不是过早销毁了动画？",
                animNum, finalIndex);
            return;
        }
        var anim = anims[finalIndex];
        if (anim != null)
        {
            anim.Play();
        }
        else
        {
            UnityEngine.Debug.LogErrorFormat("CSSequenceTween PlayAnim时索引[index:{0}]为啥为空？", finalIndex);
        }
    }

    public void OnPlayComplete(int index)
    {
        PlayAnim();
    }

    public void Complete()
    {
        // Reset to 0 so a following Play starts from the first step.
        index = 0;
        BaseComplete();
    }

    public override void Stop()
    {
        if (index <= 0 || isComplete)
        {
            return;
        }
        // Stepping index back means the next Play replays the stopped step instead of skipping it.
        anims[index - 1].Stop();
        --index;
    }

    public override void Destroy()
    {
        for (int i = 0; i < animNum; ++i)
        {
            anims[i].Destroy();
        }
        // Tagged sequences keep their steps so a pooled parent can replay them.
        if (flyingItemAnimTag == -1)
        {
            anims = null;
        }
        index = 0;
        isRunning = false;
    }
}
