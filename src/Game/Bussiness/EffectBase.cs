/*
 * Drives one battle visual effect from setup to teardown. The constructor takes a pooled empty
 * holder object, and setters store position, scale, rotation, timing, layer and config values.
 * Play either hides the holder behind a delay timer or shows it at once, then loads the prefab
 * through FastEffectPool or an AssetBatchLoader handed to EffectManager. SetEffect attaches the
 * loaded instance and applies the stored values and per-asset adjustments; after loading, the
 * setters act on the instance directly. When the play timer ends, PlayComplete runs the completion
 * callbacks and deletes the effect, and __delete returns pooled objects and cancels timers, loads,
 * counters and any attached spine model. The proxies and the id counter are static, so every
 * instance shares them.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Game.Logic;
using Game.Bussiness;
using Game.BussinessData;
using Object = UnityEngine.Object;

namespace Game.Bussiness
{
    public class EffectBase : EffectHostable
    {
        /// <summary>
        /// Shared by every instance; GetUniqueId pre-increments it, so after ResetUniqueId the
        /// first id handed out is 1.
        /// </summary>
        protected static int uniqueId;
        /// <summary>
        /// Tracks the value last passed to gameObject.SetActive. SetActive skips calls that match
        /// it, so the holder must only be toggled through SetActive or the two will drift apart.
        /// </summary>
        protected bool active = true;
        /// <summary>
        /// Pooled holder created in the constructor; SetPos, SetParent and the scale tweens act on
        /// it, and the loaded effect is parented beneath it.
        /// </summary>
        public GameObject gameObject;
        public Transform transform;
        /// <summary>
        /// Loaded prefab instance; it stays null until SetEffect or SetSingleEffect runs, and the
        /// scale, rotation and material code only touches it after that.
        /// </summary>
        public GameObject effect;
        public Transform effectTransform;
        /// <summary>
        /// Holder position. SetPos and SetParent add GetOffsetY to posY.
        /// </summary>
        public float posX = 0f;
        public float posY = 0f;
        public float posZ = 0f;
        /// <summary>
        /// Scale applied to effectTransform, not the holder. Values set before loading are applied
        /// in SetEffect.
        /// </summary>
        public float scaleX = 1f;
        public float scaleY = 1f;
        public float scaleZ = 1f;
        /// <summary>
        /// Local Euler angles for effectTransform, applied in SetEffect or straight away by
        /// SetRotate once loaded.
        /// </summary>
        protected float rotateX = 0;
        protected float rotateY = 0;
        protected float rotateZ = 0;
        /// <summary>
        /// Particle start lifetime in milliseconds; 0 leaves the prefab's lifetime untouched.
        /// </summary>
        private float startLifetime;
        /// <summary>
        /// Seconds the effect shows before PlayComplete; 0 or less means no play timer is started.
        /// </summary>
        protected float playTime;
        protected TimerAction playTimer;
        /// <summary>
        /// Seconds the holder stays hidden after Play before it is shown.
        /// </summary>
        protected float delayTime;
        protected TimerAction delayTimer;
        protected TimerAction changeAnimTimer;
        /// <summary>
        /// Already translated for groupIndex through MultiPlayer.TranslateLayer.
        /// </summary>
        protected int layer;
        protected int curLayer = -1;
        protected string effectPath = null;
        public int assetId;
        protected AssetBatchLoader loader;
        public int configId;
        protected Action<int, int> onComplete;
        protected List<Action> extraCompletes;
        /// <summary>
        /// Non-zero while EffectManager holds a pending instantiation request. The instantiation
        /// callbacks clear it, and __delete cancels the request if it is still set.
        /// </summary>
        protected int installId;
        /// <summary>
        /// Makes LoadEffect run its load only once per effect.
        /// </summary>
        protected bool isLoadEffect = false;
        protected bool playing;
        protected bool canDelete = true;
        /// <summary>
        /// Passed to SetScale on the delay and play timers.
        /// </summary>
        protected bool timeScale = true;
        protected bool isMirrorFlip;
        protected bool flip = false;
        protected bool notOverturn;
        protected bool needRemoveObject = true;
        private bool isTop;
        private bool isBottom;
        /// <summary>
        /// Makes CheckCompleteByDelete fire the callbacks at most once.
        /// </summary>
        private bool isCheckCompleteByDelete = false;
        public int skillId;
        protected Action<GameObject> effectLoadCallback;
        private Action<GameObject> addEffectLoadCallback;
        public object args;
        protected EffectDefine.EffectLoadType loadType;
        public EffectDefine.EffectType effectType;
        public IEntityAble entity;
        /// <summary>
        /// ChangeAnim plays the hide state only when this equals 1.
        /// </summary>
        private int isChangeAnim = 0;
        protected float changeAnimTime;
        public Animator animator;
        public SpriteGPUPlayerControl gpuCtrl;
        /// <summary>
        /// Animation name that PlayAnimatorAnim queues when no effect exists yet. SetEffect plays
        /// it and clears it.
        /// </summary>
        private string animatorAnimName = null;
        /// <summary>
        /// Vertical offsets used by GetOffsetY; each is divided by GetTotalScaleY before use.
        /// </summary>
        protected int topOffsetY = 15;
        protected int bottomOffsetY = -30;
        protected int heroBottomOffsetY = -3;
        protected int monsterBottomOffsetY = -15;
        protected int offsetY = 0;
        protected int groupIndex;
        private bool isDummy = false;
        /// <summary>
        /// Set by SetParent when a trail effect is moved before its prefab exists, so SetEffect
        /// clears the trail and reactivates the holder.
        /// </summary>
        private bool needCleanTrail = false;
        /// <summary>
        /// Material instances of named particle renderers whose texture tiling SetFirePillarSpScale
        /// ties to scaleZ.
        /// </summary>
        private Material firePillarMat1;
        private Material firePillarMat2;
        private Material firePillarMat3;
        private CSLeanBase scaleShowAnimation;
        private CSLeanBase scaleHideAnimation;
        private Animation animation;
        private TimerAction showAnimationTimer;
        /// <summary>
        /// 0 means the particle speed is left alone; otherwise SetEffect writes it to every
        /// particle system.
        /// </summary>
        private float simulationSpeed = 0;
        /// <summary>
        /// Particle systems cached by SetEffect or SetStartLifetime; __delete sets their
        /// simulationSpeed back to 1.
        /// </summary>
        private ParticleSystem[] particleSystems = null;
        protected bool isBulletEffect = false;
        private bool isPvpFlip = false;
        protected int boneType = 0;
        private TimerAction playHideAnimatorTimer;
        private TimerAction playHideGpuCtrlTimer;
        protected static BattleProxy battleProxy;
        protected static BattlePvpProxy battlePvpProxy;
        protected static BattleEffectCtrl battleEffectCtrl;
        /// <summary>
        /// Renderers are gathered once. The sorting order is written to them only at that
        /// gathering, in SetEffect or SetSortingOrder.
        /// </summary>
        private Renderer[] renderers = null;
        private int? sortingOrder = null;

        /// <summary>
        /// Spine model attached under the effect's "spine" node; cancelled and deleted in __delete.
        /// </summary>
        public BaseTpose tpose;

        /// <summary>
        /// Pooled holder for the tpose. Nulling tposeRootTransform in __delete is what lets
        /// OnTposeLoaded detect a late load.
        /// </summary>
        private GameObject tposeRoot;
        private Transform tposeRootTransform;
        private TimerAction changeRotateYTimer;
        /// <summary>
        /// Set for asset 301443 after its animator is handed to the entity.
        /// </summary>
        public bool isDeleteByEntity = false;
        private string startLifetimeName = null;
        /// <summary>
        /// Skin applied to the attached tpose once it loads; a non-zero value also enables the
        /// spine lookup in SetEffect.
        /// </summary>
        public int venomSpineSkinID = 0;

        /// <summary>
        /// Uniform holder scale used by SetParent and the scale tweens, and a factor in
        /// GetTotalScaleY.
        /// </summary>
        protected float effectScale = 1;

        /// <summary>
        /// When set before SetEffect, the hide timers for animator and GPU-control effects are not
        /// created.
        /// </summary>
        private bool isNeedFixPlayTime = false;

        public EffectBase(int groupIndex)
        {
            // The static proxies must be set first, because SetLayer, LoadEffect and __delete read
            // them.
            OnLuaReload();
            id = GetUniqueId();
            // The pool call also returns the transform through out, and the next line reads it
            // again from the object.
            gameObject = BattleUtils.GetEmptyObject(out transform);
            transform = gameObject.transform;
            this.groupIndex = groupIndex;
            // The starting layer is customLayer3 translated for the group; SetLayer or SetConfig
            // may replace it.
            this.layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer3, groupIndex);
        }

        protected override void __delete()
        {
            // Callbacks fire first, while id and assetId are still set and before any resource is
            // released.
            CheckCompleteByDelete();
            OnDelete();
            animator = null;
            // Particle systems may have been slowed by SetSimulationSpeed; each one is set back to
            // speed 1. Any exception is swallowed and logged only in debug builds.
            if (particleSystems != null)
            {
                try
                {
                    for (int i = 0; i <= particleSystems.Length - 1; i++)
                    {
                        if (particleSystems[i] != null)
                        {
                            var module = particleSystems[i].main;
                            module.simulationSpeed = 1;
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (DebugUtils.IS_DEBUG)
                    {
                        Debug.LogException(ex);
                    }
                }
            }
            // The holder goes back to the "empty_object" pool only when needRemoveObject is set,
            // and the field is nulled so SetActive becomes a no-op afterwards.
            if (this.needRemoveObject && this.gameObject != null)
            {
                BattleUtils.PushBound("empty_object", this.gameObject);
                this.gameObject = null;
            }
            // The model is cancelled in TposeManager before it is deleted, so a pending load does
            // not attach it later.
            if (tpose != null)
            {
                var tposeManager = TposeManager.Instance;
                tposeManager.CancelTpose(tpose);
                tpose.DeleteMe();
                tpose = null;
            }
            if (tposeRoot)
            {
                BattleUtils.PushBound("empty_object", this.tposeRoot);
                this.tposeRoot = null;
            }
            // Nulling this reference makes a later OnTposeLoaded return early instead of parenting
            // the model to a pooled object.
            if (tposeRootTransform != null)
            {
                CustomUnityUtils.SetLocalPosition(tposeRootTransform, 0, 0, 0);
                tposeRootTransform = null;
            }
            RemoveTimer();
            RemoveAnimation();
            // Cancels an instantiation still queued in EffectManager so its callback never reaches
            // this deleted effect.
            if (installId > 0)
            {
                EffectManager.Instance.Remove(installId);
                installId = 0;
            }
            RemoveLoader();
            // Undoes the +1 counted in Play. The type is then set to none, so a repeated call has
            // no effect.
            ChangeEffectTypeInfo(-1);
            this.effectType = EffectDefine.EffectType.none;
            EffectBase ret;
            // The entry keyed by id is removed only when its stored value is non-null.
            if (battleEffectCtrl.dicCareEffects.TryGetValue(id, out ret))
            {
                if (ret != null)
                {
                    battleEffectCtrl.dicCareEffects.Remove(id);
                }
            }
            int num;
            // Debug-only reference count per asset, paired with the increment in LoadEffect; the
            // entry is removed once it reaches 0.
            if (Game.Logic.DebugUtils.IS_DEBUG && EffectManager.Instance.dicEffect.TryGetValue(assetId, out num))
            {
                --num;
                if (num <= 0)
                {
                    EffectManager.Instance.dicEffect.Remove(assetId);
                }
                else
                {
                    EffectManager.Instance.dicEffect[assetId] = num;
                }
            }
            base.__delete();
        }

        public static int GetUniqueId()
        {
            // Pre-increment: a counter at 5 becomes 6 and 6 is returned.
            return uniqueId = uniqueId + 1;
        }

        public static void ResetUniqueId()
        {
            uniqueId = 0;
        }

        protected void OnLuaReload()
        {
            // The ??= pattern fetches each proxy only while it is null, so the lookup happens once
            // for all instances.
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
            battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();
            battleEffectCtrl = battleEffectCtrl ?? Facade.GetCtrl<BattleEffectCtrl>();
        }

        public void SetArgs(object args)
        {
            this.args = args;
        }

        public void LoadEffect()
        {
            // Exits when already loaded, when the effect is a dummy, or during fast-forward.
            // Fast-forward does not set isLoadEffect, so a later call can still load.
            if (isLoadEffect)
            {
                return;
            }
            if (IsDummy())
            {
                return;
            }
            if (battlePvpProxy.isFastForward)
            {
                /// 战斗快进时，不显示特效
                return;
            }
            // Marked before loading, so a second Play or LoadEffect during an async load does not
            // start another one.
            isLoadEffect = true;
            int num;
            if (DebugUtils.IS_DEBUG)
            {
                if (EffectManager.Instance.dicEffect.TryGetValue(assetId, out num))
                {
                    ++num;
                }
                else
                {
                    num = 1;
                }
                EffectManager.Instance.dicEffect[assetId] = num;
            }
            // A pooled instance is tried first; a null result falls through to loading the prefab.
            GameObject fastEffectObject = FastEffectPool.Instance.Pop(effectPath);
            if (fastEffectObject != null)
            {
                // With frame separation, EffectManager instantiates later and calls
                // OnEffectInstantByPool; otherwise the object is attached under the holder right
                // away.
                if (BattleDefine.isSeparateFrame)
                {
                    installId = EffectManager.Instance.AddInstantByPool(fastEffectObject, effectPath, transform, OnEffectInstantByPool);
                }
                else
                {
                    SetEffect(fastEffectObject, transform);
                }
                return;
            }

            // The loader is kept in a field so RemoveLoader can release it after instantiation or
            // during delete.
            loader = new AssetBatchLoader();
            loader.AddListener(EffectLoaded);
            AssetBatchElement element = new AssetBatchElement();
            element.path = effectPath;
            element.type = AssetType.Prefab;
            loader.LoadAll(new List<AssetBatchElement>
            {
                element
            });
        }

        protected void EffectLoaded()
        {
            // EffectManager creates the instance from the loader and calls
            // OnEffectInstantByLoader; the returned id allows __delete to cancel it.
            installId = EffectManager.Instance.AddInstantByLoader(loader, effectPath, transform, OnEffectInstantByLoader, assetId);
        }

        private void OnEffectInstantByObject(GameObject effect)
        {
            // A null object falls back to loading the prefab through a new loader. A real object
            // is attached without a parent.
            if (effect == null)
            {
                loader = new AssetBatchLoader();
                loader.AddListener(EffectLoaded);
                loader.LoadAll(new List<AssetBatchElement> { new AssetBatchElement { path = effectPath, type = AssetType.Prefab } });
                return;
            }
            installId = 0;
            RemoveLoader();
            SetEffect(effect, null);
        }

        protected void OnEffectInstantByPool(GameObject effect)
        {
            // The request is finished, so its id is cleared to keep __delete from cancelling it,
            // and the loader is released.
            installId = 0;
            RemoveLoader();
            SetEffect(effect, transform);
        }

        protected void OnEffectInstantByLoader(GameObject effect)
        {
            installId = 0;
            RemoveLoader();
            // A null instance is logged and ignored, leaving effect null, so the setters keep
            // storing values without applying them.
            if (effect == null)
            {
                PrintUtils.LogColor("毒液报错修复");
                return;
            }
            SetEffect(effect);
        }

        public void SetEffectLoadCallback(Action<GameObject> effectLoadCallback)
        {
            this.effectLoadCallback = effectLoadCallback;
        }

        /// 设置特效
        protected void SetEffect(GameObject effect, Transform parent = null, bool notSetLayer = false)
        {
            // Runs once the instance exists. Stored values are applied in a fixed order: parenting
            // and layer, trail cleanup, hooks and callbacks, mirror, scale, rotation, flip,
            // timers, spine model, animator, particles, sorting and per-asset tweaks.
            this.effect = effect;
            this.effectTransform = effect.transform;
            // With notSetLayer the object is only parented. Otherwise LogicUtils.SetEffect also
            // applies the layer and the scaled top and bottom offsets, with or without a parent.
            if (notSetLayer)
            {
                if (parent)
                {
                    CustomUnityUtils.SetParentNormalized(effect.transform, parent);
                }
            }
            else
            {
                if (parent)
                {
                    LogicUtils.SetEffect(groupIndex, effect, parent, layer, GetTopOffsetY(), GetBottomOffsetY(), GetTotalScaleY());
                }
                else
                {
                    LogicUtils.SetEffect(groupIndex, effect, layer, GetTopOffsetY(), GetBottomOffsetY(), GetTotalScaleY());
                }
            }
            bool isTrailEffect;
            // This checks only that the asset is listed, not its flag. The trail is cleared and
            // the holder reactivated only if SetParent deferred that work.
            if (BattleDefine.TrailEffect.TryGetValue(assetId, out isTrailEffect))
            {
                if (needCleanTrail)
                {
                    needCleanTrail = false;
                    CustomUnityUtils.CleanObjectTrailRenderer(effect);
                    SetActive(true);
                }
            }
            // The hook and callbacks run before mirror, scale and rotation are applied, so they
            // see the instance in its prefab transform.
            OnEffectLoaded();
            if (effectLoadCallback != null)
            {
                effectLoadCallback(effect);
            }
            if (addEffectLoadCallback != null)
            {
                addEffectLoadCallback(effect);
            }
            // Mirror flip sets yaw to 180; a non-zero stored rotation below overwrites it.
            if (isMirrorFlip)
            {
                CustomUnityUtils.SetLocalEulerAngles(this.effectTransform, 0, 180, 0);
            }
            // For these assets Z is negated each time SetEffect runs; a scaleZ of 1 becomes -1 and
            // so passes the scale check below.
            if (BattleDefine.FixedMoldEffect.ContainsKey(this.assetId))
            {
                scaleZ = -scaleZ;
            }

            // Scale is written only when it differs from identity, so the prefab's own local scale
            // is kept otherwise.
            if (scaleX != 1 || scaleY != 1 || scaleZ != 1)
            {
                CustomUnityUtils.SetLocalScale(this.effectTransform, scaleX, scaleY, scaleZ);
            }
            if (rotateX != 0 || rotateY != 0 || rotateZ != 0)
            {
                CustomUnityUtils.SetLocalEulerAngles(this.effectTransform, rotateX, rotateY, rotateZ);
                // For these two assets the child "xuanfeng" is counter-rotated by -rotateY; with
                // rotateY 90 the child gets -90, so its net yaw against the holder is 0.
                if (assetId == 301030 || assetId == 301075)
                {
                    var effectLineTrans = effectTransform.Find("texiao/xuanfeng");
                    if (effectLineTrans != null)
                    {
                        CustomUnityUtils.SetLocalEulerAngles(effectLineTrans, 0, -rotateY, 0);
                    }
                }
            }

            // Flip swaps which child is visible: "texiao" off, "texiao_flip" on.
            if (flip)
            {
                LogicUtils.SetChildActive(effectTransform, "texiao", false);
                LogicUtils.SetChildActive(effectTransform, "texiao_flip", true);
            }

            // The timer fires once, a table-given number of milliseconds before the end: delay 0.5
            // s, play 2 s and a table value of 300 give 2.2 s. It then enables the Animation and
            // toggles the holder off and on.
            if (EffectDefine.DicPlayHideAnimationEffectTime.ContainsKey(assetId))
            {
                animation = effectTransform.Find("texiao").GetComponent<Animation>();
                if (animation)
                {
                    if (showAnimationTimer == null)
                    {
                        showAnimationTimer = TimerManager.Instance.AddTimer(1, delayTime + playTime - EffectDefine.DicPlayHideAnimationEffectTime[assetId] * 0.001f, (obj) =>
                        {
                            animation.enabled = true;
                            SetActive(false);
                            SetActive(true);
                        });
                    }
                }
            }
            // "show" plays at once, and "hide" is scheduled with the same formula as above unless
            // isNeedFixPlayTime is set. RemoveTimer cancels the timer.
            if (EffectDefine.DicPlayHideAnimatorEffectTime.ContainsKey(assetId))
            {
                animator = effectTransform.Find("texiao").GetComponent<Animator>();
                animator = CustomUnityUtils.GetNodeAnimatorComponent(effectTransform, "texiao");
                if (animator != null)
                {
                    animator.Play("show");
                    if (playHideAnimatorTimer == null && !isNeedFixPlayTime)
                    {
                        playHideAnimatorTimer = TimerManager.Instance.AddTimer(1, delayTime + playTime - EffectDefine.DicPlayHideAnimatorEffectTime[assetId] * 0.001f, (obj) =>
                        {
                            if (this.animator != null)
                            {
                                this.animator.Play("hide");
                            }
                        });
                    }
                }
            }
            // The GPU controller is enabled when the timer fires at the same computed time;
            // RemoveTimer disables it if the timer is cancelled.
            if (EffectDefine.DicPlayHideGpuCtrlEffectTime.ContainsKey(assetId))
            {
                gpuCtrl = effectTransform.Find("texiao").GetComponent<SpriteGPUPlayerControl>();
                if (gpuCtrl != null && playHideGpuCtrlTimer == null && !isNeedFixPlayTime)
                {
                    playHideGpuCtrlTimer = TimerManager.Instance.AddTimer(1, delayTime + playTime - EffectDefine.DicPlayHideGpuCtrlEffectTime[assetId] * 0.001f, (obj) =>
                    {
                        if (gpuCtrl != null)
                        {
                            gpuCtrl.enabled = true;
                        }
                    });
                }
            }

            // The model is placed under the first descendant named "spine", inactive ones
            // included. Its skin id is read from DicEffectSpineId, so a venomSpineSkinID without a
            // table entry attaches no model.
            if (EffectDefine.DicEffectSpineId.ContainsKey(assetId) || venomSpineSkinID != 0)
            {
                // The search includes inactive children and stops at the first match.
                Transform modelSlot = null;
                Transform[] transforms = this.effectTransform.GetComponentsInChildren<Transform>(true);

                if (transforms != null && transforms.Length > 0)
                {
                    foreach (Transform child in transforms)
                    {
                        if (child.gameObject.name == "spine")
                        {
                            modelSlot = child;
                            break;
                        }
                    }
                }

                int skinId;
                // A pooled root is parented at the slot's origin. The table value is used as both
                // model id and skin id, and the entity's exInfo3 decides whether it loads through
                // the hero or the unit tpose queue.
                if (modelSlot != null && EffectDefine.DicEffectSpineId.TryGetValue(assetId, out skinId))
                {
                    var tposeManager = TposeManager.Instance;
                    tposeRoot = BattleUtils.GetEmptyObject(out tposeRootTransform);
                    CustomUnityUtils.SetParentNormalizedPosition(tposeRootTransform, modelSlot, 0, 0, 0);

                    int modelId = skinId;
                    int exInfo = skinId;

                    TposeSetting ts = new TposeSetting();
                    ts.modelPath = $"Unit/{modelId}/{modelId}.prefab";
                    ts.skinPath = $"Unit/{modelId}/{skinId}.tga";
                    ts.animCtrlPath = $"Unit/{exInfo}/%s.controller";
                    ts.skinId = skinId;
                    ts.modelId = modelId;
                    ts.isPool = true;
                    ts.noShadow = true;
                    ts.modelId = modelId;
                    ts.gIndex = groupIndex;
                    ts.groupIndex = groupIndex;
                    var entityInfo = EntityInfoManager.Instance.dict[modelId];
                    if (entityInfo.exInfo3 == BattleDefine.spineTag)
                    {
                        tpose = tposeManager.AddHeroTpose(ts, OnTposeLoaded);
                        tposeManager.LoadHeroTpose();
                    }
                    else
                    {
                        tpose = tposeManager.AddUnitTpose(ts, OnTposeLoaded);
                        tposeManager.LoadUnitTpose();
                    }
                }
            }

            // Plays a name that PlayAnimatorAnim queued before the instance existed, then clears
            // it so it plays only once.
            if (!string.IsNullOrEmpty(animatorAnimName))
            {
                PlayAnimatorAnim(animatorAnimName);
                animatorAnimName = null;
            }

            // Every particle system, inactive ones included, gets the stored speed. The array is
            // kept so __delete can reset it to 1.
            if (this.simulationSpeed != 0)
            {
                particleSystems = this.effectTransform.GetComponentsInChildren<ParticleSystem>(true);
                for (int i = 0; i <= particleSystems.Length - 1; i++)
                {
                    var module = particleSystems[i].main;
                    module.simulationSpeed = simulationSpeed;
                }
            }

            // Milliseconds become seconds: 1500 gives a start lifetime of 1.5 s, set only on
            // systems named "zhizhu", "zhizhu_1" or startLifetimeName. This local array shadows
            // the field.
            if (this.startLifetime != 0)
            {
                ParticleSystem[] particleSystems = this.effectTransform.GetComponentsInChildren<ParticleSystem>(true);
                for (int i = 0; i <= particleSystems.Length - 1; i++)
                {
                    string name = particleSystems[i].name;
                    if (name == "zhizhu" || name == "zhizhu_1" || name == startLifetimeName)
                    {
                        var module = particleSystems[i].main;
                        module.startLifetime = new ParticleSystem.MinMaxCurve(startLifetime / 1000f);
                    }
                }
            }
            // The sorting order stored by SetSortingOrder before loading is applied here, once,
            // because renderers is then no longer null.
            if (sortingOrder.HasValue && this.renderers == null)
            {
                this.renderers = this.effectTransform.GetComponentsInChildren<Renderer>(true);
                foreach (var render in this.renderers)
                {
                    render.sortingOrder = this.sortingOrder.Value;
                }
            }
            // Asset 301443 hands its "texiao/chushou" animator to the owning entity and marks the
            // effect as deleted by that entity.
            if (assetId == 301443 && entity != null)
            {
                var chushou = CustomUnityUtils.GetNodeAnimatorComponent(effectTransform, "texiao/chushou");
                if (chushou != null)
                {
                    ((BattleBaseEntity)entity).SetSpineEffectAnimator(this, chushou);
                }

                this.isDeleteByEntity = true;
            }
            else if (assetId == 301495)
            {
                float time = scaleZ / 3.5f;
                CSLeanBase delayTween = new CSDelayTween(delayTime);
                CSLeanBase scaleTween = new CSToFloatValueTween(scaleZ, 0f, time, (value) =>
                {
                    CustomUnityUtils.SetLocalScale(this.effectTransform, scaleX, scaleY, value);
                });
                CSLeanBase callBackTween = new CSCallBackTween(() =>
                {
                    SetActive(false);
                    if (scaleHideAnimation != null)
                    {
                        scaleHideAnimation.Destroy();
                        scaleHideAnimation = null;
                    }
                });
                this.scaleHideAnimation = new CSSequenceTween(delayTween, scaleTween, callBackTween);
                scaleHideAnimation.Play();
            }
            else if (assetId == 302031 || assetId == 302043)
            {
                var whole = effectTransform.Find("texiao");
                if (whole != null)
                {
                    var greentop = whole.Find("mask055_mask278_mask107_BlendMBGam");
                    var bottom = whole.Find("trail050_trail137_mask055_DisMB");
                    if (greentop != null)
                    {
                        this.firePillarMat1 = greentop.GetComponent<ParticleSystemRenderer>().material;
                    }

                    if (bottom != null)
                    {
                        this.firePillarMat3 = bottom.GetComponent<ParticleSystemRenderer>().material;
                    }
                    SetFirePillarSpScale(scaleZ);
                }
            }
            else if (assetId == 302040)
            {
                var whole = effectTransform.Find("texiao");
                if (whole != null)
                {
                    var greentop = whole.Find("mask055_mask278_mask156_BlendMBGam");
                    var bottom = whole.Find("trail050_trail137_mask055_DisMB");
                    if (greentop != null)
                    {
                        this.firePillarMat1 = greentop.GetComponent<ParticleSystemRenderer>().material;
                    }

                    if (bottom != null)
                    {
                        this.firePillarMat3 = bottom.GetComponent<ParticleSystemRenderer>().material;
                    }
                    SetFirePillarSpScale(scaleZ);
                }
            }
            else if (assetId == 302046 || assetId == 302047 || assetId == 302048)
            {
                var whole = effectTransform.Find("texiao");
                if (whole != null)
                {
                    var greenline = whole.Find("mask055_mask400_N_BlendMBGam");
                    var bluetop = whole.Find("mask055_mask278_BlendMB");
                    var greenbottom = whole.Find("trail423_mask055_AddM");
                    if (greenline)
                    {
                        this.firePillarMat1 = greenline.GetComponent<ParticleSystemRenderer>().material;
                    }

                    if (bluetop)
                    {
                        this.firePillarMat2 = bluetop.GetComponent<ParticleSystemRenderer>().material;
                    }

                    if (greenbottom)
                    {
                        this.firePillarMat3 = greenbottom.GetComponent<ParticleSystemRenderer>().material;
                    }
                    SetFirePillarSpScale(scaleZ);
                }
            }

            // With no delay, listed assets toggle the holder off and on right after loading; with
            // a delay, the holder is hidden at this point anyway.
            if (BattleDefine.NeedSetActiveTrailEffect.Contains(assetId) && delayTime == 0)
            {
                SetActive(false);
                SetActive(true);
            }
        }

        private void SetFirePillarSpScale(float ratio)
        {
            // Tiling X follows the ratio (scaleZ). For 302031, a ratio of 1.5 sets the mask to (3,
            // -0.5) and the main texture to (3.75, 1).
            if (this.assetId == 302031 || this.assetId == 302043 || this.assetId == 302040)
            {
                if (firePillarMat1 != null)
                {
                    firePillarMat1.SetTextureScale("_MaskTexture", new Vector2(2 * ratio, -0.5f));
                }
                if (firePillarMat2 != null)
                {
                    firePillarMat2.SetTextureScale("_MainTex", new Vector2(2.5f * ratio, 1));
                }
            }
            else if (this.assetId == 302046 || this.assetId == 302048 || this.assetId == 302047)
            {
                // This group uses negative factors: a ratio of 2 gives mask (-3, -0.5), main (-6,
                // 1) and the third material (-2.4, 1).
                if (firePillarMat1 != null)
                {
                    firePillarMat1.SetTextureScale("_MaskTexture", new Vector2(-1.5f * ratio, -0.5f));
                }
                if (firePillarMat2 != null)
                {
                    firePillarMat2.SetTextureScale("_MainTex", new Vector2(-3f * ratio, 1f));
                }
                if (firePillarMat3 != null)
                {
                    firePillarMat3.SetTextureScale("_MainTex", new Vector2(-1.2f * ratio, 1f));
                }
            }
        }

        private void OnTposeLoaded(TposeResult result)
        {
            // 还没显示出来，就删除了
            if (tposeRootTransform == null)
            {
                return;
            }
            // The loaded model goes under the pooled root, takes the effect's layer and is turned
            // 90 degrees on X.
            CustomUnityUtils.SetParentNormalizedLayer(result.tpose.transform, tposeRootTransform, layer);
            CustomUnityUtils.SetLocalEulerAngles(result.tpose.transform, 90f, 0, 0);
            if (tpose != null)
            {
                // The venom skin replaces the default skin picked in SetEffect.
                if (venomSpineSkinID != 0)
                {
                    tpose.ChangeSkins(venomSpineSkinID);
                }
                int modelId = tpose.GetModelId();
                // Model 501200 plays "attack" once, then loops "attack_loop" after 2.1 s (spine)
                // or 2.077 s (GPU). Other models loop "stand".
                if (modelId == 501200)
                {
                    Game.Bussiness.EntityInfo entityInfo;
                    EntityInfoManager.Instance.dict.TryGetValue(modelId, out entityInfo);
                    if (entityInfo.exInfo3 == BattleDefine.spineTag)
                    {
                        tpose.SetSpineAnimation("attack", false, false);
                        tpose.SetNextLoopAnimation("attack_loop", 2.1f);
                    }
                    else if (entityInfo.exInfo3 == BattleDefine.gpuTag)
                    {
                        tpose.SetSpineGPUAnim("attack", false);
                        tpose.SetNextLoopAnimation("attack_loop", 2.077f);
                    }
                }
                else
                {
                    Game.Bussiness.EntityInfo entityInfo;
                    EntityInfoManager.Instance.dict.TryGetValue(modelId, out entityInfo);
                    if (entityInfo.exInfo3 == BattleDefine.spineTag)
                    {
                        tpose.SetSpineAnimation("stand", true, false);
                    }
                    else if (entityInfo.exInfo3 == BattleDefine.gpuTag)
                    {
                        tpose.SetSpineGPUAnim("stand", true);
                    }
                }
            }
        }

        public void SetIsTop(bool isTop)
        {
            this.isTop = isTop;
        }

        public void SetIsBottom(bool isBottom)
        {
            this.isBottom = isBottom;
        }

        private float GetOffsetY()
        {
            // Top takes priority over bottom; with neither, offsetY is used, which is 0 as
            // initialized.
            if (this.isTop)
            {
                return GetTopOffsetY();
            }
            else if (this.isBottom)
            {
                return GetBottomOffsetY();
            }
            return this.offsetY;
        }

        private float GetTopOffsetY()
        {
            var totalScaleY = GetTotalScaleY();
            // With topOffsetY 15, effectScale 1 and scaleY 0.5, the result is 15 / 0.5 = 30.
            return this.topOffsetY / totalScaleY;
        }

        private float GetBottomOffsetY()
        {
            var totalScaleY = GetTotalScaleY();
            // A hero or role-strategy entity uses -3, any other entity -15, and no entity -30.
            // Each is divided by the total Y scale.
            if (entity != null)
            {
                if (entity.IsHero() || entity.IsRoleStrategy())
                {
                    return this.heroBottomOffsetY / totalScaleY;
                }
                else
                {
                    return this.monsterBottomOffsetY / totalScaleY;
                }
            }
            return this.bottomOffsetY / totalScaleY;
        }

        public void SetEffectScale(float effectScale)
        {
            this.effectScale = effectScale;
        }

        private float GetTotalScaleY()
        {
            float totalScaleY = effectScale * this.scaleY;
            // A zero product would make the offset division infinite, so it counts as 1; scaleY 0
            // gives 1.
            if (totalScaleY == 0)
            {
                return 1f;
            }
            return totalScaleY;
        }

        public void SetEffectPath(string effectPath, int assetId)
        {
            // Path and id are read by LoadEffect, SetEffect and the tables, so both must be set
            // before Play.
            this.effectPath = effectPath;
            this.assetId = assetId;
        }

        /// 放在父节点上，坐标系统基于父节点
        public void SetParent(Transform parent)
        {
            // The holder is positioned under the parent at (posX, posY + offset, posZ). A non-unit
            // effectScale is also set as uniform holder scale, in one call when MaxCSharOptimize
            // is on or in two calls otherwise.
            AssertExUtils.IsNotNull(parent, "注意，新版战斗必须传入parent");
            if (this.transform != null)
            {
                float totalScale = effectScale;
                if (totalScale != 1)
                {
                    if (BattleDefine.MaxCSharOptimize)
                    {
                        CustomUnityUtils.SetParentNormalizedPositionAndScale(this.transform, parent.transform, posX, posY + GetOffsetY(), posZ, totalScale, totalScale, totalScale);
                    }
                    else
                    {
                        CustomUnityUtils.SetParentNormalizedPosition(this.transform, parent.transform, posX, posY + GetOffsetY(), posZ);
                        CustomUnityUtils.SetLocalScale(this.transform, totalScale, totalScale, totalScale);
                    }
                }
                else
                {
                    CustomUnityUtils.SetParentNormalizedPosition(this.transform, parent.transform, posX, posY + GetOffsetY(), posZ);
                }

                // 对称模式下，作为子弹的特效需要翻转180度， 效果配置表的是否翻转字段不能处理子弹
                if (battleProxy.IsPvpFlipEntity(groupIndex) && ((isBulletEffect || parent == BattleDefine.effectNode2) || boneType == 4))
                {
                    CustomUnityUtils.SetLocalEulerAngles(transform, 0, 180, 0);
                }
                else if (battleProxy.IsFlipBattle() && (parent == BattleDefine.effectNode1 || parent == BattleDefine.effectNode2) && !notOverturn)
                {
                    CustomUnityUtils.SetLocalEulerAngles(transform, 0, 180, 0);
                }
                else if (isPvpFlip)
                {
                    CustomUnityUtils.SetLocalEulerAngles(transform, 0, 180, 0);
                }
            }

            bool isTrailEffect;
            // Only trail assets flagged true are handled here. A loaded one has its trail cleared
            // while hidden so no streak is drawn from the old spot; otherwise the holder is hidden
            // and SetEffect finishes the work.
            if (BattleDefine.TrailEffect.TryGetValue(assetId, out isTrailEffect) && isTrailEffect)
            {
                if (effect)
                {
                    SetActive(false);
                    CustomUnityUtils.CleanObjectTrailRenderer(effect);
                    SetActive(true);
                }
                else
                {
                    needCleanTrail = true;
                    SetActive(false);
                }
            }
        }

        public void SetNotOverturn(bool flag)
        {
            notOverturn = flag;
        }

        public void SetPos(float? x, float? y, float? z)
        {
            // A null or NaN axis keeps its old value, so SetPos(null, 2, NaN) changes only posY.
            // The holder is then repositioned with the current Y offset.
            if (x != null)
            {
                float varValue = (float)x;
                if (!float.IsNaN(varValue))
                {
                    this.posX = varValue;
                }
            }
            if (y != null)
            {
                float varValue = (float)y;
                if (!float.IsNaN(varValue))
                {
                    this.posY = varValue;
                }
            }
            if (z != null)
            {
                float varValue = (float)z;
                if (!float.IsNaN(varValue))
                {
                    this.posZ = varValue;
                }
            }
            if (this.transform != null)
            {
                CustomUnityUtils.SetLocalPosition(this.transform, this.posX, this.posY + GetOffsetY(), this.posZ);
            }
        }

        public void SetScale(float? x, float? y, float? z)
        {
            // Same null and NaN rule as SetPos. Before loading, values are only stored for
            // SetEffect.
            if (x != null)
            {
                float varValue = (float)x;
                if (!float.IsNaN(varValue))
                {
                    this.scaleX = varValue;
                }
            }
            if (y != null)
            {
                float varValue = (float)y;
                if (!float.IsNaN(varValue))
                {
                    this.scaleY = varValue;
                }
            }
            if (z != null)
            {
                float varValue = (float)z;
                if (!float.IsNaN(varValue))
                {
                    this.scaleZ = varValue;
                }
            }
            if (!BaseUtils.IsNull(this.effectTransform))
            {
                // Fire-pillar assets retile their materials from the new scaleZ before the scale
                // is applied.
                if ((assetId == 302031 || assetId == 302043 || assetId == 302040 || assetId == 302046 ||
                     assetId == 302048 || assetId == 302047) && !BaseUtils.IsNull(effectTransform))
                {
                    SetFirePillarSpScale(scaleZ);
                }
                CustomUnityUtils.SetLocalScale(this.effectTransform, this.scaleX, this.scaleY, this.scaleZ);
            }
        }

        public void SetRotate(float? x, float? y, float? z = null)
        {
            // A null argument never equals a stored angle, so this exit triggers only when all
            // three are given and match.
            if (x == this.rotateX && y == this.rotateY && z == this.rotateZ)
            {
                return;
            }
            // Cancels a running ChangeRotateYByTimer so its ticks do not overwrite the angle set
            // here.
            if (changeRotateYTimer != null)
            {
                TimerManager.Instance.RemoveTimer(changeRotateYTimer);
                changeRotateYTimer = null;
            }
            if (x != null)
            {
                float varValue = (float)x;
                if (!float.IsNaN(varValue))
                {
                    this.rotateX = varValue;
                }
            }
            if (y != null)
            {
                float varValue = (float)y;
                if (!float.IsNaN(varValue))
                {
                    this.rotateY = varValue;
                }
            }
            if (z != null)
            {
                float varValue = (float)z;
                if (!float.IsNaN(varValue))
                {
                    this.rotateZ = varValue;
                }
            }
            if (this.effectTransform != null)
            {
                CustomUnityUtils.SetLocalEulerAngles(this.effectTransform, this.rotateX, this.rotateY, this.rotateZ);
            }
        }

        /// <summary>
        /// 以定时器的方式旋转特效（目前小龙特效有需求，需特效的cd大于100ms）
        /// </summary>
        /// <param name="rotateY"></param>
        public void ChangeRotateYByTimer(float rotateY)
        {
            // Exits when already at the target; otherwise it restarts any running rotation from
            // the current rotateY.
            if (this.rotateY == rotateY)
            {
                return;
            }
            if (changeRotateYTimer != null)
            {
                TimerManager.Instance.RemoveTimer(changeRotateYTimer);
                changeRotateYTimer = null;
            }
            // 持续时间 = 需要改变的角度 / 每次改变的角度（约定 1度/20ms ) * 20ms
            float deltaY = rotateY - this.rotateY;
            int deltaChangeY = 1;
            if(deltaY < 0)
            {
                deltaChangeY = -1;
            }
            // Going from 0 to 30 runs 30 ticks of +1 degree every 0.02 s, ending at 30 after 0.6
            // s. Going from 30 to 0 runs 30 ticks of -1. The angle is applied only while
            // effectTransform exists.
            changeRotateYTimer = TimerManager.Instance.AddTimer((int)Math.Abs((float)Math.Floor(deltaY)), 0.02f, (obj) =>
            {
                this.rotateY += deltaChangeY;
                if (!BaseUtils.IsNull(this.effectTransform))
                {
                    CustomUnityUtils.SetLocalEulerAngles(this.effectTransform, this.rotateX, this.rotateY, this.rotateZ);
                }
            });
        }

        public void SetTime(float playTime, float delayTime = 0f)
        {
            // Seconds. Both are read when Play runs and when SetEffect builds the hide timers, so
            // call this before Play.
            this.playTime = playTime;
            this.delayTime = delayTime;
        }

        public void SetLayer(int layer, bool isIgnoreCoop = false)
        {
            // In cooperative mode every layer request becomes customLayer3 unless isIgnoreCoop is
            // set.
            if (battleProxy.IsCooperate() && !isIgnoreCoop)
            {
                layer = KvData.Layer.customLayer3;
            }
            if (this.layer == layer)
            {
                return;
            }
            // The translated layer is stored for SetEffect. A loaded effect has its layers changed
            // immediately.
            this.layer = MultiPlayer.Instance.TranslateLayer(layer, groupIndex);
            if (this.effect != null)
            {
                CustomUnityUtils.ChangeEffectLayers(groupIndex, this.effect, layer, GetTopOffsetY(), GetBottomOffsetY(), GetTotalScaleY());
            }
        }

        protected void SetData(float x, float y, float z, float playTime, float delayTime, int layer)
        {
            // Position, then timing, then layer, through the public setters, so their null and
            // coop rules apply.
            SetPos(x, y, z);
            SetTime(playTime, delayTime);
            SetLayer(layer);
        }

        /// <summary>
        /// 通过EffectInfo设置特效属性
        /// </summary>
        /// <param name="configId"></param>
        public void SetConfig(int configId)
        {
            // The config must exist; the assert reports the missing id.
            EffectInfo effectInfo;
            AssertExUtils.IsNotNull(DT.EffectData.data_effect.TryGetValue(configId, out effectInfo), "特效配置为空[id.{0}]", configId);
            this.configId = configId;

            // 非始终显示类特效，其余上层
            bool isTop = effectInfo.is_top != 0;
            // 非始终显示类特效，其余下层
            bool isBottom = effectInfo.is_bottom != 0;
            // 除伤害数字外，屏蔽一切字
            bool isNotEmptiness = effectInfo.is_not_emptiness != 0;

            // Top and bottom are set before SetPos so GetOffsetY already uses them.
            SetIsTop(isTop);
            SetIsBottom(isBottom);

            int offsetX = effectInfo.offset_x;
            int offsetY = effectInfo.offset_y;
            int offsetZ = effectInfo.offset_z;

            // When is_check_mode is 1 in cooperative mode, the cop_ offsets replace the normal
            // ones.
            if (effectInfo.is_check_mode == 1 && battleProxy.IsCooperate())
            {
                offsetX = effectInfo.cop_offset_x;
                offsetY = effectInfo.cop_offset_y;
                offsetZ = effectInfo.cop_offset_z;
            }
            // Table values are milliseconds: offset_y 500 gives 0.5, and last_time 2000 gives a
            // play time of 2 s.
            SetPos(offsetX * 0.001f, offsetY * 0.001f, offsetZ * 0.001f);
            SetTime(effectInfo.last_time * 0.001f, effectInfo.delay_time * 0.001f);

            string effectPath = UtilsPath.GetEffectPath(effectInfo.effect_id, effectInfo.effect_type);
            SetEffectPath(effectPath, effectInfo.effect_id);
            // Runs after path and timing are set, so subclasses see the final asset id.
            OnConfig(effectInfo);

            // is_not_emptiness and top both pick customLayer5, and bottom picks customLayer3;
            // otherwise the layer is left unchanged.
            if (isNotEmptiness)
            {
                SetLayer(KvData.Layer.customLayer5);
            }
            else if (isTop)
            {
                SetLayer(KvData.Layer.customLayer5);
            }
            else if (isBottom)
            {
                SetLayer(KvData.Layer.customLayer3);
            }
            // flip needs UI overturn, and mirror flip needs a PvP flip entity; both take effect in
            // SetEffect.
            flip = BattleDefine.isUIOverturn && effectInfo.is_flip == 1;
            isMirrorFlip = battleProxy.IsPvpFlipEntity(groupIndex) && effectInfo.is_mirror_flip == 1;
            // A table scale other than 1 is applied uniformly to all three axes.
            if (effectInfo.scale != 1)
            {
                SetScale(effectInfo.scale, effectInfo.scale, effectInfo.scale);
            }
        }

        public void SetEffectType(EffectDefine.EffectType effectType)
        {
            this.effectType = effectType;
        }

        protected void DelayComplete(object args)
        {
            // Cleared first, so RemoveTimer will not try to remove a timer that has already fired.
            delayTimer = null;
            BeginShow(true);
        }

        protected void BeginShow(bool flag = false)
        {
            // After a delay the holder is forced visible. In the other branch SetActive(active)
            // matches the stored state and returns at once, so that call only starts the play
            // timer.
            if (flag)
            {
                SetActive(flag);
            }
            else
            {
                SetActive(this.active);
            }
            BeginPlayTimer();
        }

        public void BeginPlayTimer()
        {
            // With no positive play time the effect never completes on its own and is ended only
            // by deletion.
            if (playTime <= 0f)
            {
                return;
            }
            // Only one play timer exists at a time; a repeated call keeps the current countdown.
            if (playTimer != null)
            {
                return;
            }
            playTimer = TimerManager.Instance.AddTimer(1, playTime, PlayComplete);
            playTimer.SetScale(timeScale);
        }

        public void ResetPlayTimer()
        {
            // Removes the old timer so the countdown starts again from the full playTime.
            if (playTime <= 0f)
            {
                return;
            }
            if (playTimer != null)
            {
                TimerManager.Instance.RemoveTimer(playTimer);
                playTimer = null;
            }
            BeginPlayTimer();
        }

        public void SetTimeScale(bool flag)
        {
            timeScale = flag;
        }

        public void SetMirrorFlip(bool flag)
        {
            this.isMirrorFlip = flag;
        }

        protected void PlayComplete(object args)
        {
            // playing is reset and the timer dropped before the callbacks run.
            playing = false;
            if (playTimer != null)
            {
                TimerManager.Instance.RemoveTimer(playTimer);
                playTimer = null;
            }
            if (onComplete != null)
            {
                onComplete(this.id, assetId);
            }
            // The callbacks are cleared before DeleteMe, so a later CheckCompleteByDelete finds
            // nothing to invoke and each one fires once.
            onComplete = null;
            if (extraCompletes != null)
            {
                foreach (var complete in extraCompletes)
                {
                    complete();
                }
                extraCompletes = null;
            }
            this.DeleteMe();
        }

        protected void ChangeAnim(object args)
        {
            // Plays "<assetId>_hide", so asset 12 plays state "12_hide", only when the flag equals
            // 1 and an animator exists.
            if (isChangeAnim != 1)
            {
                return;
            }
            if (animator == null)
            {
                return;
            }
            this.animator.Play(assetId.ToString() + "_hide");
        }

        public Animator GetAnimator()
        {
            return this.animator;
        }

        protected void SetCanDelete(bool flag)
        {
            this.canDelete = flag;
        }

        public override void SetComplete(Action<int, int> complete)
        {
            // Replaces any previous callback. It receives (id, assetId) on completion or delete.
            onComplete = complete;
        }

        public void AddComplete(Action complete)
        {
            // Extra callbacks run in the order added, after onComplete.
            if (extraCompletes == null)
            {
                extraCompletes = new List<Action>();
            }
            extraCompletes.Add(complete);
        }

        public void CheckCompleteByDelete()
        {
            // Runs once. The play timer is removed first so PlayComplete cannot fire later.
            if (isCheckCompleteByDelete)
            {
                return;
            }
            isCheckCompleteByDelete = true;
            if (playTimer != null)
            {
                TimerManager.Instance.RemoveTimer(playTimer);
                playTimer = null;
            }
            if (onComplete != null)
            {
                onComplete(this.id, assetId);
            }
            onComplete = null;
            if (extraCompletes != null)
            {
                foreach (var complete in extraCompletes)
                {
                    complete();
                }
                extraCompletes = null;
            }
        }

        protected void RemoveLoader()
        {
            if (this.loader == null)
            {
                return;
            }
            this.loader.DeleteMe();
            this.loader = null;
        }

        public void SetActive(bool flag)
        {
            // Skips repeated values, and calls made after __delete has released the holder.
            if (active == flag || gameObject == null)
            {
                return;
            }
            active = flag;
            gameObject.SetActive(flag);
        }

        public void Play()
        {
            // Ignored while playing. Delay or show is set up first, then the load starts, so
            // loading runs during the delay.
            if (playing)
            {
                return;
            }
            playing = true;
            if (delayTime > 0f)
            {
                DelayAction();
            }
            else
            {
                this.BeginShow(false);
            }
            LoadEffect();
            OnPlay();
            // Counts this effect for its type and entity; __delete subtracts it again.
            ChangeEffectTypeInfo(1);
        }

        protected void ChangeEffectTypeInfo(int value)
        {
            // Effects with type none are never counted.
            if (effectType == EffectDefine.EffectType.none)
            {
                return;
            }
            EffectDefine.ChangeEffectNum(this.effectType, value, entity, assetId);
        }

        protected void Stop()
        {
            // The loaded instance is kept and hidden. Play can run again, but LoadEffect will not
            // reload.
            playing = false;
            SetActive(false);
            RemoveTimer();
            RemoveAnimation();
        }

        protected void RemoveTimer()
        {
            if (delayTimer != null)
            {
                TimerManager.Instance.RemoveTimer(delayTimer);
                delayTimer = null;
            }
            if (playTimer != null)
            {
                TimerManager.Instance.RemoveTimer(playTimer);
                playTimer = null;
            }
            // Cancelling these timers also disables the Animation or GPU controller that they
            // would have enabled.
            if (showAnimationTimer != null)
            {
                TimerManager.Instance.RemoveTimer(showAnimationTimer);
                if (animation != null)
                {
                    animation.enabled = false;
                }

                showAnimationTimer = null;
            }
            if (playHideAnimatorTimer != null)
            {
                TimerManager.Instance.RemoveTimer(playHideAnimatorTimer);
                playHideAnimatorTimer = null;
            }
            if (playHideGpuCtrlTimer != null)
            {
                TimerManager.Instance.RemoveTimer(playHideGpuCtrlTimer);
                if (gpuCtrl != null)
                {
                    gpuCtrl.enabled = false;
                }

                playHideGpuCtrlTimer = null;
            }
            if (changeRotateYTimer != null)
            {
                TimerManager.Instance.RemoveTimer(changeRotateYTimer);
                changeRotateYTimer = null;
            }
        }

        protected void DelayAction()
        {
            // The holder stays hidden until DelayComplete shows it and starts the play timer.
            SetActive(false);
            delayTimer = TimerManager.Instance.AddTimer(1, delayTime, DelayComplete);
            delayTimer.SetScale(timeScale);
        }

        public void SetLoadType(EffectDefine.EffectLoadType loadType)
        {
            this.loadType = loadType;
        }

        public void SetDummy(bool flag)
        {
            // While true, LoadEffect does nothing.
            this.isDummy = flag;
        }

        public bool IsDummy()
        {
            return isDummy;
        }

        public void SetSingleEffect(GameObject effectObj)
        {
            // Uses an external object as the effect without SetEffect's layer, scale or table
            // processing, and clears the dummy flag.
            this.effect = effectObj;
            this.effectTransform = effectObj.transform;
            SetDummy(false);
        }

        /// 移除变高动画
        public void RemoveAnimation()
        {
            // Destroys the scale tweens so they stop writing to transforms that may be pooled.
            if (scaleShowAnimation != null)
            {
                scaleShowAnimation.Destroy();
                scaleShowAnimation = null;
            }
            if (scaleHideAnimation != null)
            {
                scaleHideAnimation.Destroy();
                scaleHideAnimation = null;
            }
        }

        /// 变高动画
        public void PlayScaleShowAnim(float time)
        {
            // Ignored while a show tween exists, and the field is cleared only by RemoveAnimation.
            // The holder grows from 0 to 1.2 times effectScale over 5/6 of the time, then settles
            // to effectScale; with time 0.6 that is 0.5 s then 0.1 s.
            if (scaleShowAnimation != null)
            {
                return;
            }
            CustomUnityUtils.SetLocalScaleSingle(transform, 0f);

            CSScaleTween tween1 = new CSScaleTween(transform, effectScale * 1.2f, time / 6 * 5);
            CSScaleTween tween2 = new CSScaleTween(transform, effectScale, time / 6);
            scaleShowAnimation = new CSSequenceTween(tween1, tween2);
            scaleShowAnimation.Play();
        }

        /// 缩小动画
        public void PlayScaleHideAnim(float time)
        {
            // Shrinks the holder uniformly from effectScale to 0. It shares its field with the
            // asset 301495 tween, so it does not start while that tween exists.
            if (scaleHideAnimation != null)
            {
                return;
            }
            this.scaleHideAnimation = new CSToFloatValueTween(effectScale, 0, time, (value) =>
            {
                CustomUnityUtils.SetLocalScaleSingle(this.transform, value);
            });
            scaleHideAnimation.Play();
        }

        /// 播放一个动画
        public void PlayAnimatorAnim(string animName)
        {
            // A cached animator plays at once. Otherwise the "texiao" animator is looked up on the
            // loaded effect, or the name is queued for SetEffect when nothing is loaded yet.
            if (animator != null)
            {
                animator.Play(animName);
            }
            else
            {
                if (effectTransform != null)
                {
                    this.animator = CustomUnityUtils.GetNodeAnimatorComponent(effectTransform, "texiao");
                    if (animator != null)
                    {
                        animator.Play(animName);
                    }
                }
                else
                {
                    this.animatorAnimName = animName;
                }
            }
        }

        public void SetSimulationSpeed(float value)
        {
            this.simulationSpeed = value;
        }

        public void SetStartLifetime(float value, string nodeName = null)
        {
            // The value is in milliseconds. A loaded effect is updated now, and the stored value
            // is applied again by SetEffect.
            this.startLifetime = value;
            this.startLifetimeName = nodeName;
            if (this.effectTransform)
            {
                // This replaces the cached array with every particle system, so __delete resets
                // all of their speeds.
                particleSystems = this.effectTransform.GetComponentsInChildren<ParticleSystem>(true);
                for (int i = 0; i <= particleSystems.Length - 1; i++)
                {
                    string name = particleSystems[i].name;
                    if (name == "zhizhu" || name == "zhizhu_1" || name == nodeName)
                    {
                        var module = particleSystems[i].main;
                        module.startLifetime = new ParticleSystem.MinMaxCurve(startLifetime / 1000f);
                    }
                }
            }
        }

        public void SetPvpFlip(bool flag)
        {
            isPvpFlip = flag;
        }

        public void SetSortingOrder(int sortingOrder)
        {
            // Compared as a nullable value, so the first call always proceeds. It is applied to
            // renderers only if they have not been gathered yet.
            if (this.sortingOrder == sortingOrder)
            {
                return;
            }
            this.sortingOrder = sortingOrder;
            if (this.effectTransform != null && this.renderers == null)
            {
                this.renderers = this.effectTransform.GetComponentsInChildren<Renderer>(true);
                foreach (var render in this.renderers)
                {
                    render.sortingOrder = sortingOrder;
                }
            }
        }

        /// 获取特效包含的效果数量
        public int GetTotalEffectCount()
        {
            // Counts only direct children of the effect root, and 0 before loading.
            int count = 0;
            if (this.effectTransform != null)
            {
                count = this.effectTransform.childCount;
            }
            return count;
        }

        /// 毒液特殊逻辑，修复playTime
        public void SetNeedFixPlayTime()
        {
            // Must be called before SetEffect runs, because it only prevents creating the hide
            // timers.
            this.isNeedFixPlayTime = true;
        }

        /// <summary>
        /// Hooks: OnPlay runs at the end of Play, OnEffectLoaded in SetEffect before the load
        /// callbacks, OnConfig near the end of SetConfig, and OnDelete in __delete after the
        /// completion callbacks.
        /// </summary>
        public virtual void OnPlay() { }
        protected virtual void OnEffectLoaded() { }
        protected virtual void OnConfig(EffectInfo config) { }
        protected virtual void OnDelete() { }
    }
}
