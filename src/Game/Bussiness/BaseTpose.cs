/*
 * Abstract base for a loaded character model: it holds the scene references a subclass fills in
 * after loading (root transform, renderer, material, Spine animation state). It declares the load,
 * animation, skin and speed operations a subclass must supply, and gives empty, false or null
 * defaults for optional effects. Four static proxies are shared by all instances and fetched
 * during construction while still null. The type checks compare EntityInfo.exInfo3 with tags in
 * BattleDefine to tell Spine, vertex-animated Spine and GPU-animated models apart.
 */
using DG.Tweening;
using System;
using UnityEngine;


namespace Game.Bussiness
{
    /// <summary>
    /// 模型(T-POSE)
    /// </summary>
    public abstract class BaseTpose : BaseClass
    {
        /// <summary>
        /// Static, so every instance shares one reference; the constructor fetches each only while
        /// it is still null, so normally only the first construction does the lookup.
        /// </summary>
        protected static BattleSceneProxy battleSceneProxy;
        protected static BattleProxy battleProxy;
        protected static BattlePvpProxy battlePvpProxy;
        protected static MainUICtrl mainuiCtrl;
        #region member property
        public Transform transform;
        public GameObject gameObject;
        public Transform rendererTrans;
        /// <summary>
        /// Created by a subclass while assets load; DeleteLoader releases it once the assets have
        /// been taken.
        /// </summary>
        protected AssetBatchLoader assetLoader;
        public GameObject tpose;
        public Material npcMat;
        public Renderer renderer;
        /// <summary>
        /// True when the model object was reused from a pool rather than built fresh.
        /// </summary>
        public bool isInPool;

        public VerticesAnimation vecAnim;
        public float modelScaleX;
        public Spine.SpineAnimationState skeletonAnimationState;

        public abstract void Load();

        public abstract void SetSpeed(float speed);
        
        public abstract void SetLoadedCallback(Action callBack);

        /// <summary>
        /// 执行spine动作
        /// </summary>
        /// <param name="animName"></param>
        /// <param name="loop"></param>
        /// <param name="notmix">不从现有动作平滑过渡</param>
        public abstract void SetSpineAnimation(string animName,bool loop,bool notmix = false);

        public abstract int GetCurrentAnimationFrame();

        public abstract string GetCurrentAnimationName();

        public abstract void ChangeSkins(int skinId);

        public abstract int GetModelId();

        /// <summary>
        /// Render queue value; stays 2000 until a subclass replaces it during build (NpcTpose sets
        /// 2100 or 3000).
        /// </summary>
        public int defaultQueue = 2000;

        public abstract void SetNextLoopAnimation(string animName, float nextTime);

        #endregion

        public BaseTpose()
        {
            battleSceneProxy = battleSceneProxy ?? Facade.GetProxy<BattleSceneProxy>();
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
            if (battlePvpProxy == null)
            {
                battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            }

            if (mainuiCtrl == null)
            {
                mainuiCtrl = Facade.GetCtrl<MainUICtrl>();
            }
        }

        /// <summary>
        /// Caches tpose.transform on the first call, so tpose must already be set by then; later
        /// calls return the cached value even if tpose has changed.
        /// </summary>
        public Transform GetTransform()
        {
            if (transform == null)
            {
                transform = tpose.transform;
            }
            return transform;
        }

        public GameObject GetTpose()
        {
                return tpose;
        }

        /// <summary>
        /// Calls DeleteMe on the loader and clears the field, so a second call does nothing.
        /// </summary>
        public void DeleteLoader()
        {
            if (assetLoader == null)
            {
                return;
            }

            assetLoader.DeleteMe();
            assetLoader = null;
        }

        public virtual void SetCloneShow(bool useClone)
        {

        }

        /// <summary>
        /// Defaults to false; a subclass that tracks its loading overrides it.
        /// </summary>
        public virtual bool IsLoaded()
        {
            return false;
        }

        protected bool IsQuadAnim(EntityInfo eneityInfo)
        {
            return EntityInfoManager.Instance.IsStaticQuadType(eneityInfo);
        }

        public bool IsSpine(EntityInfo eneityInfo)
        {
            // A null info yields false here and in the two checks below; each compares exInfo3
            // with a different BattleDefine tag.
            return eneityInfo != null && eneityInfo.exInfo3 == BattleDefine.spineTag;
        }

        public virtual bool IsSpineVecAnim(EntityInfo eneityInfo)
        {
            return eneityInfo != null && eneityInfo.exInfo3 == BattleDefine.vecSpineTag;
        }

        public virtual bool IsGPUAnim(EntityInfo eneityInfo)
        {
            return eneityInfo != null && eneityInfo.exInfo3 == BattleDefine.gpuTag;
        }

        public virtual void ShowShake()
        {

        }

        public virtual void SetBossHitTime()
        {
            
        }

        public virtual void SetHitTime()
        {

        }

        public virtual void UpdateHitTime()
        {

        }

        public virtual void SetSpineVerticesAnim(string animName, bool loop,int frame = 0)
        {
            
        }
        public virtual void SetSpineGPUAnim(string animName, bool loop)
        {

        }
        public virtual bool IsMainUIAnim()
        {
            return false;
        }

        public virtual void UpdateVenomStatMat(bool flag)
        {
        }

        public virtual void ShowVenomBDHand(bool isShow)
        {
        }
        
        public virtual void ShowFoxBDTail(bool isShow)
        {
        }

        /// <summary>
        /// Returns null by default, meaning no animation names are known.
        /// </summary>
        public virtual string[] GetAnimationNames()
        {
            return null;
        }
        
        public virtual void SetSpecAlpha(bool flag)
        {
        }
    }
}
