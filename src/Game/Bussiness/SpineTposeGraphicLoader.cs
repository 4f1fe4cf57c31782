/*
 * Builds a Spine character as a UI SkeletonGraphic under a given parent. It loads only the
 * textures, skeleton data and atlas not yet cached on the character's EntityInfo, and caches them
 * there for later instances. The constructor copies the arguments, lists the missing assets and
 * starts Load. Load waits while EntityInfoManager is still loading, then runs SetSpine when the
 * batch loader finishes, or at once when nothing is missing. SetSpine picks a material, creates
 * the graphic and replays requests made before loading (recruit texture and dissolve, loop list,
 * time scale, active flag, queued effects), then invokes the callbacks. Later calls play
 * animations, swap equipment or recruit textures and spawn UIEffectLoader effects, and __delete
 * releases what this instance created.
 */
using LuaInterface;
using System.Collections.Generic;
using Game.Logic;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;
using System;
using UnityEngine.Events;
using Game.Bussiness;
using static Game.BussinessData.DT;

namespace Game.Bussiness
{
    public class SpineTposeGraphicLoader : BaseClass
    {
        public GameObject spine;
        private bool isLoaded = false;
        private Transform parent;
        public int spineId;
        private Action<SpineTposeGraphicLoader> callback;
        /// <summary>
        /// Null means the graphic keeps the anchored position it gets when parented; only x and y
        /// are used when set.
        /// </summary>
        private Vector3? anchoredPos;
        private Vector3 scale;
        private string name;
        private string animationName;
        private int effectSortingOrder;
        private bool isUnscaledTime;
        private bool isRecruitType;
        /// <summary>
        /// Tri-state silhouette request: True tints and freezes in SetSpine, False restores normal
        /// colour and texture, Ignore leaves the graphic untouched.
        /// </summary>
        private OptResult isSilhouette = OptResult.Ignore;
        private bool useSilhouette;
        private Color slihouetteColor;
        private float defaultMix;
        private int useSkinId;
        private bool isFreeze;
        private bool isLoop;

        /// <summary>
        /// Effect ids waiting to be spawned; CreateSpineEffect drains this list only once the spine
        /// object exists.
        /// </summary>
        private List<int> effectIds = new List<int>();
        /// <summary>
        /// One loader per effect id, so a repeated id restarts the existing effect instead of
        /// spawning a second one.
        /// </summary>
        private Dictionary<int, UIEffectLoader> effectLoaders = new Dictionary<int, UIEffectLoader>();

        private UIEffectLoader eqmEffectLoader;
        /// <summary>
        /// Set when SetRecruitTexture or SetRecruitDiss runs before npcMat exists; SetSpine then
        /// replays the stored indices and dissolve value.
        /// </summary>
        private bool RecruitUpdate;
        private int RecruitIndex;
        private int RecruitIndex1;

        private List<AssetBatchElement> resList = new List<AssetBatchElement>();
        private string skinPath;
        private string skeletonDataPath;
        private string atlasDataPath;

        /// <summary>
        /// Polling timer that runs only while EntityInfoManager is still loading; DeleteTimer
        /// removes it.
        /// </summary>
        private Game.Logic.TimerAction loadingTimer;
        /// <summary>
        /// Remembers the last SetActive request so SetSpine can apply it to a spine object created
        /// later.
        /// </summary>
        private bool active = true;

        private AssetBatchLoader assetLoader;
        //上面为传入参数放这就行，下面变量需要计算
        private SkeletonGraphic skeletonAnimation;
        private SkeletonDataAsset skeletonData;
        private SpineAtlasAsset atlasData;
        private Material npcMat;

        private Texture skin;
        private string uniqueKey;
        /// <summary>
        /// Stays null until SetSpine finishes, which makes PlayAnimation, SetTimeScale and
        /// SetDefaultMix store or skip their work before loading.
        /// </summary>
        private SpineAnimationState animationState;
        private List<string> loopAnimList;
        private int loopAnimIndex;
        /// <summary>
        /// Time scale requested before loading; 0 means nothing is pending.
        /// </summary>
        private float timeScale;
        private Action<SpineTposeGraphicLoader> loadedCallback;
        private float RecruitDiss;
        /// <summary>
        /// Created lazily by PlaySpineLoopAnimation; PlayAnimation clears its listeners, which
        /// stops loop-list sequencing.
        /// </summary>
        private SpineEntryEvent animationStateCompleteEvent;
        private bool isSingleAnim;

        public SpineTposeGraphicLoader(SpineTposeGraphicLoaderArgs args)
        {
            parent = args.parent;
            spineId = args.spineId;
            EntityInfo entityInfo;
            // An unknown id logs and returns before registration and loading, so the instance
            // never builds a graphic.
            if (!EntityInfoManager.Instance.dict.TryGetValue(spineId, out entityInfo))
            {
                PrintUtils.LogError("不存在的Spine角色");
                return;
            }
            callback = args.callback;
            anchoredPos = args.anchoredPos;
            // Without an explicit scale the graphic is scaled by 100 on x and y and by 1 on z.
            scale = args.scale ?? new Vector3(100, 100, 1);
            name = string.IsNullOrEmpty(args.name) ? "Spine" : spineId.ToString();
            animationName = args.defaultActionName;
            effectSortingOrder = args.effectSortingOrder;
            isUnscaledTime = args.unscaledTime;

            isRecruitType = args.isRecruitType;
            isSilhouette = args.isSilhouette;
            useSilhouette = args.useSilhouette;
            slihouetteColor = args.slihouetteColor;
            defaultMix = args.defaultMix;
            useSkinId = args.useSkinId;
            isFreeze = args.isFreeze;
            isSingleAnim = args.isSingleAnim;
            // isLoop is a one-shot flag: the first PlayAnimation call with OptResult.Ignore loops
            // and clears it.
            isLoop = false;
            if (args.isLoop)
            {
                isLoop = args.isLoop;

            }
            RecruitUpdate = false;
            RecruitIndex = 0;
            RecruitIndex1 = 0;

            // All assets of a character live in a folder named after its id, for example
            // "Unit/1001/1001.skel.bytes" for id 1001.
            skinPath = string.Format("Unit/{0}/{1}.png", spineId, spineId);
            skeletonDataPath = string.Format("Unit/{0}/{1}.skel.bytes", spineId, spineId);
            atlasDataPath = string.Format("Unit/{0}/{1}.atlas.txt", spineId, spineId);
            // Only assets missing from the shared EntityInfo cache are queued, so once any
            // instance has loaded this character, later instances load nothing and SetSpine runs
            // at once.
            if (!entityInfo.spineTexture)
            {
                resList.Add(new AssetBatchElement { path = skinPath, type = AssetType.Object });
                // exInfo2 holds the number of extra skin textures; int.Parse throws if it is not
                // an integer.
                int skinNumber = int.Parse(entityInfo.exInfo2);
                if (skinNumber > 0)
                {
                    for (int i = 1; i <= skinNumber; i++)
                    {
                        // Skin ids are the character id times ten plus the skin number: id 1001
                        // with exInfo2 "2" queues Unit/1001/10011.png and Unit/1001/10012.png.
                        int skinId = spineId * 10 + i;
                        resList.Add(new AssetBatchElement { path = string.Format("Unit/{0}/{1}.png", spineId, skinId), type = AssetType.Object });
                    }
                }
            }
            if (entityInfo.skeletonData == null)
            {
                resList.Add(new AssetBatchElement { path = skeletonDataPath, type = AssetType.Object });
            }
            if (entityInfo.atlasData == null)
            {
                resList.Add(new AssetBatchElement { path = atlasDataPath, type = AssetType.Object });
            }

            active = true;
            uniqueKey = ToString();
            // Registration lets TotalAssetLoaderManager.DestroyAllLoader delete this loader;
            // __delete unregisters it.
            TotalAssetLoaderManager.RegisterOtherLoader(this);
            // When nothing needs loading, SetSpine, including the callbacks, runs before the
            // constructor returns.
            LoadSpine();
        }

        /// <summary>
        /// Releases the batch loader, the spine object, the atlas asset, each effect loader and the
        /// equipment effect, then stops any pending timer.
        /// </summary>
        protected override void __delete()
        {
            TotalAssetLoaderManager.UnRegisterOtherLoader(this);
            if (this.assetLoader != null)
            {
                this.assetLoader.DeleteMe();
                this.assetLoader = null;
            }
            skin = null;
            if (!BaseUtils.IsUnityNull(spine))
            {
                GameObject.Destroy(spine);
                spine = null;
            }
            // The atlas asset was created by this instance in SetSpine, so it is cleared and
            // destroyed here; the cached TextAsset on EntityInfo stays.
            if (atlasData != null)
            {
                atlasData.Clear();
                GameObject.Destroy(atlasData);
                atlasData = null;
            }

            foreach (KeyValuePair<int, UIEffectLoader> kvp in effectLoaders)
            {
                kvp.Value.DeleteMe();
            }

            if (eqmEffectLoader != null)
            {
                eqmEffectLoader.DeleteMe();
                eqmEffectLoader = null;
            }
            // npcMat is destroyed only in the cases where SetSpine created a new material for this
            // instance; otherwise it is the UIMaterial cached on EntityInfo and shared with other
            // instances.
            if (useSilhouette)
            {
                if (npcMat != null)
                {
                    GameObject.Destroy(npcMat);
                    npcMat = null;
                }
            }
            if (useSkinId!=0 || isRecruitType)
            {
                if (npcMat)
                {
                    GameObject.Destroy(npcMat);
                    npcMat = null;
                }
            }
            this.DeleteTimer();
            this.parent = null;
        }

        /// <summary>
        /// Drops any earlier batch loader before starting again so a reload does not leave two
        /// loaders running.
        /// </summary>
        private void LoadSpine()
        {
            if (this.assetLoader != null)
            {
                this.assetLoader.DeleteMe();
                this.assetLoader = null;
            }
            Load();
        }

        private void DeleteTimer()
        {
            if (this.loadingTimer != null)
            {
                Game.Logic.TimerManager.Instance.RemoveTimer(loadingTimer);
                this.loadingTimer = null;
            }
        }

        /// <summary>
        /// Polling callback; once EntityInfoManager stops loading, the timer is removed before Load
        /// so it fires no further retries.
        /// </summary>
        void CheckAllDataComplete(object obj)
        {
            if (!EntityInfoManager.Instance.allLoading)
            {
                this.DeleteTimer();
                Load();
            }
        }

        private void Load()
        {
            if (EntityInfoManager.Instance.allLoading)
            {
                // Polls with a 0.016-second interval until EntityInfoManager finishes loading,
                // retrying through CheckAllDataComplete.
                this.loadingTimer = Game.Logic.TimerManager.Instance.AddTimer(0, 0.016f, CheckAllDataComplete);
            }
            else
            {
                if (this.resList.Count > 0)
                {
                    this.assetLoader = new AssetBatchLoader();
                    // SetSpine runs when the whole batch has loaded and pops each asset from this
                    // loader.
                    this.assetLoader.AddListener(SetSpine);
                    this.assetLoader.LoadAll(this.resList);
                }
                else
                {
                    SetSpine();
                }
            }
        }

        /// <summary>
        /// Completes loading: fills the EntityInfo caches, builds the SkeletonGraphic, applies
        /// requests made before loading, parents the graphic and fires the callbacks.
        /// </summary>
        private void SetSpine()
        {
            // If the parent was destroyed meanwhile, or the character is gone, the instance only
            // marks itself loaded and builds nothing.
            if (BaseUtils.IsUnityNull(parent))
            {
                isLoaded = true;
                return;
            }
            EntityInfo entityInfo;
            bool isHave = EntityInfoManager.Instance.dict.TryGetValue(spineId, out entityInfo);
            if (isHave == false)
            {
                isLoaded = true;
                return;
            }

            // The first instance to load this character takes the popped textures, raises their
            // reference counts and caches them on EntityInfo, base texture in spineTexture and
            // extra skins in skins under the spineId*10+n ids.
            if (entityInfo.spineTexture == null)
            {
                skin = (Texture)this.assetLoader.Pop(skinPath);
                AssetMgrProxy.Instance.IncreaseReferenceCount(skinPath);
                entityInfo.spineTexture = skin;
                int skinNumber = int.Parse(entityInfo.exInfo2);
                if (skinNumber > 0)
                {
                    for (int i = 1; i <= skinNumber; i++)
                    {
                        int skinId = spineId * 10 + i;
                        string skinSubPath = string.Format("Unit/{0}/{1}.png", spineId, skinId);
                        AssetMgrProxy.Instance.IncreaseReferenceCount(skinSubPath);
                        Texture subSkin = (Texture)this.assetLoader.Pop(skinSubPath);
                        EntityInfoManager.Instance.dict[spineId].skins[skinId] = subSkin;
                    }
                }
            }
            else
            {
                skin = entityInfo.spineTexture;
            }
            // A selected skin replaces the base texture; the lookup uses the same spineId*10+n id,
            // for example 10012 for skin 2 of character 1001.
            if (useSkinId != 0)
            {
                EntityInfoManager.Instance.dict[spineId].skins.TryGetValue(useSkinId, out skin);
            }

            Material material = null;
            Game.BussinessData.SpineData.SpineInfo spineInfo;
            bool flag = Game.BussinessData.DT.SpineData.data_get_spine.TryGetValue(spineId, out spineInfo);
            bool isHightlight = false;
            // Characters whose spine table entry has is_high_light equal to 1 are built with the
            // extra additive highlight material and shader.
            if (flag && spineInfo.is_high_light == 1)
            {
                isHightlight = true;
            }
            // Material choice: with useSilhouette, recruit uses the scene shader, a True
            // silhouette the silhouette shader and everything else the plain graphic shader.
            // Without it, a skin id or recruit type gets a new material of its own. Otherwise the
            // UIMaterial cached on EntityInfo is shared, created on first use.
            if (useSilhouette)
            {
                if (isRecruitType)
                {
                    material = new Material(CSModelShaderManager.Instance.SpineGraphicSceneShader);
                }
                else if (isSilhouette == OptResult.True)
                {
                    material = new Material(CSModelShaderManager.Instance.SpineSkeletonGraphicSilhouette);
                }
                else
                {
                    material = new Material(CSModelShaderManager.Instance.SpineGraphicShader);
                }
            }
            else
            {
                if (useSkinId != 0)
                {
                    material = new Material(CSModelShaderManager.Instance.SpineGraphicShader);
                }
                else if (isRecruitType)
                {
                    material = new Material(CSModelShaderManager.Instance.SpineGraphicSceneShader);
                }
                else if (entityInfo.UIMaterial)
                {
                    material = entityInfo.UIMaterial;
                }
                else
                {
                    if (isRecruitType)
                    {
                        material = new Material(CSModelShaderManager.Instance.SpineGraphicSceneShader);
                    }
                    else
                    {
                        material = new Material(CSModelShaderManager.Instance.SpineGraphicShader);
                    }
                    entityInfo.UIMaterial = material;
                }
            }

            TextAsset skeletonData = entityInfo.skeletonData;
            TextAsset atlasData = entityInfo.atlasData;
            int spineAtlasId = spineId;
            // Skeleton and atlas text follow the same cache rule as the textures: popped,
            // reference-counted and stored on EntityInfo by the first instance.
            if (!skeletonData)
            {
                AssetMgrProxy.Instance.IncreaseReferenceCount(skeletonDataPath);    //记录骨骼引用
                skeletonData = (TextAsset)this.assetLoader.Pop(skeletonDataPath);
                entityInfo.skeletonData = skeletonData;
            }
            if (!atlasData)
            {
                AssetMgrProxy.Instance.IncreaseReferenceCount(atlasDataPath);    //记录altas引用
                atlasData = (TextAsset)this.assetLoader.Pop(atlasDataPath);
                entityInfo.atlasData = atlasData;
                // The atlas is also handed to EntityInfoManager.CacheSpineAtlas after it is stored
                // on EntityInfo.
                EntityInfoManager.Instance.CacheSpineAtlas(entityInfo);
            }

            GameObject gameObject = null;
            SkeletonGraphic skeletonAnimation = null;
            SkeletonDataAsset skeletonDataAsset = null;
            SpineAtlasAsset atlasDataAsset = null;
            Material uiSpineGraphMatAdditive = null;
            // The single-animation builders, which take animationName, are used only when this
            // instance asks for them and Define.USE_SINGLE_SPINE_ANIM is on; each branch also has
            // a highlight variant.
            if (isSingleAnim && Define.USE_SINGLE_SPINE_ANIM)
            {
                if (isHightlight)
                {
                    Material highlightMat = CSModelShaderManager.Instance.uiSpineGraphicMatAdditive;
                    Shader highlightShader = CSModelShaderManager.Instance.SpineSkeletonPMAAdditive;
                    CustomUnityUtils.CreateSingleAnimSkeletonGraphicWithHighLight(skeletonData, atlasData, material, highlightMat, highlightShader, spineAtlasId, (Texture2D)skin, animationName,
                                                                     out gameObject, out skeletonAnimation, out skeletonDataAsset, out atlasDataAsset, out uiSpineGraphMatAdditive);
                }
                else
                {
                    CustomUnityUtils.CreateSingleAnimSkeletonGraphic(skeletonData, atlasData, material, (Texture2D)skin, animationName, out gameObject, out skeletonAnimation, out skeletonDataAsset, out atlasDataAsset);
                }
            }
            else
            {
                if (isHightlight)
                {
                    Material highlightMat = CSModelShaderManager.Instance.uiSpineGraphicMatAdditive;
                    Shader highlightShader = CSModelShaderManager.Instance.SpineSkeletonPMAAdditive;
                    CustomUnityUtils.CreateSkeletonGraphicWithHighLight(skeletonData, atlasData, material, highlightMat, highlightShader, spineAtlasId
                                                                , (Texture2D)skin, out gameObject, out skeletonAnimation, out skeletonDataAsset, out atlasDataAsset, out uiSpineGraphMatAdditive);
                }
                else
                {
                    CustomUnityUtils.CreateSkeletonGraphic(skeletonData, atlasData, material, (Texture2D)skin, out gameObject, out skeletonAnimation, out skeletonDataAsset, out atlasDataAsset);
                }
            }
            this.skeletonData = skeletonDataAsset;
            this.atlasData = atlasDataAsset;
            // npcMat must be set before the recruit replay below, since SetRecruitTexture and
            // SetRecruitDiss queue again while npcMat is missing.
            this.npcMat = material;
            //入队出队特殊处理,不能删除
            if (this.RecruitUpdate)
            {
                this.RecruitUpdate = false;
                SetRecruitTexture(this.RecruitIndex, this.RecruitIndex1);
                SetRecruitDiss(this.RecruitDiss);
            }
            if (this.isUnscaledTime)
            {
                skeletonAnimation.UnscaledTime = isUnscaledTime;
            }
            // The field must be set before the equipment and slot setup, which read
            // skeletonAnimation.
            this.skeletonAnimation = skeletonAnimation;
            // For this single character id, the mesh generator settings are changed through
            // SetSpineSetting.
            if (spineId == 302400)
            {
                CustomUnityUtils.SetSpineSetting(skeletonAnimation.MeshGenerator, false, 0, false);
            }
            SetHeroDefaultEquip();   //默认设置、恢复装备      
            SetHeroDefaultSkinsInfo();
            // animationState must be set before SetDefaultMix and the animation calls below, which
            // do nothing while it is null.
            this.animationState = skeletonAnimation.AnimationState;
            if (this.defaultMix != 0)
            {
                this.SetDefaultMix(this.defaultMix);
            }
            if (this.animationState != null)
            {
                // A loop list set before loading takes priority; otherwise the remembered or
                // default animation plays.
                if (this.loopAnimList != null)
                {
                    this.PlaySpineLoopAnimation();
                }
                else
                {
                    this.PlayAnimation(null, OptResult.Ignore);
                }
                // Replays a time scale that SetTimeScale stored while the graphic did not exist
                // yet.
                if (this.timeScale != 0f)
                {
                    this.SetTimeScale(this.timeScale);
                }
            }
            RectTransform rectTransform = gameObject.transform as RectTransform;
            // Parents with worldPositionStays false so the graphic keeps its local layout under
            // the UI parent.
            rectTransform.SetParent(parent, false);
            CustomUnityUtils.SetLocalScale(rectTransform, scale.x, scale.y, scale.z);
            if (anchoredPos != null)
            {
                Vector2 pos = anchoredPos.Value;
                CustomUnityUtils.SetAnchoredPosition(rectTransform, pos.x, pos.y);
            }
            spine = gameObject;
            spine.SetActive(active);
            if (Game.Logic.DebugUtils.IS_DEBUG)
            {
                spine.name = name;
            }
            // Spawns effects queued before loading; it must follow the assignment to spine,
            // because CreateSpineEffect does nothing while spine is null.
            CreateSpineEffect();
            if (isSilhouette != OptResult.Ignore)
            {
                if (isSilhouette == OptResult.True)
                {
                    SetSilhouette(slihouetteColor, true);
                }
                else
                {
                    ResetSilhouette();
                }
            }
            // Freezing runs after the silhouette step, so it also overrides the time scale of 1
            // that ResetSilhouette sets.
            if (isFreeze)
            {
                skeletonAnimation.timeScale = 0;
            }
            // Every asset has been popped by now, so the batch loader is released before the
            // callbacks run.
            if (this.assetLoader != null)
            {
                this.assetLoader.DeleteMe();
                this.assetLoader = null;
            }
            if (callback != null)
            {
                callback(this);
            }
            if (loadedCallback != null)
            {
                loadedCallback(this);
            }
            // isLoaded is set last, so ResetSpineLoopAnimation does nothing while the callbacks
            // run.
            isLoaded = true;
        }

        /// <summary>
        /// The equipment table entry under key 1 is the default weapon id; 0 means no weapon is
        /// attached.
        /// </summary>
        private void SetHeroDefaultEquip()
        {
            Dictionary<int, int> equipItem;
            if (BattleDefine.HeroEquipInfo.TryGetValue(spineId, out equipItem))
            {
                if (equipItem[1] != 0)
                {
                    SetEquip(equipItem[1]);
                }
            }
        }
        /// <summary>
        /// Slot names in entry 0 are shown and those in entry 1 are hidden.
        /// </summary>
        private void SetHeroDefaultSkinsInfo()
        {
            Dictionary<int, string[]> slotItem;
            if (BattleDefine.HeroUISkinsInfo.TryGetValue(spineId, out slotItem))
            {
                CustomUnityUtils.SetSlotShow(skeletonAnimation.Skeleton, slotItem[0], true);
                CustomUnityUtils.SetSlotShow(skeletonAnimation.Skeleton, slotItem[1], false);
            }
        }
        private void ClearHeroDefaultEquip()
        {
            Dictionary<int, int> equipItem;
            if (BattleDefine.HeroEquipInfo.TryGetValue(spineId, out equipItem))
            {
                ClearEquip("bp_weapon");
            }
        }

        /// <summary>
        /// Tints the whole graphic with one colour; freeze stops the animation by setting its time
        /// scale to 0.
        /// </summary>
        private void SetSilhouette(Color color, bool freeze)
        {
            skeletonAnimation.color = color;

            skeletonAnimation.timeScale = freeze ? 0 : 1;
        }

        /// <summary>
        /// Puts back the figure's own texture (base or selected skin), which recruit texture swaps
        /// may have replaced on npcMat.
        /// </summary>
        private void ResetSilhouette()
        {
            // Restores white tint and normal speed before putting the texture back.
            skeletonAnimation.color = new Color(1, 1, 1, 1);
            skeletonAnimation.timeScale = 1;
            EntityInfo entityInfo;
            if (EntityInfoManager.Instance.dict.TryGetValue(spineId, out entityInfo))
            {
                npcMat.SetTexture("_MainTex", useSkinId != 0 ? skin : entityInfo.spineTexture);
            }
        }

        /// <summary>
        /// A skin config id of 0, or one missing from the weapon table, falls back to
        /// KvData.DefaultBattleWeaponId.
        /// </summary>
        public void SetBattleRoleEquip(int skinConfigId, string bindingName = "weapon", string slotName = "bp_weapon")
        {
            int id = KvData.DefaultBattleWeaponId;
            if (skinConfigId != 0)
            {
                Game.BussinessData.SkinData.WeaponInfo roleWeaponEquipInfo;
                if (Game.BussinessData.DT.SkinData.data_get_weapon.TryGetValue(skinConfigId, out roleWeaponEquipInfo))
                {
                    id = roleWeaponEquipInfo.battle_skin_id;
                }
            }
            SetEquip(id, bindingName, slotName);
        }
        /// <summary>
        /// Null or empty names fall back to the "weapon" binding and "bp_weapon" slot. The
        /// equipment id is looked up as its own EntityInfo, and an unknown id attaches nothing.
        /// </summary>
        private void SetEquip(int id, string bindingName = null, string slotName = null)
        {
            if (string.IsNullOrEmpty(bindingName))
            {
                bindingName = "weapon";
            }
            if (string.IsNullOrEmpty(slotName))
            {
                slotName = "bp_weapon";
            }
            EntityInfo entityInfo;
            bool isHave = EntityInfoManager.Instance.dict.TryGetValue(id, out entityInfo);
            if (isHave)
            {
                Material material = null;
                // Equipment shares its EntityInfo's cached UIMaterial, creating and caching one on
                // first use.
                if (entityInfo.UIMaterial)
                {
                    material = entityInfo.UIMaterial;
                }
                else
                {
                    material = new Material(CSModelShaderManager.Instance.SpineGraphicShader);
                    entityInfo.UIMaterial = material;
                }
                CustomUnityUtils.SetSpineEquip(skeletonAnimation, entityInfo.atlasData, material, (Texture2D)entityInfo.spineTexture, bindingName, slotName);
            }
        }

        //清理spine的挂点
        private void ClearEquip(string slotName)
        {
            if (skeletonAnimation != null)
            {
                SpineBindingManager.ClearBindingObjectUI(skeletonAnimation, slotName);
            }
        }

        /// <summary>
        /// Gives the recruit material two textures: index selects _MainTex and index1 _NextTex,
        /// with 0 meaning the base texture and n meaning skin spineId*10+n. Before npcMat exists,
        /// the indices are stored for SetSpine to replay.
        /// </summary>
        private void SetRecruitTexture(int index, int index1)
        {
            if (isRecruitType)
            {
                if (!npcMat)
                {
                    this.RecruitIndex = index;
                    this.RecruitIndex1 = index1;
                    this.RecruitUpdate = true;
                    return;
                }
                else
                {
                    if (index == 0)
                    {
                        npcMat.SetTexture("_MainTex", EntityInfoManager.Instance.dict[spineId].spineTexture);
                    }
                    else
                    {
                        int skinId = spineId * 10 + index;
                        npcMat.SetTexture("_MainTex", EntityInfoManager.Instance.dict[spineId].skins[skinId]);
                    }
                    if (index1 == 0)
                    {
                        npcMat.SetTexture("_NextTex", EntityInfoManager.Instance.dict[spineId].spineTexture);
                    }
                    else
                    {
                        int skinId1 = spineId * 10 + index1;
                        npcMat.SetTexture("_NextTex", EntityInfoManager.Instance.dict[spineId].skins[skinId1]);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the recruit material's _Diss value, or stores it for SetSpine when npcMat does not
        /// exist yet; non-recruit instances ignore it.
        /// </summary>
        private void SetRecruitDiss(float value)
        {
            if (isRecruitType)
            {
                if (!npcMat)
                {
                    this.RecruitDiss = value;
                    this.RecruitUpdate = true;
                    return;
                }
                else
                {
                    npcMat.SetFloat("_Diss", value);
                }
            }
        }

        /// <summary>
        /// Only stores the list and restarts at its first entry; playback starts in SetSpine or
        /// through ResetSpineLoopAnimation.
        /// </summary>
        public void SetSpineLoopAnimation(List<string> loopAnimList)
        {
            this.loopAnimList = loopAnimList;
            this.loopAnimIndex = 0;
        }

        /// <summary>
        /// Takes a TrackEntry so it can be used directly as a Spine event listener; before loading
        /// it does nothing.
        /// </summary>
        public void ResetSpineLoopAnimation(TrackEntry obj = null)
        {
            if (isLoaded)
            {
                this.loopAnimIndex = 0;
                this.PlaySpineLoopAnimation();
            }
        }

        /// <summary>
        /// Plays the current list entry, then re-adds itself as the complete listener. The listener
        /// is added after PlayAnimation because PlayAnimation removes all listeners. The index
        /// wraps: with three names the order is 0, 1, 2, 0. An empty list plays nothing and adds no
        /// listener.
        /// </summary>
        private void PlaySpineLoopAnimation(TrackEntry entry = null)
        {
            if (this.animationStateCompleteEvent == null)
            {
                this.animationState.CreateCompleteEvent();
                this.animationStateCompleteEvent = this.animationState.CompleteEvent;
            }
            this.animationStateCompleteEvent.RemoveAllListeners();
            if (this.loopAnimIndex >= 0 && loopAnimList.Count > this.loopAnimIndex)
            {
                string animName = this.loopAnimList[this.loopAnimIndex];
                this.PlayAnimation(animName);
                this.animationStateCompleteEvent.AddListener(this.PlaySpineLoopAnimation);
                this.loopAnimIndex = this.loopAnimIndex + 1 < this.loopAnimList.Count ? this.loopAnimIndex + 1 : 0;
            }

        }

        /// <summary>
        /// A null or empty name replays the remembered animationName, or "stand" if none is set; a
        /// given name becomes the new remembered one. Clearing the complete listeners stops any
        /// loop-list sequence.
        /// </summary>
        public void PlayAnimation(string animName = null, OptResult isLoop = OptResult.Ignore)
        {
            if (this.animationStateCompleteEvent != null)
            {
                this.animationStateCompleteEvent.RemoveAllListeners();
            }
            if (!string.IsNullOrEmpty(animName))
            {
                animationName = animName;
            }
            else
            {
                animName = string.IsNullOrEmpty(animationName) ? "stand" : animationName;
            }
            if (isLoop == OptResult.Ignore)
            {
                if (this.isLoop)
                {
                    isLoop = OptResult.True;
                    this.isLoop = false;
                }
            }
            if (animationState != null)
            {
                // These names always loop; others loop only when asked or when the one-shot isLoop
                // flag was consumed above.
                bool b = isLoop == OptResult.True || animName == "move" || animName == "stand" || animName == "stand_loop" || animName == "stand1";
                animationState.SetAnimationByName(0, animName, b);
                // "trick_show" spawns its mapped effect, if the character has one, and removes the
                // weapon; any other animation reattaches the default weapon.
                if (animName == "trick_show")
                {
                    int effectId;
                    if (Game.BussinessData.SpineDefine.dicSpineTrickShowEffect.TryGetValue(spineId, out effectId))
                    {
                        this.effectIds.Add(effectId);
                        this.CreateSpineEffect();
                    }
                    ClearHeroDefaultEquip();
                }
                else
                {
                    SetHeroDefaultEquip();
                }
            }
        }

        /// <summary>
        /// For an id whose loader already exists, turning it off and on restarts the effect; new
        /// ids get a loader parented to the spine object with this instance's sorting order.
        /// </summary>
        private void CreateSpineEffect()
        {
            if (spine != null)
            {
                for (int i = 0; i < effectIds.Count; ++i)
                {
                    var effectId = effectIds[i];
                    UIEffectLoader loader;
                    if (effectLoaders.TryGetValue(effectId, out loader))
                    {
                        loader.SetActive(false);
                        loader.SetActive(true);
                    }
                    else
                    {
                        var setting = new UIEffectLoaderSetting()
                        {
                            effectId = effectId,
                            parent = spine.transform,
                            sorterOrder = effectSortingOrder,
                            active = OptResult.True,
                        };
                        loader = new UIEffectLoader(setting);
                        loader.Load();
                        effectLoaders[effectId] = loader;
                    }
                }
                // The queue is cleared only when spine exists, so ids added before loading wait
                // for SetSpine.
                effectIds.Clear();
            }
        }

        /// <summary>
        /// Applies the speed at once when the graphic exists and clears the stored value; otherwise
        /// stores it for SetSpine.
        /// </summary>
        public void SetTimeScale(float speed)
        {
            if (this.animationState != null)
            {
                this.animationState.TimeScale = speed;
                this.timeScale = 0f;
                return;
            }
            this.timeScale = speed;
        }


        private void SetActive(bool flag)
        {
            active = flag;
            if (spine)
            {
                spine.SetActive(flag);
            }
        }

        /// <summary>
        /// Sets the default crossfade duration between animations on the animation state's data;
        /// before loading it does nothing.
        /// </summary>
        private void SetDefaultMix(float value)
        {
            if (this.animationState != null)
            {
                this.animationState.Data.DefaultMix = value;
            }
        }
    }
}
