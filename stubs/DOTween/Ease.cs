// Stand-in for DOTween's Ease: the easing curves a tween can follow (OutQuad is the default).
using System;

namespace DG.Tweening
{
    /// <summary>
    /// DOTween's Ease also has InCubic onward; here Unset and any other value ease as OutQuad.
    /// </summary>
    public enum Ease
    {
        Unset = 0,
        Linear = 1,
        InSine = 2,
        OutSine = 3,
        InOutSine = 4,
        InQuad = 5,
        OutQuad = 6,
        InOutQuad = 7
    }

    internal static class EaseMath
    {
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return (float)(0.5 - 0.5 * Math.Cos(t * Math.PI));
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }
}
