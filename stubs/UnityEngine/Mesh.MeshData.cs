// Stand-in for Unity's writable mesh data (Mesh.MeshDataArray, Mesh.MeshData): vertex streams and an index
// buffer filled through native arrays, then turned into meshes by ApplyAndDisposeWritableMeshData.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Unity.Collections;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public partial class Mesh
    {
        public static MeshDataArray AllocateWritableMeshData(int meshCount)
        {
            return new MeshDataArray(meshCount);
        }

        public static void ApplyAndDisposeWritableMeshData(MeshDataArray data, Mesh[] meshes)
        {
            // Applies only as many meshes as both arrays hold; Unity throws when the number of
            // meshes differs from the MeshDataArray's length.
            for (int i = 0; i < meshes.Length && i < data.Length; i++)
                data[i].ApplyTo(meshes[i]);
            data.Dispose();
        }

        public struct MeshDataArray : IDisposable
        {
            MeshData[] m_Data;

            internal MeshDataArray(int count)
            {
                m_Data = new MeshData[count];
                for (int i = 0; i < count; i++) m_Data[i] = new MeshData(new MeshDataState());
            }

            public int Length { get { return m_Data == null ? 0 : m_Data.Length; } }

            public MeshData this[int index] { get { return m_Data[index]; } }

            public void Dispose() { m_Data = null; }
        }

        internal class MeshDataState
        {
            public int vertexCount;
            public VertexAttributeDescriptor[] attributes = new VertexAttributeDescriptor[0];
            public readonly Dictionary<int, Array> streams = new Dictionary<int, Array>();
            public int indexCount;
            public IndexFormat indexFormat;
            public Array indices;
            public SubMeshDescriptor[] subMeshes = new SubMeshDescriptor[1];
        }

        public struct MeshData
        {
            readonly MeshDataState m_State;

            internal MeshData(MeshDataState state) { m_State = state; }

            public int vertexCount { get { return m_State.vertexCount; } }

            public int subMeshCount
            {
                get { return m_State.subMeshes.Length; }
                set { Array.Resize(ref m_State.subMeshes, value); }
            }

            public void SetVertexBufferParams(int vertexCount, params VertexAttributeDescriptor[] attributes)
            {
                m_State.vertexCount = vertexCount;
                m_State.attributes = (VertexAttributeDescriptor[])attributes.Clone();
                m_State.streams.Clear();
            }

            public void SetIndexBufferParams(int indexCount, IndexFormat format)
            {
                m_State.indexCount = indexCount;
                m_State.indexFormat = format;
                m_State.indices = null;
            }

            int Stride(int stream)
            {
                int stride = 0;
                foreach (var a in m_State.attributes) if (a.stream == stream) stride += a.Size;
                return stride;
            }

            public NativeArray<T> GetVertexData<T>(int stream = 0) where T : struct
            {
                Array data;
                if (!m_State.streams.TryGetValue(stream, out data))
                {
                    data = GC.AllocateArray<T>(m_State.vertexCount * Stride(stream) / Marshal.SizeOf<T>(), pinned: true);
                    m_State.streams[stream] = data;
                }
                return new NativeArray<T>((T[])data, true);
            }

            public NativeArray<T> GetIndexData<T>() where T : struct
            {
                if (m_State.indices == null)
                {
                    int size = m_State.indexFormat == IndexFormat.UInt16 ? 2 : 4;
                    m_State.indices = GC.AllocateArray<T>(m_State.indexCount * size / Marshal.SizeOf<T>(), pinned: true);
                }
                return new NativeArray<T>((T[])m_State.indices, true);
            }

            public void SetSubMesh(int index, SubMeshDescriptor desc)
            {
                m_State.subMeshes[index] = desc;
            }

            internal unsafe void ApplyTo(Mesh mesh)
            {
                int count = m_State.vertexCount;
                var positions = new Vector3[count];
                var normals = new Vector3[0];
                var uvs = new Vector2[0];
                var colors = new Color32[0];
                foreach (var stream in m_State.streams)
                {
                    byte* basePtr = (byte*)Marshal.UnsafeAddrOfPinnedArrayElement(stream.Value, 0);
                    int stride = Stride(stream.Key), offset = 0;
                    foreach (var a in m_State.attributes)
                    {
                        if (a.stream != stream.Key) continue;
                        for (int v = 0; v < count; v++)
                        {
                            byte* p = basePtr + v * stride + offset;
                            // Only position, normal, first UV and colour reach the mesh, read as
                            // three floats, two floats and four bytes whatever format the
                            // descriptor names; Unity keeps every attribute in its declared
                            // format.
                            switch (a.attribute)
                            {
                                case VertexAttribute.Position: positions[v] = *(Vector3*)p; break;
                                case VertexAttribute.Normal: if (normals.Length != count) normals = new Vector3[count]; normals[v] = *(Vector3*)p; break;
                                case VertexAttribute.TexCoord0: if (uvs.Length != count) uvs = new Vector2[count]; uvs[v] = *(Vector2*)p; break;
                                case VertexAttribute.Color: if (colors.Length != count) colors = new Color32[count]; colors[v] = new Color32(p[0], p[1], p[2], p[3]); break;
                            }
                        }
                        offset += a.Size;
                    }
                }
                mesh.Clear();
                mesh.vertices = positions;
                mesh.normals = normals;
                mesh.uv = uvs;
                mesh.colors32 = colors;

                var all = new int[m_State.indexCount];
                if (m_State.indices != null)
                {
                    byte* ip = (byte*)Marshal.UnsafeAddrOfPinnedArrayElement(m_State.indices, 0);
                    for (int i = 0; i < all.Length; i++)
                        all[i] = m_State.indexFormat == IndexFormat.UInt16 ? ((ushort*)ip)[i] : ((int*)ip)[i];
                }
                mesh.subMeshCount = m_State.subMeshes.Length;
                for (int s = 0; s < m_State.subMeshes.Length; s++)
                {
                    var d = m_State.subMeshes[s];
                    // The descriptor's baseVertex and topology are ignored, so each submesh gets
                    // its raw indices as triangles; Unity adds baseVertex to each index.
                    var t = new int[Math.Max(0, Math.Min(d.indexCount, all.Length - d.indexStart))];
                    Array.Copy(all, d.indexStart, t, 0, t.Length);
                    mesh.SetTriangles(t, s);
                }
                mesh.RecalculateBounds();
            }
        }
    }
}
