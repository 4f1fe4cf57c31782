/*
 * Fade and value tween commands that store a target, a duration and the object to drive, then
 * create the LeanTween tween in OnTween. They cover CanvasGroup alpha, Image alpha, Text alpha and
 * TextMesh alpha, plus a plain float ramp that is reported through a callback.
 */
using UnityEngine;
using System;

public class CSToCanvasGroupAlphaTween : CSLeanBaseTween
{
    CanvasGroup canvasGroup;
    /// <summary>
    /// CanvasGroup alpha runs from 0 to 1, so targets belong in that range.
    /// </summary>
    float to;
    float time;

    public CSToCanvasGroupAlphaTween(CanvasGroup canvasGroup, float to, float time)
    {
        this.canvasGroup = canvasGroup;
        this.to = to;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.alphaCanvas(canvasGroup, to, time);
    }
}

public class CSToFloatValueTween : CSLeanBaseTween
{
    float from;
    float to;
    float time;
    Action<float> cb;

    public CSToFloatValueTween(float from, float to, float time, Action<float> cb)
    {
        this.from = from;
        this.to = to;
        this.time = time;
        this.cb = cb;
    }

    public override LTDescr OnTween()
    {
        // The tween is attached to LeanTween.tweenEmpty's transform, so no scene object of the
        // caller's is needed. cb receives the values as they move from from to to, for example
        // from 0 to 100 over 2 seconds.
        return LeanTween.valueCallback(LeanTween.tweenEmpty.transform, cb, from, to, time);
    }
}

public class CSToImageAlphaTween : CSLeanBaseTween
{
    UnityEngine.UI.Image image;
    float to;
    float time;

    public CSToImageAlphaTween(UnityEngine.UI.Image image, float to, float time)
    {
        this.image = image;
        this.to = to;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.alphaImage(image, to, time);
    }
}

public class CSToTextAlphaTween : CSLeanBaseTween
{
    UnityEngine.UI.Text lblText;
    float to;
    float time;

    public CSToTextAlphaTween(UnityEngine.UI.Text text, float to, float time)
    {
        this.lblText = text;
        this.to = to;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.textAlpha(lblText, to, time);
    }
}

public class CSToTextMeshAlphaTween : CSLeanBaseTween
{
    float to;
    float time;

    public CSToTextMeshAlphaTween(TextMesh text, float to, float time)
    {
        // text is an inherited member, since this class declares no field of its own for it.
        this.text = text;
        this.to = to;
        this.time = time;
    }

    public override LTDescr OnTween()
    {
        return LeanTween.textMeshAlpha(text, to, time);
    }
}
