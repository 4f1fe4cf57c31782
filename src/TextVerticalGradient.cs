/*
 * Recolors each glyph of a UI Text with a gradient from the colors array. ModifyMesh runs while
 * the component is active and hands the mesh to ModifyVertices. ModifyVertices rebuilds every
 * six-vertex quad as a strip of bands, one for each pair of neighbouring colors. multiplyColor and
 * calcCenterVertex build the band-edge vertices, blending each color over the text's own color by
 * that color's alpha.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[LuaInterface.CustomLuaClass]
[AddComponentMenu("UI/Effects/TextVerticalGradient")]
[RequireComponent(typeof(Text))]
public class TextVerticalGradient : BaseMeshEffect
{
    public Color[] colors;

    private bool MultiplyTextColor = true;

    protected TextVerticalGradient()
    {
    }

    private void ModifyVertices(VertexHelper vh)
    {
        // Six stream vertices per glyph quad, two triangles; a trailing remainder of fewer than
        // six is dropped.
        int vertexStep = 6;
        List<UIVertex> verts = new List<UIVertex>(vh.currentVertCount);
        vh.GetUIVertexStream(verts);
        // The mesh is rebuilt from the copy. With fewer than two colors the inner loop never runs
        // and nothing is added back, and a null array throws on the next line.
        vh.Clear();

        var colorNum = colors.Length;

        for (int i = 0; i < verts.Count / vertexStep; i++)
        {
            UIVertex bottomLeft = new UIVertex(), topLeft = new UIVertex();
            // n colors give n−1 bands; each band's far edge becomes the next band's near edge
            // through topLeft and bottomLeft.
            for (int j = 0; j < colorNum - 1; j++)
            {
                UIVertex topVertex;
                UIVertex bottomVertex;
                if (j == 0)
                {
                    topVertex = multiplyColor(verts[i * vertexStep], colors[0]);
                    bottomVertex = multiplyColor(verts[i * vertexStep + 1], colors[0]);
                }
                else
                {
                    topVertex = topLeft;
                    bottomVertex = bottomLeft;
                }
                UIVertex topRight;
                UIVertex bottomRight;

                if (j == colorNum - 2)
                {
                    topRight = multiplyColor(verts[i * vertexStep + 4], colors[colors.Length - 1]);
                    bottomRight = multiplyColor(verts[i * vertexStep + 3], colors[colors.Length - 1]);
                }
                else
                {
                    // A ratio of (n−j−2)/(n−j−1), measured from the far edge, splits what remains
                    // evenly: with four colors band 0 ends a third of the way, and band 1, at
                    // ratio 1/2 of the rest, ends at two thirds.
                    topRight = calcCenterVertex(topVertex, verts[i * vertexStep + 4],
                        (colorNum - j - 2) * 1.0f / (colorNum - j - 1), colors[j + 1]);
                    bottomRight = calcCenterVertex(bottomVertex, verts[i * vertexStep + 3],
                        (colorNum - j - 2) * 1.0f / (colorNum - j - 1), colors[j + 1]);
                }
                vh.AddVert(topVertex);
                vh.AddVert(bottomVertex);
                vh.AddVert(bottomRight);

                vh.AddVert(bottomRight);
                vh.AddVert(topRight);
                vh.AddVert(topVertex);
                bottomLeft = bottomRight;
                topLeft = topRight;
            }
        }

        // Every band adds exactly six vertices, so the count is a multiple of three and each run
        // of three forms one triangle.
        for (int i = 0; i < vh.currentVertCount; i += 3)
            vh.AddTriangle(i, i + 1, i + 2);
    }

    private UIVertex multiplyColor(UIVertex vertex, Color color)
    {
        if (MultiplyTextColor)
        {
            //原文字颜色和染色颜色叠加
            var orgColor = (Color)vertex.color;
            // E.g. white text under red with alpha 0.5 becomes (1, 0.5, 0.5); alpha is then forced
            // to 1, so the text's own transparency is lost.
            var newColor = orgColor * (1 - color.a) + color * color.a;
            newColor.a = 1f;  //不透明
            vertex.color = newColor;  //原文字颜色和染色颜色叠加
        }
        else
        {
            vertex.color = color;
        }

        return vertex;
    }

    private UIVertex calcCenterVertex(UIVertex top, UIVertex bottom, float ratio, Color centerColor)
    {
        UIVertex newVertex = new UIVertex();
        newVertex.normal = (top.normal - bottom.normal) * ratio + bottom.normal;
        newVertex.position = (top.position - bottom.position) * ratio + bottom.position;
        newVertex.tangent = (top.tangent - bottom.tangent) * ratio + bottom.tangent;
        newVertex.uv0 = (top.uv0 - bottom.uv0) * ratio + bottom.uv0;
        newVertex.uv1 = (top.uv1 - bottom.uv1) * ratio + bottom.uv1;

        if (MultiplyTextColor)
        {
            //原文字颜色和染色颜色叠加
            var orgColor = Color.Lerp(top.color, bottom.color, ratio);
            var newColor = orgColor * (1 - centerColor.a) + centerColor * centerColor.a;

            newColor.a = 1f;  //不透明
            newVertex.color = newColor;

        }
        else
        {
            newVertex.color = centerColor;
        }

        return newVertex;
    }

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }

        ModifyVertices(vh);
    }
}
