/*
 * Runs a chain attack that hops from target to target. Create rolls the number of hits, places the
 * carrier at its caster or at a derived start point, and sends it toward the first target. Each
 * arrival calls OnMoveComplete, which hits the current target through Attack. If hits remain, it
 * searches a range around the last hit position for a target not hit yet and moves there.
 * attackTargets is shared by Attack and that search, so earlier targets are skipped unless
 * canRepeatAtk clears them. UpdateLogic only advances movement, and once isRemove is set it hands
 * the carrier to the proxy for removal.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleCryLinkAtkEntity : BattleBaseAtkEntity
    {
        /// <summary>
        /// Attack adds each hit target here, and OnMoveComplete drops these ids from every new
        /// search, so the chain does not jump back to a target it already struck.
        /// </summary>
        private HashSet<int> attackTargets = new HashSet<int>();//已经攻击的目标

        private BattleBaseEntity relEntity;
        /// <summary>
        /// Target position captured when each hop starts; the next search is centred here, not on
        /// the carrier's current position.
        /// </summary>
        private VInt3 lastAtkPos;
        /// <summary>
        /// Total number of hits this chain makes, rolled once in Create and compared against
        /// attackCount after every hit.
        /// </summary>
        private int linkNum;
        private int attackCount;//攻击的次数
        private int curTargetId;//当前的目标
        private bool isAtkDerive;
        private int linkAudioId;
        private int poolEffectId;
        private CryLinkAtkEntityData currentEntityData;
        public BattleCryLinkAtkEntity(SkillEntityData entityData) : base(entityData)
        {
            currentEntityData = entityData as CryLinkAtkEntityData;
        }
        public override void OnCompleteClean()
        {
            base.OnCompleteClean();
            currentEntityData = null;
        }
        protected override void __delete()
        {
            base.__delete();
        }
        public override void Create()
        {
            GeometryEntitySkill skillSystem = entityData.skill;
            int linkNumMin = GetInt("linkNumMin");//闪电弧链数量最小
            int linkNumMax = GetInt("linkNumMax");//闪电弧链数量最大
            // With isChangeByParam, skill params first shift and then scale both bounds; e.g. min
            // 2, max 3, cryLinkNum 1, cryLinkNumMultiple 2 gives 6..8. A zero param is skipped, so
            // a zero multiplier does not wipe the bounds.
            if (base.GetBool("isChangeByParam"))
            {
                int cryLinkNum = skillSystem.GetSkillParamsInt("cryLinkNum");
                if (cryLinkNum != 0)
                {
                    linkNumMin += cryLinkNum;
                    linkNumMax += cryLinkNum;
                }
                int cryLinkNumMultiple = skillSystem.GetSkillParamsInt("cryLinkNumMultiple");
                if (cryLinkNumMultiple != 0)
                {
                    linkNumMin *= cryLinkNumMultiple;
                    linkNumMax *= cryLinkNumMultiple;
                }
            }
            this.linkNum = BattleHelper.Random(linkNumMin, linkNumMax);
            // CreateObject runs before the target check, so the carrier has its GameObject even
            // when Create ends early with isRemove set.
            this.CreateObject();
            BattleBaseEntity entity = battleEntityProxy.GetEntity(this.entityData.relId);
            VInt3 entityPos = entity.GetPos();
            string type = ConfigUtils.GetParamString(skillSystem.GetBaseConfig().extra_param, "类型");
            isAtkDerive = (type == "攻击衍生");
            // For a derived attack the start point falls back in order: derive entity position,
            // then the data's beginPos, then the skill's begin position, and otherwise the caster
            // position is kept.
            if (isAtkDerive)
            {
                IEntityAble deriveEntity = skillSystem.GetDeriveEntity();
                if (deriveEntity != null)
                {
                    entityPos = deriveEntity.GetPos();
                }
                else if (currentEntityData.beginPos != null)
                {
                    entityPos = currentEntityData.beginPos;
                }
                else
                {
                    VInt3 beginPos = skillSystem.GetBeginPos();
                    if (beginPos != null) entityPos = beginPos;
                }
            }
            VInt3 skillOffPos = this.GetVInt3("offsetPos");
            // Only the X and Z of offsetPos are applied, passed with the caster to BattleUtils to
            // offset along the caster's forward direction.
            entityPos = BattleUtils.GetEntityFowardBulletOffsetPos(entity, entityPos, VInt3.Pop(skillOffPos.x, 0, skillOffPos.z));
            this.InitPos(entityPos.x, entityPos.y, entityPos.z);

            this.curTargetId = entityData.targetId;
            BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(this.curTargetId);
            // When the first target is missing, Create returns before relEntity, audio or movement
            // are set up; the next UpdateLogic then removes the carrier.
            if (targetEntity == null)
            {
                this.isRemove = true;
                return;
            }
            this.relEntity = entity;
            linkAudioId = GetInt("linkAudioId");
            if (linkAudioId != 0 && battlePvpProxy.IsPlaySound(entityData.groupIndex, linkAudioId))
            {
                CSSoundManager.Instance.PlaySkill(linkAudioId);
            }
            this.lastAtkPos = targetEntity.GetPos();
            int x = this.lastAtkPos.x;
            int y = this.lastAtkPos.y;
            int z = this.lastAtkPos.z;
            // Movement is on the XZ plane only, and OnMoveComplete is the arrival callback that
            // keeps the chain going; Y is used only for the render rotation target.
            this.MoveToXZ(x, z, OnMoveComplete);
            isUpdateRenderRotate = true;
            renderTargetRotatePos.Set(x, y, z);
        }
        private void CreateObject()
        {
            poolEffectId = GetInt("effectId");
            if (base.GetBool("isChangeByParam"))
            {
                int cryLinkEffectId = entityData.skill.GetSkillParamsInt("cryLinkEffectId");
                if (cryLinkEffectId != 0)
                {
                    this.poolEffectId = cryLinkEffectId;
                }
            }

            this.gameObject = null;

            bool isCreateBySelf = false;
            if (this.gameObject == null)
            {
                BattleUtils.GetEmptyBound(this.entityData.groupIndex, out this.gameObject, out this.transform, out this.tposeTransform);
                isCreateBySelf = true;
            }

            if (isCreateBySelf && poolEffectId != 0)
            {
                bool isTop = GetBool("isTop");
                int layer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
                string effectName = UtilsPath.GetSkillEffect(poolEffectId);
                bulletEffect = new BulletEffect(this.entityData.groupIndex);
                bulletEffect.SetIsTop(isTop);
                bulletEffect.SetEffectPath(effectName, poolEffectId);
                bulletEffect.SetLayer(layer);
                bulletEffect.BindParent(tposeTransform);
                bulletEffect.Play();
            }
            if (Game.Logic.DebugUtils.IS_DEBUG)
            {
                gameObject.name = string.Format("闪电链攻击实体.[释放ID.{0}][id.{1}]", this.entityData.relId, this.entityData.id);
            }
        }

        public override void UpdateLogic(int delta)
        {
            if (this.isRemove)
            {
                // Removal is deferred to the update after isRemove is set, so OnMoveComplete never
                // removes the carrier in the middle of its own callback.
                battleEntityProxy.RemoveAtkEntity(this, true);
                return;
            }
            UpdateMoveLogic(delta);
        }
        public override void OnMoveComplete(BattleBaseAtkEntity entity)
        {
            // The count rises before Attack because Attack uses it as a 1-based index into
            // dmgFactor.
            this.attackCount += 1;
            this.Attack();
            // The end check comes after the hit, so with linkNum 3 the third arrival still deals
            // damage and then stops the chain.
            this.isRemove = this.attackCount >= this.linkNum;
            if (this.isRemove)
            {
                return;
            }
            GeometryEntitySkill skillSystem = entityData.skill;
            Game.BussinessData.SkillInfo skillInfo = battleConfigProxy.Get_SkillData_data_skill_base(entityData.skillId);
            Game.BussinessData.SkillLevInfo skillLevInfo = battleConfigProxy.Get_SkillData_data_skill_lev(Define.ConfigKey(entityData.skillId, entityData.skillLev));
            // The pooled param is released right after the range search and must not be read after
            // Release.
            FindEntityParam param = FindEntityParamPool.Get();
            param.targetType = (BattleDefine.TargetType)skillLevInfo.target_type;
            param.targetNum = 0;
            param.targetFilter = skillSystem.GetTargetFilter();
            param.SetEntity(this);
            param.group = this.entityData.group;
            param.atkType = (BattleDefine.AtkType)skillInfo.atk_type;
            param.isBallistic = skillInfo.is_ballistic;
            param.attrDmgType = skillInfo.dmg_type;
            param.specSign = skillLevInfo.spec_sign;
            // The search is centred on the last target's position and uses the carrier's forward
            // direction.
            VInt3 hitModeForward = GetForward();
            param.transInfo = new SkillRelTransInfo();
            param.transInfo.posX = this.lastAtkPos.x;
            param.transInfo.posY = this.lastAtkPos.y;
            param.transInfo.posZ = this.lastAtkPos.z;
            param.transInfo.dirX = hitModeForward.x;
            param.transInfo.dirZ = hitModeForward.z;
            Game.BussinessData.RangeInfo rangeInfo = TryGetRange("range");
            List<int> entityIds = GeometryFindEntity.GetEntityByRange(param, rangeInfo, FindEntityDefine.OperateType.atk);
            FindEntityParamPool.Release(param);
            // Matching indices are collected in ascending order and removed from the back, so
            // earlier indices stay valid; e.g. matches at 0 and 2 remove index 2 first, then index
            // 0.
            List<int> removeIndex = new List<int>();
            for (int i = 0; i < entityIds.Count; i++)
            {
                int findEntityId = entityIds[i];
                if (this.attackTargets.Contains(findEntityId))
                {
                    removeIndex.Add(i);
                }
            }
            for (int i = removeIndex.Count; i >= 1; i--)
            {
                entityIds.RemoveAt(removeIndex[i - 1]);
            }
            BattleBaseEntity targetEntity = null;
            if (entityIds.Count > 0)
            {
                // The first remaining id becomes the next target, in the order GetEntityByRange
                // returned; if every found id was already hit, the chain ends.
                this.curTargetId = entityIds[0];
                targetEntity = battleEntityProxy.GetEntity(this.curTargetId);
            }
            else
            {
                this.isRemove = true;
            }
            if (this.isRemove) return;
            this.lastAtkPos = targetEntity.GetPos();
            int x = this.lastAtkPos.x;
            int y = this.lastAtkPos.y;
            int z = this.lastAtkPos.z;
            this.MoveToXZ(x, z, OnMoveComplete);
            isUpdateRenderRotate = true;
            renderTargetRotatePos.Set(x, y, z);
            // The link sound replays on every hop, under the same group check used in Create.
            if (linkAudioId != 0 && battlePvpProxy.IsPlaySound(entityData.groupIndex, linkAudioId))
            {
                CSSoundManager.Instance.PlaySkill(linkAudioId);
            }
        }
        private void Attack()
        {
            BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(this.curTargetId);
            if (targetEntity == null) return;
            // With canRepeatAtk the history is cleared before each hit, so only the current target
            // is excluded from the next search and the chain can go A→B→A.
            if (this.GetBool("canRepeatAtk"))
            {
                this.attackTargets.Clear();
            }

            this.attackTargets.Add(this.curTargetId);
            List<int> dmgFactorList = this.GetIntArray("dmgFactor");
            int dmgFactor = 0;
            // The damage factor is chosen per hit: the second hit uses dmgFactor[1], and a missing
            // or shorter list passes factor 0.
            if (dmgFactorList != null && dmgFactorList.Count >= this.attackCount)
            {
                dmgFactor = dmgFactorList[this.attackCount - 1];
            }
            BattleHitParam atkParam = new BattleHitParam
            {
                skillId = entityData.skillId,
                skillLev = entityData.skillLev,
                factor = dmgFactor,
                groupIndex = entityData.groupIndex,
            };
            atkParam.SetEntity(this);
            battleHitResultCtrl.HitResult(entityData.relId, this.curTargetId, BattleDefine.HitType.skill, atkParam, 0);
            PlayHitEffect();
        }

        private void PlayHitEffect()
        {
            // Plays the hit effect and hit sound on the current target, using the hit_* config
            // keys.
            battleEffectCtrl.PlayHitEffect(entityData.relId,
                curTargetId,
                GetInt("hit_effectId"),
                GetInt("hit_boneType"),
                GetBool("hit_isBreakBone"),
                GetInt("hit_effectLastTime"),
                GetInt("hitAudioId"));
         }
    }
}
