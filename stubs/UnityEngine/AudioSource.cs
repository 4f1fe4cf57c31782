// Stand-in for Unity's UnityEngine.AudioSource: plays a clip; there is no audio device, so it only holds
// its values and whether it is playing.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public float panStereo { get; set; }
        public float time { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; time = 0f; }
        public void Stop() { isPlaying = false; time = 0f; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = clip != null; }
    }
}
