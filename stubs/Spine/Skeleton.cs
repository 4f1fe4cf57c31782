// Stand-in for the Spine runtime's posed skeleton (Skeleton, Bone, Slot, IUpdatable and the
// constraint types): bones with local transforms composed into world transforms down the
// hierarchy, slots with colour and the attachment they show, skins to look attachments up in.
using System;

namespace Spine
{
    public interface IUpdatable
    {
        void Update();
    }

    public class Bone : IUpdatable
    {
        public BoneData Data { get; private set; }
        public Skeleton Skeleton { get; private set; }
        public Bone Parent { get; private set; }
        public readonly ExposedList<Bone> Children = new ExposedList<Bone>();
        public float X, Y, Rotation, ScaleX, ScaleY;
        public float A, B, C, D, WorldX, WorldY;

        public Bone(BoneData data, Skeleton skeleton, Bone parent)
        {
            Data = data;
            Skeleton = skeleton;
            Parent = parent;
            SetToSetupPose();
        }

        public void SetToSetupPose()
        {
            X = Data.X; Y = Data.Y; Rotation = Data.Rotation; ScaleX = Data.ScaleX; ScaleY = Data.ScaleY;
        }

        public void Update()
        {
            UpdateWorldTransform();
        }

        /// <summary>Composes the local transform with the parent's world transform (or the skeleton's for the root).</summary>
        public void UpdateWorldTransform()
        {
            // No shear and no inheritance mode: each bone always takes its parent's full rotation
            // and scale, whereas Spine's Bone supports shear and per-bone inheritance modes.
            double r = Rotation * Math.PI / 180.0;
            float la = (float)Math.Cos(r) * ScaleX, lb = -(float)Math.Sin(r) * ScaleY;
            float lc = (float)Math.Sin(r) * ScaleX, ld = (float)Math.Cos(r) * ScaleY;
            if (Parent == null)
            {
                float sx = Skeleton.ScaleX, sy = Skeleton.ScaleY;
                A = la * sx; B = lb * sx; C = lc * sy; D = ld * sy;
                WorldX = X * sx + Skeleton.X;
                WorldY = Y * sy + Skeleton.Y;
                return;
            }
            Bone p = Parent;
            WorldX = p.A * X + p.B * Y + p.WorldX;
            WorldY = p.C * X + p.D * Y + p.WorldY;
            A = p.A * la + p.B * lc; B = p.A * lb + p.B * ld;
            C = p.C * la + p.D * lc; D = p.C * lb + p.D * ld;
        }

        public override string ToString() { return Data.Name; }
    }

    public class Slot
    {
        Attachment attachment;

        public SlotData Data { get; private set; }
        public Bone Bone { get; private set; }
        public Skeleton Skeleton { get { return Bone.Skeleton; } }
        public float R, G, B, A;

        public Slot(SlotData data, Bone bone)
        {
            Data = data;
            Bone = bone;
            SetToSetupPose();
        }

        public Attachment Attachment
        {
            get { return attachment; }
            // Only stores the value, whereas Spine's Slot also resets per-attachment state, such
            // as its deform values, when the attachment changes.
            set { attachment = value; }
        }

        public void SetToSetupPose()
        {
            R = Data.R; G = Data.G; B = Data.B; A = Data.A;
            attachment = Data.AttachmentName == null ? null : Skeleton.GetAttachment(Data.Index, Data.AttachmentName);
        }

        public override string ToString() { return Data.Name; }
    }

    /// <summary>
    /// A name-only constraint that nothing ever applies. Spine's constraints hold bones, targets
    /// and mix values and run inside the update cache.
    /// </summary>
    public class IkConstraint
    {
        public string Name { get; private set; }
        public IkConstraint(string name) { Name = name; }
        public override string ToString() { return Name; }
    }

    public class TransformConstraint
    {
        public string Name { get; private set; }
        public TransformConstraint(string name) { Name = name; }
        public override string ToString() { return Name; }
    }

    public class PathConstraint
    {
        public string Name { get; private set; }
        public PathConstraint(string name) { Name = name; }
        public override string ToString() { return Name; }
    }

    public class Skeleton
    {
        public SkeletonData Data { get; private set; }
        public ExposedList<Bone> Bones { get; private set; }
        public ExposedList<IUpdatable> UpdateCacheList { get; private set; }
        public ExposedList<Slot> Slots { get; private set; }
        public ExposedList<Slot> DrawOrder { get; private set; }
        public ExposedList<IkConstraint> IkConstraints { get; private set; }
        public ExposedList<PathConstraint> PathConstraints { get; private set; }
        public ExposedList<TransformConstraint> TransformConstraints { get; private set; }
        public Skin Skin { get; set; }
        public float R = 1f, G = 1f, B = 1f, A = 1f;
        public float X, Y, ScaleX = 1f, ScaleY = 1f;
        public float Time;

        public Bone RootBone { get { return Bones.Count == 0 ? null : Bones.Items[0]; } }

        public Skeleton(SkeletonData data)
        {
            if (data == null) throw new ArgumentNullException("data", "data cannot be null.");
            Data = data;
            Bones = new ExposedList<Bone>(data.Bones.Count);
            foreach (BoneData bd in data.Bones)
            {
                Bone parent = bd.Parent == null ? null : Bones.Items[bd.Parent.Index];
                Bone bone = new Bone(bd, this, parent);
                if (parent != null) parent.Children.Add(bone);
                Bones.Add(bone);
            }
            Slots = new ExposedList<Slot>(data.Slots.Count);
            DrawOrder = new ExposedList<Slot>(data.Slots.Count);
            IkConstraints = new ExposedList<IkConstraint>();
            PathConstraints = new ExposedList<PathConstraint>();
            TransformConstraints = new ExposedList<TransformConstraint>();
            foreach (string n in data.IkConstraintNames) IkConstraints.Add(new IkConstraint(n));
            foreach (string n in data.TransformConstraintNames) TransformConstraints.Add(new TransformConstraint(n));
            foreach (string n in data.PathConstraintNames) PathConstraints.Add(new PathConstraint(n));
            foreach (SlotData sd in data.Slots)
            {
                Slot slot = new Slot(sd, Bones.Items[sd.BoneData.Index]);
                Slots.Add(slot);
                DrawOrder.Add(slot);
            }
            UpdateCacheList = new ExposedList<IUpdatable>();
            UpdateCache();
        }

        /// <summary>A copy with the same data and the other skeleton's current pose, colour and skin.</summary>
        public Skeleton(Skeleton skeleton) : this(skeleton.Data)
        {
            for (int i = 0; i < Bones.Count; i++)
            {
                Bone s = skeleton.Bones.Items[i], d = Bones.Items[i];
                d.X = s.X; d.Y = s.Y; d.Rotation = s.Rotation; d.ScaleX = s.ScaleX; d.ScaleY = s.ScaleY;
            }
            for (int i = 0; i < Slots.Count; i++)
            {
                Slot s = skeleton.Slots.Items[i], d = Slots.Items[i];
                d.R = s.R; d.G = s.G; d.B = s.B; d.A = s.A; d.Attachment = s.Attachment;
            }
            DrawOrder.Clear();
            foreach (Slot s in skeleton.DrawOrder) DrawOrder.Add(Slots.Items[s.Data.Index]);
            Skin = skeleton.Skin;
            R = skeleton.R; G = skeleton.G; B = skeleton.B; A = skeleton.A;
            X = skeleton.X; Y = skeleton.Y; ScaleX = skeleton.ScaleX; ScaleY = skeleton.ScaleY;
            Time = skeleton.Time;
            UpdateWorldTransform();
        }

        /// <summary>Orders the bones parents-first for the world transform pass.</summary>
        public void UpdateCache()
        {
            // Lists only bones, in data order. Spine's UpdateCache sorts the bones and interleaves
            // IK, transform and path constraints among them.
            UpdateCacheList.Clear();
            foreach (Bone b in Bones) UpdateCacheList.Add(b);
        }

        public void UpdateWorldTransform()
        {
            foreach (IUpdatable u in UpdateCacheList) u.Update();
        }

        /// <summary>Updates the world transforms with the root placed under an outside parent bone.</summary>
        public void UpdateWorldTransform(Bone parent)
        {
            Bone root = RootBone;
            if (root == null) return;
            root.UpdateWorldTransform();
            float ra = root.A, rb = root.B, rc = root.C, rd = root.D, rwx = root.WorldX, rwy = root.WorldY;
            foreach (IUpdatable u in UpdateCacheList)
            {
                Bone b = u as Bone;
                if (b != root) { u.Update(); continue; }
                b.WorldX = parent.A * rwx + parent.B * rwy + parent.WorldX;
                b.WorldY = parent.C * rwx + parent.D * rwy + parent.WorldY;
                b.A = parent.A * ra + parent.B * rc; b.B = parent.A * rb + parent.B * rd;
                b.C = parent.C * ra + parent.D * rc; b.D = parent.C * rb + parent.D * rd;
            }
        }

        public void Update(float delta)
        {
            Time += delta;
        }

        public void SetToSetupPose()
        {
            SetBonesToSetupPose();
            SetSlotsToSetupPose();
        }

        public void SetBonesToSetupPose()
        {
            foreach (Bone b in Bones) b.SetToSetupPose();
        }

        public void SetSlotsToSetupPose()
        {
            DrawOrder.Clear();
            foreach (Slot s in Slots)
            {
                DrawOrder.Add(s);
                s.SetToSetupPose();
            }
        }

        public Bone FindBone(string boneName)
        {
            if (boneName == null) throw new ArgumentNullException("boneName", "boneName cannot be null.");
            foreach (Bone b in Bones) if (b.Data.Name == boneName) return b;
            return null;
        }

        public Slot FindSlot(string slotName)
        {
            if (slotName == null) throw new ArgumentNullException("slotName", "slotName cannot be null.");
            foreach (Slot s in Slots) if (s.Data.Name == slotName) return s;
            return null;
        }

        public IkConstraint FindIkConstraint(string constraintName)
        {
            // A null name is compared rather than rejected here and in the two finders below,
            // whereas Spine's finders throw ArgumentNullException for it.
            foreach (IkConstraint c in IkConstraints) if (c.Name == constraintName) return c;
            return null;
        }

        public TransformConstraint FindTransformConstraint(string constraintName)
        {
            foreach (TransformConstraint c in TransformConstraints) if (c.Name == constraintName) return c;
            return null;
        }

        public PathConstraint FindPathConstraint(string constraintName)
        {
            foreach (PathConstraint c in PathConstraints) if (c.Name == constraintName) return c;
            return null;
        }

        public void SetSkin(string skinName)
        {
            Skin skin = Data.FindSkin(skinName);
            if (skin == null) throw new ArgumentException("Skin not found: " + skinName, "skinName");
            SetSkin(skin);
        }

        /// <summary>Changes the skin; slots showing a setup attachment take the new skin's attachment of that name.</summary>
        public void SetSkin(Skin newSkin)
        {
            if (newSkin == Skin) return;
            if (newSkin != null)
            {
                // Always matches by each slot's setup attachment name. When a skin was already
                // set, Spine instead replaces every attachment the old skin supplied with the new
                // skin's entry under the same slot index and name.
                foreach (Slot slot in Slots)
                {
                    string name = slot.Data.AttachmentName;
                    if (name == null) continue;
                    Attachment a = newSkin.GetAttachment(slot.Data.Index, name);
                    if (a != null) slot.Attachment = a;
                }
            }
            Skin = newSkin;
        }

        public Attachment GetAttachment(string slotName, string attachmentName)
        {
            SlotData slot = Data.FindSlot(slotName);
            return slot == null ? null : GetAttachment(slot.Index, attachmentName);
        }

        public Attachment GetAttachment(int slotIndex, string attachmentName)
        {
            if (attachmentName == null) throw new ArgumentNullException("attachmentName", "attachmentName cannot be null.");
            Attachment a = Skin == null ? null : Skin.GetAttachment(slotIndex, attachmentName);
            if (a == null && Data.DefaultSkin != null) a = Data.DefaultSkin.GetAttachment(slotIndex, attachmentName);
            return a;
        }

        /// <summary>Shows the named attachment in the slot, or clears the slot when the name is null.</summary>
        public void SetAttachment(string slotName, string attachmentName)
        {
            Slot slot = FindSlot(slotName);
            if (slot == null) throw new ArgumentException("Slot not found: " + slotName, "slotName");
            Attachment a = null;
            if (attachmentName != null)
            {
                a = GetAttachment(slot.Data.Index, attachmentName);
                if (a == null) throw new ArgumentException("Attachment not found: " + attachmentName + ", for slot: " + slotName, "attachmentName");
            }
            slot.Attachment = a;
        }

        /// <summary>The box around every region and mesh attachment shown, in skeleton space.</summary>
        public void GetBounds(out float x, out float y, out float width, out float height, ref float[] vertexBuffer)
        {
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            if (vertexBuffer == null) vertexBuffer = new float[8];
            foreach (Slot slot in DrawOrder)
            {
                int count = 0;
                RegionAttachment region = slot.Attachment as RegionAttachment;
                MeshAttachment mesh = slot.Attachment as MeshAttachment;
                if (region != null)
                {
                    count = 8;
                    if (vertexBuffer.Length < count) vertexBuffer = new float[count];
                    region.ComputeWorldVertices(slot.Bone, vertexBuffer, 0);
                }
                else if (mesh != null)
                {
                    count = mesh.WorldVerticesLength;
                    if (vertexBuffer.Length < count) vertexBuffer = new float[count];
                    mesh.ComputeWorldVertices(slot.Bone, vertexBuffer, 0);
                }
                for (int i = 0; i + 1 < count; i += 2)
                {
                    minX = Math.Min(minX, vertexBuffer[i]); maxX = Math.Max(maxX, vertexBuffer[i]);
                    minY = Math.Min(minY, vertexBuffer[i + 1]); maxY = Math.Max(maxY, vertexBuffer[i + 1]);
                }
            }
            // With nothing drawn the bounds come back as zeros, whereas Spine's GetBounds reports
            // its untouched starting extremes.
            if (minX > maxX) { x = y = width = height = 0f; return; }
            x = minX; y = minY; width = maxX - minX; height = maxY - minY;
        }

        public override string ToString() { return Data.Name ?? base.ToString(); }
    }
}
