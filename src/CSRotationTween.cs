/*
 * Rotation tween commands that store a transform, target angles and a duration, and call
 * LeanTween's rotateLocal, rotateLocalZ or rotateZ from OnTween. The Vector3 variant sets all
 * three Euler angles at once, and the other two set only Z. Targets are Euler angles in degrees
 * even where the field is named toPos.
 */
using UnityEngine;
using DG.Tweening;

public class CSRotationLocalTween : CSLeanBaseTween
{
    Vector3 toPos;
    float time;

    public CSRotationLocalTween(Transform transform, Vector3 toPos, float time)
    {
        this.transform = transform;
        this.toPos = toPos;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.rotateLocal(transform, toPos, time);
    }
}

public class CSRotationLocalZTween : CSLeanBaseTween
{
    float toPosZ;
    float time;

    public CSRotationLocalZTween(Transform transform, float toPosZ, float time)
    {
        this.transform = transform;
        this.toPosZ = toPosZ;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.rotateLocalZ(transform, toPosZ, time);
    }
}

public class CSRotationZTween : CSLeanBaseTween
{
    float toPos;
    float time;

    public CSRotationZTween(Transform transform, float toPos, float time)
    {
        this.transform = transform;
        this.toPos = toPos;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.rotateZ(transform, toPos, time);
    }
}
