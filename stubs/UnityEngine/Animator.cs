// Stand-in for Unity's UnityEngine.Animator: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class Animator : Behaviour
    {

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;

        /// <summary>The state last asked for by Play or a cross-fade; there are no clips to run here.</summary>
        public string currentStateName { get; private set; }

        public void Play(string stateName) { Play(stateName, -1, 0f); }

        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

        public void Play(string stateName, int layer, float normalizedTime) { currentStateName = stateName; }

        /// <summary>The state hash last asked for by Play(int).</summary>
        public int currentStateNameHash { get; private set; }

        public void Play(int stateNameHash) { currentStateNameHash = stateNameHash; }

        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) { currentStateName = stateName; }
    }
}
