// Stand-in for Unity's UnityEngine.ParticleSystemMeshShapeType: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ParticleSystemMeshShapeType
    {
        Vertex = 0,
        Edge = 1,
        Triangle = 2,
    }
}
