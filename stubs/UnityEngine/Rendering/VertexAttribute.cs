// Stand-in for Unity's UnityEngine.Rendering.VertexAttribute: which attribute a vertex stream element holds.
namespace UnityEngine.Rendering
{
    public enum VertexAttribute
    {
        Position = 0,
        Normal = 1,
        Tangent = 2,
        Color = 3,
        TexCoord0 = 4,
        TexCoord1 = 5
    }
}
