using UnityEngine.UI;

/// <summary>
/// An Image that draws nothing: it keeps a rectangle that takes clicks (raycasts) without adding any
/// vertex to the canvas.
/// </summary>
public class DummyImage : MaskableGraphic
{
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }
}
