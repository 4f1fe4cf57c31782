/*
 * Scale tween commands. CSScaleToTween passes a Vector3 target to LeanTween.scaleto, CSScaleTween
 * passes one float to LeanTween.scale, and the X, Y and Z classes pass a float for their one axis.
 * Each constructor only stores the inherited transform, the target and the duration, so nothing
 * animates until OnTween creates the tween.
 */
using UnityEngine;
using DG.Tweening;

public class CSScaleToTween : CSLeanBaseTween
{
    /// <summary>
    /// Despite its name, this field holds the target scale.
    /// </summary>
    Vector3 toPos;
    float time;

    public CSScaleToTween(Transform transform, Vector3 toPos, float time)
    {
        this.transform = transform;
        this.toPos = toPos;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.scaleto(transform, toPos, time);
    }
}

public class CSScaleTween : CSLeanBaseTween
{
    float to;
    float time;

    /// <summary>
    /// Unlike CSScaleImmediateTween, which sets the scale at once in Play, these classes change the
    /// scale over time seconds.
    /// </summary>
    public CSScaleTween(Transform transform, float to, float time)
    {
        this.transform = transform;
        this.to = to;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.scale(transform, to, time);
    }
}

public class CSScaleXTween : CSLeanBaseTween
{
    float to;
    float time;

    public CSScaleXTween(Transform transform, float to, float time)
    {
        this.transform = transform;
        this.to = to;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.scaleX(transform, to, time);
    }
}

public class CSScaleYTween : CSLeanBaseTween
{
    float to;
    float time;

    public CSScaleYTween(Transform transform, float to, float time)
    {
        this.transform = transform;
        this.to = to;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.scaleY(transform, to, time);
    }
}

public class CSScaleZTween : CSLeanBaseTween
{
    float to;
    float time;

    public CSScaleZTween(Transform transform, float to, float time)
    {
        this.transform = transform;
        this.to = to;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.scaleZ(transform, to, time);
    }
}
