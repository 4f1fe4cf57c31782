// Stand-in for Unity's UnityEngine.Mesh: holds the values the Lua wraps set and read, and the vertex
// data (positions, uvs, colours, normals, triangles per submesh) that mesh builders write into it.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Mesh : Object
    {
        readonly List<int[]> m_SubMeshes = new List<int[]> { new int[0] };

        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Color[] colors { get; set; } = new Color[0];
        public Color32[] colors32 { get; set; } = new Color32[0];
        public Bounds bounds { get; set; }
        public int vertexCount { get { return vertices.Length; } }

        public int subMeshCount
        {
            get { return m_SubMeshes.Count; }
            set
            {
                while (m_SubMeshes.Count < value) m_SubMeshes.Add(new int[0]);
                if (value >= 0 && m_SubMeshes.Count > value) m_SubMeshes.RemoveRange(value, m_SubMeshes.Count - value);
            }
        }

        /// <summary>The triangles of every submesh, one after another; setting it makes a single submesh.</summary>
        public int[] triangles
        {
            get
            {
                List<int> all = new List<int>();
                foreach (int[] t in m_SubMeshes) all.AddRange(t);
                return all.ToArray();
            }
            set
            {
                m_SubMeshes.Clear();
                m_SubMeshes.Add(value ?? new int[0]);
            }
        }

        public Vector4[] tangents { get; set; } = new Vector4[0];

        public void SetVertices(List<Vector3> inVertices) { vertices = inVertices.ToArray(); }

        public void SetVertices(Unity.Collections.NativeArray<Vector3> inVertices) { vertices = inVertices.ToArray(); }

        public void SetTriangles(ushort[] triangles, int submesh, bool calculateBounds)
        {
            var t = new int[triangles.Length];
            for (int i = 0; i < t.Length; i++) t[i] = triangles[i];
            SetTriangles(t, submesh);
            if (calculateBounds) RecalculateBounds();
        }

        /// <summary>Sends the mesh to the GPU; there is none here, and the data stays readable.</summary>
        public void UploadMeshData(bool markNoLongerReadable) { }

        /// <summary>Sets each vertex normal to the normalized sum of the normals of the triangles using it.</summary>
        public void RecalculateNormals()
        {
            var v = vertices; var t = triangles; var n = new Vector3[v.Length];
            for (int i = 0; i + 2 < t.Length; i += 3)
            {
                Vector3 face = Vector3.Cross(v[t[i + 1]] - v[t[i]], v[t[i + 2]] - v[t[i]]);
                n[t[i]] += face; n[t[i + 1]] += face; n[t[i + 2]] += face;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            normals = n;
        }

        /// <summary>Appends the meshes, moved by their transforms, into this one: one submesh, or one per mesh.</summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            var verts = new List<Vector3>(); var uvs = new List<Vector2>(); var tangentList = new List<Vector4>();
            var subs = new List<int[]>(); var merged = new List<int>();
            foreach (var c in combine)
            {
                if (c.mesh == null) continue;
                int start = verts.Count;
                foreach (var v in c.mesh.vertices) verts.Add(useMatrices ? c.transform.MultiplyPoint3x4(v) : v);
                uvs.AddRange(c.mesh.uv);
                tangentList.AddRange(c.mesh.tangents);
                var t = c.mesh.GetTriangles(c.subMeshIndex);
                for (int i = 0; i < t.Length; i++) t[i] += start;
                if (mergeSubMeshes) merged.AddRange(t); else subs.Add(t);
            }
            vertices = verts.ToArray(); uv = uvs.ToArray(); tangents = tangentList.ToArray();
            if (mergeSubMeshes) triangles = merged.ToArray();
            else { subMeshCount = subs.Count; for (int i = 0; i < subs.Count; i++) SetTriangles(subs[i], i); }
            RecalculateBounds();
        }

        public void SetTriangles(int[] triangles, int submesh)
        {
            if (submesh >= m_SubMeshes.Count) subMeshCount = submesh + 1;
            m_SubMeshes[submesh] = triangles ?? new int[0];
        }

        public int[] GetTriangles(int submesh)
        {
            return (int[])m_SubMeshes[submesh].Clone();
        }

        /// <summary>Empties the vertex data and triangles.</summary>
        public void Clear()
        {
            vertices = new Vector3[0];
            uv = new Vector2[0];
            normals = new Vector3[0];
            colors = new Color[0];
            colors32 = new Color32[0];
            m_SubMeshes.Clear();
            m_SubMeshes.Add(new int[0]);
            bounds = new Bounds(Vector3.zero, Vector3.zero);
        }

        /// <summary>Sets bounds to the box around the vertices.</summary>
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
            Vector3 min = vertices[0], max = vertices[0];
            foreach (Vector3 v in vertices)
            {
                min = Vector3.Min(min, v);
                max = Vector3.Max(max, v);
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }
    }
}
