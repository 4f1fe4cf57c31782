/*
 * Runs several child tweens at once and reports completion once every child has reported back. At
 * construction each child is wired to report its slot index, which marks that slot in completes
 * and adds to the count. Play, Stop and Destroy all consult this per-slot state. When a
 * flying-item tag is set, Destroy keeps the children and hands the instance to FlyingItemBuilder's
 * pool so it can be reused.
 */
using LuaInterface;
using UnityEngine.Events;
using UnityEngine;

[CustomLuaClass]
public class CSParallelTween : CSLeanBase
{
    CSLeanBase[] anims;
    int animNum;
    int completeNum;
    bool isComplete;
    bool[] completes;
    int flyingItemAnimTag = -1;
    bool isRunning = true;

    public CSParallelTween(params CSLeanBase[] anims)
    {
        animType = (int)animTypes.parallel;
        this.anims = anims;
        animNum = anims.Length;
        completeNum = 0;
        isComplete = false;
        completes = new bool[animNum];

        for (int i = 0; i < animNum; ++i)
        {
            // The slot index lets OnPlayComplete mark which child finished.
            anims[i].SetBaseComplete(OnPlayComplete, i);
            completes[i] = false;
        }

    }

    /// <summary>
    /// Only nested containers receive their per-slot array; leaf children at the other slots are
    /// not rebound at all.
    /// </summary>
    public override void SetChildAnimsParam(Transform transform, TextMesh text, float[][] toPosAry)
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

    /// <summary>
    /// Slot i receives toPosAry[i], so the array needs at least animNum entries.
    /// </summary>
    public override void SetChildAnimsParam(Transform transform, TextMesh text, float[] toPosAry)
    {
        for (int i = 0; i < animNum; ++i)
        {
            anims[i].SetChildAnimsParam(transform, text, toPosAry[i]);
        }
    }

    public override void SetFlyingItemTag(int tag)
    {
        flyingItemAnimTag = tag;
    }

    public override void Play()
    {
        isRunning = true;
        // With no children, completion is reported at once.
        if (animNum <= 0)
        {
            Complete();
            return;
        }

        for (int i = 0; i < animNum; ++i)
        {
            // Children already marked done are not restarted, so a Play after Stop resumes only
            // the unfinished ones.
            if (!completes[i])
            {
                // Passing the tag down makes nested sequences keep their steps on Destroy.
                anims[i].SetFlyingItemTag(flyingItemAnimTag);
                anims[i].Play();
            }
        }
    }

    public void OnPlayComplete(int index)
    {
        if (isRunning)
        {
            // Example with 4 children: the fourth report raises completeNum to 4, sets isComplete,
            // and triggers Complete.
            completes[index] = true;
            ++completeNum;
            isComplete = (completeNum >= animNum);
        }
        // After Destroy has cleared isRunning, any late child report goes straight to Complete
        // without touching the per-slot state.
        if (isComplete || !isRunning)
        {
            Complete();
        }
    }

    public void Complete()
    {
        // Reset only while running, so a pooled instance starts its next Play with every slot
        // unfinished.
        if (isRunning)
        {
            completeNum = 0;
            isComplete = false;
            for (int i = 0; i < animNum; ++i)
            {
                completes[i] = false;
            }
        }
        BaseComplete();
    }

    public override void Stop()
    {
        if (animNum <= 0 || isComplete)
        {
            return;
        }

        for (int i = 0; i < animNum; ++i)
        {
            if (!completes[i])
                anims[i].Stop();
        }
    }

    public override void Destroy()
    {
        isRunning = false;
        // Tagged instances keep their child graph and are offered back to the pool; untagged ones
        // drop their arrays.
        if (flyingItemAnimTag != -1)
        {
            for (int i = 0; i < animNum; ++i)
            {
                anims[i].Destroy();
                completes[i] = false;
            }
            FlyingItemBuilder.PushFlyingItemAnim(this, flyingItemAnimTag);
        }
        else
        {
            for (int i = 0; i < animNum; ++i)
            {
                anims[i].Destroy();
            }
            completes = null;
            anims = null;
        }
        completeNum = 0;
        isComplete = false;
    }
}
