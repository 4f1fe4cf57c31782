// Stand-in for the Spine runtime's setup data (SkeletonData, BoneData, SlotData, EventData, Skin,
// BlendMode): the bones, slots, skins, events and animations a skeleton file describes.
using System.Collections.Generic;

namespace Spine
{
    public enum BlendMode
    {
        Normal,
        Additive,
        Multiply,
        Screen
    }

    public class SkeletonData
    {
        public string Name;
        public float Width, Height;
        public readonly ExposedList<BoneData> Bones = new ExposedList<BoneData>();
        public readonly ExposedList<SlotData> Slots = new ExposedList<SlotData>();
        public readonly ExposedList<Skin> Skins = new ExposedList<Skin>();
        public Skin DefaultSkin;
        public readonly ExposedList<EventData> Events = new ExposedList<EventData>();
        public readonly ExposedList<Animation> Animations = new ExposedList<Animation>();
        /// <summary>
        /// Constraints are kept as bare names, whereas Spine's SkeletonData holds full IK,
        /// transform and path constraint data objects.
        /// </summary>
        public readonly List<string> IkConstraintNames = new List<string>();
        public readonly List<string> TransformConstraintNames = new List<string>();
        public readonly List<string> PathConstraintNames = new List<string>();

        public BoneData FindBone(string boneName)
        {
            // A null name is matched against entries rather than rejected, here and in the finders
            // below; Spine's SkeletonData finders throw ArgumentNullException for it.
            foreach (BoneData b in Bones) if (b.Name == boneName) return b;
            return null;
        }

        public SlotData FindSlot(string slotName)
        {
            foreach (SlotData s in Slots) if (s.Name == slotName) return s;
            return null;
        }

        public Skin FindSkin(string skinName)
        {
            foreach (Skin s in Skins) if (s.Name == skinName) return s;
            return null;
        }

        public EventData FindEvent(string eventDataName)
        {
            foreach (EventData e in Events) if (e.Name == eventDataName) return e;
            return null;
        }

        public Animation FindAnimation(string animationName)
        {
            foreach (Animation a in Animations) if (a.Name == animationName) return a;
            return null;
        }

        public override string ToString()
        {
            return Name ?? base.ToString();
        }
    }

    public class BoneData
    {
        public int Index;
        public string Name;
        public BoneData Parent;
        public float Length, X, Y, Rotation, ScaleX = 1f, ScaleY = 1f;

        public BoneData(int index, string name, BoneData parent)
        {
            Index = index;
            Name = name;
            Parent = parent;
        }

        public override string ToString() { return Name; }
    }

    public class SlotData
    {
        public int Index;
        public string Name;
        public BoneData BoneData;
        public float R = 1f, G = 1f, B = 1f, A = 1f;
        public string AttachmentName;
        public BlendMode BlendMode;

        public SlotData(int index, string name, BoneData boneData)
        {
            Index = index;
            Name = name;
            BoneData = boneData;
        }

        public override string ToString() { return Name; }
    }

    public class EventData
    {
        public EventData(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public int Int { get; set; }
        public float Float { get; set; }
        public string String { get; set; }
        public string AudioPath { get; set; }
        public float Volume { get; set; } = 1f;
        public float Balance { get; set; }

        public override string ToString() { return Name; }
    }

    /// <summary>Attachments by slot index and name.</summary>
    public class Skin
    {
        public string Name;
        readonly Dictionary<KeyValuePair<int, string>, Attachment> attachments = new Dictionary<KeyValuePair<int, string>, Attachment>();

        public Skin(string name)
        {
            Name = name;
        }

        public void SetAttachment(int slotIndex, string name, Attachment attachment)
        {
            // Stores a null attachment as given, whereas Spine's Skin rejects null with
            // ArgumentNullException.
            attachments[new KeyValuePair<int, string>(slotIndex, name)] = attachment;
        }

        public Attachment GetAttachment(int slotIndex, string name)
        {
            Attachment a;
            attachments.TryGetValue(new KeyValuePair<int, string>(slotIndex, name), out a);
            return a;
        }

        internal IEnumerable<KeyValuePair<KeyValuePair<int, string>, Attachment>> Entries { get { return attachments; } }

        public override string ToString() { return Name; }
    }
}
