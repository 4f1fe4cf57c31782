// Stand-in for Unity's UnityEngine.Animation (the legacy animation component): plays clips by name;
// there are no clips to run here, so it keeps which one was asked for.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public AnimationClip clip { get; set; }
        public bool isPlaying { get { return currentClipName != null; } }
        public string currentClipName { get; private set; }

        public bool Play() { currentClipName = clip != null ? clip.name : null; return clip != null; }
        public bool Play(string animation) { currentClipName = animation; return true; }
        public void Stop() { currentClipName = null; }

        /// <summary>The clip of that name: here only the component's own clip can be one.</summary>
        public AnimationClip GetClip(string name) { return clip != null && clip.name == name ? clip : null; }
    }
}
