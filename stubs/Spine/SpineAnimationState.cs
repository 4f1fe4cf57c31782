// Stand-in for the Spine runtime's animation state (here named SpineAnimationState, with
// AnimationStateData, TrackEntry and SpineEntryEvent): each track plays one entry whose track time
// advances with Update; passing event keys fires Event, reaching the end of the animation fires
// Complete (once a loop), and a queued entry takes over when its delay is reached, ending the one
// before it. Apply poses a skeleton at each track's animation time.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace Spine
{
    public class AnimationStateData
    {
        readonly Dictionary<KeyValuePair<Animation, Animation>, float> mixes = new Dictionary<KeyValuePair<Animation, Animation>, float>();

        public AnimationStateData(SkeletonData skeletonData)
        {
            if (skeletonData == null) throw new ArgumentNullException("skeletonData", "skeletonData cannot be null.");
            SkeletonData = skeletonData;
        }

        public SkeletonData SkeletonData { get; private set; }
        public float DefaultMix { get; set; }

        public void SetMix(string fromName, string toName, float duration)
        {
            Animation from = SkeletonData.FindAnimation(fromName);
            if (from == null) throw new ArgumentException("Animation not found: " + fromName, "fromName");
            Animation to = SkeletonData.FindAnimation(toName);
            if (to == null) throw new ArgumentException("Animation not found: " + toName, "toName");
            SetMix(from, to, duration);
        }

        public void SetMix(Animation from, Animation to, float duration)
        {
            if (from == null) throw new ArgumentNullException("from", "from cannot be null.");
            if (to == null) throw new ArgumentNullException("to", "to cannot be null.");
            mixes[new KeyValuePair<Animation, Animation>(from, to)] = duration;
        }

        public float GetMix(Animation from, Animation to)
        {
            if (from == null) throw new ArgumentNullException("from", "from cannot be null.");
            if (to == null) throw new ArgumentNullException("to", "to cannot be null.");
            float duration;
            return mixes.TryGetValue(new KeyValuePair<Animation, Animation>(from, to), out duration) ? duration : DefaultMix;
        }
    }

    /// <summary>The complete event a caller may create on a SpineAnimationState to listen with UnityEvent listeners.</summary>
    public class SpineEntryEvent : UnityEvent<TrackEntry>
    {
    }

    public class TrackEntry
    {
        internal float trackLast = -1f;
        internal bool completed;

        public int TrackIndex { get; internal set; }
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        public float Delay { get; set; }
        public float TrackTime { get; set; }
        public float TrackEnd { get; set; } = float.MaxValue;
        public float AnimationStart { get; set; }
        public float AnimationEnd { get; set; }
        public float TimeScale { get; set; } = 1f;
        /// <summary>
        /// Alpha and MixTime are only stored in this stub. Apply poses each track at full weight
        /// with no crossfade, unlike the Spine runtime, which scales a track's pose by its alpha
        /// and mixes from the previous entry while MixTime advances toward MixDuration.
        /// </summary>
        public float Alpha { get; set; } = 1f;
        public float MixDuration { get; set; }
        public float MixTime { get; set; }
        public TrackEntry Next { get; internal set; }
        public TrackEntry Previous { get; internal set; }

        public event SpineAnimationState.TrackEntryDelegate Start, Interrupt, End, Complete;
        public event SpineAnimationState.TrackEntryEventDelegate Event;

        /// <summary>The time within the animation that the track time selects (wrapped when looping).</summary>
        public float AnimationTime { get { return AnimationTimeAt(TrackTime); } }

        /// <summary>True once the track time has reached the animation's duration.</summary>
        public bool IsComplete { get { return TrackTime >= Duration; } }

        internal float Duration { get { return AnimationEnd - AnimationStart; } }

        /// <summary>The time within the animation that the given track time selects (wrapped when looping).</summary>
        internal float AnimationTimeAt(float trackTime)
        {
            float duration = Duration;
            if (Loop) return duration == 0f ? AnimationStart : AnimationStart + trackTime % duration;
            return Math.Min(trackTime + AnimationStart, AnimationEnd);
        }

        internal void OnStart() { if (Start != null) Start(this); }
        internal void OnInterrupt() { if (Interrupt != null) Interrupt(this); }
        internal void OnEnd() { if (End != null) End(this); }
        internal void OnComplete() { if (Complete != null) Complete(this); }
        internal void OnEvent(Event e) { if (Event != null) Event(this, e); }

        public override string ToString() { return Animation == null ? "<none>" : Animation.Name; }
    }

    public class SpineAnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        readonly ExposedList<TrackEntry> tracks = new ExposedList<TrackEntry>();
        readonly List<Event> fired = new List<Event>();

        public event TrackEntryDelegate Start, Interrupt, End, Complete;
        public event TrackEntryEventDelegate Event;

        public SpineAnimationState(AnimationStateData data)
        {
            if (data == null) throw new ArgumentNullException("data", "data cannot be null.");
            Data = data;
        }

        public AnimationStateData Data { get; private set; }
        public float TimeScale { get; set; } = 1f;
        public ExposedList<TrackEntry> Tracks { get { return tracks; } }

        /// <summary>Null until CreateCompleteEvent; then invoked with each entry that completes.</summary>
        public SpineEntryEvent CompleteEvent { get; private set; }

        public void CreateCompleteEvent()
        {
            if (CompleteEvent == null) CompleteEvent = new SpineEntryEvent();
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex >= 0 && trackIndex < tracks.Count ? tracks.Items[trackIndex] : null;
        }

        /// <summary>The duration of the animation playing on track 0, or 0 when there is none.</summary>
        public float GetAnimationTime()
        {
            TrackEntry current = GetCurrent(0);
            return current == null ? 0f : current.Duration;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation animation = Data.SkeletonData.FindAnimation(animationName);
            if (animation == null) throw new ArgumentException("Animation not found: " + animationName, "animationName");
            return SetAnimation(trackIndex, animation, loop);
        }

        /// <summary>Like SetAnimation, but an animation the skeleton lacks is skipped (null is returned) instead of throwing;
        /// a warning tells of it unless the skeleton is an empty one (missing art) that has no animations at all.</summary>
        public TrackEntry SetAnimationByName(int trackIndex, string animationName, bool loop)
        {
            Animation animation = animationName == null ? null : Data.SkeletonData.FindAnimation(animationName);
            if (animation == null)
            {
                if (Data.SkeletonData.Animations.Count > 0) UnityEngine.Debug.LogWarning("Spine animation not found: " + animationName);
                return null;
            }
            return SetAnimation(trackIndex, animation, loop);
        }

        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            if (animation == null) throw new ArgumentNullException("animation", "animation cannot be null.");
            TrackEntry current = GetCurrent(trackIndex);
            TrackEntry entry = NewEntry(trackIndex, animation, loop, current);
            if (current != null)
            {
                current.Next = null;
                Fire(current, Interrupt, e => e.OnInterrupt());
                Fire(current, End, e => e.OnEnd());
            }
            SetCurrent(trackIndex, entry);
            Fire(entry, Start, e => e.OnStart());
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            Animation animation = Data.SkeletonData.FindAnimation(animationName);
            if (animation == null) throw new ArgumentException("Animation not found: " + animationName, "animationName");
            return AddAnimation(trackIndex, animation, loop, delay);
        }

        /// <summary>
        /// Queues an animation after the last one on the track. A delay of 0 or less counts from the
        /// end of the one before (so 0 starts it when that one completes).
        /// </summary>
        public TrackEntry AddAnimation(int trackIndex, Animation animation, bool loop, float delay)
        {
            if (animation == null) throw new ArgumentNullException("animation", "animation cannot be null.");
            TrackEntry last = GetCurrent(trackIndex);
            while (last != null && last.Next != null) last = last.Next;
            if (last == null)
            {
                TrackEntry first = SetAnimation(trackIndex, animation, loop);
                first.Delay = Math.Max(0f, delay);
                return first;
            }
            TrackEntry entry = NewEntry(trackIndex, animation, loop, last);
            // A delay of 0 or less counts from the previous entry's end (its next loop end when
            // looping) without subtracting the mix duration. The Spine runtime subtracts it, so
            // the queued entry starts that much earlier and the crossfade ends when the previous
            // one completes.
            if (delay <= 0f)
            {
                float duration = last.Duration;
                if (duration != 0f)
                    delay += last.Loop ? duration * (1 + (int)(last.TrackTime / duration)) : Math.Max(duration, last.TrackTime);
                else
                    delay = last.TrackTime;
            }
            entry.Delay = delay;
            last.Next = entry;
            return entry;
        }

        public void ClearTracks()
        {
            for (int i = 0; i < tracks.Count; i++) ClearTrack(i);
            tracks.Clear();
        }

        public void ClearTrack(int trackIndex)
        {
            TrackEntry current = GetCurrent(trackIndex);
            if (current == null) return;
            tracks.Items[trackIndex] = null;
            current.Next = null;
            Fire(current, End, e => e.OnEnd());
        }

        /// <summary>Advances every track by delta seconds (times TimeScale and each entry's TimeScale).</summary>
        public void Update(float delta)
        {
            delta *= TimeScale;
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks.Items[i];
                if (entry == null) continue;
                float d = delta * entry.TimeScale;
                if (entry.Delay > 0f)
                {
                    entry.Delay -= d;
                    if (entry.Delay > 0f) continue;
                    d = -entry.Delay;
                    entry.Delay = 0f;
                }
                Advance(entry, d);

                TrackEntry next = entry.Next;
                if (next != null && entry.TrackTime >= next.Delay)
                {
                    float over = entry.TrackTime - next.Delay;
                    entry.Next = null;
                    next.Delay = 0f;
                    Fire(entry, Interrupt, e => e.OnInterrupt());
                    Fire(entry, End, e => e.OnEnd());
                    SetCurrent(i, next);
                    Fire(next, Start, e => e.OnStart());
                    next.trackLast = -1f;
                    Advance(next, over);
                }
                else if (entry.TrackTime >= entry.TrackEnd)
                {
                    ClearTrack(i);
                }
            }
        }

        /// <summary>Poses the skeleton for each track's animation time; false when no track is playing.</summary>
        public bool Apply(Skeleton skeleton)
        {
            if (skeleton == null) throw new ArgumentNullException("skeleton", "skeleton cannot be null.");
            bool applied = false;
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks.Items[i];
                if (entry == null || entry.Delay > 0f) continue;
                // This stub applies each current animation alone and reports no key events here.
                // The Spine runtime's Apply also blends in the entry being mixed out, and fires
                // the key event and complete callbacks it collects while applying.
                entry.Animation.Apply(skeleton, entry.AnimationTime, entry.AnimationTime, entry.Loop, null);
                applied = true;
            }
            return applied;
        }

        /// <summary>
        /// Key events and completion fire here, during Update, as soon as the track time passes
        /// them. In the Spine runtime they are collected and fired during Apply instead.
        /// </summary>
        void Advance(TrackEntry entry, float d)
        {
            bool first = entry.trackLast < 0f;
            float lastTrack = entry.TrackTime;
            entry.TrackTime += d;
            entry.trackLast = lastTrack;

            fired.Clear();
            float animLast = first ? -1f : entry.AnimationTimeAt(lastTrack);
            entry.Animation.Apply(null, animLast, entry.AnimationTimeAt(entry.TrackTime), entry.Loop, fired);
            foreach (Event ev in fired.ToArray())
            {
                entry.OnEvent(ev);
                if (Event != null) Event(entry, ev);
            }

            float duration = entry.Duration;
            bool complete;
            if (entry.Loop)
                complete = duration == 0f || (int)(entry.TrackTime / duration) > (int)(lastTrack / duration);
            else
                complete = !entry.completed && entry.TrackTime >= duration;
            if (!complete) return;
            entry.completed = true;
            entry.OnComplete();
            if (Complete != null) Complete(entry);
            if (CompleteEvent != null) CompleteEvent.Invoke(entry);
        }

        TrackEntry NewEntry(int trackIndex, Animation animation, bool loop, TrackEntry previous)
        {
            TrackEntry entry = new TrackEntry();
            entry.TrackIndex = trackIndex;
            entry.Animation = animation;
            entry.Loop = loop;
            entry.AnimationEnd = animation.Duration;
            entry.Previous = previous;
            // The mix duration is looked up and stored, but nothing in this stub reads it
            // afterwards.
            entry.MixDuration = previous == null ? 0f : Data.GetMix(previous.Animation, animation);
            return entry;
        }

        void SetCurrent(int trackIndex, TrackEntry entry)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            tracks.Items[trackIndex] = entry;
        }

        void Fire(TrackEntry entry, TrackEntryDelegate stateHandler, Action<TrackEntry> entryHandler)
        {
            entryHandler(entry);
            if (stateHandler != null) stateHandler(entry);
        }
    }
}
