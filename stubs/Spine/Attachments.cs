// Stand-in for the Spine runtime's attachments (Attachment, RegionAttachment, MeshAttachment): the
// images and meshes a slot shows, with their local geometry, texture coordinates and tint.
using System;

namespace Spine
{
    public abstract class Attachment
    {
        public string Name { get; private set; }

        protected Attachment(string name)
        {
            Name = name;
        }

        public abstract Attachment Copy();

        public override string ToString() { return Name; }
    }

    /// <summary>A textured rectangle; Offset holds its four corners (x, y pairs) and UVs their texture coordinates.</summary>
    public class RegionAttachment : Attachment
    {
        public float X, Y, Rotation, ScaleX = 1f, ScaleY = 1f, Width, Height;
        public float R = 1f, G = 1f, B = 1f, A = 1f;
        public string Path;
        public AtlasRegion Region;
        public float[] Offset = new float[8];
        public float[] UVs = new float[8];

        public RegionAttachment(string name) : base(name)
        {
        }

        /// <summary>Recomputes the corners (bottom-left, top-left, top-right, bottom-right) and their UVs.</summary>
        public void UpdateRegion()
        {
            // Corners come only from X, Y, Width, Height, scale and rotation. Spine's
            // RegionAttachment also applies the atlas region's whitespace offsets and original
            // size, and its UVs account for regions packed rotated; this stub ignores both.
            float hw = Width * 0.5f * ScaleX, hh = Height * 0.5f * ScaleY;
            double r = Rotation * Math.PI / 180.0;
            float cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
            float[] local = { -hw, -hh, -hw, hh, hw, hh, hw, -hh };
            for (int i = 0; i < 8; i += 2)
            {
                Offset[i] = X + local[i] * cos - local[i + 1] * sin;
                Offset[i + 1] = Y + local[i] * sin + local[i + 1] * cos;
            }
            float u = 0f, v = 1f, u2 = 1f, v2 = 0f;
            if (Region != null) { u = Region.u; v = Region.v2; u2 = Region.u2; v2 = Region.v; }
            float[] uvs = { u, v, u, v2, u2, v2, u2, v };
            Array.Copy(uvs, UVs, 8);
        }

        /// <summary>Writes the four corners in skeleton space, transformed by the bone.</summary>
        public void ComputeWorldVertices(Bone bone, float[] worldVertices, int offset, int stride = 2)
        {
            for (int i = 0; i < 4; i++)
            {
                float x = Offset[i * 2], y = Offset[i * 2 + 1];
                worldVertices[offset + i * stride] = x * bone.A + y * bone.B + bone.WorldX;
                worldVertices[offset + i * stride + 1] = x * bone.C + y * bone.D + bone.WorldY;
            }
        }

        public override Attachment Copy()
        {
            RegionAttachment copy = new RegionAttachment(Name);
            copy.X = X; copy.Y = Y; copy.Rotation = Rotation; copy.ScaleX = ScaleX; copy.ScaleY = ScaleY;
            copy.Width = Width; copy.Height = Height; copy.R = R; copy.G = G; copy.B = B; copy.A = A;
            copy.Path = Path; copy.Region = Region;
            Array.Copy(Offset, copy.Offset, 8);
            Array.Copy(UVs, copy.UVs, 8);
            return copy;
        }
    }

    /// <summary>A textured mesh with vertices in its bone's space.</summary>
    public class MeshAttachment : Attachment
    {
        public float[] Vertices = new float[0];
        public float[] RegionUVs = new float[0];
        public float[] UVs = new float[0];
        public int[] Triangles = new int[0];
        public int HullLength;
        public float R = 1f, G = 1f, B = 1f, A = 1f;
        public string Path;
        public AtlasRegion Region;
        public MeshAttachment ParentMesh;

        public MeshAttachment(string name) : base(name)
        {
        }

        public int WorldVerticesLength { get { return Vertices.Length; } }

        /// <summary>Maps the region-relative UVs into the atlas region.</summary>
        public void UpdateRegion()
        {
            UVs = new float[RegionUVs.Length];
            float u = 0f, v = 0f, du = 1f, dv = 1f;
            // A region packed rotated in the atlas gets the same straight mapping here, whereas
            // Spine's mesh attachment rotates the UVs for it.
            if (Region != null) { u = Region.u; v = Region.v; du = Region.u2 - Region.u; dv = Region.v2 - Region.v; }
            for (int i = 0; i + 1 < RegionUVs.Length; i += 2)
            {
                UVs[i] = u + RegionUVs[i] * du;
                UVs[i + 1] = v + RegionUVs[i + 1] * dv;
            }
        }

        public void ComputeWorldVertices(Bone bone, float[] worldVertices, int offset)
        {
            // Reads Vertices as plain x, y pairs in the bone's space. Spine's mesh attachment also
            // handles weighted vertices and the slot's deform values, neither of which happens
            // here.
            for (int i = 0; i + 1 < Vertices.Length; i += 2)
            {
                float x = Vertices[i], y = Vertices[i + 1];
                worldVertices[offset + i] = x * bone.A + y * bone.B + bone.WorldX;
                worldVertices[offset + i + 1] = x * bone.C + y * bone.D + bone.WorldY;
            }
        }

        public override Attachment Copy()
        {
            MeshAttachment copy = new MeshAttachment(Name);
            copy.Vertices = (float[])Vertices.Clone();
            copy.RegionUVs = (float[])RegionUVs.Clone();
            copy.UVs = (float[])UVs.Clone();
            copy.Triangles = (int[])Triangles.Clone();
            copy.HullLength = HullLength;
            copy.R = R; copy.G = G; copy.B = B; copy.A = A;
            copy.Path = Path; copy.Region = Region;
            return copy;
        }

        /// <summary>A mesh sharing this one's geometry, to be given its own region.</summary>
        public MeshAttachment NewLinkedMesh()
        {
            MeshAttachment linked = new MeshAttachment(Name);
            linked.ParentMesh = this;
            linked.Vertices = Vertices;
            linked.RegionUVs = RegionUVs;
            linked.Triangles = Triangles;
            linked.HullLength = HullLength;
            linked.R = R; linked.G = G; linked.B = B; linked.A = A;
            linked.Path = Path; linked.Region = Region;
            linked.UpdateRegion();
            return linked;
        }
    }
}
