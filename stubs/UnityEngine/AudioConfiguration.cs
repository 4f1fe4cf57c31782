// Stand-in for Unity's UnityEngine.AudioConfiguration: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public struct AudioConfiguration
    {
        public int numRealVoices { get; set; }
        public int numVirtualVoices { get; set; }
        public UnityEngine.AudioSpeakerMode speakerMode { get; set; }
        public int dspBufferSize { get; set; }
        public int sampleRate { get; set; }
    }
}
