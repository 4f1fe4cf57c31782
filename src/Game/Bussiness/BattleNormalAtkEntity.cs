/*
 * Applies a single instant hit. The entity is placed at transInfo or the releaser's position, and
 * after attackInterval it hits its targets once with shared crit and damage-ratio settings. It
 * then waits delayRemoveTime and removes itself from the proxy. For lock-target skills the targets
 * list is supplied from outside; otherwise Attack refills it from the skill's damage range.
 */
using Game.Logic;
using LuaInterface;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class BattleNormalAtkEntity : BattleBaseAtkEntity
    {
        private enum attackMode
        {
            step,
            interval,
            single
        }

        private bool isAttacked;            //是否攻击
        private int timeCount = 0;          //累计时间
        private int delayTime = 0;          //延时时间
        private int hitAudioId;             //受击声音Id
        private int hitEffectId;            //受击特效Id
        public List<int> targets;
        private List<int> dicTargetNumFinalDmgRatio;

        public SkillRelTransParam inputParams;

        /// <summary>
        /// The base class receives the entity data; all setup happens later in Create.
        /// </summary>
        public BattleNormalAtkEntity(SkillEntityData entityData) : base(entityData)
        {
        }

        protected override void __delete()
        {
            base.__delete();
        }

        public override void OnCompleteClean()
        {
            base.OnCompleteClean();
        }

        /// <summary>
        /// Places the entity and resolves the hit audio and effect ids, where a nonzero skill
        /// parameter replaces the configured value when isChangeByParam is set. For the listed
        /// skill it also loads the first row of a constant table as per-target-count damage ratios.
        /// </summary>
        public override void Create()
        {
            GeometryEntitySkill skill = entityData.skill;
            VInt3 targetPos = battleEntityProxy.GetEntity(entityData.relId).GetPos();

            CreateObject();
            SkillRelTransInfo transInfo = entityData.transInfo;

            if (transInfo != null)
            {
                InitPos(transInfo.posX, transInfo.posY, transInfo.posZ);
            }
            else
            {
                InitPos(targetPos.x, targetPos.y, targetPos.z);
            }

            hitAudioId = GetInt("hitAudioId", 0);
            hitEffectId = GetInt("effectId", 0);
            if (GetBool("isChangeByParam"))
            {
                int hitSoundId = skill.GetSkillParamsInt("hitSoundId", 0);
                if (hitSoundId != 0)
                {
                    hitAudioId = hitSoundId;
                }

                int hitEffectIdParam = skill.GetSkillParamsInt("hitEffectId", 0);
                if (hitEffectIdParam != 0)
                {
                    hitEffectId = hitEffectIdParam;
                }
            }

            if (entityData.skillId == 34801)
            {
                dicTargetNumFinalDmgRatio = Game.BussinessData.DT.BattleData.data_chess_const[123].GetArrayArrayInt()[0];
            }
        }

        /// <summary>
        /// An attackInterval of 0 attacks on the first tick. After the attack, a delayRemoveTime of
        /// 0 removes the entity on the next tick.
        /// </summary>
        public override void UpdateLogic(int delta)
        {
            if (!isAttacked)
            {
                timeCount += delta;
                //满足攻击间隔则释放技能
                int attackInterval = GetInt("attackInterval", 0);
                if (attackInterval == 0 || timeCount >= attackInterval)
                {
                    Attack();
                }
            }
            else if (isAttacked)
            {
                delayTime += delta;
                int delayRemoveTime = GetInt("delayRemoveTime", 0);
                if (delayRemoveTime == 0 || delayTime >= delayRemoveTime)
                {
                    SetRemove(true);
                }
            }
        }

        private void CreateObject()
        {
            BattleUtils.GetEmptyBound(entityData.groupIndex, out gameObject, out transform, out tposeTransform);
            if (DebugUtils.IS_DEBUG)
            {
                gameObject.name = string.Format("普通攻击实体.[释放ID.{0}][id.{1}]", entityData.relId, entityData.id);
            }
        }

        /// <summary>
        /// If the releaser is gone, the entity is marked as attacked and removed without hitting.
        /// Otherwise every target is hit once and the end event is fired.
        /// </summary>
        private void Attack()
        {
            SkillRelTransInfo transInfo = entityData.transInfo;
            GeometryEntitySkill skill = entityData.skill;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(entityData.relId);
            if (entity == null)
            {
                isAttacked = true;
                SetRemove(true);
                return;
            }

            // Non-lock-target skills rebuild the list from the damage range. Lock-target skills
            // use the targets already stored in the public field.
            if (skill.GetBaseConfig().is_lock_target == 0)
            {
                Game.BussinessData.RangeInfo dmgRange = skill.GetDmgRange();
                int atkNum = skill.GetAtkNum();
                BattleDefine.TargetPriorityType priorityType = BattleDefine.TargetPriorityType.keep;
                targets.Clear();
                GeometrySkillSelector.SkillFindEntity(entity, dmgRange, skill, transInfo, targets,
                    atkNum, priorityType);
            }

            bool? isCrit = null;
            // With unified crit, one roll is made against the first target and passed through
            // isCrit to every hit. The same-crit event fires when that roll succeeds.
            if (GetBool("isUnifiedCrit"))
            {
                BattleBaseEntity targetEntity = targets != null && targets.Count > 0 ? battleEntityProxy.GetEntity(targets[0]) : null;
                isCrit = battleHitResultCtrl.CalculateCrit(entity, targetEntity, new BattleHitParam(), true,
                    skill.GetConfig());
                if (isCrit == true)
                {
                    VInt3 temp = GetFrameTargetPos();
                    battleEventCtrl.OnSkillSameCrit(this, entityData.relId, entityData.skillId, VInt3.Pop(temp.x, temp.y, temp.z));
                }
            }

            BattleHitParam battleHitParam = new BattleHitParam
            {
                skillId = skill.skillId,
                skillLev = skill.skillLev,
                mainTransInfo = transInfo,
                groupIndex = entityData.groupIndex,
                isCrit = isCrit
            };
            battleHitParam.SetEntity(this);

            // A nonzero finalDmgRatio from inputParams replaces the default 1000.
            int r = 1000;
            int finalDmgRatio2 = 0;
            int finalDmgRatio = inputParams.finalDmgRatio;
            if (finalDmgRatio != 0)
            {
                r = finalDmgRatio;
            }
            // The table is indexed by target count minus one. With 3 targets and a row of [1000,
            // 1100, 1200], the bonus is 1200 - 1000 = 200, applied only to targets that are not
            // bosses or elites.
            if (dicTargetNumFinalDmgRatio != null && targets != null && targets.Count > 0 && dicTargetNumFinalDmgRatio.Count >= targets.Count)
            {
                int finalDmgRatio3 = dicTargetNumFinalDmgRatio[targets.Count - 1];
                if (finalDmgRatio3 != 0)
                {
                    finalDmgRatio2 = finalDmgRatio3 - 1000;
                }
            }

            bool isPlayAudio = false;
            foreach (int entityId in targets)
            {
                if (!FindEntityUtils.IsBossOrElite(battleEntityProxy.GetEntity(entityId)))
                {
                    battleHitParam.finalDmgRatio = r + finalDmgRatio2;
                }
                else
                {
                    battleHitParam.finalDmgRatio = r;
                }

                battleHitResultCtrl.HitResult(entityData.relId, entityId, BattleDefine.HitType.skill, battleHitParam);
                battleEffectCtrl.PlayHitEffect(entityData.relId, entityId, hitEffectId,
                    GetInt("boneType", 0), GetBool("isBreakBone"), GetInt("effectLastTime", 0), hitAudioId);
                isPlayAudio = true;
            }

            // The attack sound plays once, and only when at least one target was hit and the PvP
            // proxy allows it for this group.
            int attackAudioId = GetInt("attackAudioId", 0);
            if (isPlayAudio && attackAudioId != 0 && battlePvpProxy.IsPlaySound(entityData.groupIndex, attackAudioId))
            {
                CSSoundManager.Instance.PlaySkill(attackAudioId, false, false, false);
            }

            isAttacked = true;
            battleEventCtrl.OnAtkEntityEnd(this, entityData.relId, entityData.skill.skillId, GetPos(), false, false);
        }

        /// <summary>
        /// Unlike the flying attack, this removes the entity from the proxy immediately when
        /// flagged.
        /// </summary>
        public override void SetRemove(bool flag, bool force = false)
        {
            if (isRemove == flag)
            {
                return;
            }

            isRemove = flag;
            if (flag)
            {
                battleEntityProxy.RemoveAtkEntity(this);
            }
        }
    }
}
