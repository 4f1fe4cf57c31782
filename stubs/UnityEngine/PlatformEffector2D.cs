// Stand-in for Unity's UnityEngine.PlatformEffector2D: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class PlatformEffector2D : Effector2D
    {
        public bool useOneWayGrouping { get; set; }
        public bool useSideFriction { get; set; }
        public bool useSideBounce { get; set; }
        public float surfaceArc { get; set; }
        public float sideArc { get; set; }
        public float rotationalOffset { get; set; }
        public bool useOneWay { get; set; }
    }
}
