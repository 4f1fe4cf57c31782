/*
 * Three tween commands for UI elements each store a RectTransform, a target and a duration, and
 * start a LeanTween anchored move only when OnTween runs. The Vector3 variant drives the whole
 * anchored position and the float variants one axis each. Construction starts nothing, so the
 * stored values stay fixed until OnTween is called.
 */
using DG.Tweening;
using UnityEngine;

public class CSMoveAnchorTween : CSLeanBaseTween
{
    /// <summary>
    /// This class keeps its own RectTransform field instead of the inherited transform because the
    /// LeanTween anchored calls take a RectTransform.
    /// </summary>
    RectTransform rectTransform;
    Vector3 toPos;
    float time;

    public CSMoveAnchorTween(RectTransform rectTransform, Vector3 toPos, float time)
    {
        this.rectTransform = rectTransform;
        this.toPos = toPos;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.moveAnchored(rectTransform, toPos, time);
    }
}

public class CSMoveAnchorXTween : CSLeanBaseTween
{
    RectTransform rectTransform;
    float toPos;
    float time;

    public CSMoveAnchorXTween(RectTransform rectTransform, float toPos, float time)
    {
        this.rectTransform = rectTransform;
        this.toPos = toPos;
        this.time = time;
    }


    public override LTDescr OnTween()
    {
        return LeanTween.moveAnchoredX(rectTransform, toPos, time);
    }
}

public class CSMoveAnchorYTween : CSLeanBaseTween
{
    RectTransform rectTransform;
    float toPos;
    float time;

    public CSMoveAnchorYTween(RectTransform rectTransform, float toPos, float time)
    {
        this.rectTransform = rectTransform;
        this.toPos = toPos;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.moveAnchoredY(rectTransform, toPos, time);
    }
}
