// Stand-in for DOTween's Tween and Tweener: a tween owns a position in [0, duration] that the
// DOTween updater moves each frame (forward or backward); each move writes the eased value to the
// target, and reaching the end calls onComplete once and, with auto-kill, ends the tween.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// There are no loops, sequences or OnRewind, OnStart or OnPlay callbacks here, unlike DOTween:
    /// a tween plays once and stops at either end.
    /// </summary>
    public abstract class Tween
    {
        public object target;
        public object id;
        public TweenCallback onComplete;
        public TweenCallback onUpdate;
        public TweenCallback onKill;

        internal float duration;
        internal float delay;
        internal float delayLeft;
        internal float position;
        internal Ease ease = Ease.OutQuad;
        internal bool isPlaying = true;
        internal bool isBackwards;
        internal bool isComplete;
        internal bool autoKill = true;
        internal bool killed;

        /// <summary>Writes the value for an eased ratio in [0, 1].</summary>
        internal abstract void Apply(float ratio);

        internal void ApplyPosition()
        {
            float t = duration <= 0f ? 1f : position / duration;
            if (t < 0f) t = 0f;
            if (t > 1f) t = 1f;
            Apply(EaseMath.Evaluate(ease, t));
            if (onUpdate != null) onUpdate();
        }

        internal void Step(float dt)
        {
            if (killed || !isPlaying) return;
            if (delayLeft > 0f)
            {
                delayLeft -= dt;
                if (delayLeft > 0f) return;
                dt = -delayLeft;
                delayLeft = 0f;
            }
            if (isBackwards)
            {
                position -= dt;
                if (position <= 0f) { position = 0f; isPlaying = false; }
                isComplete = false;
                ApplyPosition();
                return;
            }
            position += dt;
            if (position < duration) { ApplyPosition(); return; }
            position = duration;
            ApplyPosition();
            Finish(true);
        }

        /// <summary>Jumps to the end (dropping any delay left, playing forward) and finishes there.</summary>
        internal void Complete(bool withCallbacks)
        {
            position = duration;
            delayLeft = 0f;
            isBackwards = false;
            ApplyPosition();
            Finish(withCallbacks);
        }

        internal void Finish(bool withCallbacks)
        {
            bool wasComplete = isComplete;
            isComplete = true;
            isPlaying = false;
            if (withCallbacks && !wasComplete && onComplete != null) onComplete();
            if (autoKill) Kill();
        }

        internal void Kill()
        {
            if (killed) return;
            killed = true;
            isPlaying = false;
            DOTween.Remove(this);
            if (onKill != null) onKill();
        }

        internal void Goto(float to, bool andPlay)
        {
            position = Math.Max(0f, Math.Min(duration, to));
            delayLeft = 0f;
            isComplete = position >= duration && !isBackwards;
            ApplyPosition();
            isPlaying = andPlay;
        }

        internal void Rewind(bool includeDelay)
        {
            position = 0f;
            delayLeft = includeDelay ? delay : 0f;
            isBackwards = false;
            isComplete = false;
            ApplyPosition();
            isPlaying = false;
        }
    }

    public class Tweener : Tween
    {
        readonly Action<float> apply;

        internal Tweener(object target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
        }

        internal override void Apply(float ratio)
        {
            apply(ratio);
        }
    }
}
