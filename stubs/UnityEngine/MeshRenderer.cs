// Stand-in for Unity's UnityEngine.MeshRenderer: draws the mesh of the MeshFilter beside it; here it only
// holds its values.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
