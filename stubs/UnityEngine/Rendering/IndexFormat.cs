// Stand-in for Unity's UnityEngine.Rendering.IndexFormat: 16- or 32-bit mesh indices.
namespace UnityEngine.Rendering
{
    public enum IndexFormat
    {
        UInt16 = 0,
        UInt32 = 1
    }
}
