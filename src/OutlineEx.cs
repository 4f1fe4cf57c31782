using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Outline of a text: its triangles are drawn again under the original ones, shifted one unit in
/// each of the eight directions and tinted OutlineColor (scaled by each vertex's own alpha).
/// </summary>
public class OutlineEx : BaseMeshEffect
{
    public Color OutlineColor = Color.black;

    private const float Width = 1f;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }

        List<UIVertex> verts = new List<UIVertex>();
        vh.GetUIVertexStream(verts);
        List<UIVertex> result = new List<UIVertex>(verts.Count * 9);
        for (int dx = -1; dx <= 1; dx++)
        {
            for (int dy = -1; dy <= 1; dy++)
            {
                if (dx == 0 && dy == 0)
                {
                    continue;
                }
                for (int i = 0; i < verts.Count; i++)
                {
                    UIVertex vertex = verts[i];
                    vertex.position += new Vector3(dx * Width, dy * Width, 0f);
                    Color color = OutlineColor;
                    color.a *= ((Color)verts[i].color).a;
                    vertex.color = color;
                    result.Add(vertex);
                }
            }
        }
        result.AddRange(verts);
        vh.Clear();
        vh.AddUIVertexTriangleStream(result);
    }
}
