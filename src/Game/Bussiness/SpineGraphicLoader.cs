/*
 * Places a Spine UI skeleton under a parent Transform and drives its animations. The constructor
 * copies the args and calls LoadSpine, which first asks the spine pool for an instance keyed by
 * the asset path and only batch-loads the prefab when the pool returns none; both routes end in
 * SetSpine. SetSpine parents, scales and positions the object, sets its materials, caches the
 * AnimationState, plays the default and follow-up animations, then runs callback and
 * loadedCallback. SetAnimation and SetNextAnimationName share SetNextAnimationTimer and the
 * complete event, so each new request cancels any pending follow-up.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
using UnityEngine;
using Object = UnityEngine.Object;
using Spine;
using Spine.Unity;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Game.Bussiness
{
    /// <summary>
    /// anchoredPos and scale are nullable: when left unset, the loader keeps its own defaults of
    /// zero and (100, 100, 1).
    /// </summary>
    public class SpineGraphicLoaderArgs
    {
        public Transform parent;
        public string path;
        public Action<SpineGraphicLoader> callback;
        public Vector3? anchoredPos;
        public Vector3? scale;
        public string name;
        public string defaultActionName;
        public string nextLoopActionName;
        public bool isLoop;
        public bool highLight;
        public int defaultMix;
        public string poolKey;
    }
	
    /// <summary>
    /// spine_ui 模型默认缩放100倍显示
    /// </summary>
    public class SpineGraphicLoader : BaseClass
    {
        private Transform parent;
        private string path;
        private Action<SpineGraphicLoader> callback;
        private Vector3 anchoredPos = Vector3.zero;
        private Vector3 scale = new Vector3(100, 100, 1);
        private string name;
        private string animationName;
        private string nextLoopActionName;
        private bool isLoop;
        private bool highLight;
        private int defaultMix;
        private string poolKey;
        private List<AssetBatchElement> resList = new List<AssetBatchElement>();
        private AssetBatchLoader assetLoader;
        private GameObject spine;
        /// <summary>
        /// Null until SetSpine runs. SetAnimation does nothing before then, and
        /// SetNextAnimationName defers itself through loadedCallback.
        /// </summary>
        private SpineAnimationState animationState;
        private TimerAction SetNextAnimationTimer;
        private bool isShow;
        /// <summary>
        /// Created lazily on the first complete-event follow-up and reused after that; its
        /// listeners are cleared on every new request.
        /// </summary>
        private SpineEntryEvent animationStateCompleteEvent;

        /// <summary>
        /// Holds a follow-up request made before the skeleton existed; SetSpine invokes it once the
        /// AnimationState is available.
        /// </summary>
        private Action<SpineGraphicLoader> loadedCallback;

        /// <summary>
        /// Remembered so that a SetActive call made before loading finishes is applied in SetSpine.
        /// </summary>
        private bool active = true;
        private SkeletonGraphic skeletonAnimation;

        public SpineGraphicLoader(SpineGraphicLoaderArgs args)
        {
            this.parent = args.parent;
            this.path = args.path;
            this.callback = args.callback;
            if (args.anchoredPos.HasValue) this.anchoredPos = args.anchoredPos.Value;
            if (args.scale.HasValue) this.scale = args.scale.Value;
            this.name = args.name;
            this.animationName = args.defaultActionName;
            this.nextLoopActionName = args.nextLoopActionName;
            // isLoop is a one-shot flag. It is true only when the args ask for it, and the first
            // SetAnimation call with Ignore consumes it.
            this.isLoop = false;
            this.highLight = args.highLight;
            this.defaultMix = args.defaultMix;
            if (args.isLoop) this.isLoop = args.isLoop;
            // The pool is keyed by the asset path itself.
            this.poolKey = path;
            this.resList = new List<AssetBatchElement>()
            {
                new AssetBatchElement { path = this.path, type = AssetType.Prefab },
            };
            this.active = true;
            this.LoadSpine();
        }

        /// <summary>
        /// Tracks are cleared before the object is destroyed, and the follow-up timer is removed so
        /// it cannot fire on a deleted loader.
        /// </summary>
        protected override void __delete()
        {
            if (this.assetLoader != null)
            {
                this.assetLoader.DeleteMe();
                this.assetLoader = null;
            }
            if (!BaseUtils.IsUnityNull(this.spine))
            {
                if (this.animationState != null)
                {
                    this.animationState.ClearTracks();
                }
                UnityEngine.Object.Destroy(this.spine);
                this.spine = null;
            }
            if (this.SetNextAnimationTimer != null)
            {
                TimerManager.Instance.RemoveTimer(this.SetNextAnimationTimer);
                this.SetNextAnimationTimer = null;
            }
            this.parent = null;
            this.path = null;
        }

        #region LoadSpine
        private void LoadSpine()
        {
            // A pooled instance, if one exists, lets Load skip the asset batch entirely.
            this.spine = (GameObject)PoolManager.Instance.Pop(PoolDefine.PoolType.spine, this.poolKey);
            this.assetLoader = null;
            this.Load();
        }

        /// <summary>
        /// Both branches end in SetSpine: at once for a pooled object, or after the prefab batch
        /// completes.
        /// </summary>
        private void Load()
        {
            if (BaseUtils.IsUnityNull(this.spine))
            {
                Action callback = () => { this.SetSpine(); };
    
                this.assetLoader = new AssetBatchLoader();
                this.assetLoader.AddListener(callback);
                this.assetLoader.LoadAll(this.resList);
            }
            else
            {
                this.SetSpine();
            }
        }

        /// <summary>
        /// Any pending follow-up is cancelled first, so an explicit request overrides a queued next
        /// animation.
        /// </summary>
        public void SetAnimation(string animName, OptResult isLoop = OptResult.Ignore)
        {
            this.RmoveNextAnimationTimer();

            if (!string.IsNullOrEmpty(animName))
            {
                this.animationName = animName;
            }
            else
            {
                // A null or empty name replays the remembered animation, falling back to "stand".
                // With no default set, SetAnimation(null) plays "stand".
                animName = string.IsNullOrEmpty(this.animationName) ? "stand" : this.animationName;
            }

            // Example: args.isLoop true with defaultActionName "attack". The first
            // SetAnimation("attack") loops and clears the flag, so a later SetAnimation("attack")
            // plays once.
            if (isLoop == OptResult.Ignore && this.isLoop)
            {
                isLoop = OptResult.True;
                this.isLoop = false;
            }
            
            if (this.animationState != null)
            {
                // These idle and move names always loop, whatever isLoop says.
                bool loop = isLoop == OptResult.True
                            || animName == "move" 
                            || animName == "stand" 
                            || animName == "stand_loop" 
                            || animName == "stand1";
                this.animationState.SetAnimationByName(0, animName, loop);
            }
        }

        /// <summary>
        /// Both follow-up routes are cancelled: the timer, and any complete-event listeners.
        /// </summary>
        private void RmoveNextAnimationTimer()
        {
            if (this.SetNextAnimationTimer != null)
            {
                TimerManager.Instance.RemoveTimer(this.SetNextAnimationTimer);
                this.SetNextAnimationTimer = null;
            }
            if (this.animationStateCompleteEvent != null)
            {
                this.animationStateCompleteEvent.RemoveAllListeners();
            }
        }

        private void SetNextAnimationName(string animName, OptResult isLoop = OptResult.Ignore)
        {
            this.RmoveNextAnimationTimer();
            
            if (this.animationState != null)
            {
                // Chooses the follow-up route. At or above the version threshold, a timer uses the
                // current animation time; below it, the Spine complete event is used.
                if (BaseUtils.CSVersionToNum() >= 10906)
                {
                    float animLength = this.animationState.GetAnimationTime();
                    this.SetNextAnimationTimer = TimerManager.Instance.AddTimer(1, animLength, obj =>
                    {
                        this.SetAnimation(animName, isLoop);
                        this.RmoveNextAnimationTimer();
                    });
                }
                else
                {
                    if (this.animationStateCompleteEvent == null)
                    {
                        this.animationState.CreateCompleteEvent();
                        this.animationStateCompleteEvent = this.animationState.CompleteEvent;
                    }
                    this.animationStateCompleteEvent.RemoveAllListeners();
                    // When the current track completes, SetAnimation is scheduled through
                    // TimerManager with a 0 argument instead of being called directly inside the
                    // listener.
                    this.animationStateCompleteEvent.AddListener(entry =>
                    {
                        this.SetNextAnimationTimer = TimerManager.Instance.AddTimer(1, 0, obj =>
                        {
                            this.SetAnimation(animName, isLoop);
                            this.RmoveNextAnimationTimer();
                        });
                    });
                }
            }
            else
            {
                // The request is replayed with the same arguments after SetSpine sets up the
                // skeleton.
                loadedCallback = obj =>
                {
                    this.SetNextAnimationName(animName, isLoop);
                };
            }
        }

        /// <summary>
        /// Nothing happens when the parent is missing. Because parent is nulled at the end, the
        /// body runs at most once per loader.
        /// </summary>
        private void SetSpine()
        {
            if (!BaseUtils.IsUnityNull(this.parent))
            {
                if (BaseUtils.IsUnityNull(this.spine))
                {
                    // The loaded prefab is taken only when the pool supplied no instance.
                    this.spine = (GameObject)this.assetLoader.Pop(this.path);
                }
                var trans = this.spine.transform as RectTransform;
                trans.SetParent(this.parent, false);
                this.spine.SetActive(active);
                if (!string.IsNullOrEmpty(this.name))
                {
                    this.spine.name = this.name;
                }
                trans.SetLocalScale(this.scale.x, this.scale.y, this.scale.z);
                // A non-zero z sets the full 3D anchored position; otherwise only x and y are
                // passed.
                if (this.anchoredPos.z != 0)
                {
                    trans.GetComponent<RectTransform>().anchoredPosition3D = this.anchoredPos;
                }
                else
                {
                    trans.SetAnchoredPosition(this.anchoredPos.x, this.anchoredPos.y);
                }
                var skeletonGraphic = trans.GetComponent<SkeletonGraphic>();
                skeletonGraphic.MatchRectTransformWithBounds();
                // The shared UI Spine material is always assigned; the additive material is
                // assigned only when highLight is set.
                skeletonGraphic.material = CSModelShaderManager.Instance.uiSpineGraphicMat;

                if (this.highLight)
                    skeletonGraphic.additiveMaterial = CSModelShaderManager.Instance.uiSpineGraphicMatAdditive;
                
                this.skeletonAnimation = skeletonGraphic;
                this.animationState = skeletonGraphic.AnimationState;
                // Clears any track left on a pooled instance before the default animation plays.
                this.animationState.ClearTracks();
                if (this.defaultMix != 0)
                {
                    this.SetDefaultMix(this.defaultMix);
                }
                // A null default plays nothing. An empty string still reaches SetAnimation, which
                // turns it into "stand".
                if (this.animationName != null)
                {
                    SetAnimation(this.animationName);
                }

                if (!string.IsNullOrEmpty(this.nextLoopActionName))
                {
                    // Runs after animationState is set, so the follow-up is scheduled now rather
                    // than deferred.
                    this.SetNextAnimationName(this.nextLoopActionName);
                }
                
                // The batch loader is released once the instance has been taken from it.
                if (this.assetLoader != null)
                {
                    this.assetLoader.DeleteMe();
                    this.assetLoader = null;
                }

                // Clearing parent and resList means a repeated SetSpine call does nothing.
                this.parent = null;
                this.resList = null;

                if (this.callback != null)
                    this.callback(this);

                if (this.loadedCallback != null)
                    this.loadedCallback(this);
            }
        }

        /// <summary>
        /// Before loading finishes, only the flag is stored; SetSpine applies it to the new object.
        /// </summary>
        public void SetActive(bool flag)
        {
            this.active = flag;
            if (this.spine)
                this.spine.SetActive(flag);
        }

        /// <summary>
        /// Has no effect before SetSpine. The constructor's defaultMix is applied there instead,
        /// when it is non-zero.
        /// </summary>
        public void SetDefaultMix(float value)
        {
            if (animationState != null)
            {
                animationState.Data.DefaultMix = value;
            }
        }
        #endregion
    }
}
