// Stand-in for DOTween's ShortcutExtensions: tweens started on a component (DOColor on a line) and
// the controls that act on every tween whose target is that component; each control returns how
// many tweens it acted on.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Tweens the line's start and end colours from startValue to endValue.</summary>
        public static Tweener DOColor(this LineRenderer target, Color2 startValue, Color2 endValue, float duration)
        {
            Tweener t = new Tweener(target, duration, r =>
            {
                if (target == null) return;
                Color2 c = Color2.Lerp(startValue, endValue, r);
                target.startColor = c.ca;
                target.endColor = c.cb;
            });
            return DOTween.Add(t);
        }

        static int ForTarget(object target, Action<Tween> act)
        {
            // Only the target is matched, and killed tweens are skipped; DOTween's shortcuts also
            // match a tween whose id is the component.
            List<Tween> hits = DOTween.tweens.FindAll(t => ReferenceEquals(t.target, target) && !t.killed);
            foreach (Tween t in hits) act(t);
            return hits.Count;
        }

        public static int DOComplete(this Component target, bool withCallbacks)
        {
            return ForTarget(target, t => t.Complete(withCallbacks));
        }

        public static int DOKill(this Component target, bool complete)
        {
            return ForTarget(target, t =>
            {
                if (complete) t.Complete(true);
                t.Kill();
            });
        }

        public static int DOFlip(this Component target)
        {
            return ForTarget(target, t => t.isBackwards = !t.isBackwards);
        }

        public static int DOGoto(this Component target, float to, bool andPlay)
        {
            return ForTarget(target, t => t.Goto(to, andPlay));
        }

        public static int DOPause(this Component target)
        {
            return ForTarget(target, t => t.isPlaying = false);
        }

        public static int DOPlay(this Component target)
        {
            return ForTarget(target, t => t.isPlaying = true);
        }

        public static int DOPlayBackwards(this Component target)
        {
            return ForTarget(target, t => { t.isBackwards = true; t.isPlaying = true; });
        }

        public static int DOPlayForward(this Component target)
        {
            return ForTarget(target, t => { t.isBackwards = false; t.isPlaying = true; });
        }

        public static int DORestart(this Component target, bool includeDelay)
        {
            return ForTarget(target, t => { t.Rewind(includeDelay); t.isPlaying = true; });
        }

        public static int DORewind(this Component target, bool includeDelay)
        {
            return ForTarget(target, t => t.Rewind(includeDelay));
        }

        public static int DOSmoothRewind(this Component target)
        {
            return ForTarget(target, t => { t.isBackwards = true; t.isPlaying = true; t.isComplete = false; });
        }

        public static int DOTogglePause(this Component target)
        {
            return ForTarget(target, t => t.isPlaying = !t.isPlaying);
        }
    }
}
