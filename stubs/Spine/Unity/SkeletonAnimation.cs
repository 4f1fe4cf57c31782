// Stand-in for spine-unity's SkeletonAnimation: a SkeletonRenderer with an animation state. Each
// Update advances the state by the frame time times timeScale (firing its track events), poses the
// skeleton and updates its world transforms; UpdateMode limits how much of that runs.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : SkeletonRenderer, ISkeletonAnimation, IAnimationStateComponent
    {
        public SpineAnimationState state;
        public float timeScale = 1f;
        public bool loop;
        public bool UnscaledTime;
        [SerializeField] protected string _animationName;
        protected UpdateMode updateMode = UpdateMode.FullUpdate;

        public event UpdateBonesDelegate UpdateLocal;
        public event UpdateBonesDelegate UpdateWorld;
        public event UpdateBonesDelegate UpdateComplete;

        public SpineAnimationState AnimationState { get { Initialize(false); return state; } }

        public UpdateMode UpdateMode { get { return updateMode; } set { updateMode = value; } }

        /// <summary>The animation on track 0; setting it plays the named one (loop as set), or clears the track for an empty name.</summary>
        public string AnimationName
        {
            get
            {
                if (!valid) return _animationName;
                TrackEntry entry = state.GetCurrent(0);
                return entry == null ? null : entry.Animation.Name;
            }
            set
            {
                _animationName = value;
                Initialize(false);
                if (!valid) return;
                if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
                else state.SetAnimation(0, value, loop);
            }
        }

        public override void Initialize(bool overwrite, bool quiet = false)
        {
            bool wasValid = valid;
            SkeletonData before = skeleton == null ? null : skeleton.Data;
            base.Initialize(overwrite, quiet);
            if (!valid) { state = null; return; }
            if (wasValid && !overwrite && state != null && skeleton.Data == before && state.Data.SkeletonData == before) return;
            state = new SpineAnimationState(skeletonDataAsset.GetAnimationStateData());
            if (PlayStarting(state, _animationName, loop)) Update(0f);
        }

        /// <summary>Plays the named starting animation (if any) on track 0; true when it was found (shared with SkeletonGraphic).</summary>
        internal static bool PlayStarting(SpineAnimationState state, string animationName, bool loop)
        {
            return !string.IsNullOrEmpty(animationName) && state.SetAnimationByName(0, animationName, loop) != null;
        }

        void Update()
        {
            Update(UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
        }

        public virtual void Update(float deltaTime)
        {
            if (!valid || updateMode == UpdateMode.Nothing) return;
            Step(this, skeleton, state, updateMode, deltaTime * timeScale, UpdateLocal, UpdateWorld, UpdateComplete);
        }

        /// <summary>Advances the skeleton and state by deltaTime; unless only the animation status is kept, poses the
        /// skeleton, updates its world transforms and calls the bone events (shared with SkeletonGraphic).</summary>
        internal static void Step(ISkeletonAnimation owner, Skeleton skeleton, SpineAnimationState state, UpdateMode updateMode, float deltaTime,
            UpdateBonesDelegate updateLocal, UpdateBonesDelegate updateWorld, UpdateBonesDelegate updateComplete)
        {
            skeleton.Update(deltaTime);
            state.Update(deltaTime);
            if (updateMode == UpdateMode.OnlyAnimationStatus) return;
            state.Apply(skeleton);
            if (updateLocal != null) updateLocal(owner);
            skeleton.UpdateWorldTransform();
            if (updateWorld != null)
            {
                updateWorld(owner);
                skeleton.UpdateWorldTransform();
            }
            if (updateComplete != null) updateComplete(owner);
        }

        public override void LateUpdate()
        {
            if (updateMode != UpdateMode.FullUpdate) return;
            base.LateUpdate();
        }
    }
}
