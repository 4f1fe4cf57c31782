// Stand-in for Unity's UnityEngine.SkinnedMeshRenderer: a mesh bent by bones; only held here.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
    }
}
