// Stand-in for DOTween's TweenSettingsExtensions: the chained settings of a tween.
namespace DG.Tweening
{
    /// <summary>
    /// DOTween offers many more settings (SetLoops, SetId, OnKill among them).
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            t.delayLeft = delay;
            return t;
        }
    }
}
