/*
 * Tween commands for a Transform's position that call LeanTween's move3d, moveX, moveY and moveZ
 * instead of the moveLocal family used by the CSMoveLocal classes. Each class stores the inherited
 * transform, the target and the duration at construction, and creates the tween only in OnTween.
 * CSMoveTween takes a full Vector3 target, while the single-axis classes take a float for their
 * one axis.
 */
using DG.Tweening;
using UnityEngine;

public class CSMoveTween : CSLeanBaseTween
{
    Vector3 toPos;
    float time;

    /// <summary>
    /// The duration is in seconds, the unit LeanTween uses.
    /// </summary>
    public CSMoveTween(Transform transform, Vector3 toPos, float time)
    {
        this.transform = transform;
        this.toPos = toPos;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.move3d(transform, toPos, time);
    }
}

public class CSMoveXTween : CSLeanBaseTween
{
    float toPos;
    float time;

    public CSMoveXTween(Transform transform, float toPos, float time)
    {
        this.transform = transform;
        this.toPos = toPos;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.moveX(transform, toPos, time);
    }
}

public class CSMoveYTween : CSLeanBaseTween
{
    float toPos;
    float time;

    public CSMoveYTween(Transform transform, float toPos, float time)
    {
        this.transform = transform;
        this.toPos = toPos;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.moveY(transform, toPos, time);
    }
}

public class CSMoveZTween : CSLeanBaseTween
{
    float toPos;
    float time;

    public CSMoveZTween(Transform transform, float toPos, float time)
    {
        this.transform = transform;
        this.toPos = toPos;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.moveZ(transform, toPos, time);
    }
}
