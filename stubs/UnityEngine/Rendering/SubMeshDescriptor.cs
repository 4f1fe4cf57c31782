// Stand-in for Unity's UnityEngine.Rendering.SubMeshDescriptor: a range of the index buffer drawn as one submesh.
namespace UnityEngine.Rendering
{
    public struct SubMeshDescriptor
    {
        public int indexStart { get; set; }
        public int indexCount { get; set; }
        public MeshTopology topology { get; set; }

        public SubMeshDescriptor(int indexStart, int indexCount, MeshTopology topology = MeshTopology.Triangles)
        {
            this.indexStart = indexStart;
            this.indexCount = indexCount;
            this.topology = topology;
        }
    }
}
