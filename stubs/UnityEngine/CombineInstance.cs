// Stand-in for Unity's UnityEngine.CombineInstance: one mesh, its submesh and its matrix, for Mesh.CombineMeshes.
namespace UnityEngine
{
    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }
}
