// Stand-in for Unity's UnityEngine.Compass: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class Compass
    {
        public float headingAccuracy { get; set; }
        public UnityEngine.Vector3 rawVector { get; set; }
        public double timestamp { get; set; }
        public bool enabled { get; set; }
        public float magneticHeading { get; set; }
        public float trueHeading { get; set; }
    }
}
