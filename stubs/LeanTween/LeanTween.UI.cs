// Stand-in for LeanTween's UI alpha tweens (canvas group, image and text alpha), in the same
// LeanTween class as the other tweens.
using UnityEngine;

public partial class LeanTween
{
    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        return TweenFloat(canvasGroup.gameObject, () => canvasGroup.alpha, a => canvasGroup.alpha = a, to, time);
    }

    public static LTDescr alphaImage(UnityEngine.UI.Image image, float to, float time)
    {
        return TweenAlpha(image, to, time);
    }

    public static LTDescr textAlpha(UnityEngine.UI.Text text, float to, float time)
    {
        return TweenAlpha(text, to, time);
    }

    static LTDescr TweenAlpha(UnityEngine.UI.Graphic graphic, float to, float time)
    {
        return TweenFloat(graphic.gameObject, () => graphic.alpha, a => graphic.alpha = a, to, time);
    }

}
