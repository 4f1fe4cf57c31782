// Stand-in for Unity's UnityEngine.MeshTopology: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum MeshTopology
    {
        Triangles = 0,
        Quads = 1,
        Lines = 2,
        LineStrip = 3,
        Points = 4,
    }
}
