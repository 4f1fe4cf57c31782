/*
 * Runs an area attack whose radius grows over time. Create reads timing and mode config, picks the
 * start position (the caster, or a begin position for derived attacks) and starts the effect. Each
 * UpdateLogic grows the radius while diffusionTime remains, scales the effect, runs Attack, then
 * counts down lastingTime and flags removal at zero. Attack widens a copy of the skill's damage
 * range by the grown radius and hits whatever SkillFindEntity returns, gated by the mode.
 * SetRemove only hides the object; IsCancel removes it through the proxy on the next update.
 */
using UnityEngine;
using static Game.Bussiness.KvData;
using System.Collections.Generic;

namespace Game.Bussiness
{
    /// <summary>
    /// 扩散攻击
    /// </summary>
    public class BattleDiffusionAttackEntity : BattleBaseAtkEntity
    {
        /// <summary>
        /// Must match the config attackMode; any other value leaves all three flags false, so
        /// Attack fires every update with no per-target limit.
        /// </summary>
        private enum attackMode
        {
            step = 0,
            interval = 1,
            single = 2,
        }
        /// <summary>
        /// Counted down in UpdateDiffusion; growth stops once it is zero or below, but the last
        /// tick still grows for its full delta, e.g. 100 left with delta 150.
        /// </summary>
        private int diffusionTime;          //扩散时间 (剩余时间)
        private int diffusionSpeed;         //扩散速度
        private int diffusionRadius;        //扩散范围
        /// <summary>
        /// In step mode this is total elapsed time and is never reduced; in interval mode it is the
        /// time left over since the last hit.
        /// </summary>
        private int attackWaitTime;         //攻击间隔/步骤间隔

        /// <summary>
        /// Ids already hit, used only in single mode so each target is struck once for the whole
        /// lifetime.
        /// </summary>
        private HashSet<int> dicAttackEntityId = new HashSet<int>();

        private bool isStep;//分步
        private bool isInterval;//间隔
        private bool isSingle;//单体

        /// <summary>
        /// Elapsed-time thresholds compared against the accumulated attackWaitTime, with at most
        /// one step consumed per update.
        /// </summary>
        private List<int> atkStep;
        private int stepIndex;
        private int stepNum;
        private int attackInterval;//间隔
        private bool isAtkDerive;
        private int poolEffectId;
        private BattleBaseEntity relEntity;
        private DiffusionAttackEntityData currentEntityData;
        public ActionDiffusionAttack skillTreeAction;
        public BattleDiffusionAttackEntity(SkillEntityData entityData) : base(entityData)
        {
            currentEntityData = (DiffusionAttackEntityData)entityData;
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

            lastingTime = GetInt("lastingTime");
            diffusionTime = GetInt("diffusionTime");
            diffusionSpeed = GetInt("diffusionSpeed");

            isStep = (GetInt("attackMode") == (int)attackMode.step);
            isInterval = (GetInt("attackMode") == (int)attackMode.interval);
            isSingle = (GetInt("attackMode") == (int)attackMode.single);

            if (isStep)
            {
                atkStep = GetIntArray("atkStep");
                stepIndex = 0;
                stepNum = atkStep.Count;
            }
            else if (isInterval)
            {
                attackInterval = GetInt("attackInterval");
            }

            this.relEntity = battleEntityProxy.GetEntity(entityData.relId);
            VInt3 entityPos = this.relEntity.GetPos();

            string type = ConfigUtils.GetParamString(skillSystem.GetBaseConfig().extra_param, "类型");
            isAtkDerive = (type == "攻击衍生");
            if (isAtkDerive)
            {
                if (currentEntityData.beginPos != null)
                {
                    entityPos = currentEntityData.beginPos;
                }
                else
                {
                    VInt3 beginPos = skillSystem.GetBeginPos();
                    if (beginPos != null) entityPos = beginPos;
                }
            }

            // endPos is only recorded from the target position; nothing in this class moves the
            // carrier toward it.
            this.endPos = currentEntityData.targetPos;
            CreateObject();
            this.InitPos(entityPos.x, entityPos.y, entityPos.z);
        }
        private void CreateObject()
        {
            BattleUtils.GetEmptyBound(entityData.groupIndex, out this.gameObject, out this.transform, out this.tposeTransform);
            this.poolEffectId = GetInt("effectId");
            this.PlayEffect();
            if (Game.Logic.DebugUtils.IS_DEBUG)
            {
                gameObject.name = string.Format("扩散攻击实体.[释放ID.{0}][id.{1}]", entityData.relId, entityData.id);
            }
        }
        private void PlayEffect()
        {
            if (poolEffectId != 0)
            {
                int layer = GetBool("flyIsTop") ? Layer.customLayer5 : Layer.customLayer3;
                string effectName = UtilsPath.GetSkillEffect(poolEffectId);
                bulletEffect = new BulletEffect(entityData.groupIndex);
                bulletEffect.SetIsTop(GetBool("effectIsTop"));
                bulletEffect.SetIsBottom(GetBool("effectIsBottom"));
                bulletEffect.SetEffectPath(effectName, poolEffectId);
                bulletEffect.SetLayer(layer);
                bulletEffect.BindParent(tposeTransform);
                bulletEffect.Play();
            }
        }
        public override void UpdateLogic(int delta)
        {
            VInt3 currentPos = this.GetPos();
            // IsCancel runs first, so a flagged carrier is removed before any further growth or
            // hits.
            if (IsCancel()) return;

            UpdateDiffusion(delta);
            Attack(delta);

            lastingTime -= delta;
            if (lastingTime <= 0)
            {
                SetRemove(true);
            }
        }

        private void UpdateDiffusion(int delta)
        {
            if (diffusionTime > 0)
            {
                diffusionTime -= delta;
                // Growth is speed times delta over 1000, e.g. speed 500 with delta 40 adds 20 to
                // the radius.
                diffusionRadius += IntMath.Divide(diffusionSpeed * delta, 1000);
            }

            Game.BussinessData.RangeInfo dmgRange = entityData.skill.GetDmgRange();
            // Integer division keeps the scale at 1 until the grown radius reaches the base damage
            // radius; e.g. base 200 and grown 450 give 1 + 2 = 3, so the scale rises in whole
            // steps.
            int scale = 1 + diffusionRadius / dmgRange.radius;
            // bulletEffect is only created when effectId is nonzero.
            if (this.bulletEffect != null) this.bulletEffect.SetScale(scale, scale, scale);
        }
        private void Attack(int delta)
        {
            attackWaitTime += delta;
            //判断是否可以攻击
            if (isStep)
            {
                // Once every step is used, the attack removes itself even if lastingTime remains.
                if (stepIndex >= stepNum)
                {
                    SetRemove(true);
                    return;
                }
                int stepTime = atkStep[stepIndex];
                // Because attackWaitTime is never reset here, steps [0, 500, 1000] fire on the
                // first update, then after 500 and after 1000 in total.
                if (attackWaitTime >= stepTime)
                {
                    stepIndex++;
                }
                else
                {
                    return;
                }
            }
            else if (isInterval)
            {
                if (attackWaitTime < attackInterval)
                {
                    return;
                }
                else
                {
                    // Subtracting instead of resetting carries the remainder: interval 300 with
                    // 340 waited leaves 40. Only one hit happens per update, even if several
                    // intervals have passed.
                    attackWaitTime -= attackInterval;
                }
            }

            GeometryEntitySkill skillSystem = entityData.skill;
            // The range is copied so that adding the grown radius does not change the skill's own
            // damage range.
            Game.BussinessData.RangeInfo rangeInfo = CloneUtils.Copytab(skillSystem.GetDmgRange());
            rangeInfo.radius += diffusionRadius;
            int atkNum = skillSystem.GetAtkNum();
            VInt3 currentPos = this.GetPos();

            SkillRelTransInfo transInfo = new SkillRelTransInfo();
            transInfo.posX = currentPos.x;
            transInfo.posY = currentPos.y;
            transInfo.posZ = currentPos.z;
            transInfo.dirX = entityData.transInfo.dirX;
            transInfo.dirZ = entityData.transInfo.dirZ;

            BattleDefine.TargetPriorityType priorityType = BattleDefine.TargetPriorityType.keep;
            List<int> findEntityIdList = GeometrySkillSelector.SkillFindEntity(this, rangeInfo, skillSystem, transInfo, null, atkNum, priorityType, BattleDefine.TargetType.none, 0, null, false);

            BattleHitParam atkParam = new BattleHitParam
            {
                skillId = entityData.skillId,
                skillLev = entityData.skillLev,
                groupIndex = entityData.groupIndex,
            };
            atkParam.SetEntity(this);

            foreach (int id in findEntityIdList)
            {
                // In single mode an already-hit id is skipped entirely, so it gets neither a hit
                // nor a hit effect.
                if (isSingle && dicAttackEntityId.Contains(id)) continue;
                {
                    battleHitResultCtrl.HitResult(entityData.relId, id, BattleDefine.HitType.skill, atkParam, entityData.id);
                }

                this.PlayHitEffect(this.currentEntityData.relId, id);

                if (isSingle)
                {
                    dicAttackEntityId.Add(id);
                }
            }
            // The found list goes back to its pool and must not be kept after this call.
            FindListIntPool.Release(findEntityIdList);
        }
        private bool IsCancel()
        {
            if (isRemove || relEntity == null)
            {
                battleEntityProxy.RemoveAtkEntity(this, true);
                return true;
            }
            return false;
        }
        public override void SetRemove(bool flag, bool force = false)
        {
            // SetRemove only acts on a change; setting it true hides the object, and the actual
            // removal happens in IsCancel on the next update.
            if (isRemove == flag) return;
            isRemove = flag;
            if (isRemove)
            {
                this.SetActive(false);
            }
        }

        private void PlayHitEffect(int atkEntityId, int entityId)
        {
            battleEffectCtrl.PlayHitEffect(atkEntityId,
                entityId,
                GetInt("hitEffectId"),
                GetInt("hitBoneType"),
                GetBool("hitIsBreakBone"),
                GetInt("hitEffectLastTime"),
                GetInt("hitAudioId"));
        }
    }
}
