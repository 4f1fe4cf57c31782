using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An Image shown cut to a circle (round head icons); offsetX and offsetY shift the sprite inside
/// the circle, in the units of its rectangle. The icon loaders set its sprite like any Image's.
/// </summary>
public class CircleImage : Image
{
    public float offsetX;

    public float offsetY;

    /// <summary>Edges of the circle's rim.</summary>
    private const int Segments = 36;

    /// <summary>
    /// A fan of triangles from the centre of the rectangle to the rim of the largest circle it holds;
    /// each point shows the sprite's point that lies (offsetX, offsetY) before it.
    /// </summary>
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
        Rect r = rectTransform.rect;
        Texture tex = sprite != null ? sprite.texture : null;
        Rect uv = tex == null ? new Rect(0, 0, 1, 1) : new Rect(sprite.textureRect.x / tex.width,
            sprite.textureRect.y / tex.height, sprite.textureRect.width / tex.width, sprite.textureRect.height / tex.height);
        float radius = Mathf.Min(r.width, r.height) / 2f;
        // Vertex 0 is the centre, vertices 1..Segments go round the rim.
        for (int i = 0; i <= Segments; i++)
        {
            float angle = 2f * Mathf.PI * i / Segments;
            Vector2 p = i == 0 ? r.center : r.center + new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * radius;
            vh.AddVert(p, color, new Vector2(uv.x + (p.x - offsetX - r.x) / r.width * uv.width,
                uv.y + (p.y - offsetY - r.y) / r.height * uv.height));
            if (i > 1) vh.AddTriangle(0, i - 1, i);
        }
        vh.AddTriangle(0, Segments, 1);
    }
}
