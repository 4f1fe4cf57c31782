// Stand-in for Unity's UnityEngine.TrailRenderer: a trail behind a moving object; it keeps no points here,
// so Clear has nothing to drop.
namespace UnityEngine
{
    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public int positionCount { get { return 0; } }

        public void Clear() { }
    }
}
