/*
 * Loads and builds one Spine character model and then drives it. Load reads the model's table
 * entry, reuses a pooled object when pooling is on, and queues only the skin texture, skeleton
 * bytes and extra skin textures not yet cached on the shared EntityInfo. When the batch loader
 * finishes, or at once if nothing needed loading, OnLoaded builds the Spine model, applies default
 * equipment and slot visibility, and reports through the completion callback given to Create,
 * which TposeManager uses to start its next load. Textures, skeleton data and animation names
 * stored on EntityInfo are reused by later instances of the same model id. __delete returns
 * objects to the pools or destroys them and cancels a still-pending load.
 */
using Spine;
using Spine.Unity;
using System;
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;

namespace Game.Bussiness
{
    class NpcTposeEffectElement
    {
        public int effectID;
        public HashSet<string> animName;
        public Transform effectNode;
        public int[] uiOffset;
        public int uiScale;
    }

    public class NpcTpose : BaseTpose
    {
        /// <summary>
        /// Completion callback from Create; TposeComplete calls it once with the built result and
        /// args.
        /// </summary>
        Action<TposeResult, TposeCreateElement> callBack;
        Asset.AssetAutoReleaser autoReleaser;

        bool isCancel;
        TposeSetting setting;
        TposeCreateElement args;

        string modelPath;
        string skinPath;
        Texture skin;

        /// <summary>
        /// Set only at the end of a build in OnLoaded; before that, slot toggles are deferred and
        /// __delete cancels the pending load in TposeManager.
        /// </summary>
        bool loaded;

         int heroId;
         bool useClone;
         SkeletonAnimation skeletonAnimation;
        GameObject colorShadowObj;
        /// <summary>
        /// Equipment id currently attached, 0 when none; nowScale holds its scale, and ChangeEquip
        /// reuses both when given 0.
        /// </summary>
        int nowEquipId;

        float nowScale = 0f;

        /// <summary>
        /// Weapon material created by the first ChangeEquip that reaches the attach step and reused
        /// for every later equipment on this instance.
        /// </summary>
        Material battleMat;
        /// <summary>
        /// Slot visibility requested before loading finished; OnLoaded replays it through
        /// ShowVenomBDHand and ShowFoxBDTail.
        /// </summary>
        bool isSetSlotShow;
        Action loadedCallback;
        /// <summary>
        /// Whether tpose goes back to FastTposeModelPool on delete instead of being destroyed.
        /// </summary>
        bool isPool;

        const string DefBindingName = "weapon";
        const string DefSlotName = "bp_weapon";

        const string Name_AllBrightness = "_AllBrightness";

        public float defaultBrightness = 1f;

        /// <summary>
        /// At most one pending timer; SetNextLoopAnimation replaces it and __delete removes it.
        /// </summary>
        Game.Logic.TimerAction nextLoopAnimTimer;
        /// <summary>
        /// Releases in this order: loader, color shadow, model object (pushed to the pool under
        /// modelPath or destroyed), skin texture, timer, and finally the load slot in TposeManager.
        /// </summary>
        protected override void __delete()
        {
            DeleteLoader();

            if (colorShadowObj != null)
            {
                UnityEngine.Object.Destroy(colorShadowObj);
                colorShadowObj = null;
            }
            if (tpose != null)
            {
                if (!isPool)
                {
                    UnityEngine.Object.Destroy(tpose);
                }
                else
                {
                    FastTposeModelPool.Instance.Push(modelPath, tpose);
                }
            }

            if (skin != null)
            {
                // The texture goes back to the texture pool only for non-Spine entries with no
                // cached spineTexture; skin is cleared whenever the table entry exists, pooled or
                // not.
                if (EntityInfoManager.Instance.dict.TryGetValue(setting.modelId, out EntityInfo config))
                {
                    if (!IsSpine(config))
                    {
                        if(config.spineTexture == null)
                        {
                            FastTposeTexPool.Instance.Push(skinPath, skin);

                            if (autoReleaser != null)
                            {
                                ((Asset.IAutoReleaser)autoReleaser).RemovePath(skinPath);
                            }
                        }
                    }
                    skin = null;
                }
            }

            RemoveNextLoopAnimTimer();

            // TposeManager counts this model as loading until its callback runs; cancelling frees
            // that slot and starts the next queued model, otherwise its queue would stay blocked.
            if (!loaded)
            {
                // 如果loader没有取消可能导致出错

                TposeManager.Instance.CancelTpose(this);
            }

            tpose = null;

            base.__delete();
        }

        /// <summary>
        /// TposeManager calls this after marking the model as in flight.
        /// </summary>
        public override void Load()
        {
            heroId = setting.id;
            isPool = setting.isPool;

            loaded = false;
            isSetSlotShow = false;
            // The global switch overrides setting.isPool, so with pooling off no object is popped
            // here or pushed in __delete.
            if (!Define.USE_BATTLESPINE_POOL)
            {
                isPool = false;
            }

            modelPath = setting.modelPath;
            skinPath = setting.skinPath;

            List<AssetBatchElement> elements = new List<AssetBatchElement>();
            if (isPool)
            {
                tpose = FastTposeModelPool.Instance.Pop(modelPath);
            }
            bool hasEneitiyInfo = EntityInfoManager.Instance.dict.TryGetValue(setting.modelId, out EntityInfo eneityInfo);

            // Records whether a pooled object was reused; BuildTpose then configures it with
            // BuildSpineModelInPool instead of building from skeleton data.
            if (tpose == null)
            {
                isInPool = false;
            }
            else
            {
                isInPool = true;
            }

            // The table's mainTex replaces setting.skinPath, so the path queued below and popped
            // in BuildTpose is the table's.
            if (hasEneitiyInfo && eneityInfo != null)
            {
                // spine类型skin
                skinPath = eneityInfo.mainTex;
            }
           
            int modelId = setting.modelId;
            // A modelId missing from the table queues nothing here; BuildTpose handles that case.
            if (skin == null && eneityInfo != null && eneityInfo.spineTexture == null)
            {
                // Queued only while the entry has no cached spineTexture; the first instance to
                // build stores the texture there, so later instances of this model skip this load.
                elements.Add(new AssetBatchElement() { path = skinPath, type = AssetType.Object });
            }
            if (eneityInfo != null && IsSpine(eneityInfo))
            {
                // spine骨骼动画模型文件
                if(eneityInfo.skeletonData == null)
                {
                    // Likewise fetched only until BuildTpose caches it in eneityInfo.skeletonData.
                    elements.Add(new AssetBatchElement() { path = string.Format("Unit/{0}/{1}.skel.bytes", modelId, modelId), type = AssetType.Object });
                }

                if(eneityInfo.spineTexture == null) // 为null才加载
                {
                    // exInfo2 holds the number of extra skins; a value that does not parse
                    // counts as no extra skins.
                    int.TryParse(eneityInfo.exInfo2, out int countSkin);
                    if (countSkin > 0)
                    {
                        for (int i = 1; i <= countSkin; i++)
                        {
                            // Extra skin ids append the index as a decimal digit: modelId 123 with
                            // countSkin 2 gives 1231 and 1232, loaded from Unit/123/1231.png and
                            // Unit/123/1232.png; BuildTpose rebuilds the same paths to pop them.
                            int skinId = modelId * 10 + i;
                            string skinPath = string.Format("Unit/{0}/{1}.png", modelId, skinId);
                            elements.Add(new AssetBatchElement() { path = skinPath, type = AssetType.Object });
                        }
                    }
                }
            }

            // With nothing queued OnLoaded runs synchronously, so the completion callback fires
            // before Load returns.
            if (elements.Count > 0)
            {
                assetLoader = new AssetBatchLoader();
                assetLoader.AddListener(OnLoaded);
                assetLoader.LoadAll(elements);
            }
            else
            {
                OnLoaded();
            }
        }

        void OnLoaded()
        {
            // A cancelled build deletes this object and skips building and both callbacks.
            if (CancelBuildTpose())
            {
                return;
            }

            BuildTpose();

            // The loader is released only after BuildTpose, which pops its assets from it.
            DeleteLoader();

            loaded = true;

            // Replays a slot toggle requested before loading; each method acts only for its own
            // model ids.
            ShowVenomBDHand(isSetSlotShow);
            
            ShowFoxBDTail(isSetSlotShow);

            // The completion result is reported first, then loadedCallback runs; an exception in
            // the first is logged and does not stop the second.
            TposeComplete();

            if (loadedCallback != null)
            {
                loadedCallback();
            }
        }

        bool IsFilpGroup()
        {
            return false;
        }

        public override void SetCloneShow(bool useClone)
        {
            this.useClone = useClone;
        }

        /// <summary>
        /// Assembles the Spine model from loaded or cached assets, copies the resulting renderer,
        /// material and animation state into the fields, then applies default equipment, hidden
        /// weapon slots and the looping stand animation.
        /// </summary>
        void BuildTpose()
        {
            if(tpose == null)
            {
                // No pooled object was reused, so the common Spine prefab is cloned and named
                // after the model id.
                tpose = AssetMgrProxy.Instance.CloneGameObject(BattleDefine.CommonSpine);
                tpose.name = setting.modelId.ToString();
            }

            transform = tpose.transform;

            autoReleaser = tpose.GetAssetAutoReleaserComponent();
            int modelId = setting.modelId;
            if (!EntityInfoManager.Instance.dict.TryGetValue(setting.modelId, out EntityInfo eneityInfo))
            {
                // Without a table entry the object exists but renderer, material and animation
                // state stay unset, so SetSpineAnimation and ChangeEquip later return without
                // effect.
                return;
            }

            Game.BussinessData.DT.SpineData.data_get_spine.TryGetValue(setting.modelId, out Game.BussinessData.SpineData.SpineInfo spineConfig);

            if (skin == null)
            {
                if(eneityInfo.spineTexture == null)
                {
                    // The first instance of a model pops the texture, takes a reference on its
                    // bundle and caches it on the shared entry; later instances take the cached
                    // one in the else branch.
                    skin = (Texture)assetLoader.Pop(skinPath);
                    AssetMgrProxy.Instance.IncreaseReferenceCount(skinPath);  // 图片的AB包
                    eneityInfo.spineTexture = skin;

                    // 根据表格找到周围皮肤贴图
                    if (int.TryParse(eneityInfo.exInfo2, out int countSkin))
                    {
                        if (countSkin > 0)
                        {
                            for (int i = 1; i <= countSkin; i++)
                            {
                                int skinId = modelId * 10 + i;
                                string skinPath = string.Format("Unit/{0}/{1}.png", setting.modelId, skinId);
                                AssetMgrProxy.Instance.IncreaseReferenceCount(skinPath);
                                Texture skinTex = (Texture)assetLoader.Pop(skinPath);
                                // An id already present keeps its first texture.
                                if(!eneityInfo.skins.TryGetValue(skinId, out Texture textPng))
                                {
                                    eneityInfo.skins.Add(skinId, skinTex);
                                }
                            }
                        }
                    }
                }
                else
                {
                    skin = eneityInfo.spineTexture;
                }
                
            }

            if(spineConfig != null)
            {
                // Render queue 3000 only when the spine config marks alpha and CheckAlphaId
                // agrees; otherwise, and when there is no config, 2100.
                defaultQueue = spineConfig.is_alpha == 1 && EntityInfoManager.Instance.CheckAlphaId(modelId) ? 3000 : 2100;
            }
            else
            {
                defaultQueue = 2100;
            }

            // Packs the build parameters as IsFilpGroup flag, render queue, has-config flag,
            // scale, and offset_y in thousandths; offset_y 0.25 gives 250, and -0.0015 floors to
            // -2.
            int[] qList = new int[5] { IsFilpGroup() ? 1 : 0, defaultQueue, spineConfig == null ? 0 : 1, spineConfig == null ? 0 : spineConfig.scale, spineConfig == null ? 0 : Mathf.FloorToInt(spineConfig.offset_y * 1000) };
            // These locals shadow the fields of the same names; the out values reach the fields
            // only through the assignments after the build.
            MeshRenderer renderer;
            Transform rendererTrans;
            SkeletonAnimation skeletonAnimation;
            Spine.SpineAnimationState spineAnimationState;
            Material npcMat;
            if (isInPool)
            {
                LogicUtils.BuildSpineModelInPool(tpose, qList, skin, out renderer, out rendererTrans, out skeletonAnimation,
                          out spineAnimationState, out npcMat);
            }
            else
            {
                // A fresh build needs skeleton bytes: taken from the entry if cached, else popped
                // from the loader and cached on the entry for later instances.
                TextAsset skeletonData_get = eneityInfo.skeletonData;
                TextAsset atlasData_get = eneityInfo.atlasData;
                modelId = setting.modelId;
                if (skeletonData_get == null)
                {
                    string path_addJson = string.Format("Unit/{0}/{1}.skel.bytes", modelId, modelId);
                    AssetMgrProxy.Instance.IncreaseReferenceCount(path_addJson);
                    skeletonData_get = (TextAsset)assetLoader.Pop(path_addJson);
                    eneityInfo.skeletonData = skeletonData_get;
                }

                LogicUtils.BuildSpineModel(tpose, qList, skeletonData_get, atlasData_get, skin, CSModelShaderManager.Instance.spineShader, out renderer, out rendererTrans,out skeletonAnimation,
                    out spineAnimationState, out npcMat);
            }

            this.renderer = renderer;
            this.rendererTrans = rendererTrans;
            this.skeletonAnimation = skeletonAnimation;
            this.skeletonAnimationState = spineAnimationState;
            this.npcMat = npcMat;

            if (IsFilpGroup())
            {
                var pos = rendererTrans.localPosition;
                // 左右面向的SetLocalEulerAngles会覆盖SetLocalPosition导致和策划不一致
                CustomUnityUtils.SetLocalEulerAngles(rendererTrans, 0, 0, -180);
                CustomUnityUtils.SetLocalPosition(rendererTrans, pos.x, -pos.y, pos.z);
            }

            // A model with a default equipment entry gets equipment key 1 at scale 1 right away.
            if (BattleDefine.HeroEquipInfo.TryGetValue(setting.modelId, out Dictionary<int, int> heroEquipDict))
            {
                ChangeEquip(heroEquipDict[1], 1f);
            }

            // Weapon skin slots 1 and 2 start hidden; ShowWeaponSkins can reveal them later.
            if (BattleDefine.HeroSkinsInfo.TryGetValue(setting.modelId, out Dictionary<int, string[]> heroSkinDict))
            {
                ShowWeaponSkins(1, false);
                ShowWeaponSkins(2, false);
            }

            // Starts the looping stand animation with the 0.2 second mix.
            SetSpineAnimation("stand", true, false);
        }

        /// <summary>
        /// Returns true after deleting the loader and this object when the load was cancelled;
        /// OnLoaded must stop on true.
        /// </summary>
        bool CancelBuildTpose()
        {
            if (!isCancel)
            {
                return false;
            }

            DeleteLoader();
            DeleteMe();

            return true;
        }


        /// <summary>
        /// Only Spine entries react; the speed becomes the animation state's time scale, so 1 is
        /// normal speed and 0 freezes playback.
        /// </summary>
        public override void SetSpeed(float speed)
        {
            if (EntityInfoManager.Instance.dict.TryGetValue(setting.modelId, out EntityInfo eneityInfo))
            {
                if (IsSpine(eneityInfo))
                {
                    if (skeletonAnimationState != null)
                    {
                        skeletonAnimationState.TimeScale = speed;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a shadow sprite chosen by hero quality under rootTrans, once, and only during hero
        /// skill preview after the entry has a cached texture.
        /// </summary>
        public void SetColorShadow(Transform rootTrans)
        {
            if (!BattleDefine.isHeroSkillPreview)
            {
                return;
            }

            if (EntityInfoManager.Instance.dict.TryGetValue(setting.modelId, out EntityInfo eneityInfo))
            {
                if (eneityInfo != null &&
                    eneityInfo.spineTexture && colorShadowObj==null)
                {
                    // 颜色的阴影（脚底摸细多加的特效）
                    GameObject newObj = new GameObject("ColorShadow");
                    var spriteRendererModel = newObj.AddComponent<SpriteRenderer>();
                    spriteRendererModel.sharedMaterial = CSModelShaderManager.Instance.sceneSpriteCommonMat;

                    // setting.config must be a HeroInfo here or the cast throws; its quality
                    // indexes qualityShadow.
                    int quality = ((Game.BussinessData.HeroInfo)setting.config).quality;
                    spriteRendererModel.sprite = EntityInfoManager.Instance.qualityShadow[quality];
                    var transObj = newObj.transform;
                    transObj.localScale = new UnityEngine.Vector3(0.018f, 0.022f, 1);
                    transObj.localEulerAngles = new Vector3(90, 0, 0);
                    transObj.localPosition = new Vector3(0f, 0, 0.48f);
                    newObj.layer = KvData.Layer.customLayer2;
                    // Parenting with worldPositionStays false keeps the scale, rotation and
                    // position set above relative to rootTrans; the 90 degree x rotation lays the
                    // sprite flat.
                    transObj.SetParent(rootTrans, false);
                    colorShadowObj = newObj;
                }
            }
        }

        /// <summary>
        /// Names are cached on the shared entry, so the first Spine instance to ask reads them from
        /// its skeleton and later instances of the model get the same array.
        /// </summary>
        public override string[] GetAnimationNames()
        {
            if (EntityInfoManager.Instance.dict.TryGetValue(setting.modelId, out EntityInfo eneityInfo))
            {
                if(eneityInfo.vecAnimNames != null)
                {
                    return eneityInfo.vecAnimNames;
                }
                if (IsSpine(eneityInfo))
                {
                    eneityInfo.vecAnimNames = skeletonAnimation.GetSpineAnimationNames(); // 没有才执行
                    return eneityInfo.vecAnimNames;
                }
            }

            return null;
        }

        /// <summary>
        /// Mix is 0.2 seconds unless notmix, when it is 0; the value becomes both the state data's
        /// default mix and the crossfade passed for this call.
        /// </summary>
        public override void SetSpineAnimation(string animName, bool loop,bool notmix = false)
        {
            float mixTime = 0f;
            if (notmix)
            {
                mixTime = 0;
            }
            else
            {
                mixTime = 0.2f;
            }

            // Does nothing before BuildTpose has produced an animation state.
            if (skeletonAnimationState != null)
            {
                skeletonAnimationState.Data.DefaultMix = mixTime;
                LogicUtils.SetSpineAnimationByName(skeletonAnimationState, mixTime, 0, animName, loop);
            }
        }

        /// <summary>
        /// The result carries the model object and its material; animator stays null for this Spine
        /// model.
        /// </summary>
        void TposeComplete()
        {
            if (callBack == null)
            {
                return;
            }

            TposeResult result = new TposeResult();
            result.tpose = tpose;
            result.animator = null;
            result.mat = npcMat;
            // The exception is logged with heroId and swallowed, so OnLoaded still reaches
            // loadedCallback.
            try
            {
                callBack(result, args);
            }
            catch (Exception ex)
            {
                PrintUtils.LogErrorFormat("NpcTpose TposeComplete时发生异常[heroId:{0}]", heroId);
                Debug.LogException(ex);
            }
        }

        public void SetNpcAlpha(float per, int renderQueue)
        {
        }

        public override bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// Only stores the settings, callback and args; loading starts when the caller invokes
        /// Load.
        /// </summary>
        public static NpcTpose Create(TposeSetting setting, Action<TposeResult, TposeCreateElement> callBack, TposeCreateElement args)
        {
            NpcTpose element = new NpcTpose();
            element.callBack = callBack;
            element.setting = setting;
            element.args = args;
            return element;
        }
        //移除克隆体
        public void RemoveClone(GameObject go)
        {
            // The clone must carry a RenderExistingMesh component; it is reset and returned to the
            // clone pool under modelPath, where CloneSpine can reuse it.
            if (go)
            {
                RenderExistingMesh comp = go.GetComponent<RenderExistingMesh>();
                comp.ResetClone();
                FastTposeClonePool.Instance.Push(modelPath, go);
            }
        }
        
        /// <summary>
        /// Swaps the material's main texture to an extra skin cached in the entry's skins; unknown
        /// ids or a missing material leave it unchanged, and clones sharing npcMat change with it.
        /// </summary>
        public override void ChangeSkins(int skinId)
        {
            if (EntityInfoManager.Instance.dict.TryGetValue(this.setting.modelId, out EntityInfo eneityInfo))
            {
                if (IsSpine(eneityInfo))
                {
                    if (eneityInfo.skins.TryGetValue(skinId, out Texture texture))
                    {
                        if (npcMat != null)
                        {
                            npcMat.mainTexture = texture;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hides the slot names listed under index in HeroSkinsInfo for this model; the
        /// model must have a table entry, since it is read through the indexer.
        /// </summary>
        public void ShowWeaponSkins(int index, bool isShow)
        {
            EntityInfo eneityInfo = EntityInfoManager.Instance.dict[setting.modelId];

            bool bTag = BattleDefine.HeroSkinsInfo.TryGetValue(setting.modelId, out Dictionary<int, string[]> heroSkinDict);
            if (IsSpine(eneityInfo) && skeletonAnimation != null && bTag)
            {
                string[] heroSkin = null;
                // Only an index present as a key in the table is read; keys start at 1.
                if (heroSkinDict.ContainsKey(index))
                {
                    heroSkin = heroSkinDict[index];
                }

                if (heroSkin != null && heroSkin.Length != 0)
                {
                    skeletonAnimation.Skeleton.SetSlotShow(heroSkinDict[index], isShow);
                }
            }
        }

        /// <summary>
        /// Only the four listed model ids act: once loaded the two hand slots are set opposite each
        /// other, otherwise the request is stored in isSetSlotShow and OnLoaded replays it.
        /// </summary>
        public override void ShowVenomBDHand(bool isShow)
        {
            if (setting.modelId == 80036 || setting.modelId == 81036 || setting.modelId == 80136 || setting.modelId == 81136)
            {
                if (EntityInfoManager.Instance.dict.TryGetValue(setting.modelId, out EntityInfo eneityInfo))
                {
                    if (IsSpine(eneityInfo) && skeletonAnimation != null && loaded)
                    {
                        skeletonAnimation.Skeleton.SetSlotShowSingle(VenomSlotString1, !isShow);
                        skeletonAnimation.Skeleton.SetSlotShowSingle(VenomSlotString2, isShow);
                    }
                    else
                    {
                        isSetSlotShow = isShow;
                    }
                }
            }
        }

        // 观察形态需要单独调用
        const string VenomSlotString1 = "youshou";
        const string VenomSlotString2 = "youshou2";
        string[] FoxSlotString1 = new string[] { "weiba1", "weiba2", "weiba3", "weiba4" };
        string[] FoxSlotString2 = new string[] { "daweiba1", "daweiba2", "daweiba3", "daweiba4", "daweiba5" };
        /// <summary>
        /// Same pattern for the tail slot groups: FoxSlotString1 slots get !isShow and
        /// FoxSlotString2 slots get isShow.
        /// </summary>
        public override void ShowFoxBDTail(bool isShow)
        {
            if (setting.modelId == 80037 || setting.modelId == 81037 || setting.modelId == 80137 || setting.modelId == 81137)
            {
                if (EntityInfoManager.Instance.dict.TryGetValue(setting.modelId, out EntityInfo eneityInfo))
                {
                    if (IsSpine(eneityInfo) && skeletonAnimation != null && loaded)
                    {
                        skeletonAnimation.Skeleton.SetSlotShow(FoxSlotString1, !isShow);
                        skeletonAnimation.Skeleton.SetSlotShow(FoxSlotString2, isShow);
                    }
                    else
                    {
                        isSetSlotShow = isShow;
                    }
                }
            }
        }

        /// <summary>
        /// 创建克隆的Spine模型
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public GameObject CreateCloneSpine(string name)
        {
            // Builds a new clone that renders with this model's renderer and npcMat under
            // transform.
            return CustomUnityUtils.CloneSpine(name, (MeshRenderer)renderer, npcMat, transform);
        }

        /// <summary>
        /// 克隆一个Spine模型，并且该模型和该类一共用一个材质，比如我在当前实例里面修改材质，克隆体同样会跟着一起改变
        /// 只适用于Spine骨骼动画。
        /// 使用之后回收用 RemoveClone(),而不要直接销毁模型
        /// </summary>
        /// <returns></returns>
        public GameObject CloneSpine(string name)
        {
            if (EntityInfoManager.Instance.dict.TryGetValue(setting.modelId, out EntityInfo eneityInfo))
            {
                if (IsSpine(eneityInfo))
                {
                    if (renderer != null)
                    {
                        // A pooled clone is reset to this model; a new one is built only when the
                        // pool for modelPath is empty.
                        GameObject goClone = FastTposeClonePool.Instance.Pop(modelPath);
                        if (goClone != null)
                        {
                            CustomUnityUtils.ResetCloneSpine(name, (MeshRenderer)renderer, npcMat, transform, goClone);
                        }
                        else
                        {
                            goClone = CreateCloneSpine(name);
                        }
                        // With equipment attached the clone copies the renderer's two shared
                        // materials so the weapon draws too.
                        if (nowEquipId != 0)
                        {
                            CustomUnityUtils.SetSharedMaterials(goClone, (MeshRenderer)renderer);
                        }

                        return goClone;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 动画播放时候切换材质
        /// </summary>
        /// <param name="go"></param>
        public void UpdateCloneSpine(GameObject go)
        {
            // Re-copies the renderer's materials onto the clone; without equipment nothing is
            // done.
            if (nowEquipId != 0)
            {
                CustomUnityUtils.SetSharedMaterials(go, (MeshRenderer)renderer);
            }
        }

        /// <summary>
        ///使用装备
        /// </summary>
        /// <param name="equipId"></param>
        /// <param name="scale"></param>
        public void ChangeEquip(int equipId, float scale)
        {
            // Zero arguments mean reuse the current values: after ChangeEquip(5, 1.2f),
            // ChangeEquip(0, 0f) reattaches equipment 5 at 1.2; with nothing attached before, a
            // zero id returns at once.
            if (equipId == 0 && nowEquipId > 0)
            {
                equipId = nowEquipId;
            }

            if (equipId == 0)
            {
                return;
            }

            if (scale == 0f && nowScale != 0f)
            {
                scale = nowScale;
            }

            if (scale == 0f)
            {
                return;
            }

            if (skeletonAnimation == null)
            {
                return;
            }

            // Clears whatever is bound to the weapon slot before the lookup, so an unknown equipId
            // leaves the slot empty.
            SpineBindingManager.ClearBindingObject(skeletonAnimation, DefSlotName);

            if (!EntityInfoManager.Instance.dict.TryGetValue(equipId, out EntityInfo equipInfo))
            {
                return;
            }

            if (battleMat == null)
            {
                // 为什么基础资源不放主城加载的原因是当前武器动态挂接的材质和之前的英雄模型材质公用，当前模型没切换的时候基础资源从内存中删除的话，会导致切换英雄直接界面模型武器不显示
                // 所以把武器的材质放这边动态创建，伴随整个战斗生命周期一起进行销毁
                Material mat = new Material(CSModelShaderManager.Instance.spineShader);
                mat.renderQueue = 3000;
                mat.name = equipId.ToString();
                battleMat = mat;
            }

            // The weapon texture comes from the equipment's cached spineTexture; the renderer then
            // draws npcMat and battleMat together.
            battleMat.mainTexture = equipInfo.spineTexture;
            Material[] mats = new Material[2];
            mats[0] = npcMat;
            mats[1] = battleMat;
            renderer.sharedMaterials = mats;
            CustomUnityUtils.SetBattleSpineEquip(skeletonAnimation, equipInfo.atlasData, battleMat, equipInfo.spineTexture, DefBindingName, DefSlotName, scale);
            // Recorded only after a successful attach, so later zero-argument calls and new clones
            // see this equipment.
            nowEquipId = equipId;
            nowScale = scale;
        }

        /// <summary>
        /// Sets _AllBrightness to 0.5 on the renderer's materials; CancelUpStarColor puts back
        /// defaultBrightness.
        /// </summary>
        public void CanNotUpStarColor()
        {
            if (renderer != null)
            {
                CustomUnityUtils.UpdateMaterialsFloat(renderer, Name_AllBrightness, 0.5f);
            }
        }

        public void CancelUpStarColor()
        {
            if (renderer != null)
            {
                CustomUnityUtils.UpdateMaterialsFloat(renderer, Name_AllBrightness, defaultBrightness);
            }
        }

        public override string GetCurrentAnimationName()
        {
            return "";
        }

        public override int GetCurrentAnimationFrame()
        {
            return 0;
        }

        public override void SetLoadedCallback(Action callBack)
        {
            loadedCallback = callBack;
        }

        public override void SetNextLoopAnimation(string animName, float nextTime)
        {
            // Any earlier pending switch is dropped, so only the latest request fires.
            RemoveNextLoopAnimTimer();
            // After nextTime the animation starts looping and the timer removes itself.
            Action<object> cb = delegate(object obj){
                SetSpineAnimation(animName,true);
                RemoveNextLoopAnimTimer();
            };

            nextLoopAnimTimer = Game.Logic.TimerManager.Instance.AddTimer(1,nextTime,cb,0);
        }


        /// <summary>
        /// Clears the field so repeated calls do nothing.
        /// </summary>
        void RemoveNextLoopAnimTimer()
        {
            if (nextLoopAnimTimer != null)
            {
                Logic.TimerManager.Instance.RemoveTimer(nextLoopAnimTimer);
                nextLoopAnimTimer = null;
            }
        }

        public override int GetModelId()
        {
            return setting.modelId;
        }
    }
}
