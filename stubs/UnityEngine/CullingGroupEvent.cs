// Stand-in for Unity's UnityEngine.CullingGroupEvent: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public struct CullingGroupEvent
    {
        public bool hasBecomeVisible { get; set; }
        public bool hasBecomeInvisible { get; set; }
        public int currentDistance { get; set; }
        public int previousDistance { get; set; }
        public int index { get; set; }
        public bool isVisible { get; set; }
        public bool wasVisible { get; set; }
    }
}
