// Stand-in for the Spine runtime's Animation and Event: an animation is a named duration with key
// frames for bone rotation, translation and scale (interpolated linearly), slot attachment and
// colour keys, and event keys that fire as the animation time passes them.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class Event
    {
        public EventData Data { get; private set; }
        public float Time { get; private set; }
        public int Int;
        public float Float;
        public string String;
        public float Volume;
        public float Balance;

        public Event(float time, EventData data)
        {
            if (data == null) throw new ArgumentNullException("data", "data cannot be null.");
            Time = time;
            Data = data;
            Int = data.Int;
            Float = data.Float;
            String = data.String;
            Volume = data.Volume;
            Balance = data.Balance;
        }

        public override string ToString() { return Data.Name; }
    }

    public class Animation
    {
        internal enum BoneProperty { Rotate, Translate, Scale }

        internal sealed class BoneTimeline
        {
            public int boneIndex;
            public BoneProperty property;
            public float[] times;
            public float[] values; // one value a key for rotate, two (x, y) for translate and scale
        }

        internal sealed class SlotAttachmentTimeline
        {
            public int slotIndex;
            public float[] times;
            public string[] names;
        }

        internal sealed class SlotColorTimeline
        {
            public int slotIndex;
            public float[] times;
            public float[] rgba;
        }

        internal readonly List<BoneTimeline> boneTimelines = new List<BoneTimeline>();
        internal readonly List<SlotAttachmentTimeline> attachmentTimelines = new List<SlotAttachmentTimeline>();
        internal readonly List<SlotColorTimeline> colorTimelines = new List<SlotColorTimeline>();
        internal readonly List<Event> events = new List<Event>();

        public string Name { get; private set; }
        public float Duration { get; set; }

        public Animation(string name, float duration)
        {
            if (name == null) throw new ArgumentNullException("name", "name cannot be null.");
            Name = name;
            Duration = duration;
        }

        /// <summary>
        /// Poses the skeleton at time and adds to firedEvents the events keyed after lastTime up to
        /// time (wrapping round the end when looping).
        /// </summary>
        public void Apply(Skeleton skeleton, float lastTime, float time, bool loop, List<Event> firedEvents)
        {
            if (loop && Duration > 0f)
            {
                time %= Duration;
                if (lastTime > 0f) lastTime %= Duration;
            }
            if (firedEvents != null) CollectEvents(lastTime, time, loop, firedEvents);
            if (skeleton == null) return;

            foreach (BoneTimeline t in boneTimelines)
            {
                if (t.boneIndex >= skeleton.Bones.Count || t.times.Length == 0) continue;
                Bone bone = skeleton.Bones.Items[t.boneIndex];
                BoneData setup = bone.Data;
                if (t.property == BoneProperty.Rotate)
                {
                    // Keys are interpolated straight, so a bone keyed at 170 then -170 sweeps back
                    // through 0. Spine's rotate timeline instead turns the short way, through 180.
                    bone.Rotation = setup.Rotation + Sample(t.times, t.values, 1, 0, time);
                }
                else if (t.property == BoneProperty.Translate)
                {
                    bone.X = setup.X + Sample(t.times, t.values, 2, 0, time);
                    bone.Y = setup.Y + Sample(t.times, t.values, 2, 1, time);
                }
                else
                {
                    bone.ScaleX = setup.ScaleX * Sample(t.times, t.values, 2, 0, time);
                    bone.ScaleY = setup.ScaleY * Sample(t.times, t.values, 2, 1, time);
                }
            }
            foreach (SlotAttachmentTimeline t in attachmentTimelines)
            {
                if (t.slotIndex >= skeleton.Slots.Count || t.times.Length == 0 || time < t.times[0]) continue;
                int key = KeyAt(t.times, time);
                string name = t.names[key];
                Slot slot = skeleton.Slots.Items[t.slotIndex];
                slot.Attachment = name == null ? null : skeleton.GetAttachment(t.slotIndex, name);
            }
            foreach (SlotColorTimeline t in colorTimelines)
            {
                if (t.slotIndex >= skeleton.Slots.Count || t.times.Length == 0) continue;
                Slot slot = skeleton.Slots.Items[t.slotIndex];
                slot.R = Sample(t.times, t.rgba, 4, 0, time);
                slot.G = Sample(t.times, t.rgba, 4, 1, time);
                slot.B = Sample(t.times, t.rgba, 4, 2, time);
                slot.A = Sample(t.times, t.rgba, 4, 3, time);
            }
        }

        void CollectEvents(float lastTime, float time, bool loop, List<Event> firedEvents)
        {
            if (events.Count == 0) return;
            if (lastTime > time && loop)
            {
                // Wrapped round the end: the rest of the last loop, then the start of this one.
                foreach (Event e in events) if (e.Time > lastTime) firedEvents.Add(e);
                lastTime = -1f;
            }
            foreach (Event e in events)
            {
                if (e.Time > lastTime && e.Time <= time) firedEvents.Add(e);
            }
        }

        static int KeyAt(float[] times, float time)
        {
            int key = 0;
            while (key + 1 < times.Length && times[key + 1] <= time) key++;
            return key;
        }

        static float Sample(float[] times, float[] values, int stride, int offset, float time)
        {
            // Before the first key this returns the first key's value, so a bone keyed from 0.5
            // already holds that pose at time 0. Spine does not apply a timeline's first key
            // before that key's time.
            if (time <= times[0]) return values[offset];
            int last = times.Length - 1;
            if (time >= times[last]) return values[last * stride + offset];
            int key = KeyAt(times, time);
            float t0 = times[key], t1 = times[key + 1];
            float a = values[key * stride + offset], b = values[(key + 1) * stride + offset];
            float p = t1 > t0 ? (time - t0) / (t1 - t0) : 0f;
            return a + (b - a) * p;
        }

        public override string ToString() { return Name; }
    }
}
