// Stand-in for Unity's UnityEngine.Rendering.VertexAttributeFormat: the number format of a vertex attribute.
namespace UnityEngine.Rendering
{
    public enum VertexAttributeFormat
    {
        Float32 = 0,
        Float16 = 1,
        UNorm8 = 2,
        SNorm8 = 3,
        UInt8 = 6,
        UInt32 = 10
    }
}
