/*
 * Draws a filled polygon UI graphic whose corners are direction points scaled by per-axis values.
 * InitVectorNum sizes the three parallel arrays and, unless customPoint is set, reads each
 * direction from the children p_1 to p_n. SetVectorPoint and SetValue fill entries by index.
 * Refresh multiplies them into vertexes and marks the graphic dirty so that OnPopulateMesh
 * rebuilds the mesh.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

[CustomLuaClassAttribute]
public class RadarChart : Graphic
{
    public Vector2[] vectorPoints;
    public Vector3[] vertexes;
    public float[] values;
    public bool customPoint;

    public void InitVectorNum(int num)
    {
        values = new float[num];
        vectorPoints = new Vector2[num];
        vertexes = new Vector3[num];

        // Child names start at 1, hence index i - 1; a missing child makes Find return null and
        // GetComponent then throws.
        for (int i = 1; i <= num && !customPoint; i++)
        {
            vectorPoints[i - 1] = transform.Find("p_" + i).GetComponent<RectTransform>().anchoredPosition;
        }
    }

    public void SetVectorPoint(int index, Vector2 point)
    {
        vectorPoints[index] = point;
    }

    public void SetValue(int index, float value)
    {
        values[index] = value;
    }

    public void Refresh()
    {
        for (int i = 0; i < vectorPoints.Length; i++)
        {
            // Example: point (100, 0) with value 0.5 gives vertex (50, 0); values start at 0, so
            // every unset value collapses its vertex to the origin.
            vertexes[i] = vectorPoints[i] * values[i];
        }
        SetAllDirty();
    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
        if (vertexes == null || vertexes.Length == 0)
        {
            return;
        }
        for (int i = 0; i < vertexes.Length; i++)
        {
            vh.AddVert(vertexes[i], Color.white, Vector2.zero);
        }
        // Fan from vertex 0: five vertexes give (0,1,2), (0,2,3), (0,3,4); fewer than three
        // vertexes add no triangles, and the fill is correct only when the points go around the
        // shape in order.
        for (int i = 2; i < vertexes.Length; i++)
        {
            vh.AddTriangle(0, i - 1, i);
        }
    }
}
