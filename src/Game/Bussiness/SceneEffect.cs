/*
 * Places a configured effect in the battle scene and times its life. Play looks up the config and
 * builds an empty root object under the group's effect node, giving it offset, scale, mirror angle
 * and layer. It then takes the effect from FastEffectPool, or loads its prefab and queues
 * instantiation through EffectManager, whose Update later calls OnEffectInstantByLoader. SetEffect
 * attaches the instance, plays any pending animator state and runs the load callbacks. An optional
 * delay hides the root before the lifetime timer starts; when that timer fires, the completion
 * callback runs and __delete returns the effect and root to their pools.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
using UnityEngine;
using Game.BussinessData;

namespace Game.Bussiness
{
    public class SceneEffect : EffectHostable
    {
        private float lastTime;
        private TimerAction timer;
        private TimerAction delayShowTimer; //延迟显示timer
        private Action<int, int> callBack;  // 回调
        
        private EffectInfo config;
        
        private string effectPath;
        private int assetId;
        private AssetBatchLoader loader;

        /// <summary>
        /// 根节点对象
        /// </summary>
        public GameObject gameObject;

        /// <summary>
        /// 节点
        /// </summary>
        private Transform transform;

        /// <summary>
        /// 延迟显示时间
        /// </summary>
        private float delayShowTime = 0;

        /// <summary>
        /// 层级
        /// </summary>
        private int layer;

        private Action<GameObject, object> callBackOnLoaded;    // 实例化后回调
        private object callObj;

        private GameObject effect;
        private int installId;

        private int effectId;
        private bool isLoaded;
        private bool active = true;
        public EffectDefine.EffectLoadType loadType = EffectDefine.EffectLoadType.none;
        public Action<GameObject> effectLoadCallback;
        public Action<GameObject> addEffectLoadCallback;   // 添加特效后回调

        private float posX;         // x坐标
        private float posY;         // y坐标
        private float posZ;         // z坐标
        private float offsetY;      // 额外高度(让前端同屏不遮挡)

        private float scaleX = 1;
        private float scaleY = 1;
        private float scaleZ = 1;

        private int topOffsetY = 15;
        private int bottomOffsetY = -30;

        protected int groupIndex;

        private BattleProxy battleProxy;
        private string playAnimatorName;
        private Animator animator;

        /// <summary>
        /// The first layer is customLayer3 translated for this group; Play may replace it.
        /// </summary>
        public SceneEffect(int groupIndex)
        {
            id = EffectBase.GetUniqueId();
            this.groupIndex = groupIndex;
            layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer3, groupIndex);
            OnLuaReload();
        }

        protected override void __delete()
        {
            // Mirrors the debug increment in Play, so dicEffect counts live effects per config id;
            // at zero the key is removed.
            if (DebugUtils.IS_DEBUG)
            {
                if (EffectManager.Instance.dicEffect.TryGetValue(effectId, out int effectNum))
                {
                    effectNum--;
                    if (effectNum <= 0)
                    {
                        EffectManager.Instance.dicEffect.Remove(effectId);
                    }
                    else
                    {
                        EffectManager.Instance.dicEffect[effectId] = effectNum;
                    }
                }
            }
            
            if (effect != null)
            {
                FastEffectPool.Instance.Push(effectPath, effect);
                effect = null;
            }

            if (gameObject != null)
            {
                BattleUtils.PushBound("empty_object", gameObject);
                gameObject = null;
            }

            // A non-zero installId means an instantiation request is still queued in
            // EffectManager; removing it keeps the callback from reaching this deleted effect.
            if (installId != 0)
            {
                EffectManager.Instance.Remove(installId);
                installId = 0;
            }

            if (timer != null)
            {
                TimerManager.Instance.RemoveTimer(timer);
                timer = null;
            }

            if (delayShowTimer != null)
            {
                TimerManager.Instance.RemoveTimer(delayShowTimer);
                delayShowTimer = null;
            }

            RemoveLoader();

            base.__delete();
        }

        private void OnLuaReload()
        {
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
        }


        /// <summary>
        /// 播放效果---特效后置初始化特效层级
        /// </summary>
        public void Play(Vector3 pos, int effectId, int layer = 0)
        {
            // The lookup result is asserted; config is kept for OnPlayEnd, which reports
            // config.effect_id.
            var has = DT.EffectData.data_effect.TryGetValue(effectId, out config);
            AssertExUtils.IsNotNull(has, "特效配置为空[id:{0}]", effectId);
            this.effectId = effectId;
            assetId = effectId;
            if (DebugUtils.IS_DEBUG)
            {
                if (EffectManager.Instance.dicEffect.TryGetValue(effectId, out int effectNum))
                {
                    effectNum += 1;
                }
                else
                {
                    effectNum = 1;
                }

                EffectManager.Instance.dicEffect[effectId] = effectNum;
            }


            // Config offsets and times are in thousandths: offset_y 250 gives 0.25, and last_time
            // 2000 gives two seconds of life.
            posX = config.offset_x * 0.001f;
            posY = config.offset_y * 0.001f;
            posZ = config.offset_z * 0.001f;


            var isTop = config.is_top != 0;
            var isBottom = config.is_bottom != 0;
            var useCustomLayer = config.is_not_emptiness != 0;

            // Top wins over bottom; OnEffectLoaded adds offsetY to posY, so posY 0.25 with is_top
            // gives a local y of 15.25.
            if (isTop)
            {
                offsetY = topOffsetY;
            }
            else if (isBottom)
            {
                offsetY = bottomOffsetY;
            }
            else
            {
                offsetY = 0;
            }

            // An explicit layer argument is stored as given, without group translation; otherwise
            // top or non-empty configs go to customLayer5 and bottom ones to customLayer3 through
            // SetLayer, and anything else keeps the constructor's layer.
            if (layer != 0)
            {
                this.layer = layer;
            }
            else if (useCustomLayer)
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

            lastTime = config.last_time * 0.001f;
            delayShowTime = config.delay_time * 0.001f;
            gameObject = BattleUtils.GetEmptyObject(out transform);
            transform = gameObject.transform;

            gameObject.SetParent(MultiPlayer.Instance.GetEffectNode(groupIndex), true);
            if (DebugUtils.IS_DEBUG)
            {
                gameObject.name = $"[特效配置id:{effectId}][特效id:{config.effect_id}]";
            }
            gameObject.SetObjLocalPosition(pos.x, pos.y, pos.z);
            // A scale set by SetScale beforehand wins; otherwise the config's scale applies.
            if (scaleX != 1 || scaleY != 1 || scaleZ != 1)
            {
                transform.SetLocalScale(scaleX, scaleY, scaleZ);
            }
            else
            {
                transform.SetLocalScale(config.scale, config.scale, config.scale);
            }

            // 翻转战斗镜像
            var angle = 0;
            // Mirrors by 180 degrees around y for a flipped PVP group or a flipped battle; because
            // of the else-if, the two never add up to 360.
            if (battleProxy.IsPvpFlipEntity(groupIndex))
            {
                angle = angle + 180; //PVP
            }
            else if (battleProxy.IsFlipBattle())
            {
                angle = angle + 180;
            }
            gameObject.SetObjLocalEulerAngles(0, angle, 0);
                
            effectPath = UtilsPath.GetEffectPath(config.effect_id, config.effect_type);
            var effect = FastEffectPool.Instance.Pop(effectPath);
            // A pooled instance is attached at once under the root; on a miss, EffectLoaded queues
            // the loaded asset with EffectManager and the instance arrives later through
            // OnEffectInstantByLoader.
            if (effect != null)
            {
                SetEffect(effect, transform);
            }
            else
            {
                loader = new AssetBatchLoader();
                loader.AddListener(EffectLoaded);
                loader.LoadAll(new List<AssetBatchElement>
                {
                    new AssetBatchElement() {path = effectPath, type = AssetType.Prefab},
                });
            }

            // 显示隐藏相关
            if (delayShowTime <= 0)
            {
                StartTimer();
            }
            else
            {
                // With a delay, the lifetime timer starts only in DelayShow, so delay_time 500 and
                // last_time 2000 end the effect about 2.5 seconds after Play.
                gameObject.SetSmartActive(false);
                delayShowTimer = TimerManager.Instance.AddTimer(1, delayShowTime, DelayShow, 0);
                delayShowTimer.SetScale(true);
            }
        }

        /// <summary>
        /// Stores the group-translated layer and relayers an attached effect with the given layer
        /// number.
        /// </summary>
        public void SetLayer(int layer)
        {
            if (this.layer == layer)
            {
                return;
            }

            this.layer = MultiPlayer.Instance.TranslateLayer(layer, groupIndex);
            if (effect != null)
            {
                CustomUnityUtils.ChangeEffectLayers(groupIndex, effect, layer, topOffsetY, bottomOffsetY,
                    scaleY);
            }
        }

        // 延迟显示
        private void DelayShow(object obj)
        {
            delayShowTimer = null;
            gameObject.SetSmartActive(true);
            StartTimer();
        }



        /// <summary>
        /// 设置回调
        /// </summary>
        public override void SetComplete(Action<int, int> complete)
        {
            callBack = complete;
        }

        /// <summary>
        /// 通过实例化插入拷贝[loader加载]
        /// </summary>
        private void OnEffectInstantByObject(GameObject effect)
        {
            // A missing object falls back to loading the prefab with a new loader, whose
            // completion queues instantiation again through EffectLoaded.
            if (effect == null)
            {
                loader = new AssetBatchLoader();
                loader.AddListener(EffectLoaded);
                loader.LoadAll(new List<AssetBatchElement>
                {
                    new AssetBatchElement() {path = effectPath, type = AssetType.Prefab},
                });

                return;
            }

            installId = 0;
            RemoveLoader();
            SetEffect(effect);
        }

        /// <summary>
        /// 通过实例化插入拷贝[loader加载]
        /// </summary>
        private void OnEffectInstantByLoader(GameObject effect)
        {
            // EffectManager has already dequeued the request, so installId is cleared; a null
            // instance leaves the root empty.
            installId = 0;
            RemoveLoader();

            if (effect != null)
            {
                SetEffect(effect);
            }
        }

        private void EffectLoaded()
        {
            // Runs when the batch load finishes; the root transform becomes the parent, and the
            // returned id lets __delete cancel the request.
            installId = EffectManager.Instance.AddInstantByLoader(loader, effectPath, transform, OnEffectInstantByLoader, assetId);
        }

        private void OnEffectLoaded()
        {
            effect.SetObjLocalPosition(posX, posY + offsetY, posZ);
            if (callBackOnLoaded != null)
            {
                callBackOnLoaded(effect, callObj);
            }
        }

        private void EffectInstant(GameObject effect, EffectDefine.InstantType instantType)
        {
            installId = 0;
            RemoveLoader();
            SetEffect(effect);
        }

        /// <summary>
        /// 设置特效
        /// </summary>
        private void SetEffect(GameObject effect, Transform parent = null, bool notSetLayer = false)
        {
            // notSetLayer only reparents; otherwise LogicUtils.SetEffect applies the layer, the
            // top and bottom offsets and scaleY, with the parent passed for pool hits from Play.
            this.effect = effect;
            if (notSetLayer)
            {
                if (parent != null)
                {
                    effect.transform.SetParentNormalized(parent);
                }
            }
            else
            {
                if (parent != null)
                {
                    LogicUtils.SetEffect(groupIndex, effect, parent, layer, topOffsetY, bottomOffsetY,
                        scaleY);
                }
                else
                {
                    LogicUtils.SetEffect(groupIndex, effect, layer, topOffsetY, bottomOffsetY,
                        scaleY);
                }
            }

            // A name stored by PlayAnimator before the instance existed is played from the start
            // once, then cleared.
            if (!string.IsNullOrEmpty(playAnimatorName))
            {
                if (animator == null)
                {
                    animator = effect.transform.Find("texiao").GetComponent<Animator>();
                }

                if (animator != null)
                {
                    animator.enabled = true;
                    animator.Play(playAnimatorName, 0, 0f);
                    playAnimatorName = null;
                }
            }

            // Positioning runs before the callbacks, so they see the effect at its final local
            // position.
            OnEffectLoaded();

            if (effectLoadCallback != null)
            {
                effectLoadCallback(effect);
            }
            if (addEffectLoadCallback != null)
            {
                addEffectLoadCallback(effect);
            }
        }
        
        /// <summary>
        /// 设置特效实例化回调
        /// </summary>
        public void SetLoadedCallback(Action<GameObject, object> callBack, object callObj)
        {
            // When isLoaded is set, the callback runs at once with the current effect; otherwise
            // it waits for OnEffectLoaded, and a later call replaces an earlier one.
            if (isLoaded)
            {
                callBack(effect, callObj);
            }
            else
            {
                this.callObj = callObj;
                callBackOnLoaded = callBack;
            }
        }
        
        public void SetAddEffectLoadCallback(Action<GameObject> callback)
        {
            addEffectLoadCallback = callback;
        }

        private void StartTimer()
        {
            // A non-positive last_time starts no timer, so the effect lasts until it is deleted
            // elsewhere.
            if (lastTime <= 0)
            {
                return;
            }

            timer = TimerManager.Instance.AddTimer(1, lastTime, OnPlayEnd, 0);
            timer.SetScale(true);
        }
        
        private void OnPlayEnd(object obj)
        {
            // When EffectManager hosts this effect, this callback is HostingEffectComplete, which
            // receives this id.
            if (callBack != null)
            {
                callBack(id, config.effect_id);
            }

            DeleteMe();
            timer = null;
        }
        
        private void RemoveLoader()
        {
            if (loader == null)
            {
                return;
            }

            loader.DeleteMe();
            loader = null;
        }



        /// <summary>
        /// 设置是否激活
        /// </summary>
        public void SetActive(bool flag)
        {
            // A call before Play or after deletion is ignored and leaves the stored flag
            // unchanged.
            if (active == flag || gameObject == null)
            {
                return;
            }

            active = flag;
            gameObject.SetSmartActive(flag);
        }
        
        /// <summary>
        /// 设置缩放大小
        /// </summary>
        public void SetScale(float? x, float? y, float? z)
        {
            // Null components keep their current value: SetScale(2, null, null) on a fresh effect
            // gives (2, 1, 1).
            if (x != null)
            {
                scaleX = (float)x;
            }

            if (y != null)
            {
                scaleY = (float)y;
            }

            if (z != null)
            {
                scaleZ = (float)z;
            }

            if (effect != null)
            {
                effect.transform.SetLocalScale(scaleX, scaleY, scaleZ);
            }
        }

        /// <summary>
        /// Uses the animator cached earlier; with an instance it looks up the Animator on the
        /// texiao child, and with none yet it stores the name for SetEffect to play.
        /// </summary>
        public void PlayAnimator(string name)
        {
            if (animator != null)
            {
                animator.Play(name, 0, 0f);
                return;
            }

            if (effect != null)
            {
                animator = effect.transform.Find("texiao").GetComponent<Animator>();
                if (animator != null)
                {
                    animator.enabled = true;
                    animator.Play(name, 0, 0f);
                }
            }
            else
            {
                playAnimatorName = name;
            }
        }
    }
}
