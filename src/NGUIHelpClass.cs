/*
 * Builds the tween trees for floating combat numbers and for rising notice text, and can pool the
 * combat-number trees by kind. Each combat builder picks a random offset from its kind's
 * parameters and resets scale to 1. It then either dequeues a pooled parallel tween and retargets
 * it through shared static buffers, or builds a fresh tree of move, alpha and scale parts tagged
 * with its kind. The tag makes CSParallelTween.Destroy hand the tree back through
 * PushFlyingItemAnim, which stores it only while usePool is on. The notice-text builders return
 * untagged sequences that are not pooled.
 */
using System.Collections.Generic;
using System;
using DG.Tweening;
using LuaInterface;

/// <summary>
/// Per-kind offset limits read by GetOffsetParam: maxOffsetRangeX bounds the horizontal offset,
/// maxOffsetRangeY is used as a squared radius, and hasVertical allows a downward flip.
/// </summary>
public class FlyingItemParam
{
    public float maxOffsetRangeX;
    public float maxOffsetRangeY;
    public bool hasVertical;

    public FlyingItemParam(float maxOffsetRangeX, float maxOffsetRangeY, bool hasVertical)
    {
        this.maxOffsetRangeX = maxOffsetRangeX;
        this.maxOffsetRangeY = maxOffsetRangeY;
        this.hasVertical = hasVertical;
    }
}

[CustomLuaClass]
public class FlyingItemBuilder
{
    /// <summary>
    /// 战场浮动数字使用Pool
    /// </summary>
    public static bool usePool = false;
    /// <summary>
    /// The kinds index both aryParam and flyingItemAnimPools, so they must stay within 0 to 3.
    /// </summary>
    private const int tag_common = 0;
    private const int tag_scale = 1;
    private const int tag_crit = 2;
    private const int tag_kill = 3;
    /// <summary>
    /// These entries are mutable and shared; SetOffsetParam edits them in place.
    /// </summary>
    private static FlyingItemParam[] aryParam = new FlyingItemParam[4]
    {
        new FlyingItemParam(40, 1600, true),    //普通伤害数值浮动
        new FlyingItemParam(40, 1600, true),    //百分比伤害数值浮动
        new FlyingItemParam(60, 3600, true),    //暴击伤害数值浮动
        new FlyingItemParam(40, 1600, true)   //击杀伤害数值浮动
    };

    /// <summary>
    /// One queue per kind; a pooled tree is reused only for the kind it was built for, since the
    /// kinds have different child layouts.
    /// </summary>
    private static Queue<CSParallelTween>[] flyingItemAnimPools = new Queue<CSParallelTween>[4]
    {
        new Queue<CSParallelTween>(),
        new Queue<CSParallelTween>(),
        new Queue<CSParallelTween>(),
        new Queue<CSParallelTween>()
    };

    private static void GetOffsetParam(int tag, out float offsetX, out float offsetY)
    {
        // offsetX is uniform in [0, maxX] and offsetY = sqrt(maxY − offsetX²), so the point lies
        // on a circle of radius sqrt(maxY). For common, offsetX 24 gives sqrt(1600 − 576) = 32; if
        // maxY is below offsetX², Math.Sqrt returns NaN.
        FlyingItemParam param = aryParam[tag];
        offsetX = UnityEngine.Random.Range(0, param.maxOffsetRangeX);
        offsetY = (float)System.Math.Sqrt(param.maxOffsetRangeY - offsetX * offsetX);

        // Random.Range(0, 2) on ints returns 0 or 1, giving each sign even odds; Y flips only when
        // hasVertical is set.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            offsetX = -offsetX;
        }
        if (param.hasVertical && UnityEngine.Random.Range(0, 2) == 0)
        {
            offsetY = -offsetY;
        }
    }

    public static void SetOffsetParam(int tag, float offsetRangeX, float offsetRangeY, bool hasVertical)
    {
        // Tags at or past the array length are logged and ignored.
        if (tag < aryParam.Length)
        {
            FlyingItemParam param = aryParam[tag];
            param.maxOffsetRangeX = offsetRangeX;
            param.maxOffsetRangeY = offsetRangeY;
            param.hasVertical = hasVertical;
        }
        else
        {
            UnityEngine.Debug.LogErrorFormat("无法根据tag[{0}]找到对应的Param", tag);
            return;
        }
    }

    /// <summary>
    /// Buffer shared by CreateCommon and CreateCrit, which overwrite slots 0 and 1 before each use.
    /// </summary>
    static float[] toPosAry = new float[4];


    public static CSParallelTween CreateCommon(UnityEngine.TextMesh text, Action<System.Object> cb)
    {
        var transform = text.transform;
        var pos = transform.localPosition;
        GetOffsetParam(tag_common, out float offsetX, out float offsetY);
        CustomUnityUtils.SetLocalScale(transform, 1f, 1f, 1f);
        CSParallelTween anim;
        if (usePool && flyingItemAnimPools[tag_common].Count > 0)
        {
            anim = flyingItemAnimPools[tag_common].Dequeue();
            // Parallel slots 0 and 1 are the X and Y movers and take these values. Slots 2 and 3
            // are sequences whose float overload only rebinds transform and text, so whatever
            // those slots hold is ignored.
            toPosAry[0] = pos.x + offsetX;
            toPosAry[1] = pos.y + offsetY;
            anim.SetChildAnimsParam(transform, text, toPosAry);
        }
        else
        {
            // A fresh tree runs X and Y movers, an alpha sequence (to 1, delay, to 0) and a scale
            // sequence (1, 0.8, 0.9) in parallel.
            var locX = new CSMoveLocalXTween(transform, pos.x + offsetX, 0.2f);
            var locY = new CSMoveLocalYTween(transform, pos.y + offsetY, 0.2f);

            var toAlpha1 = new CSToTextMeshAlphaTween(text, 1, 0f);
            var delay = new CSDelayTween(0.29f);
            var toAlpha0 = new CSToTextMeshAlphaTween(text, 0f, 0.07f);
            var alpha = new CSSequenceTween(new CSLeanBase[] { toAlpha1, delay, toAlpha0 });

            var scale1 = new CSScaleTween(transform, 1, 0.1f);
            var scale2 = new CSScaleTween(transform, 0.8f, 0.19f);
            var scale3 = new CSScaleTween(transform, 0.9f, 0.19f);
            var scale = new CSSequenceTween(new[] { scale1, scale2, scale3 });
            anim = new CSParallelTween(new CSLeanBase[] { locX, locY, alpha, scale });
            // The tag makes Destroy keep the children and push this tree into the common pool.
            anim.SetFlyingItemTag(tag_common);
        }
        // Set on every call, pooled or fresh, so a reused tree reports to the new caller.
        anim.SetComplete(cb, null);
        return anim;
    }


    public static CSParallelTween CreateScaleBase(UnityEngine.TextMesh text, Action<System.Object> cb, float scaleRatio)
    {
        var transform = text.transform;
        var pos = transform.localPosition;
        GetOffsetParam(tag_scale, out float offsetX, out float offsetY);
        CustomUnityUtils.SetLocalScale(transform, 1f, 1f, 1f);
        CSParallelTween anim;
        if (usePool && flyingItemAnimPools[tag_scale].Count > 0)
        {
            anim = flyingItemAnimPools[tag_scale].Dequeue();
            // Reaches the second step of the first child, the delayed Y move, through
            // CSParallelTween's float[][] overload and then CSSequenceTween's float[] overload;
            // the target is 30 above the current y.
            toPosDoubleAry[0][1] = pos.y + 30;
            anim.SetChildAnimsParam(transform, text, toPosDoubleAry);
        }
        else
        {
            var delay = new CSDelayTween(0.29f);
            var locY = new CSMoveLocalYTween(transform, pos.y + 30, 0.07f);
            var locYYY = new CSSequenceTween(new CSLeanBase[] { delay, locY });
            var toAlpha1 = new CSToTextMeshAlphaTween(text, 1, 0f);
            var delay1 = new CSDelayTween(0.29f);
            var toAlpha0 = new CSToTextMeshAlphaTween(text, 0f, 0.07f);
            var alpha = new CSSequenceTween(new CSLeanBase[] { toAlpha1, delay1, toAlpha0 });
            // scaleRatio multiplies the three scale targets; for example, a ratio of 1.5 gives
            // 1.5, 1.2 and 1.35.
            var scale1 = new CSScaleTween(transform, 1 * scaleRatio, 0.1f);
            var scale2 = new CSScaleTween(transform, 0.8f * scaleRatio, 0.19f);
            var scale3 = new CSScaleTween(transform, 0.9f * scaleRatio, 0.07f);
            var scale = new CSSequenceTween(new[] { scale1, scale2, scale3 });
            anim = new CSParallelTween(new[] { locYYY, alpha, scale });
            anim.SetFlyingItemTag(tag_scale);
        }
        anim.SetComplete(cb, null);
        return anim;
    }

    public static CSParallelTween CreateCrit(UnityEngine.TextMesh text, Action<System.Object> cb)
    {
        var transform = text.transform;
        var pos = transform.localPosition;
        GetOffsetParam(tag_crit, out float offsetX, out float offsetY);
        CustomUnityUtils.SetLocalScale(transform, 1f, 1f, 1f);
        CSParallelTween anim;
        if (usePool && flyingItemAnimPools[tag_crit].Count > 0)
        {
            anim = flyingItemAnimPools[tag_crit].Dequeue();
            toPosAry[0] = pos.x + offsetX;
            toPosAry[1] = pos.y + offsetY;
            anim.SetChildAnimsParam(transform, text, toPosAry);
        }
        else
        {
            var ptx = new CSMoveLocalXTween(transform, pos.x + offsetX, 0.2f);
            var pty = new CSMoveLocalYTween(transform, pos.y + offsetY, 0.2f);
            var toAlpha1 = new CSToTextMeshAlphaTween(text, 1, 0f);
            var delay = new CSDelayTween(0.29f);
            var toAlpha0 = new CSToTextMeshAlphaTween(text, 0f, 0.07f);
            var alpha = new CSSequenceTween(new CSLeanBase[] { toAlpha1, delay, toAlpha0 });
            var scale1 = new CSScaleTween(transform, 1, 0.1f);
            var scale2 = new CSScaleTween(transform, 0.8f, 0.19f);
            var scale3 = new CSScaleTween(transform, 0.9f, 0.19f);
            var scale = new CSSequenceTween(new[] { scale1, scale2, scale3 });
            anim = new CSParallelTween(new CSLeanBase[] { ptx, pty, alpha, scale });
            anim.SetFlyingItemTag(tag_crit);
        }
        anim.SetComplete(cb, null);
        return anim;
    }

    /// <summary>
    /// Per-slot target arrays for pooled trees whose children are sequences; shared by
    /// CreateScaleBase and CreateKill, which write row 0 just before use.
    /// </summary>
    static float[][] toPosDoubleAry = new float[4][]
    {
        new float[4],
        new float[4],
        new float[4],
        new float[4]
    };

    public static CSParallelTween CreateKill(UnityEngine.TextMesh text, Action<System.Object> cb)
    {
        var transform = text.transform;
        var pos = transform.localPosition;
        CustomUnityUtils.SetLocalScale(transform, 1f, 1f, 1f);
        // The text starts fully transparent, and the alpha sequence raises it after its delay.
        text.color = new UnityEngine.Color(1f, 1f, 1f, 0f);
        CSParallelTween anim;
        var toPosY = pos.y + 7;
        var toPosY1 = pos.y + 28;
        if (usePool && flyingItemAnimPools[tag_kill].Count > 0)
        {
            anim = flyingItemAnimPools[tag_kill].Dequeue();
            // Row 0 feeds the Y sequence {delay, pty, pty1}: index 1 goes to pty (y+7) and index 2
            // to pty1 (y+28).
            toPosDoubleAry[0][1] = pos.y + 7;
            toPosDoubleAry[0][2] = pos.y + 28;
            anim.SetChildAnimsParam(transform, text, toPosDoubleAry);
        }
        else
        {
            var delay = new CSDelayTween(0.1f);
            var pty = new CSMoveLocalYTween(transform, toPosY, 0.22f);
            var pty1 = new CSMoveLocalYTween(transform, toPosY1, 0.06f);
            var locYYY = new CSSequenceTween(new CSLeanBase[] { delay, pty, pty1 });
            var delay2 = new CSDelayTween(0.1f);
            var toAlpha1 = new CSToTextMeshAlphaTween(text, 1, 0f);
            var delay1 = new CSDelayTween(0.22f);
            var toAlpha0 = new CSToTextMeshAlphaTween(text, 0f, 0.06f);
            var alpha = new CSSequenceTween(new CSLeanBase[] { delay2, toAlpha1, delay1, toAlpha0 });
            var delay3 = new CSDelayTween(0.1f);
            var scale11 = new CSScaleTween(transform, 1.4f, 0.08f);
            var scale22 = new CSScaleTween(transform, 1f, 0.14f);
            var scale = new CSSequenceTween(new CSLeanBase[] { delay3, scale11, scale22 });
            anim = new CSParallelTween(new[] { locYYY, alpha, scale });
            anim.SetFlyingItemTag(tag_kill);
        }
        anim.SetComplete(cb, null);
        return anim;
    }

    /// <summary>
    /// 让升级提示或奖励提示从某个高度往上浮动并淡出 一段时间后执行回调
    /// </summary>
    public static CSSequenceTween CreateLevelLife(UnityEngine.Transform transform, UnityEngine.UI.Text numText, float delayTime, float moveY, Action<System.Object> cb)
    {
        // Forces alpha to 1 while keeping the current RGB.
        var valueCopy = numText.color;
        CustomUnityUtils.SetTextColor(numText, valueCopy.r, valueCopy.g, valueCopy.b, 1);
        // Hidden until the sequence's callback step shows it again after delayTime.
        ToLuaShortcut.SetSmartActive(transform, false);
        var time = new CSDelayTween(delayTime);
        var action = new CSCallBackTween(() =>
        {
            ToLuaShortcut.SetSmartActive(transform, true);
        });
        var moveUp = new CSMoveAnchorYTween(transform.GetComponent<UnityEngine.RectTransform>(), moveY, 0.3f);
        var fade = new CSToTextAlphaTween(numText, 0, 0.1f);
        // The steps run in order: wait, show, move anchored Y toward moveY, fade to alpha 0; cb
        // runs after the fade.
        var move = new CSSequenceTween(new CSLeanBase[] { time, action, moveUp, fade });
        move.SetComplete(cb, null);
        return move;
    }

    /// <summary>
    /// 让升级提示或奖励提示从某个高度往上浮动并淡出 一段时间后执行回调
    /// </summary>
    public static CSSequenceTween CreateConsumeSp(UnityEngine.Transform transform, UnityEngine.UI.Text numText, float delayTime, float moveY, Action<System.Object> cb)
    {
        // Same flow as CreateLevelLife, except that only the alpha is set to 1.
        CustomUnityUtils.SetTextAlpha(numText, 1);
        ToLuaShortcut.SetSmartActive(transform, false);
        var time = new CSDelayTween(delayTime);
        var action = new CSCallBackTween(() =>
        {
            ToLuaShortcut.SetSmartActive(transform, true);
        });
        var moveUp = new CSMoveAnchorYTween(transform.GetComponent<UnityEngine.RectTransform>(), moveY, 0.3f);
        var fade = new CSToTextAlphaTween(numText, 0, 0.1f);
        var move = new CSSequenceTween(new CSLeanBase[] { time, action, moveUp, fade });
        move.SetComplete(cb, null);
        return move;
    }

    public static void PushFlyingItemAnim(CSParallelTween anim, int tag)
    {
        // With pooling off the tree is dropped, so a later builder creates a fresh one.
        if (usePool)
        {
            flyingItemAnimPools[tag].Enqueue(anim);
        }
    }

    /// <summary>
    /// Empties all four queues; trees already handed out are unaffected.
    /// </summary>
    public static void ClearFlyingItemAnimPools()
    {
        foreach (var iter in flyingItemAnimPools)
        {
            iter.Clear();
        }
    }
}
