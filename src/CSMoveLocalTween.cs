/*
 * Tween commands that move a Transform in local space through LeanTween's moveLocal calls, with
 * one class for a full Vector3 target and one for each axis. Each constructor stores the inherited
 * transform, the target and the duration, and OnTween builds the LeanTween tween from those stored
 * values. The X and Y variants also override SetToPos, so a caller can change their target after
 * construction, before OnTween runs.
 */
using LuaInterface;
using UnityEngine;

public class CSMoveLocalTween : CSLeanBaseTween
{
    Vector3 toPos;
    float time;

    public CSMoveLocalTween(Transform transform, Vector3 toPos, float time)
    {
        this.transform = transform;
        this.toPos = toPos;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.moveLocal(transform, toPos, time);
    }
}

public class CSMoveLocalXTween : CSLeanBaseTween
{
    /// <summary>
    /// This takes effect only if it is called before OnTween, because OnTween is where the target
    /// is read.
    /// </summary>
    public override void SetToPos(float toPos)
    {
        this.toPos = toPos;
    }

    float toPos;
    float time;

    public CSMoveLocalXTween(Transform transform, float toPos, float time)
    {
        this.transform = transform;
        this.toPos = toPos;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.moveLocalX(transform, toPos, time);
    }
}

public class CSMoveLocalYTween : CSLeanBaseTween
{
    public override void SetToPos(float toPos)
    {
        this.toPos = toPos;
    }

    float toPos;
    float time;

    public CSMoveLocalYTween(Transform transform, float toPos, float time)
    {
        this.transform = transform;
        this.toPos = toPos;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.moveLocalY(transform, toPos, time);
    }
}

public class CSMoveLocalZTween : CSLeanBaseTween
{
    float toPos;
    float time;

    public CSMoveLocalZTween(Transform transform, float toPos, float time)
    {
        this.transform = transform;
        this.toPos = toPos;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.moveLocalZ(transform, toPos, time);
    }
}
