// Stand-in for spine-unity's MeshGenerator (with SkeletonRendererInstruction, SubmeshInstruction and
// MeshGeneratorBuffers): splits a skeleton's draw order into submeshes by material, then builds the
// vertices, texture coordinates, colours and triangles of the region and mesh attachments shown,
// and writes them into a Unity Mesh.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    public struct SubmeshInstruction
    {
        public Skeleton skeleton;
        public int startSlot;
        public int endSlot;
        public Material material;
        public bool forceSeparate;
        public int preActiveClippingSlotSource;
        public int rawTriangleCount;
        public int rawVertexCount;
        public int rawFirstVertexIndex;
        public bool hasClipping;
        public bool hasPMAAdditiveSlot;

        public int SlotCount { get { return endSlot - startSlot; } }
    }

    public class SkeletonRendererInstruction
    {
        public readonly ExposedList<SubmeshInstruction> submeshInstructions = new ExposedList<SubmeshInstruction>();
        public bool immutableTriangles;
        public bool hasActiveClipping;
        public int rawVertexCount = -1;
        public readonly ExposedList<Attachment> attachments = new ExposedList<Attachment>();

        public void Clear()
        {
            submeshInstructions.Clear();
            attachments.Clear();
            rawVertexCount = -1;
            hasActiveClipping = false;
        }
    }

    public struct MeshGeneratorBuffers
    {
        public int vertexCount;
        public Vector3[] vertexBuffer;
        public Vector2[] uvBuffer;
        public Color32[] colorBuffer;
        public MeshGenerator meshGenerator;
    }

    public class MeshGenerator
    {
        public struct Settings
        {
            /// <summary>
            /// In this stub, only zSpacing, pmaVertexColors and addNormals change the built mesh.
            /// The useClipping, tintBlack, canvasGroupTintBlack, calculateTangents and
            /// immutableTriangles settings have no effect here. In spine-unity, clipping
            /// attachments clip the vertices, tint black adds extra texture-coordinate channels,
            /// and tangents get computed when asked.
            /// </summary>
            public bool useClipping;
            public float zSpacing;
            public bool pmaVertexColors;
            public bool tintBlack;
            public bool canvasGroupTintBlack;
            public bool calculateTangents;
            public bool addNormals;
            public bool immutableTriangles;

            public static Settings Default
            {
                get { return new Settings { pmaVertexColors = true, useClipping = true }; }
            }
        }

        public Settings settings = Settings.Default;

        readonly List<Vector3> vertices = new List<Vector3>();
        readonly List<Vector2> uvs = new List<Vector2>();
        readonly List<Color32> colors = new List<Color32>();
        readonly List<List<int>> submeshes = new List<List<int>>();
        float[] scratch = new float[8];

        public int VertexCount { get { return vertices.Count; } }

        /// <summary>A snapshot of the vertex data built so far.</summary>
        public MeshGeneratorBuffers Buffers
        {
            get
            {
                return new MeshGeneratorBuffers
                {
                    vertexCount = vertices.Count,
                    vertexBuffer = vertices.ToArray(),
                    uvBuffer = uvs.ToArray(),
                    colorBuffer = colors.ToArray(),
                    meshGenerator = this
                };
            }
        }

        static Material MaterialOf(Attachment a)
        {
            RegionAttachment r = a as RegionAttachment;
            if (r != null) return r.Region == null ? null : r.Region.page.rendererObject as Material;
            MeshAttachment m = a as MeshAttachment;
            if (m != null) return m.Region == null ? null : m.Region.page.rendererObject as Material;
            return null;
        }

        static void Count(Attachment a, ref int vertexCount, ref int triangleCount)
        {
            if (a is RegionAttachment) { vertexCount += 4; triangleCount += 6; }
            MeshAttachment m = a as MeshAttachment;
            if (m != null) { vertexCount += m.Vertices.Length / 2; triangleCount += m.Triangles.Length; }
        }

        /// <summary>One submesh over the whole draw order, drawn with the given material.</summary>
        public static void GenerateSingleSubmeshInstruction(SkeletonRendererInstruction instructionOutput, Skeleton skeleton, Material material)
        {
            instructionOutput.Clear();
            int vertexCount = 0, triangleCount = 0;
            foreach (Slot slot in skeleton.DrawOrder)
            {
                instructionOutput.attachments.Add(slot.Attachment);
                Count(slot.Attachment, ref vertexCount, ref triangleCount);
            }
            instructionOutput.submeshInstructions.Add(new SubmeshInstruction
            {
                skeleton = skeleton, startSlot = 0, endSlot = skeleton.DrawOrder.Count, material = material,
                preActiveClippingSlotSource = -1, rawVertexCount = vertexCount, rawTriangleCount = triangleCount
            });
            instructionOutput.rawVertexCount = vertexCount;
        }

        /// <summary>True when the attachments shown use more than one material.</summary>
        public static bool RequiresMultipleSubmeshesByDrawOrder(Skeleton skeleton)
        {
            Material first = null;
            foreach (Slot slot in skeleton.DrawOrder)
            {
                Material m = MaterialOf(slot.Attachment);
                if (m == null) continue;
                if (first == null) first = m;
                else if (m != first) return true;
            }
            return false;
        }

        /// <summary>
        /// Splits the draw order into submeshes wherever the material changes or a separator slot
        /// starts; a slot's custom material wins over its atlas page's.
        /// </summary>
        public static void GenerateSkeletonRendererInstruction(SkeletonRendererInstruction instructionOutput, Skeleton skeleton, Dictionary<Slot, Material> customSlotMaterials, List<Slot> separatorSlots, bool generateMeshOverride, bool immutableTrianglesEnabled = false)
        {
            instructionOutput.Clear();
            instructionOutput.immutableTriangles = immutableTrianglesEnabled;
            ExposedList<Slot> drawOrder = skeleton.DrawOrder;
            SubmeshInstruction current = new SubmeshInstruction { skeleton = skeleton, preActiveClippingSlotSource = -1 };
            bool open = false;
            int totalVertices = 0;
            for (int i = 0; i < drawOrder.Count; i++)
            {
                Slot slot = drawOrder.Items[i];
                Attachment a = slot.Attachment;
                instructionOutput.attachments.Add(a);
                Material m;
                if (customSlotMaterials == null || !customSlotMaterials.TryGetValue(slot, out m)) m = MaterialOf(a);
                bool separator = separatorSlots != null && separatorSlots.Contains(slot);
                if (open && (separator || (m != null && current.material != null && m != current.material)))
                {
                    current.endSlot = i;
                    current.forceSeparate = separator;
                    instructionOutput.submeshInstructions.Add(current);
                    current = new SubmeshInstruction { skeleton = skeleton, startSlot = i, preActiveClippingSlotSource = -1, rawFirstVertexIndex = totalVertices };
                    open = false;
                }
                if (!open) { current.startSlot = i; open = true; }
                if (current.material == null) current.material = m;
                int v = 0, t = 0;
                Count(a, ref v, ref t);
                current.rawVertexCount += v;
                current.rawTriangleCount += t;
                totalVertices += v;
            }
            if (open)
            {
                current.endSlot = drawOrder.Count;
                instructionOutput.submeshInstructions.Add(current);
            }
            instructionOutput.rawVertexCount = totalVertices;
        }

        public static void TryReplaceMaterials(ExposedList<SubmeshInstruction> workingSubmeshInstructions, Dictionary<Material, Material> customMaterialOverride)
        {
            SubmeshInstruction[] items = workingSubmeshInstructions.Items;
            for (int i = 0; i < workingSubmeshInstructions.Count; i++)
            {
                Material m = items[i].material;
                Material replacement;
                if (m != null && customMaterialOverride.TryGetValue(m, out replacement)) items[i].material = replacement;
            }
        }

        public void Begin()
        {
            vertices.Clear();
            uvs.Clear();
            colors.Clear();
            submeshes.Clear();
        }

        public int SubmeshIndexCount(int submeshIndex)
        {
            return submeshIndex >= 0 && submeshIndex < submeshes.Count ? submeshes[submeshIndex].Count : 0;
        }

        /// <summary>Adds the vertices and triangles of the instruction's slots as one submesh.</summary>
        public void AddSubmesh(SubmeshInstruction instruction, bool updateTriangles = true)
        {
            Skeleton skeleton = instruction.skeleton;
            List<int> triangles = new List<int>();
            submeshes.Add(triangles);
            if (skeleton == null) return;
            // This stub draws every slot in the range whatever its bone's active state, unlike
            // spine-unity, which skips slots whose bone is inactive.
            for (int i = instruction.startSlot; i < instruction.endSlot && i < skeleton.DrawOrder.Count; i++)
            {
                Slot slot = skeleton.DrawOrder.Items[i];
                float z = i * settings.zSpacing;
                int first = vertices.Count;
                RegionAttachment region = slot.Attachment as RegionAttachment;
                MeshAttachment mesh = slot.Attachment as MeshAttachment;
                if (region != null)
                {
                    region.ComputeWorldVertices(slot.Bone, scratch, 0);
                    Color32 c = Tint(skeleton, slot, region.R, region.G, region.B, region.A);
                    for (int k = 0; k < 4; k++)
                    {
                        vertices.Add(new Vector3(scratch[k * 2], scratch[k * 2 + 1], z));
                        uvs.Add(new Vector2(region.UVs[k * 2], region.UVs[k * 2 + 1]));
                        colors.Add(c);
                    }
                    if (updateTriangles) triangles.AddRange(new[] { first, first + 1, first + 2, first + 2, first + 3, first });
                }
                else if (mesh != null)
                {
                    int n = mesh.Vertices.Length;
                    if (scratch.Length < n) scratch = new float[n];
                    mesh.ComputeWorldVertices(slot.Bone, scratch, 0);
                    Color32 c = Tint(skeleton, slot, mesh.R, mesh.G, mesh.B, mesh.A);
                    for (int k = 0; k + 1 < n; k += 2)
                    {
                        vertices.Add(new Vector3(scratch[k], scratch[k + 1], z));
                        uvs.Add(k + 1 < mesh.UVs.Length ? new Vector2(mesh.UVs[k], mesh.UVs[k + 1]) : Vector2.zero);
                        colors.Add(c);
                    }
                    if (updateTriangles) foreach (int t in mesh.Triangles) triangles.Add(first + t);
                }
            }
        }

        /// <summary>
        /// This stub ignores the slot's blend mode. In spine-unity, with PMA vertex colours on, an
        /// additive slot's vertex alpha is written as zero so that it blends additively.
        /// </summary>
        Color32 Tint(Skeleton skeleton, Slot slot, float r, float g, float b, float a)
        {
            float alpha = skeleton.A * slot.A * a;
            float mul = settings.pmaVertexColors ? alpha : 1f;
            return new Color32(ToByte(skeleton.R * slot.R * r * mul), ToByte(skeleton.G * slot.G * g * mul), ToByte(skeleton.B * slot.B * b * mul), ToByte(alpha));
        }

        static byte ToByte(float v)
        {
            return (byte)Math.Max(0, Math.Min(255, (int)Math.Round(v * 255f)));
        }

        public void BuildMesh(SkeletonRendererInstruction instruction, bool updateTriangles)
        {
            SubmeshInstruction[] items = instruction.submeshInstructions.Items;
            for (int i = 0; i < instruction.submeshInstructions.Count; i++) AddSubmesh(items[i], updateTriangles);
        }

        public void BuildMeshWithArrays(SkeletonRendererInstruction instruction, bool updateTriangles)
        {
            BuildMesh(instruction, updateTriangles);
        }

        public void ScaleVertexData(float scale)
        {
            for (int i = 0; i < vertices.Count; i++) vertices[i] = vertices[i] * scale;
        }

        public Bounds GetMeshBounds()
        {
            if (vertices.Count == 0) return new Bounds(Vector3.zero, Vector3.zero);
            Vector3 min = vertices[0], max = vertices[0];
            foreach (Vector3 v in vertices)
            {
                min = Vector3.Min(min, v);
                max = Vector3.Max(max, v);
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }

        public void FillVertexData(Mesh mesh)
        {
            mesh.vertices = vertices.ToArray();
            mesh.uv = uvs.ToArray();
            mesh.colors32 = colors.ToArray();
            mesh.bounds = GetMeshBounds();
        }

        /// <summary>Adds normals (all facing the viewer, -z) when the settings ask for them.</summary>
        public void FillLateVertexData(Mesh mesh)
        {
            if (!settings.addNormals) return;
            Vector3[] normals = new Vector3[vertices.Count];
            for (int i = 0; i < normals.Length; i++) normals[i] = Vector3.back;
            mesh.normals = normals;
        }

        public void FillTriangles(Mesh mesh)
        {
            mesh.subMeshCount = submeshes.Count;
            for (int i = 0; i < submeshes.Count; i++) mesh.SetTriangles(submeshes[i].ToArray(), i);
        }

        /// <summary>Clears the mesh and fills it with the built vertices, triangles and late vertex data.</summary>
        internal void FillMesh(Mesh mesh)
        {
            mesh.Clear();
            FillVertexData(mesh);
            FillTriangles(mesh);
            FillLateVertexData(mesh);
        }

        /// <summary>
        /// In this stub, the tint-black, tangent and normal flags are ignored and only the
        /// position, texture-coordinate and colour lists are grown. Spine-unity also sizes those
        /// extra buffers when the flags are set.
        /// </summary>
        public void EnsureVertexCapacity(int minimumVertexCount, bool inlcudeTintBlack = false, bool includeTangents = false, bool includeNormals = false)
        {
            if (vertices.Capacity < minimumVertexCount)
            {
                vertices.Capacity = minimumVertexCount;
                uvs.Capacity = minimumVertexCount;
                colors.Capacity = minimumVertexCount;
            }
        }

        public void TrimExcess()
        {
            vertices.TrimExcess();
            uvs.TrimExcess();
            colors.TrimExcess();
        }

        /// <summary>A quad of the region attachment in its own space.</summary>
        public static void FillMeshLocal(Mesh mesh, RegionAttachment regionAttachment)
        {
            if (mesh == null || regionAttachment == null) return;
            float[] o = regionAttachment.Offset, uv = regionAttachment.UVs;
            Vector3[] v = new Vector3[4];
            Vector2[] u = new Vector2[4];
            Color[] c = new Color[4];
            for (int k = 0; k < 4; k++)
            {
                v[k] = new Vector3(o[k * 2], o[k * 2 + 1], 0f);
                u[k] = new Vector2(uv[k * 2], uv[k * 2 + 1]);
                c[k] = new Color(regionAttachment.R, regionAttachment.G, regionAttachment.B, regionAttachment.A);
            }
            mesh.Clear();
            mesh.vertices = v;
            mesh.uv = u;
            mesh.colors = c;
            mesh.triangles = new int[] { 0, 1, 2, 2, 3, 0 };
            mesh.RecalculateBounds();
        }

        /// <summary>The mesh attachment's vertices, texture coordinates and triangles in its own space.</summary>
        public static void FillMeshLocal(Mesh mesh, MeshAttachment meshAttachment, SkeletonData skeletonData)
        {
            if (mesh == null || meshAttachment == null) return;
            int n = meshAttachment.Vertices.Length / 2;
            Vector3[] v = new Vector3[n];
            Vector2[] u = new Vector2[n];
            Color[] c = new Color[n];
            for (int k = 0; k < n; k++)
            {
                v[k] = new Vector3(meshAttachment.Vertices[k * 2], meshAttachment.Vertices[k * 2 + 1], 0f);
                u[k] = k * 2 + 1 < meshAttachment.UVs.Length ? new Vector2(meshAttachment.UVs[k * 2], meshAttachment.UVs[k * 2 + 1]) : Vector2.zero;
                c[k] = new Color(meshAttachment.R, meshAttachment.G, meshAttachment.B, meshAttachment.A);
            }
            mesh.Clear();
            mesh.vertices = v;
            mesh.uv = u;
            mesh.colors = c;
            mesh.triangles = (int[])meshAttachment.Triangles.Clone();
            mesh.RecalculateBounds();
        }
    }
}
