// Stand-in for Unity's UnityEngine.MeshFilter: holds the mesh a MeshRenderer draws. mesh and sharedMesh
// name the same mesh here (no per-object copy).
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        internal override void FillPlaceholder() { sharedMesh = new Mesh(); }

        public Mesh mesh
        {
            get { return sharedMesh; }
            set { sharedMesh = value; }
        }
    }
}
