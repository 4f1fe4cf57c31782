using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Coffee.UIExtensions
{
    /// <summary>
    /// Tints the vertices of the graphic with a gradient. Horizontal runs color1 (left) to color2 (right),
    /// Vertical color1 (top) to color2 (bottom), Angle color1 to color2 along rotation (degrees, 0 = left to
    /// right), Diagonal blends the four corners: color1 top left, color2 top right, color3 bottom left,
    /// color4 bottom right. offset moves the gradient along its direction and offset2 the diagonal's corners,
    /// both in parts of the area's size. gradientStyle picks the area: Rect the graphic's rect, Fit the bounds
    /// of all its vertices, Split each quad (glyph) on its own.
    /// </summary>
    [LuaInterface.CustomLuaClass]
    public class UIGradient : BaseMeshEffect
    {
        Direction m_Direction = Direction.Horizontal;
        Color m_Color1 = Color.white, m_Color2 = Color.white, m_Color3 = Color.white, m_Color4 = Color.white;
        float m_Rotation, m_Offset;
        Vector2 m_Offset2;
        GradientStyle m_GradientStyle = GradientStyle.Rect;
        ColorSpace m_ColorSpace = ColorSpace.Uninitialized;
        bool m_IgnoreAspectRatio = true;

        public Graphic targetGraphic { get { return graphic; } }

        public Direction direction { get { return m_Direction; } set { m_Direction = value; SetDirty(); } }
        public Color color1 { get { return m_Color1; } set { m_Color1 = value; SetDirty(); } }
        public Color color2 { get { return m_Color2; } set { m_Color2 = value; SetDirty(); } }
        public Color color3 { get { return m_Color3; } set { m_Color3 = value; SetDirty(); } }
        public Color color4 { get { return m_Color4; } set { m_Color4 = value; SetDirty(); } }
        public float rotation { get { return m_Rotation; } set { m_Rotation = value; SetDirty(); } }
        public float offset { get { return m_Offset; } set { m_Offset = value; SetDirty(); } }
        public Vector2 offset2 { get { return m_Offset2; } set { m_Offset2 = value; SetDirty(); } }
        public GradientStyle gradientStyle { get { return m_GradientStyle; } set { m_GradientStyle = value; SetDirty(); } }
        public ColorSpace colorSpace { get { return m_ColorSpace; } set { m_ColorSpace = value; SetDirty(); } }
        public bool ignoreAspectRatio { get { return m_IgnoreAspectRatio; } set { m_IgnoreAspectRatio = value; SetDirty(); } }

        void SetDirty()
        {
            if (graphic != null) graphic.SetVerticesDirty();
        }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;
            List<UIVertex> verts = new List<UIVertex>(vh.currentVertCount);
            vh.GetUIVertexStream(verts);
            // The stream holds each quad as two triangles, six vertices.
            Tint(verts, 6);
            vh.AddUIVertexTriangleStream(verts);
        }

        public void ModifyMesh(Mesh mesh)
        {
            if (!IsActive()) return;
            Vector3[] positions = mesh.vertices;
            Color[] colors = mesh.colors;
            List<UIVertex> verts = new List<UIVertex>(positions.Length);
            for (int i = 0; i < positions.Length; i++)
            {
                UIVertex v = UIVertex.simpleVert;
                v.position = positions[i];
                v.color = i < colors.Length ? colors[i] : Color.white;
                verts.Add(v);
            }
            // A mesh shares the corners of each quad: four vertices.
            Tint(verts, 4);
            Color[] result = new Color[verts.Count];
            for (int i = 0; i < result.Length; i++) result[i] = verts[i].color;
            mesh.colors = result;
        }

        void Tint(List<UIVertex> verts, int quadSize)
        {
            if (verts.Count == 0) return;
            RectTransform rt = graphic != null ? graphic.rectTransform : null;
            Rect area = m_GradientStyle == GradientStyle.Rect && rt != null ? rt.rect : Bounds(verts, 0, verts.Count);
            for (int i = 0; i < verts.Count; i++)
            {
                if (m_GradientStyle == GradientStyle.Split && i % quadSize == 0)
                    area = Bounds(verts, i, Mathf.Min(i + quadSize, verts.Count));
                UIVertex v = verts[i];
                Vector2 p = new Vector2(
                    area.width > 0f ? (v.position.x - area.xMin) / area.width : 0.5f,
                    area.height > 0f ? (v.position.y - area.yMin) / area.height : 0.5f);
                v.color = (Color)v.color * ColorAt(p, area.size);
                verts[i] = v;
            }
        }

        static Rect Bounds(List<UIVertex> verts, int start, int end)
        {
            Vector2 min = verts[start].position, max = min;
            for (int i = start + 1; i < end; i++)
            {
                min = Vector2.Min(min, verts[i].position);
                max = Vector2.Max(max, verts[i].position);
            }
            return Rect.MinMaxRect(min.x, min.y, max.x, max.y);
        }

        // p is the vertex's place in the area, (0, 0) its bottom left and (1, 1) its top right.
        Color ColorAt(Vector2 p, Vector2 size)
        {
            switch (m_Direction)
            {
                case Direction.Horizontal:
                    return Blend(m_Color1, m_Color2, p.x - m_Offset);
                case Direction.Vertical:
                    return Blend(m_Color1, m_Color2, 1f - p.y - m_Offset);
                case Direction.Angle:
                {
                    Vector2 dir = new Vector2(Mathf.Cos(m_Rotation * Mathf.Deg2Rad), Mathf.Sin(m_Rotation * Mathf.Deg2Rad));
                    Vector2 scale = m_IgnoreAspectRatio ? Vector2.one : size;
                    Vector2 d = Vector2.Scale(p - new Vector2(0.5f, 0.5f), scale);
                    float extent = Mathf.Abs(dir.x) * scale.x + Mathf.Abs(dir.y) * scale.y;
                    float t = extent > 0f ? 0.5f + Vector2.Dot(d, dir) / extent : 0.5f;
                    return Blend(m_Color1, m_Color2, t - m_Offset);
                }
                default:
                {
                    float x = p.x - m_Offset2.x, y = p.y - m_Offset2.y;
                    return Blend(Blend(m_Color3, m_Color4, x), Blend(m_Color1, m_Color2, x), y);
                }
            }
        }

        // In the linear colour space the blend is made on linear values, as the eye sees light add up.
        Color Blend(Color a, Color b, float t)
        {
            if (m_ColorSpace != ColorSpace.Linear) return Color.Lerp(a, b, t);
            Color c = Color.Lerp(ToLinear(a, 2.2f), ToLinear(b, 2.2f), t);
            return ToLinear(c, 1f / 2.2f);
        }

        static Color ToLinear(Color c, float power)
        {
            return new Color(Mathf.Pow(c.r, power), Mathf.Pow(c.g, power), Mathf.Pow(c.b, power), c.a);
        }
    }
}
