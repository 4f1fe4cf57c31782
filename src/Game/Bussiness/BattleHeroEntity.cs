/*
 * Drives one hero unit on the battle board, from config lookup to model loading, animation,
 * rotation, removal and per-hero combat modifiers. The constructor resolves the hero config and
 * the model, skin and animation ids. Create takes pooled bound objects and starts LoadTpose, and
 * OnTposeLoaded finishes setup once the model arrives: animation-name cache, pending model swap,
 * bound effects, skin, appearance and transform. ChangeTpose keeps the current model as lastTpose
 * and reloads, so each swap returns through OnTposeLoaded, which deletes the previous model.
 * UpdateLogic runs timers and the deferred stand animation, UpdateMoveRender snaps position on the
 * first call and then only turns, and PlayAnim filters requests by entity state before dispatching
 * on the model's render type.
 */
using System;
using Game.Logic;
using System.Collections.Generic;
using Game.BussinessData;
using LuaInterface;
using UnityEngine;
using DG.Tweening;

namespace Game.Bussiness
{
    public class BattleHeroEntity : BattleBaseEntity
    {
        /// <summary>
        /// Local positions for the main spine body (index 0) and its clones, keyed by hero step 1
        /// to 4; array length is the body count, so step 3 has three bodies and step 4 has one.
        /// UpdateTposeTransform indexes this with entityData.step directly, so a step outside 1..4
        /// throws KeyNotFoundException there.
        /// </summary>
        static public Dictionary<int, Vector3[]> dicStepSpinePosData = new Dictionary<int, Vector3[]>()
        {
            [1] = new Vector3[]{
                new Vector3{ x = 0, y = 0.08f, z = 0},
            },
            [2] = new Vector3[]{
                new Vector3{ x = -0.53f, y = 0.08f, z = 0},
                new Vector3{ x = 0.53f, y = 0.08f, z = -0.01f},
            },
            [3] = new Vector3[]{
                new Vector3{ x = 0, y = 0.81f, z = 0},
                new Vector3{ x = -0.53f, y = -0.01f, z = -0.01f},
                new Vector3{ x = 0.53f, y = -0.01f, z = -0.02f},
            },
            [4] = new Vector3[]{
                new Vector3{ x = 0, y = -0.04f, z = 0},
            },
        };
        /// <summary>
        /// Shadow positions matching dicStepSpinePosData body for body. UpdateTposeTransform uses x
        /// as is, adds the hero shadow Y offset (in thousandths) to y and tposeOffsetZ to z.
        /// </summary>
        static private Dictionary<int, Vector3[]> dicShadowPosData = new Dictionary<int, Vector3[]>()
        {
            [1] = new Vector3[]{
                new Vector3{ x = 0, y = 0, z = 0.08f},
            },
            [2] = new Vector3[]{
                new Vector3{ x = -0.33f, y = 0, z = 0.08f},
                new Vector3{ x = 0.33f, y = 0, z = 0.08f},
            },
            [3] = new Vector3[]{
                new Vector3{ x = 0, y = 0, z = 0.86f},
                new Vector3{ x = -0.33f, y = 0, z = 0.04f},
                new Vector3{ x = 0.33f, y = 0, z = 0.04f},
            },
            [4] = new Vector3[]{
                new Vector3{ x = 0, y = 0, z = 0.02f},
            },
        };
        /// <summary>
        /// Per-step effect offset, keyed 1 to 4 like the position tables above.
        /// </summary>
        static public Dictionary<int, Vector3> dicStepEffectPosData = new Dictionary<int, Vector3>()
        {
            [1] = new Vector3{ x = 0, y = 0, z = 1.2f },
            [2] = new Vector3{ x = 0, y = 0, z = 1.2f },
            [3] = new Vector3{ x = 0, y = 0, z = 1.2f },
            [4] = new Vector3{ x = 0, y = 0, z = 1.5f },
        };
        /// <summary>
        /// Assigned only through SetRenderer; OnBattleOver re-enables it when set.
        /// </summary>
        protected UnityEngine.Renderer renderer;
        /// <summary>
        /// True only for one specific baseId; makes PlayAnim's spine path treat every clip as
        /// looping.
        /// </summary>
        private bool isLoopAnim;
        /// <summary>
        /// Single pooled vector reused by GetHeroPos, so each call overwrites what the previous
        /// call returned; __delete hands it back to the VInt3 pool when pooling is on.
        /// </summary>
        private VInt3 heroPos = VInt3.Pop(0, 0, 0);
        /// <summary>
        /// Effect ids queued by ChangeTpose and consumed by CreateBindEffect after the next model
        /// load, so each queued id is played once.
        /// </summary>
        private List<int> bindEffectIdList = new List<int>();
        /// <summary>
        /// Buff effects collected before a model swap and replayed by CreateBindEffect once the new
        /// model is in place.
        /// </summary>
        private List<EffectBase> resetEffectList = new List<EffectBase>();
        private bool isPvp;
        private bool isSingle;
        private bool isCop;
        private bool isCooperateOpposite;
        /// <summary>
        /// Extra spine bodies cloned for step 2 and 3 spine heroes; rebuilt on each
        /// UpdateTposeTransform and mirrored, shown or hidden together with the main renderer.
        /// </summary>
        private List<GameObject> cloneSpineObjs;
        /// <summary>
        /// Pooled empty object's transform placed under tposeTransform in Create; the loaded model
        /// is parented here, and the placement and zero-scale tweens scale and move it.
        /// </summary>
        public Transform tposeRootTransform;
        /// <summary>
        /// Model change requested while a load is in flight; OnTposeLoaded consumes it once and
        /// starts another ChangeTpose instead of finishing setup.
        /// </summary>
        private ChangeTposeDataParam changeTposeData;
        /// <summary>
        /// Previous model kept while its replacement loads; at most one is held, because both
        /// ChangeTpose and OnTposeLoaded cancel and delete an existing one first.
        /// </summary>
        private BaseTpose lastTpose;
        /// <summary>
        /// Accumulated crit spend modifier per skill id; missing ids read as 0.
        /// </summary>
        private Dictionary<int, int> dicSkillSpendCrit = new Dictionary<int, int>();
        /// <summary>
        /// Crit bonus per target entity state, summed over all changes for that state.
        /// </summary>
        private Dictionary<int, int> dicTargetEntityStateAppendCrit = new Dictionary<int, int>();
        /// <summary>
        /// Per-mille crit ratio per target entity state, read by
        /// GetTargetEntityStateAppendCritPermilRatio.
        /// </summary>
        private Dictionary<int, int> dicTargetEntityStateAppendCritPermilRatio = new Dictionary<int, int>();
        /// <summary>
        /// Crit bonus keyed by buff sign type; consulted only when no entity-state bonus applies.
        /// </summary>
        private Dictionary<int, int> dicTargetEntityBuffStateAppendCrit = new Dictionary<int, int>();
        /// <summary>
        /// Damage attribute type chosen per skill; unknown skills read as HeroDmgType.none.
        /// </summary>
        private Dictionary<int, BattleDefine.HeroDmgType> dicSkillDmgAttrType = new Dictionary<int, BattleDefine.HeroDmgType>();
        /// <summary>
        /// Skill ids that always crit; a set, so repeated additions have no extra effect.
        /// </summary>
        private HashSet<int> dicCertainCritSkill = new HashSet<int>();
        /// <summary>
        /// Destroyed in __delete when set.
        /// </summary>
        private CSLeanBase zeroScaleHeroAction;
        /// <summary>
        /// Running placement tween sequence; RemovePlaceAction destroys it and clears the field.
        /// </summary>
        private CSLeanBase tweenPlaceAction;
        /// <summary>
        /// Running shrink-to-zero tween; cleared by its own completion callback or by __delete.
        /// </summary>
        private CSLeanBase zeroScaleAction;
        /// <summary>
        /// False until the first UpdateMoveRender call snaps the transform to its target position;
        /// after that only rotation is applied there.
        /// </summary>
        protected bool firstUpdate = false;
        protected bool notMove;
        /// <summary>
        /// Per-mille damage factor where 0 means unset and reads as 1000.
        /// </summary>
        private int heroExtraDmgFactor;
        public Dictionary<int, int> dicBuffTotalDmgFactor = new Dictionary<int, int>();
        private HeroInfo config;
        private HeroEntityData currentEntityData;
        /// <summary>
        /// Merge skill list set from outside; when non-null it overrides the config lists in
        /// GetMergeSkillIds.
        /// </summary>
        private List<int> tempMergeSkillIds;
        /// <summary>
        /// Model id resolved at construction, kept while modelId itself can be changed by
        /// ChangeTpose.
        /// </summary>
        public int initModelId;
        private int initAnimId;
        /// <summary>
        /// Maps a requested animation name to the clip actually played; PlayAnim looks it up by the
        /// logical name in every render path.
        /// </summary>
        private Dictionary<string, string> changeAnims;
        /// <summary>
        /// Weapon and appearance values reapplied to the model by CheckAppearanceParams whenever
        /// they change or a model finishes loading.
        /// </summary>
        private Dictionary<string, DynamicValueInfo> appearanceParams = new Dictionary<string, DynamicValueInfo>();
        /// <summary>
        /// Stacked buff contributions per unit id, created lazily by FixBuffValue.
        /// </summary>
        private Dictionary<int, HeroFixElement> dicHeroFixList;
        /// <summary>
        /// Animation names per model id, shared by every hero entity and filled on the first load
        /// of each model; PlayAnim checks requested names against it under the version gate.
        /// </summary>
        static private Dictionary<int, HashSet<String>> dicModelAnimName = new Dictionary<int, HashSet<string>>();

        /// <summary>
        /// Resolves config from baseId and asserts it exists, then picks model, skin and animation
        /// ids through BattleUtils.GetHeroResourceData and records the battle type flags that
        /// GetMergeSkillIds branches on.
        /// </summary>
        public BattleHeroEntity(EntityData entityData)
            : base(entityData)
        {
            boundPoolKey = "unit_bound";
            this.currentEntityData = entityData as HeroEntityData;
            var heroData = BattleBaseEntity.battleConfigProxy.Get_HeroData_data_get_base(currentEntityData.baseId);
            AssertExUtils.IsNotNull(heroData, "英雄配置不存在[{0}]", currentEntityData.baseId);
            currentEntityData.config = heroData;
            this.config = heroData;
            // Config stores the effect scale in thousandths, so 1200 becomes 1.2.
            this.effectScale = heroData.effect_scale * 0.001f;
            // Z offset for the shadow and shadow positions; flip battles use -0.4 instead of 0.3.
            this.tposeOffsetZ = 0.3f;
            if (battleProxy.IsFlipBattle())
            {
                this.tposeOffsetZ = -0.4f;
            }
            dicSkillExtraDmgFactor = new Dictionary<int, int>();
            // First integer of a constant table entry, compared with the hero's step below.
            int NBBaseId = DT.BattleData.data_chess_const[11].GetArrayInt()[0]; 
            var temp = (HeroEntityData)entityData;
            // && binds tighter than ||, so this is true when the step equals that constant, when
            // the baseId is 30036 at step 2, or when isNBDog is set; the flag changes which
            // resources GetHeroResourceData returns.
            var specialHero = entityData.step == NBBaseId || entityData.baseId == 30036 && entityData.step == 2 || temp.isNBDog;
            BattleUtils.GetHeroResourceData(heroData, GetRoleAttr(), specialHero, out modelId, out skinId, out animId); ;
            this.initModelId = modelId;
            this.initSkinId = skinId;
            this.initAnimId = animId;
            // Forces looped spine playback in PlayAnim for this one baseId.
            this.isLoopAnim = entityData.baseId == 20004;
            this.isPvp = battleProxy.battleType == BattleDefine.BattleType.pvp;
            this.isSingle = battleProxy.battleType == BattleDefine.BattleType.single;
            this.isCop = battleProxy.battleType == BattleDefine.BattleType.cooperate;
        }
        /// <summary>
        /// Tears down in dependency order: tweens and the pending old model go first, pooled bound
        /// objects are returned, and base cleanup runs last.
        /// </summary>
        protected override void __delete()
        {
            // heroPos is only returned to the pool when pooling is enabled; otherwise the field is
            // kept.
            if (BattleDefine.isUseVIntPool)
            {
                VInt3.Push(heroPos);
                heroPos = null;
            }
            RemovePlaceAction();
            if (this.lastTpose != null)
            {
                TposeManager.Instance.CancelTpose(lastTpose);
                lastTpose.DeleteMe();
                lastTpose = null;
            }
            if (zeroScaleHeroAction != null)
            {
                zeroScaleHeroAction.Destroy();
                zeroScaleHeroAction = null;
            }
            if (zeroScaleAction != null)
            {
                zeroScaleAction.Destroy();
                zeroScaleAction = null;
            }
            // Both the root and the unit bound go back to their pools rather than being destroyed,
            // so the next unit from the pool reuses them.
            if (this.tposeRoot != null)
            {
                BattleUtils.PushBound("empty_object", tposeRoot);
                tposeRoot = null;

            }
            if (this.gameObject != null)
            {
                BattleUtils.PushBound(boundPoolKey, gameObject);
                gameObject = null;
            }
            // Placement and shrink tweens leave the root scaled and offset; restoring unit scale
            // and zero position keeps the pooled transform neutral for reuse.
            CustomUnityUtils.SetLocalScale(this.tposeRootTransform, 1.0f, 1.0f, 1.0f);
            CustomUnityUtils.SetLocalPosition(this.tposeRootTransform, 0.0f, 0.0f, 0.0f);
            // Clones are real instances created by CloneSpine, not pooled, so they are destroyed.
            if (cloneSpineObjs != null)
            {
                foreach (var spine in cloneSpineObjs)
                {
                    GameObject.Destroy(spine);
                }
            }
            base.__delete();

        }
        /// <summary>
        /// currentEntityData is dropped after base cleanup; methods that read it, such as
        /// GetRoleAttr and GetHeroId, can't be used afterwards.
        /// </summary>
        public override void OnCompleteClean()
        {
            base.OnCompleteClean();
            currentEntityData = null;
        }
        /// <summary>
        /// Builds the unit's scene presence from the spine table for modelId: pooled bound, shadow,
        /// root for the model, anchor transforms and top view, then starts the asynchronous model
        /// load.
        /// </summary>
        public override void Create()
        {
            int groupIndex = entityData.groupIndex;
            SpineData.SpineInfo spine;
            DT.SpineData.data_get_spine.TryGetValue(this.modelId, out spine);
            // Spine anchor values are used unscaled because this factor is fixed at 1.
            int spineScale = 1;
            float[] headPos = spine.head_pos;
            float[] chestPos = spine.chest_pos;
            float[] footPos = spine.foot_pos;
            float[] shadowScale = spine.shadow_scale;
            float[] shadowPos = spine.shadow_pos;
            // shadow
            BattleUtils.GetUnitBound(groupIndex, out this.gameObject, out this.transform, out this.tposeTransform, out this.nodeTrans, out this.headTrans, out this.chestTrans, out this.footTrans, out this.forwardTrans);
            // Shadow scale takes three components from the spine entry and sits at tposeOffsetZ.
            this.BaseInitShadow(0f, 0.01f, this.tposeOffsetZ, shadowScale[0], shadowScale[1], shadowScale[2]);
            // The model is parented under this root later, in UpdateTposeTransform, once the load
            // completes.
            this.tposeRoot = BattleUtils.GetEmptyObject(out this.tposeRootTransform);
            CustomUnityUtils.SetParentNormalized(this.tposeRootTransform, this.tposeTransform);
            // Anchors take x from the first and z from the second spine value with y at 0; head at
            // (0.2, 1.1) becomes local (0.2, 0, 1.1).
            CustomUnityUtils.SetLocalPosition(this.headTrans, headPos[0] * spineScale, 0, headPos[1] * spineScale);
            CustomUnityUtils.SetLocalPosition(this.chestTrans, chestPos[0] * spineScale, 0, chestPos[1] * spineScale);
            CustomUnityUtils.SetLocalPosition(this.footTrans, footPos[0] * spineScale, 0, footPos[1] * spineScale);
            // Entities of the flipped PvP side are turned 180 degrees about the Y axis.
            if (battleProxy.IsPvpFlipEntity(groupIndex))
            {
                CustomUnityUtils.SetLocalEulerAngles(this.transform, 0, 180, 0);
            }
            this.InitEntityTop();
            // Must come after the root and anchors exist, because OnTposeLoaded parents into
            // tposeRootTransform.
            this.LoadTpose();
            if (DebugUtils.IS_DEBUG)
            {
                this.tposeRoot = tposeRootTransform.gameObject;
                this.tposeRoot.name = modelId.ToString();
                this.gameObject.name = string.Format("英雄.{0}[baseId.{1}][id.{2}]", config.name, entityData.baseId, entityData.id);
            }

        }

        /// <summary>
        /// Creates the hero's top view with a fixed offset of 75, binds it to this entity, hides
        /// its blood bar and refreshes hp.
        /// </summary>
        public void InitEntityTop()
        {
            var offset = 75;
            this.entityTop = HeroEntityTopView.Create(offset, entityData.groupIndex);
            if (this.entityTop != null)
            {
                this.entityTop.BindEntity(this);
            }
            this.entityTop.SetBloodState(false);
            this.entityTop.RefreshHp();
        }
        protected override bool IsRemoveInCS()
        {
            return true;
        }

        public override object GetConfig()
        {
            return config;
        }

        public void SetConfigData(HeroInfo config)
        {
            this.config = config;
        }

        public HeroInfo GetConfigData()
        {
            return this.config;
        }

        public HeroEntityData GetEntityData()
        {
            return this.currentEntityData;
        }

        /// <summary>
        /// Asset paths come from the current ids: modelId 1001, skinId 2 and animId 3 give
        /// Unit/1001/1001.prefab, Unit/1001/2.tga and Unit/1001/3.controller.
        /// </summary>
        public void LoadTpose()
        {
            var setting = new TposeSetting();
            setting.modelPath = string.Format("Unit/{0}/{1}.prefab", this.modelId, this.modelId);
            setting.skinPath = string.Format("Unit/{0}/{1}.tga", this.modelId, this.skinId);
            setting.animCtrlPath = string.Format("Unit/{0}/{1}.controller", this.modelId, this.animId);
            setting.skinId = this.skinId;
            setting.modelId = this.modelId;
            setting.config = config;
            setting.modelId = this.modelId;
            setting.isPool = true;
            setting.noShadow = true;
            // gIndex is the local player's group while groupIndex is this entity's.
            setting.gIndex = battlePvpProxy.groupIndex;
            setting.groupIndex = entityData.groupIndex;
            // The handle is stored at once, before loading finishes; ChangeTpose relies on this to
            // move the current handle into lastTpose before the next call replaces it.
            this.tpose = TposeManager.Instance.AddHeroTpose(setting, OnTposeLoaded);
            TposeManager.Instance.LoadHeroTpose();
        }

        /// <summary>
        /// Completion callback for LoadTpose; the order matters because a pending change restarts
        /// loading before any setup, and the old model is deleted only once a model that will be
        /// kept has arrived.
        /// </summary>
        void OnTposeLoaded(TposeResult result)
        {
            // Runs once per model id across all heroes. If no names come back, no entry is stored
            // and an assert fires under the version gate; PlayAnim then drops every request for
            // that model under the same gate.
            if (!dicModelAnimName.ContainsKey(modelId))
            {
                var npc = (NpcTpose)tpose;
                var arr = npc.GetAnimationNames();
                if (arr != null && arr.Length > 0)
                {
                    HashSet<string> set = new HashSet<string>();
                    foreach (var item in arr)
                    {
                        set.Add(item);
                    }
                    dicModelAnimName[modelId] = set;
                }
                else
                {
                    if (BaseUtils.CSVersionToNum() >= 109_01)
                    {
                        AssertExUtils.IsTrue(false, "英雄[{0}][baseId:{1}][modelId:{2}]无法找到动画名字", entityData.id, entityData.baseId, modelId);
                    }
                }
            }
            // A change requested during loading wins: this just-loaded model becomes lastTpose
            // inside ChangeTpose and a new load starts, so the rest of setup runs only on the
            // final model.
            if (this.changeTposeData != null)
            {
                int modelId = this.changeTposeData.modelId;
                int skinId = this.changeTposeData.skinId;
                int animId = this.changeTposeData.animId;
                int effectId = this.changeTposeData.effectId;
                // Cleared before ChangeTpose so the next completion doesn't repeat the same
                // change.
                this.changeTposeData = null;
                ChangeTpose(modelId, skinId, animId, effectId);
                return;
            }
            // The replacement has arrived, so the model kept during the swap is cancelled and
            // deleted here.
            if (this.lastTpose != null)
            {
                TposeManager.Instance.CancelTpose(lastTpose);
                lastTpose.DeleteMe();
                lastTpose = null;
            }
            this.animator = result.animator;
            this.InitTposeCreate();

            this.CreateBindEffect();
            // A skin change requested earlier is applied to the fresh model once and then reset to
            // 0.
            if (this.changeSkinId != 0)
            {
                this.tpose.ChangeSkins(this.changeSkinId);
                this.skinId = this.changeSkinId;
                this.changeSkinId = 0;
            }
            // Reapplies weapon and appearance values that may have been set while no model
            // existed.
            this.CheckAppearanceParams();
            this.UpdateTposeTransform();
            // Skill preview hides the normal shadow and has the model draw a colored shadow
            // instead.
            if (BattleDefine.isHeroSkillPreview)
            {
                this.HideShadow();
                ((NpcTpose)this.tpose).SetColorShadow(transform);
            }
        }

        public override void SetChangeTposeData(ChangeTposeDataParam data)
        {
            this.changeTposeData = data;
        }

        /// <summary>
        /// Queues the model swap: arguments equal to 0 keep the current id, a nonzero effectId is
        /// queued for CreateBindEffect, and current buff effects are saved to be replayed after the
        /// reload.
        /// </summary>
        public override void ChangeTpose(int modelId, int skinId, int animId, int effectId)
        {
            foreach (var item in this.buffList.Items())
            {
                var buff = item.Value;
                if (buff.effect != null)
                {
                    resetEffectList.Add(buff.effect);
                }
            }
            if (modelId != 0)
            {
                this.modelId = modelId;
            }
            if (skinId != 0)
            {
                this.skinId = skinId;
            }
            if (animId != 0)
            {
                this.animId = animId;
            }
            // Queued effects are created only after the new model loads, in CreateBindEffect.
            if (effectId != 0)
            {
                this.bindEffectIdList.Add(effectId);
            }
            // Only one previous model is kept, so an older one still waiting is cancelled and
            // deleted before the current one takes its place.
            if (this.lastTpose != null)
            {
                TposeManager.Instance.CancelTpose(lastTpose);
                lastTpose.DeleteMe();
                lastTpose = null;
            }
            this.lastTpose = this.tpose;
            this.LoadTpose();
        }

        /// <summary>
        /// Places the loaded model under tposeRootTransform. Spine models get per-step body clones,
        /// positions and shadows; other models only get the first config scale.
        /// </summary>
        public void UpdateTposeTransform()
        {
            var npc = (NpcTpose)tpose;

            EntityInfo entityInfo = null;
            // Spine layout is used only when the entity info for this model is tagged as spine.
            if (EntityInfoManager.Instance.dict.TryGetValue(this.modelId, out entityInfo) && entityInfo.exInfo3 == BattleDefine.spineTag)
            {
                int step = entityData.step;
                // Config scale is per mille per step on top of 1: step 2 with scale [0, 200] gives
                // 1.2, and a scale list shorter than step gives 1.0.
                float scale = (config.scale.Length >= step ? config.scale[step - 1] : 0) * 0.001f + 1;
                Vector3[] spinePosArray = dicStepSpinePosData[step];
                Vector3[] shadowPosArray = dicShadowPosData[step];
                //spine多体特殊处理 begin
                ToLuaShortcut.SetSmartActive(shadowTrans[1], false);
                // Secondary shadows start hidden; only clones created below re-enable theirs.
                ToLuaShortcut.SetSmartActive(shadowTrans[2], false);
                // Clones from a previous call are destroyed and the list reused, so repeated calls
                // don't pile up bodies.
                if (cloneSpineObjs != null)
                {
                    foreach (var ob in cloneSpineObjs)
                    {
                        GameObject.Destroy(ob);
                    }
                }
                if (cloneSpineObjs == null)
                {
                    cloneSpineObjs = new List<GameObject>();
                }
                cloneSpineObjs.Clear();
                bool isNewPvpSide;
                if (battlePvpProxy.groupIndex != 1)
                {
                    isNewPvpSide = isPvp && BattleDefine.isNewPvp;
                }
                else
                {
                    isNewPvpSide = true;
                }
                //特殊处理 begin
                if (step > 1 && step <= 3)
                {
                    // Step n clones n - 1 extra bodies, using table indices 1..n-1; index 0 stays
                    // the main renderer.
                    for (int i = 1; i <= step - 1; i++)
                    {
                        GameObject gameObject1 = npc.CloneSpine("spineClone" + i);
                        if (gameObject1 != null)
                        {
                            Vector3 spinePos = shadowPosArray[i];
                            float shadowX = spinePos.x;
                            // The shadow height offset is stored in thousandths; each clone's
                            // shadow gets z plus tposeOffsetZ, for example 0.04 + 0.3 = 0.34.
                            float shadowY = spinePos.y + BattleDefine.EntityTposeOffsetY.hero_shadow * 0.001f;
                            float shadowZ = spinePos.z + tposeOffsetZ;
                            Vector3 spinePos1 = spinePosArray[i];
                            cloneSpineObjs.Add(gameObject1);
                            CustomUnityUtils.SetLocalPosition(gameObject1.transform, spinePos1.x, spinePos1.y, spinePos1.z);
                            var shadowTran = shadowTrans[i];
                            if (shadowTran)
                            {
                                shadowTran.GetComponent<Renderer>().enabled = true;
                                ToLuaShortcut.SetSmartActive(shadowTran, true);
                                CustomUnityUtils.SetLocalPosition(shadowTran, shadowX, shadowY, shadowZ);
                            }
                            ToLuaShortcut.SetSmartActive(gameObject1, true);
                        }
                    }
                }
                //特殊处理 end
                //spine多体特殊处理 end
                if (tpose.renderer != null)
                {
                    // For step 3 the main body goes to (0, 0.81, 0) and its shadow to z 0.86 + 0.3
                    // = 1.16 outside flip battles.
                    Vector3 spinePos = spinePosArray[0];
                    Vector3 shadowPos = shadowPosArray[0];
                    float shadowX = shadowPos.x;
                    float shadowY = shadowPos.y + BattleDefine.EntityTposeOffsetY.hero_shadow * 0.001f;
                    float shadowZ = shadowPos.z + tposeOffsetZ;
                    Transform npcTransform = npc.rendererTrans;
                    var spineLayer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer2, entityData.groupIndex);
                    // The layer is translated per group so each side renders on its own layer;
                    // scale is uniform on all three axes.
                    CustomUnityUtils.SetParentNormalizedLayerAndScale(tpose.transform, tposeRootTransform, spineLayer, scale, scale, scale);
                    CustomUnityUtils.SetLocalPosition(npcTransform, spinePos.x, spinePos.y, spinePos.z);
                    CustomUnityUtils.SetLocalPosition(shadowTrans[0], shadowX, shadowY, shadowZ);
                    // Nothing else runs after the spine path; when the renderer is missing, the
                    // model is left unparented.
                    return;
                }
            }
            else
            {
                // Non-spine models always use the first config scale entry: 150 gives 1.15.
                float heroScale = config.scale[0] * 0.001f + 1;
                if (tpose.transform == null)
                {
                    AssertExUtils.IsTrue(false, "hero entity[{0}] tpose.transform == null", entityData.baseId);
                    return;
                }
                if (this.tposeRootTransform == null)
                {
                    AssertExUtils.IsTrue(false, "hero entity[{0}] tposeRootTransform == null", entityData.baseId);
                    return;
                }
                int layer1 = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer2, entityData.groupIndex);
                // Same per-group layer translation as the spine path.
                CustomUnityUtils.SetParentNormalizedLayerAndScale(tpose.transform, this.tposeRootTransform, layer1, heroScale, heroScale, heroScale);
            }
        }

        /// <summary>
        /// Runs after each model load: creates, plays and registers one unit effect per queued id,
        /// then replays buff effects saved by ChangeTpose; both queues are cleared so nothing plays
        /// twice.
        /// </summary>
        public void CreateBindEffect()
        {
            foreach (var effectId in this.bindEffectIdList)
            {
                UnitEffect hallo = new UnitEffect(entityData.groupIndex);
                //先构建config 再 绑到entity 上
                hallo.SetConfig(effectId);
                hallo.BindEntity(this);
                hallo.Play();
                this.AddEffect(hallo);
            }
            this.bindEffectIdList.Clear();
            foreach (var buffEffect in resetEffectList)
            {
                buffEffect.OnPlay();
            }
            resetEffectList.Clear();
        }
        public void ChangeShadow()
        {
            if (!battleProfilerCtrl.IsShadow())
            {
                ShowShadow();
            }
            else
            {
                HideShadow();
            }
        }
        //更改血条位置
        public void ManualRefreshEntityTopPos()
        {
            if (this.entityTop == null)
            {
                return;
            }
            this.entityTop.ManualRefreshPos();
        }

        /// <summary>
        /// Disables every skill, and when the hero is being placed mid-battle plays a drop-in
        /// tween: wait 0.1 s, optional entry effect, wait 0.2 s, then 0.18 s of settle and grow,
        /// about 0.48 s in all. Buff 210043 is created whatever the placement state.
        /// </summary>
        public void PlayBattleingPlace(BattleDefine.HeroSource drawSource, int x = 0, int z = 0)
        {
            // Skills are disabled for every source and state, before any tween.
            this.DisableAllSkills();
            if (currentEntityData.isPlaceBattleing)
            {
                float delay = 0;
                if (drawSource == BattleDefine.HeroSource.Draw)
                {
                    delay = 0.1f;
                }
                else
                {
                    delay = 0.1f;
                }
                // An earlier placement tween is stopped before a new one starts on the same
                // transforms.
                this.RemovePlaceAction();
                this.OnTweenPlaceCompletedCallBack();
                // Runs inside the sequence after the first delay, so the entry effect appears just
                // before the model grows.
                UnityEngine.Events.UnityAction action = () =>
                {
                    // Draw, Clone and RoleChange sources get no entry effect.
                    if (drawSource != BattleDefine.HeroSource.Draw && drawSource != BattleDefine.HeroSource.Clone && drawSource != BattleDefine.HeroSource.RoleChange)
                    {
                        // World position is used only when both coordinates are nonzero; they are
                        // in thousandths plus 0.5 on z, so (1500, 2000) gives (1.5, 2.5).
                        // Otherwise the effect is placed at the current grid.
                        if (x != 0 && z != 0)
                        {
                            MapEffect.Instance.ShowHeroEnterEffectXZ(entityData.groupIndex, (x) * 0.001f, (z) * 0.001f + 0.5f, config.quality);
                        }
                        else
                        {
                            MapEffect.Instance.ShowHeroEnterEffect(entityData.groupIndex, curGrid, config.quality);
                        }
                    }
                };

                Transform transform = tposeRootTransform;
                // The model starts flattened to zero width and depth at 1.5 height, raised by one
                // unit, or lowered in flip battles, and settles to y 0 while scaling back to 1.
                CustomUnityUtils.SetLocalScale(transform, 0f, 1.5f, 0f);
                if (battleProxy.IsFlipBattle())
                {
                    CustomUnityUtils.SetLocalPosition(transform, 0f, -1f, 0f);
                }
                else
                {
                    CustomUnityUtils.SetLocalPosition(transform, 0f, 1f, 0f);
                }
                var wait = new CSDelayTween(delay);
                var callback = new CSCallBackTween(action);
                var cd = 0.2f;
                var cdWait = new CSDelayTween(cd);
                // Tween time is 0.18 s, slightly shorter than the 0.2 s wait constant.
                var tweenTime = cd - 0.02f;
                var titleAction = new CSMoveLocalYTween(transform, 0f, tweenTime);
                var scaleXAction = new CSScaleXTween(transform, 1f, tweenTime);
                scaleXAction.SetEase(LeanTweenType.easeOutCubic);
                var scaleYAction = new CSScaleYTween(transform, 1f, tweenTime);
                scaleYAction.SetEase(LeanTweenType.easeOutCubic);
                var scaleZAction = new CSScaleZTween(transform, 1f, tweenTime);
                scaleZAction.SetEase(LeanTweenType.easeOutCubic);
                // 影子
                var fromScale = shadowTrans[0].localScale;
                // The target is shadow 0's current scale, captured before all three shadows are
                // zeroed below, so every shadow grows to that same scale.
                var shadowScaleAction0 = new CSScaleToTween(shadowTrans[0], fromScale, tweenTime);
                shadowScaleAction0.SetEase(LeanTweenType.easeOutCubic);
                var shadowScaleAction1 = new CSScaleToTween(shadowTrans[1], fromScale, tweenTime);
                shadowScaleAction1.SetEase(LeanTweenType.easeOutCubic);
                var shadowScaleAction2 = new CSScaleToTween(shadowTrans[2], fromScale, tweenTime);
                shadowScaleAction2.SetEase(LeanTweenType.easeOutCubic);
                // Shadows start at zero after their target was captured.
                CustomUnityUtils.SetLocalScale(shadowTrans[0], 0f, 0f, 0f);
                CustomUnityUtils.SetLocalScale(shadowTrans[1], 0f, 0f, 0f);
                CustomUnityUtils.SetLocalScale(shadowTrans[2], 0f, 0f, 0f);
                // Move, the three axis scales and the three shadows run together as the last step
                // of the sequence.
                var scaleParallTween = new CSParallelTween(titleAction, scaleXAction, scaleYAction, scaleZAction, shadowScaleAction0, shadowScaleAction1, shadowScaleAction2);
                tweenPlaceAction = new CSSequenceTween(wait, callback, cdWait, scaleParallTween);
                tweenPlaceAction.SetComplete(OnTweenPlaceCompletedCallBack);
                if (tweenPlaceAction == null)
                {
                    PrintUtils.LogErrorFormat("HeroEntityContainer.CreateHeroPlaceAction失败[entityId.{0}]", entityData.id);
                    return;
                }
                tweenPlaceAction.Play();
                int enterGroupIndex = entityData.groupIndex;
                // The step sound plays only for heroes of the local player's group, one sound id
                // per step 1 to 4; other steps are silent.
                if (battlePvpProxy.groupIndex == enterGroupIndex)
                {
                    int step = entityData.step;
                    if (step == 1)
                    {
                        CSSoundManager.Instance.Play(314);
                    }
                    else if (step == 2)
                    {
                        CSSoundManager.Instance.Play(315);
                    }
                    else if (step == 3)
                    {
                        CSSoundManager.Instance.Play(316);
                    }
                    else if (step == 4)
                    {
                        CSSoundManager.Instance.Play(317);
                    }
                }
            }
            if (DebugUtils.IS_DEBUG)
            {
                PrintUtils.LogColorFormat("heroEnableSkill heroId[{0}] logicFrame[{1}]", entityData.id, BattleDefine.logicFrame);
            }
            BuffBase.Create(210043, this);
        }

        /// <summary>
        /// Tween completion handler; also called directly to abort a running placement before a new
        /// tween begins.
        /// </summary>
        public void OnTweenPlaceCompletedCallBack(object obj = null)
        {
            this.RemovePlaceAction();
        }

        void RemovePlaceAction()
        {
            if (this.tweenPlaceAction != null)
            {
                tweenPlaceAction.Destroy();
                tweenPlaceAction = null;
            }
        }

        /// <summary>
        /// Hides the top view and re-enables the renderer given through SetRenderer, if any.
        /// </summary>
        public override void OnBattleOver()
        {
            this.HideEntityTop();
            if (this.renderer != null)
            {
                this.renderer.enabled = true;
            }
        }

        public void SetRenderer(UnityEngine.Renderer renderer)
        {
            this.renderer = renderer;
        }

        /// <summary>
        /// Applies the model's cannot-upgrade color and removes the star node; CancelUpStarColor
        /// reverses both. entityTop must be a HeroEntityTopView or the cast throws.
        /// </summary>
        public void CanNotUpStarColor()
        {
            if (this.tpose != null)
            {
                ((NpcTpose)this.tpose).CanNotUpStarColor();
            }
            ((HeroEntityTopView)this.entityTop).StarNodeRemove();
        }

        public void CancelUpStarColor()
        {
            if (this.tpose != null)
            {
                ((NpcTpose)this.tpose).CancelUpStarColor();
            }
            ((HeroEntityTopView)this.entityTop).StarNodeReset();
        }

        public void CancelOutline()
        {
        }

        /// <summary>
        /// Sets every upgradable skill to the same level, writing the role attribute table first so
        /// it agrees with the live skill objects; a null list upgrades nothing.
        /// </summary>
        public void UpgradeFixedSkillLevel(int skillLevel)
        {
            var roleAttr = GetRoleAttr();
            foreach (var skill in roleAttr.canUpgradeSkills ?? new List<ScSkillBase>())
            {
                roleAttr.skillLevs[skill.skill_id] = skillLevel;
                UpgradeSkillLevel(skill.skill_id, skillLevel);
            }
        }

        public void UpdateStar(int star)
        {
            (this.entityTop as HeroEntityTopView).UpdateStar(star);
        }

        void HideStar()
        {
            ((HeroEntityTopView)this.entityTop).HideStar();
        }

        public BattleHeroAttr GetRoleAttr()
        {
            return BattleBaseEntity.battleChessProxy.GetHeroAttr(this.currentEntityData.id);
        }

        public int GetHeroId()
        {
            return currentEntityData.baseId;
        }

        /// <summary>
        /// rel_type 1 marks a passive skill, any other value an active one; a skill the entity
        /// doesn't own is left alone and only logged when upgraded.
        /// </summary>
        public void UpgradeSkillLevel(int skillId, int skillLevel)
        {
            var skillInfo = BattleBaseEntity.battleConfigProxy.Get_SkillData_data_skill_base(skillId);
            AssertExUtils.IsNotNull(skillInfo, "技能配置不存在[技能.{0}]", skillId);
            if (skillInfo.rel_type == 1)
            {
                if (this.ExistsPasvSkillById(skillId))
                {
                    this.GetPasvSkillById(skillId).UpgradeSkillLevel(skillLevel);
                    PrintUtils.LogFormat("已升级英雄[{0}]的技能[{1}]到[{2}]级", this.currentEntityData.baseId, skillId, skillLevel);
                }
            }
            else
            {
                if (this.ExistsSkillById(skillId))
                {
                    this.GetSkillById(skillId).UpgradeSkillLevel(skillLevel);
                    PrintUtils.LogFormat("已升级英雄[{0}]的技能[{1}]到[{2}]级", this.currentEntityData.baseId, skillId, skillLevel);
                }
            }
        }

        /// <summary>
        /// Removes the hero from the board for a merge: frees its grid in the level and chess
        /// proxies, drops the hero record, then creates buff 210042 with destroy false instead of
        /// removing the entity.
        /// </summary>
        public void HideOnMerge()
        {
            this.HideStar();
            BattleBaseEntity.battleLevelProxy.RemovePlaceEntity(this.curGrid, entityData.groupIndex);
            BattleBaseEntity.battleChessProxy.RemovePlaceInfoByGrid(this.curGrid, entityData.groupIndex);
            BattleBaseEntity.battleChessProxy.RemoveHero(entityData.id);
            this.ClearFlySpineEntitys();
            BuffBase.Create(210042, this, new Dictionary<string, object>() { { "destroy", false } });
            // Raised last, after the grid and records are cleared; curGrid still holds the old
            // cell for the event.
            BattleBaseEntity.battleEventCtrl.OnRemoveHero(entityData.id, entityData.baseId,
                entityData.step, this.curGrid, entityData.groupIndex);
        }

        /// <summary>
        /// Like HideOnMerge but also disables removal handling and shows the recall effect. With
        /// isRightRow the entity is removed directly, otherwise through buff 210042 with destroy
        /// true; Die uses the direct path.
        /// </summary>
        public void Disappear(bool isRightRow = false)
        {
            this.HideStar();
            BattleBaseEntity.battleLevelProxy.RemovePlaceEntity(this.curGrid, entityData.groupIndex);
            BattleBaseEntity.battleChessProxy.RemovePlaceInfoByGrid(this.curGrid, entityData.groupIndex);
            BattleBaseEntity.battleChessProxy.RemoveHero(entityData.id);
            this.ClearFlySpineEntitys();
            DisableRemove(true);
            if (isRightRow)
            {
                BattleBaseEntity.battleEntityProxy.RemoveEntity(this, true);
            }
            else
            {
                BuffBase.Create(210042, this, new Dictionary<string, object>() { { "destroy", true } });
            }
            MapEffect.Instance.ShowHeroRecallEffect(entityData.groupIndex, curGrid);
            BattleBaseEntity.battleEventCtrl.OnRemoveHero(entityData.id, entityData.baseId,
                entityData.step, this.curGrid, entityData.groupIndex);
        }

        /// <summary>
        /// Same board and record cleanup as Disappear, but removal goes through buff 210003 and no
        /// recall effect is shown.
        /// </summary>
        public void BeAttackFlyDie()
        {
            this.HideStar();
            BattleBaseEntity.battleLevelProxy.RemovePlaceEntity(this.curGrid, entityData.groupIndex);
            BattleBaseEntity.battleChessProxy.RemovePlaceInfoByGrid(this.curGrid, entityData.groupIndex);
            BattleBaseEntity.battleChessProxy.RemoveHero(entityData.id);
            this.ClearFlySpineEntitys();
            DisableRemove(true);
            BuffBase.Create(210003, this);
            BattleBaseEntity.battleEventCtrl.OnRemoveHero(entityData.id, entityData.baseId,
                entityData.step, this.curGrid, entityData.groupIndex);
        }

        /// <summary>
        /// Cancels placement and shrinks the model over time seconds: the first 0.1 s enlarges each
        /// axis by 0.05, then after a 0.1 s delay the axes and shadows scale to 0 over time - 0.1.
        /// With time 0.5 the shrink runs from 0.1 to 0.5 s.
        /// </summary>
        public void TweenZeroScale(float time)
        {
            this.OnTweenPlaceCompletedCallBack();
            var cd = 0.1f;
            Transform transform = tposeRootTransform;
            var scale = transform.localScale;
            var shapeAction = new CSScaleToTween(transform, new Vector3(scale.x + 0.05f, scale.y + 0.05f, scale.z + 0.05f), cd);
            var scaleXAction = new CSScaleXTween(transform, 0, time - cd);
            scaleXAction.SetDelay(cd);
            scaleXAction.SetEase(LeanTweenType.easeOutCubic);
            var scaleYAction = new CSScaleYTween(transform, 0, time - cd);
            scaleYAction.SetDelay(cd);
            // The Y axis eases in while X and Z ease out, so the model narrows before it drops in
            // height.
            scaleYAction.SetEase(LeanTweenType.easeInCubic);
            var scaleZAction = new CSScaleZTween(transform, 0, time - cd);
            scaleZAction.SetDelay(cd);
            scaleZAction.SetEase(LeanTweenType.easeOutCubic);
            // 影子
            var shadowScale0 = new CSScaleTween(shadowTrans[0], 0, time - cd);
            shadowScale0.SetDelay(cd);
            shadowScale0.SetEase(LeanTweenType.easeOutCubic);
            var shadowScale1 = new CSScaleTween(shadowTrans[1], 0, time - cd);
            shadowScale1.SetDelay(cd);
            shadowScale1.SetEase(LeanTweenType.easeOutCubic);
            var shadowScale2 = new CSScaleTween(shadowTrans[2], 0, time - cd);
            shadowScale2.SetDelay(cd);
            shadowScale2.SetEase(LeanTweenType.easeOutCubic);
            // All parts run in parallel; the delays give the bump and the shrink their order.
            zeroScaleAction = new CSParallelTween(shapeAction, scaleXAction, scaleYAction, scaleZAction, shadowScale0, shadowScale1, shadowScale2);
            zeroScaleAction.SetComplete(this.OnZeroScaleCompletedCallBack);

            if (zeroScaleAction == null)
            {
                PrintUtils.LogErrorFormat("HeroEntityContainer.CreateHeroZeroScaleAction失败[entityId.{0}]", entityData.id);
                return;
            }
            zeroScaleAction.Play();
        }

        public void OnZeroScaleCompletedCallBack(object arg = null)
        {
            if (zeroScaleAction != null)
            {
                zeroScaleAction.Destroy();
                zeroScaleAction = null;
            }
        }

        /// <summary>
        /// Per-logic-tick timers. A stand request from PlayAnim fires here once its target frame is
        /// reached; at frame 100 it targets 102, and at 102 speed resets to 1 and stand plays.
        /// </summary>
        public override void UpdateLogic(int delta)
        {
            // The field is cleared even if PlayAnim refuses the clip, so a blocked stand isn't
            // retried every tick.
            if (playStandAnimLogicFrame != 0 && BattleDefine.logicFrame >= playStandAnimLogicFrame)
            {
                SetAnimSpeed(1f);
                PlayAnim("stand");
                playStandAnimLogicFrame = 0;
            }
            // A nonzero lifetime counts down by delta, and Die runs once it is 0 or below.
            if (this.lifeTime != 0)
            {
                this.lifeTime -= delta;
                if (this.lifeTime <= 0)
                {
                    Die();
                }
            }
            // Levitation: with changeHeightTime 50, changeHeightFallTime 50 and delta 33, the
            // second tick takes time to -16, fires the buffs and leaves fall at 17; the third tick
            // takes fall to -16, resets both timers and clears levitate.
            if (changeHeightTime != 0)
            {
                this.changeHeightTime -= delta;
                if (this.changeHeightTime <= 0)
                {
                    // The buff list is nulled after firing, so the buffs and the trigger event
                    // happen once per levitation.
                    if (this.changeHeightBuffIds != null)
                    {
                        foreach (var id in this.changeHeightBuffIds)
                        {
                            BuffBase.Create(id, this, changeHeightBuffParam);
                        }
                        BattleBaseEntity.battleEventCtrl.OnMonsterTriggerMode(entityData.id, changeHeightBuffIds, BattleDefine.MonsterTriggerMode.changeHeightDown);
                        changeHeightBuffIds = null;
                    }
                    this.changeHeightFallTime -= delta;
                    if (this.changeHeightFallTime <= 0)
                    {
                        this.changeHeightTime = 0;
                        this.changeHeightFallTime = 0;
                        ClearState(BattleDefine.EntityState.levitate);
                    }
                }
            }
        }



        /// <summary>
        /// Disables every active and passive skill; PlayBattleingPlace calls it before placing.
        /// </summary>
        public void DisableAllSkills()
        {
            foreach (var skill in GetSkills())
            {
                skill.SetDisable(true);
            }
            foreach (var kv in GetPasvSkills().Items())
            {
                kv.Value.SetDisable(true);
            }
        }

        public override int GetTposeOffsetY()
        {
            return BattleDefine.EntityTposeOffsetY.hero;
        }

        /// <summary>
        /// A null argument keeps the stored component. In cooperate battles the visual transform is
        /// raised 30 units, while the node keeps the unraised value.
        /// </summary>
        public override void SetTposeOffsetPos(float? _x, float? _y, float? _z)
        {
            float x = _x ?? tposeOffsetPos.x;
            float y = _y ?? tposeOffsetPos.y;
            float z = _z ?? tposeOffsetPos.z;
            this.tposeOffsetPos.Set(x, y, z);
            if (battleProxy.IsCooperate())
            {
                CustomUnityUtils.SetLocalPosition(this.tposeTransform, x, y + 30f, z);
            }
            else
            {
                CustomUnityUtils.SetLocalPosition(this.tposeTransform, x, y, z);
            }
            CustomUnityUtils.SetLocalPosition(this.nodeTrans, x, y, z);
            CustomUnityUtils.SetLocalPosition(this.forwardTrans, x, y, z);
            // This second call wins, so forwardTrans ends 0.3 ahead of the node on z.
            CustomUnityUtils.SetLocalPosition(this.forwardTrans, x, y, z + 0.3f);
            this.SetTposeTransformPos(x, y, z);
        }

        /// <summary>
        /// 固定循环低帧率渲染
        /// </summary>
        /// 
        public override void UpdateMoveRender(float delta, float frameLerp, int intDelta = 0, bool immediate = false)
        {
            // Runs every call whatever the rotation state.
            this.UpdateScale(delta);
            this.UpdateTposeHeight(delta, frameLerp, intDelta);
            // Once placed, a call with no pending rotation does nothing else; position is only set
            // by the first call below.
            if (this.firstUpdate && this.targetRotate == 0)
            {
                if (this.tempRotateSpeed != 0)
                {
                    this.tempRotateSpeed = 0;
                }
                return;
            }
            if (!this.firstUpdate)
            {
                // Lerp factor 1 jumps straight to frameTargetPos; positions are in thousandths, so
                // 1500 becomes 1.5 units.
                var lerp = 1;
                VInt3.Lerp(this.lastPos, this.frameTargetPos, lerp, this.renderPos);
                CustomUnityUtils.SetLocalPosition(this.transform, this.renderPos.x * 0.001f, this.renderPos.y * 0.001f, this.renderPos.z * 0.001f);
                this.RefreshEntityTopPos();
                if (this.tempRotateSpeed != 0)
                {
                    this.tempRotateSpeed = 0;
                }
                this.firstUpdate = true;
                return;
            }
            // Step angle is speed times delta, using the temporary speed when set: speed 90 and
            // delta 0.1 give 9 degrees.
            var move = (tempRotateSpeed == 0 ? currentEntityData.rotateSpeed.Value : (float)tempRotateSpeed) * delta;
            // When the step covers what is left, the rotation lands exactly on the target; with
            // -30 remaining and a 9 degree step it becomes -9 and -21 remains.
            if (move >= Mathf.Abs(targetRotate))
            {
                move = targetRotate;
                targetRotate = 0;
            }
            else
            {
                if (targetRotate < 0)
                {
                    move = -1 * move;
                }
                targetRotate -= move;
            }
            lastRotate += move;
            // The same turn about the up axis is applied to both the render and forward rotations.
            var quat = BattleConst.AngleAxisToQuat(move, BattleConst.constUp);
            rotationQuat = BattleConst.MulToQuat(rotationQuat, quat);
            forwardQuat = BattleConst.MulToQuat(forwardQuat, quat);
            SetRotate();
            UpdateForwardTrans();
        }
        //旋转过程中修改
        protected override void UpdateTposeForward()
        {
            // Mirrors quad sprites so they face along forward.x; only quad models with a renderer
            // are handled.
            if (!CheckQuadModel())
            {
                return;
            }
            if (!tpose.renderer)
            {
                return;
            }
            bool change = false;
            //当前缩放
            var localScale = tpose.rendererTrans.localScale;
            // Outside PvP, and for group 1 in PvP, left-facing wants positive x scale and
            // right-facing negative; group 2 wants the opposite.
            if (isPvp)
            {
                change = (groupIndex == 1 && (forward.x <= 0 && localScale.x < 0 || forward.x > 0 && localScale.x > 0)) ||
                (groupIndex == 2 && (forward.x <= 0 && localScale.x > 0 || forward.x > 0 && localScale.x < 0));
            }
            else
            {
                change = (forward.x <= 0 && localScale.x < 0 || forward.x > 0 && localScale.x > 0);
            }
            if (change)
            {
                // Sign the x scale has after the flip, applied to the anchors so head, chest and
                // foot follow the mirrored sprite.
                int scale = localScale.x > 0 ? -1 : 1;
                CustomUnityUtils.SetLocalScale(tpose.rendererTrans, -localScale.x, localScale.y, localScale.z);
                if (cloneSpineObjs != null)
                {
                    foreach (var obj in cloneSpineObjs)
                    {
                        CustomUnityUtils.SetLocalScale(obj.transform, -localScale.x, localScale.y, localScale.z);
                    }
                }
                CustomUnityUtils.SetLocalScale(this.headTrans, scale, 1, 1);
                CustomUnityUtils.SetLocalScale(this.chestTrans, scale, 1, 1);
                CustomUnityUtils.SetLocalScale(this.footTrans, scale, 1, 1);
            }
        }

        public void SetNotMove()
        {
            this.notMove = true;
        }

        public void CancelNotMove()
        {
            this.notMove = false;
        }

        public bool GetNotMove()
        {
            return notMove;
        }

        public void SetMergeSkillIds(List<int> skillIds)
        {
            this.tempMergeSkillIds = skillIds;
        }
        /// <summary>
        /// Returns the override list itself when set, so changes by the caller affect it. Otherwise
        /// it builds a new list from the config list for the battle type, falling back to the PvP
        /// list.
        /// </summary>
        public List<int> GetMergeSkillIds()
        {
            if (tempMergeSkillIds != null)
            {
                return tempMergeSkillIds;
            }
            var skillIds = new List<int>();
            if (isPvp)
            {
                skillIds.AddRange(config.pvp_merge_skills);
            }
            else if (isSingle)
            {
                skillIds.AddRange(config.rouge_merge_skills);
            }
            else if (isCop)
            {
                skillIds.AddRange(config.pve_merge_skills);
            }
            else
            {
                skillIds.AddRange(config.pvp_merge_skills);
            }
            return skillIds;
        }

        public override int GetOffsetAngle()
        {
            // The indexer throws if the model has no entity info.
            var entityInfo = EntityInfoManager.Instance.dict[modelId];
            // Quad models use a fixed 90 degrees, negative when offsetAngle is negative; 0 counts
            // as positive.
            if (EntityInfoManager.Instance.IsQuadType(entityInfo))
            {
                if (BattleDefine.offsetAngle < 0)
                {
                    return -90;
                }
                else
                {
                    return 90;
                }
            }
            else
            {
                return BattleDefine.offsetAngle;
            }
        }

        public void SetDead()
        {
        }

        public void SetNotDead()
        {
        }

        /// <summary>
        /// Starts the top view's revive display and creates buff 210053.
        /// </summary>
        void StartRevive()
        {
            ((HeroEntityTopView)this.entityTop).StartRevive();
            BuffBase.Create(210053, this);
        }

        /// <summary>
        /// Does nothing for heroes the chess proxy no longer considers valid or that are reviving;
        /// otherwise passes max hp to ChangeHp and hides the blood bar.
        /// </summary>
        public void RecoverHp()
        {
            if (!battleChessProxy.IsVaildHero(entityData.id))
            {
                return;
            }
            if (IsState(BattleDefine.EntityState.hero_reviving))
            {
                return;
            }
            ChangeHp(GetAttr(BattleDefine.Attr.max_hp));
            if (this.entityTop != null)
            {
                this.entityTop.SetBloodState(false);
                this.entityTop.RefreshPos();
            }
        }

        /// <summary>
        /// Filters by state first, defers stand by two logic frames, checks the name against the
        /// model's cached clip names under the version gate, then plays through the path matching
        /// the model's render tag. The recorded playAnimName is always the requested name before
        /// remapping.
        /// </summary>
        public override void PlayAnim(string animName, float blendTime = 0, bool force = false)
        {
            // Dead or reviving heroes accept only dead, stunned or levitating ones only stand or
            // dead, and random_change_hero blocks every clip.
            if (this.IsState(BattleDefine.EntityState.die) || this.IsState(BattleDefine.EntityState.hero_reviving))
            {
                if (animName != "dead")
                {
                    return;
                }
            }
            else if (this.IsState(BattleDefine.EntityState.dizziness) || this.IsState(BattleDefine.EntityState.levitate))
            {
                if (animName != "stand" && animName != "dead")
                {
                    return;
                }
            }
            else if (this.IsState(BattleDefine.EntityState.random_change_hero))
            {
                return;
            }
            if (animName == "stand")
            {
                // The first stand request only schedules frame + 2 and returns; UpdateLogic calls
                // back at that frame, and earlier requests are ignored.
                if (this.playStandAnimLogicFrame == 0)
                {
                    this.playStandAnimLogicFrame = BattleDefine.logicFrame + 2;
                    return;
                }
                else if (BattleDefine.logicFrame < this.playStandAnimLogicFrame)
                {
                    return;
                }
            }
            // Under the version gate an unknown model, null name or clip missing from the cached
            // set is dropped silently.
            if (BaseUtils.CSVersionToNum() >= 109_01)
            {
                if (this.modelId == 0 || animName == null)
                {
                    return;
                }
                HashSet<string> set;
                if (!dicModelAnimName.TryGetValue(modelId, out set))
                {
                    return;
                }
                if (!set.Contains(animName))
                {
                    return;
                }
            }
            // The previous name lets the looping spine branch skip restarting a clip that is
            // already playing.
            var tempPlayAnimName = this.playAnimName;
            this.playAnimName = animName;
            // Any clip that gets this far cancels a pending deferred stand.
            playStandAnimLogicFrame = 0;
            EntityInfo entityInfo = null;
            bool result = EntityInfoManager.Instance.dict.TryGetValue(this.modelId, out entityInfo);
            // Vector-animated models loop every clip except dead.
            if (result && entityInfo.exInfo3 == BattleDefine.vecTag)
            {
                var npc = this.tpose;
                if (npc != null && npc.vecAnim != null)
                {
                    if (changeAnims != null && changeAnims.ContainsKey(playAnimName))
                    {
                        animName = changeAnims[playAnimName];
                    }
                    npc.vecAnim.Play(animName, animName != "dead");
                }
            }
            else if (result && entityInfo.exInfo3 == BattleDefine.vecSpineTag)
            {
            }
            else if (result && entityInfo.exInfo3 == BattleDefine.gpuTag)
            {
            }
            else if (result && entityInfo.exInfo3 == BattleDefine.spineTag)
            {
                var npc = this.tpose;
                if (npc != null && npc.skeletonAnimationState != null)
                {
                    if (changeAnims != null && changeAnims.ContainsKey(playAnimName))
                    {
                        animName = changeAnims[playAnimName];
                    }
                    // Looping clips restart only when the name differs from the previous one;
                    // non-looping clips are always replayed.
                    if (BattleDefine.dicLoopAnim.Contains(animName) || isLoopAnim)
                    {
                        if (animName != tempPlayAnimName)
                        {
                            // The clock restarts only for specific clip names, one of them chosen
                            // by a specific baseId.
                            var resetClock = false;
                            if (entityData.baseId == 30037)
                            {
                                resetClock = animName == "action2_loop";
                            }
                            else
                            {
                                resetClock = animName == "attack_loop";
                            }
                            npc.SetSpineAnimation(animName, true, resetClock);
                            return;
                        }
                    }
                    else
                    {
                        var resetClock = false;
                        if (entityData.baseId == 40004)
                        {
                            resetClock = animName == "attack_in";
                        }
                        npc.SetSpineAnimation(animName, false, resetClock);
                        return;
                    }
                }
            }
            else if (!EntityInfoManager.Instance.IsStaticQuadType(entityInfo))
            {
                // Animator-based models prefer the sub animator.
                var animator = this.subAnimator != null ? this.subAnimator : this.animator;
                if (animator == null)
                {
                    return;
                }
                this.ChangeAnimSpeed();
                if (changeAnims != null && changeAnims.ContainsKey(playAnimName))
                {
                    animName = changeAnims[playAnimName];
                }
                // blendTime is in milliseconds: 0 means the 0.1 s default, -1 means an instant
                // switch, and 250 becomes 0.25 s.
                if (blendTime == 0)
                {
                    blendTime = 0.1f;
                }
                else if (blendTime == -1)
                {
                    blendTime = 0;
                }
                else
                {
                    blendTime = blendTime * 0.001f;
                }
                CustomUnityUtils.CrossFadeInFixedTime(gameObject, animator, animName, blendTime);
            }
        }


        /// <summary>
        /// Returns the main renderer's transform plus each clone's for quad models, possibly empty,
        /// and null for every other model.
        /// </summary>
        public List<Transform> GetSpineTransformList()
        {
            if (CheckQuadModel())
            {
                var trans = new List<Transform>();
                if (tpose.renderer)
                {
                    trans.Add(tpose.rendererTrans);
                }
                if (cloneSpineObjs != null)
                {
                    foreach (var obj in cloneSpineObjs)
                    {
                        trans.Add(obj.transform);
                    }
                }
                return trans;
            }
            return null;
        }

        /// <summary>
        /// Creates a passive skill for rel_type 1 and an active skill otherwise, then sorts once
        /// after all are added.
        /// </summary>
        public void InitSkills(List<ScSkillBase> skills, int step)
        {
            foreach (var skill in skills)
            {
                var skillInfo = BattleBaseEntity.battleConfigProxy.Get_SkillData_data_skill_base(skill.skill_id);
                if (skillInfo.rel_type == 1)
                {
                    GeometryPassiveSkill pasvSkill = new GeometryPassiveSkill(skill.skill_id, skill.skill_lev, this);
                    this.AddPassiveSkill(pasvSkill);
                }
                else
                {
                    GeometryEntitySkill ges = new GeometryEntitySkill(skill.skill_id, skill.skill_lev, this);
                    this.AddSkill(ges);
                }
            }
            this.SortSkills();
        }

        /// <summary>
        /// Positive values add to the per-mille factor, so 1000 + 200 gives 1200. Negative values
        /// scale it through CalPerMilValue by 1000 + value, which is 750 for -250.
        /// </summary>
        public override void ChangeHeroExtraDmgFactor(int value)
        {
            var factor = this.heroExtraDmgFactor == 0 ? 1000 : this.heroExtraDmgFactor;
            if (value >= 0)
            {
                factor += value;
            }
            else
            {
                factor = BattleHelper.CalPerMilValue(factor, 1000 + value);
            }
            this.heroExtraDmgFactor = factor;
        }
        /// <summary>
        /// Adds the entity's total hero_extra_dmg_factor attribute, truncated to int, to the stored
        /// factor, with 1000 when unset.
        /// </summary>
        public int GetHeroExtraDmgFactor()
        {
            var factor = this.heroExtraDmgFactor == 0 ? 1000 : this.heroExtraDmgFactor;
            var pctValue = this.GetTotalAttr(BattleDefine.Attr.hero_extra_dmg_factor);
            factor += (int)pctValue;
            return factor;
        }

        /// <summary>
        /// Adds to the skill's running total; a skill with no entry starts from 0.
        /// </summary>
        public override void ChangeSkillSpendCrit(int skillId, int value)
        {
            var spend = this.GetSkillSpendCrit(skillId);
            spend += value;
            this.dicSkillSpendCrit[skillId] = spend;
        }

        public int GetSkillSpendCrit(int skillId)
        {
            int spend;
            if (!this.dicSkillSpendCrit.TryGetValue(skillId, out spend))
            {
                return 0;
            }
            return spend;
        }

        /// <summary>
        /// TryGetValue leaves 0 on a miss, so the first change stores value itself.
        /// </summary>
        public override void ChangeTargetEntityStateAppendCrit(int state, int value)
        {
            int incValue = 0;
            this.dicTargetEntityStateAppendCrit.TryGetValue(state, out incValue);
            this.dicTargetEntityStateAppendCrit[state] = incValue + value;
        }

        public override void ChangeTargetEntityStateAppendCritPermilRatio(int state, int value)
        {
            int incValue;
            incValue = this.dicTargetEntityStateAppendCritPermilRatio.TryGetValue(state, out incValue) ? incValue : 0;
            incValue += value;
            this.dicTargetEntityStateAppendCritPermilRatio[state] = incValue;
        }

        public override void ChangeTargetEntityBuffStateAppendCrit(int state, int value)
        {
            int incValue;
            incValue = this.dicTargetEntityBuffStateAppendCrit.TryGetValue(state, out incValue) ? incValue : 0;
            incValue += value;
            this.dicTargetEntityBuffStateAppendCrit[state] = incValue;
        }

        /// <summary>
        /// The first state the target is in supplies the bonus, in dictionary enumeration order,
        /// and values aren't summed. Buff sign types are checked only when no state matched or the
        /// matched value is 0.
        /// </summary>
        public int GetTargetEntityStateAppendCrit(BattleBaseEntity targetEntity)
        {
            int append = 0;
            foreach (var kv in this.dicTargetEntityStateAppendCrit)
            {
                if (targetEntity.IsState((BattleDefine.EntityState)kv.Key))
                {
                    append = kv.Value;
                    break;
                }
            }
            if (append != 0)
            {
                return append;
            }
            foreach (var kv in this.dicTargetEntityBuffStateAppendCrit)
            {
                if (targetEntity.ExistSignBuff((BuffDefine.SpecType)kv.Key))
                {
                    append = kv.Value;
                    break;
                }
            }
            return append;
        }
        /// <summary>
        /// Returns 0 for a null target; otherwise the first matching state's ratio, in enumeration
        /// order.
        /// </summary>
        public int GetTargetEntityStateAppendCritPermilRatio(BattleBaseEntity targetEntity)
        {
            if (targetEntity == null) return 0;
            var ratio = 0;
            foreach (var kv in this.dicTargetEntityStateAppendCritPermilRatio)
            {
                var targetState = (BattleDefine.EntityState)kv.Key;
                var targetStateRatio = kv.Value;
                if (targetEntity.IsState(targetState))
                {
                    ratio = targetStateRatio;
                    break;
                }
            }
            return ratio;
        }

        public void SetSkillDmgAttrType(int skillId, BattleDefine.HeroDmgType attrType)
        {
            this.dicSkillDmgAttrType[skillId] = attrType;
        }

        public BattleDefine.HeroDmgType GetSkillDmgAttrType(int skillId)
        {
            BattleDefine.HeroDmgType dmgType;
            if (!this.dicSkillDmgAttrType.TryGetValue(skillId, out dmgType))
            {
                return BattleDefine.HeroDmgType.none;
            }
            return dmgType;
        }

        /// <summary>
        /// Adds or removes the skill from the always-crit set.
        /// </summary>
        public override void SetSkillCertainCrit(int skillId, bool flag)
        {
            if (flag)
            {
                this.dicCertainCritSkill.Add(skillId);
            }
            else
            {
                this.dicCertainCritSkill.Remove(skillId);
            }
        }

        public bool GetSkillCertainCrit(int skillId)
        {
            return this.dicCertainCritSkill.Contains(skillId);
        }

        /// <summary>
        /// Recomputes the stacked contribution of all fix buffs for one unit id. Entries sorted by
        /// step draw diminishing factors by position, and only the difference from the last applied
        /// total goes to the attribute.
        /// </summary>
        public void FixBuffValue(int id, string attrName, long changeValue,
            BattleDefine.AttrType attrChangeType, Dictionary<string, DynamicValueInfo> param)
        {
            // The table is created on first use; ResetBuffValue needs an entry made here first.
            if (this.dicHeroFixList == null)
            {
                this.dicHeroFixList = new Dictionary<int, HeroFixElement>();
            }
            // Entries are grouped by the unit id from param, so buffs for different units stack
            // independently.
            var unitId = ConfigUtils.GetParamInt(param, "英雄ID");
            HeroFixElement info;
            if (!this.dicHeroFixList.TryGetValue(unitId, out info))
            {
                info = new HeroFixElement();
                this.dicHeroFixList[unitId] = info;
                info.value = 0;
                info.fixList = new List<HeroFixParam>();
            }
            var srcValue = info.value;
            var fixList = info.fixList;
            var fixParam = new HeroFixParam();
            fixParam.id = id;
            fixParam.step = ConfigUtils.GetParamInt(param, "星级");
            fixParam.factor = ConfigUtils.GetParamIntArray(param, "同类衰减");
            fixParam.value = changeValue;
            fixList.Add(fixParam);
            // Order uses AlgoUtils.SortBigThan on step, so position depends on star step, not
            // arrival order.
            int sorter(HeroFixParam l, HeroFixParam m)
            {
                return AlgoUtils.SortBigThan(l.step, m.step);
            }
            fixList.Sort(sorter);
            long newValue = 0;
            int index = 1;
            foreach (var item in fixList)
            {
                // Position picks the factor: the first sorted entry reads factor[1], the second
                // factor[2], and entries past the end of their list reuse its last element, so
                // with [f0, 100, 50] the third entry also gets 50.
                int factor = item.factor.Count > index ? item.factor[index] : item.factor[item.factor.Count - 1];
                newValue += BattleHelper.CalPctValue(item.value, factor);
                index++;
            }
            // Only the delta is applied: a previous total of 300 and a new one of 420 change the
            // attribute by +120, then the new total is recorded.
            this.ChangeAttr(attrName, newValue - srcValue, attrChangeType);
            info.value = newValue;
        }

        /// <summary>
        /// Drops every entry from buffId for the unit and recomputes the rest with the same
        /// positional factors. Later entries move up to earlier factors, and the attribute changes
        /// by the difference.
        /// </summary>
        public void ResetBuffValue(int buffId, Dictionary<string, DynamicValueInfo> param, string attrName, BattleDefine.AttrType attrChangeType)
        {
            var unitId = ConfigUtils.GetParamInt(param, "英雄ID");
            // Throws unless FixBuffValue already created an entry for this unit id.
            var fixInfo = this.dicHeroFixList[unitId];
            var srcValue = fixInfo.value;
            var fixList = fixInfo.fixList;
            long newValue = 0;
            int index = 1;
            List<int> updateFixListIndex = new List<int>();
            // The index advances only for kept entries, so survivors are re-ranked as though the
            // removed ones never existed.
            for (int i = 0; i < fixList.Count; i++)
            {
                var fixData = fixList[i];
                if (fixData.id == buffId)
                {
                    updateFixListIndex.Add(i);
                    continue;
                }
                int factor = fixData.factor.Count > index ? fixData.factor[index] : fixData.factor[fixData.factor.Count - 1];
                newValue += BattleHelper.CalPctValue(fixData.value, factor);
                index++;
            }
            // Removal runs from the last recorded index backwards, so earlier indices stay valid
            // while items are removed.
            for (int i = updateFixListIndex.Count; i >= 1; i--)
            {
                var k = updateFixListIndex[i - 1];
                fixList.RemoveAt(k);
            }
            this.ChangeAttr(attrName, newValue - srcValue, attrChangeType);
            fixInfo.value = newValue;
        }

        /// <summary>
        /// Stores the value and reapplies appearance at once; with no model yet, OnTposeLoaded
        /// applies it later.
        /// </summary>
        public void SetAppearanceParamsInt(string key, int value)
        {
            ConfigUtils.SetParamInt(this.appearanceParams, key, value);
            this.CheckAppearanceParams();
        }

        public void SetAppearanceParamsFloat(string key, float value)
        {
            ConfigUtils.SetParamFloat(this.appearanceParams, key, value);
            this.CheckAppearanceParams();
        }

        /// <summary>
        /// Adds to an existing float, or stores value when the key is new, then reapplies
        /// appearance.
        /// </summary>
        public void ChangeAppearanceParams(string key, float value)
        {
            if (this.appearanceParams.ContainsKey(key))
            {
                this.appearanceParams[key].SetFloat(this.appearanceParams[key].GetFloat() + value);
            }
            else
            {
                ConfigUtils.SetParamFloat(this.appearanceParams, key, value);
            }
            this.CheckAppearanceParams();
        }

        public int GetAppearanceParamsInt(string key)
        {
            return ConfigUtils.GetParamInt(this.appearanceParams, key);
        }

        public float GetAppearanceParamsFloat(string key)
        {
            return ConfigUtils.GetParamFloat(this.appearanceParams, key);
        }

        /// <summary>
        /// Applies weapon and appearance values to the current model and refreshes clones; it
        /// returns early until a model exists.
        /// </summary>
        void CheckAppearanceParams()
        {
            if (this.tpose == null)
            {
                return;
            }
            var npc = (NpcTpose)this.tpose;
            var weaponID = GetAppearanceParamsInt("weaponID");
            var weaponScale = GetAppearanceParamsFloat("weaponScale");
            // A weapon change happens when either the id or the scale is nonzero.
            if (weaponID != 0 || weaponScale != 0f)
            {
                // Scale is passed as weaponScale + 1, so 0.2 becomes 1.2; 0 is passed when no
                // scale is set.
                float scale = 0;
                if (weaponScale != 0)
                {
                    scale = weaponScale + 1;
                }
                npc.ChangeEquip(weaponID, scale);
                if (cloneSpineObjs != null)
                {
                    foreach (var ob in cloneSpineObjs)
                    {
                        npc.UpdateCloneSpine(ob);
                    }
                }
            }
            // Any nonzero appearance id turns the matching weapon skins on.
            var appearanceID = GetAppearanceParamsInt("appearanceId");
            if (appearanceID != 0)
            {
                npc.ShowWeaponSkins(appearanceID, true);
            }
        }

        /// <summary>
        /// Removes the entity directly through the Disappear path, without the destroy buff.
        /// </summary>
        public override void Die()
        {
            Disappear(true);
        }

        /// <summary>
        /// Offsets the stored position by 700 along z, toward the side set by the PvP flip (2000
        /// gives 2700, or 1300 when flipped). The shared heroPos is returned, so a caller must copy
        /// it before calling again.
        /// </summary>
        public override VInt3 GetHeroPos()
        {
            if (battleProxy.IsPvpFlipEntity(entityData.groupIndex))
            {
                heroPos.Set(this.lastPos.x, this.lastPos.y, this.lastPos.z - 700);
            }
            else
            {
                heroPos.Set(this.lastPos.x, this.lastPos.y, this.lastPos.z + 700);
            }
            return heroPos;
        }

        /// <summary>
        /// Merging is blocked while the hero is in the random_change_hero state.
        /// </summary>
        public bool GetHeroForbidMerge()
        {
            return this.IsState(BattleDefine.EntityState.random_change_hero);
        }
        public bool IsPhantomElf()
        {
            return this.currentEntityData.angelNature == 4;
        }

        /// <summary>
        /// Hides the main renderer and deactivates every clone body; shadows are left as they are.
        /// ShowBone reverses this.
        /// </summary>
        public override void HideBone()
        {
            if (tpose != null)
            {
                if (tpose.renderer)
                {
                    tpose.renderer.enabled = false;
                }
            }
            if (cloneSpineObjs != null)
            {
                foreach (var obj in cloneSpineObjs)
                {
                    ToLuaShortcut.SetSmartActive(obj, false);
                }
            }
        }

        public override void ShowBone()
        {
            if (tpose != null)
            {
                if (tpose.renderer)
                {
                    tpose.renderer.enabled = true;
                }
            }
            if (cloneSpineObjs != null)
            {
                foreach (var obj in cloneSpineObjs)
                {
                    ToLuaShortcut.SetSmartActive(obj, true);
                }
            }
        }

        public void ShowVenomBDHand(bool isShow)
        {
            if (this.tpose != null)
            {
                var npc = (NpcTpose)this.tpose;
                npc.ShowVenomBDHand(isShow);
            }
        }

        public void ShowFoxBDTail(bool isShow)
        {
            if (this.tpose != null)
            {
                var npc = (NpcTpose)this.tpose;
                npc.ShowFoxBDTail(isShow);
            }
        }


        /// <summary>
        /// Each role check below requires a hero-type entity and one config career value: 1 archer,
        /// 2 mage, 3 controller, 4 warrior, 5 support, 6 summon, 7 warlock.
        /// </summary>
        public override bool IsSupport()
        {
            return this.entityData.entityType == BattleDefine.EntityType.hero && config.career == 5;
        }

        public override bool IsMage()
        {
            return entityData.entityType == BattleDefine.EntityType.hero && config.career == 2;
        }

        public override bool IsWarlock()
        {
            return entityData.entityType == BattleDefine.EntityType.hero && config.career == 7;
        }

        public override bool IsController()
        {
            return entityData.entityType == BattleDefine.EntityType.hero && config.career == 3;
        }

        public override bool IsWarrior()
        {
            return this.entityData.entityType == BattleDefine.EntityType.hero && config.career == 4;
        }

        public override bool IsSummon()
        {
            return this.entityData.entityType == BattleDefine.EntityType.hero && config.career == 6;
        }

        public override bool IsArcher()
        {
            return entityData.entityType == BattleDefine.EntityType.hero && config.career == 1;
        }

        /// <summary>
        /// Stacking state for one unit id in FixBuffValue and ResetBuffValue.
        /// </summary>
        class HeroFixElement
        {
            /// <summary>
            /// Total last applied to the attribute, used to compute the next delta.
            /// </summary>
            public long value;
            /// <summary>
            /// Contributing buff entries, kept sorted by step after each addition.
            /// </summary>
            public List<HeroFixParam> fixList;
        }

        /// <summary>
        /// One buff's contribution to a stacking group.
        /// </summary>
        class HeroFixParam
        {
            public int id;
            /// <summary>
            /// Star step used for ordering; higher position in the sorted list means a later
            /// factor.
            /// </summary>
            public int step;
            /// <summary>
            /// Decay factors indexed by sorted position starting at 1; the last element covers
            /// every position past the end.
            /// </summary>
            public List<int> factor;
            /// <summary>
            /// Raw change value before its positional factor is applied.
            /// </summary>
            public long value;
        }
    }

}
