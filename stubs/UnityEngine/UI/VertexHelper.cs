// Stand-in for Unity's UnityEngine.UI.VertexHelper: the vertices and triangles of a UI graphic's mesh, which mesh
// effects read as a triangle stream and rewrite.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        readonly List<UIVertex> m_Verts = new List<UIVertex>();
        readonly List<int> m_Indices = new List<int>();

        public int currentVertCount => m_Verts.Count;

        public void Clear()
        {
            m_Verts.Clear();
            m_Indices.Clear();
        }

        public void AddVert(UIVertex v)
        {
            m_Verts.Add(v);
        }

        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
        {
            UIVertex v = UIVertex.simpleVert;
            v.position = position;
            v.color = color;
            v.uv0 = uv0;
            m_Verts.Add(v);
        }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            m_Indices.Add(idx0);
            m_Indices.Add(idx1);
            m_Indices.Add(idx2);
        }

        // Replaces the mesh with the given vertices, every three of them a triangle.
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            if (verts == null) return;
            Clear();
            m_Verts.AddRange(verts);
            for (int i = 0; i < verts.Count; i++) m_Indices.Add(i);
        }

        // Fills stream with the mesh's triangles, three vertices per triangle.
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            if (stream == null) return;
            stream.Clear();
            foreach (int i in m_Indices) stream.Add(m_Verts[i]);
        }
    }
}
