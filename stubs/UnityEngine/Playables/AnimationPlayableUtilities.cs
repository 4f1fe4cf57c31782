// Stand-in for Unity's UnityEngine.Playables.AnimationPlayableUtilities: holds the values the Lua wraps set and read.
namespace UnityEngine.Playables
{
    public static class AnimationPlayableUtilities
    {
        /// <summary>
        /// These return default values and play nothing. Unity's versions build and play a graph on
        /// the Animator.
        /// </summary>
        public static UnityEngine.Animations.AnimationClipPlayable PlayClip(UnityEngine.Animator arg0, UnityEngine.AnimationClip arg1, out UnityEngine.Playables.PlayableGraph arg2) { arg2 = default; return default; }
        public static UnityEngine.Animations.AnimationMixerPlayable PlayMixer(UnityEngine.Animator arg0, int arg1, out UnityEngine.Playables.PlayableGraph arg2) { arg2 = default; return default; }
        public static UnityEngine.Animations.AnimationLayerMixerPlayable PlayLayerMixer(UnityEngine.Animator arg0, int arg1, out UnityEngine.Playables.PlayableGraph arg2) { arg2 = default; return default; }
        public static UnityEngine.Animations.AnimatorControllerPlayable PlayAnimatorController(UnityEngine.Animator arg0, UnityEngine.RuntimeAnimatorController arg1, out UnityEngine.Playables.PlayableGraph arg2) { arg2 = default; return default; }
    }
}
