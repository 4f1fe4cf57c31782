// Stand-in for Unity's UnityEngine.AudioClip: a sound asset; only its name and length are held.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public delegate void PCMReaderCallback(float[] data);
        public delegate void PCMSetPositionCallback(int position);
        public float length { get; set; }
        public int samples { get; set; }
        public int channels { get; set; } = 1;
        public int frequency { get; set; } = 44100;
    }
}
