/*
 * Runs a normal attack in a single behaviour-tree step. It resolves the target ids, applies the
 * damage-ratio rules, and then either hits each target directly or hands the targets to newly
 * spawned attack entities. OnStart picks the hit sound, which a skill param can override. Attack
 * either searches fresh targets through GeometrySkillSelector and caches them under "targets", or
 * reuses that cached list when the skill locks targets or a cached tempSkillId is set.
 * CreateEntity and CreateLaserEntity build NormalAtkEntityData from the caster and register the
 * result with battleEntityProxy.
 */
using System.Collections.Generic;
using Game.BussinessData;

namespace Game.Bussiness
{
    public class ActionNormalAttack : BNodeAction
    {
        /// <summary>
        /// Sound id passed to every hit effect. It is set in OnStart, so OnStart has to run before
        /// the first OnUpdate.
        /// </summary>
        private int hitAudioId;
        /// <summary>
        /// Damage ratio table indexed by target count minus one. Attack only assigns it for skills
        /// 12202 and 12603.
        /// </summary>
        private List<int> dicTargetNumFinalDmgRatio;

        public override void OnAwake()
        {

        }

        protected override void OnStart()
        {
            // Starts from the node's hitAudioId. When isChangeByParam is set, a non-zero
            // hitSoundId skill param replaces it; a value of 0 keeps the node's value.
            hitAudioId = GetInt("hitAudioId");
            if (GetBool("isChangeByParam"))
            {
                int hitAudioParamId = GetInput().skill.GetSkillParamsInt("hitSoundId", 0);
                if (hitAudioParamId != 0) hitAudioId = hitAudioParamId;
            }
        }

        protected override void __delete()
        {
            OnReset();
            base.__delete();
        }

        /// <summary>
        /// Does all its work in one tick and always reports success, so this node is never left
        /// running.
        /// </summary>
        protected override BNodeState OnUpdate(int delta)
        {
            Attack();
            return BNodeState.success;
        }

        private void Attack()
        {
            List<int> targets = null;
            BTreeInput input = GetInput();

            int relEntityId = input.relEntityId;
            BattleBaseEntity relEntity = battleEntityProxy.GetEntity(input.relEntityId);

            // A cached tempSkillId other than 0 or 34804 means the targets were chosen earlier. In
            // that case the cached list is reused, and that id, not the skill's own id, drives the
            // ratio tables, the events and the hit params.
            int temSkillId = GetCacheDataInt("tempSkillId");
            if (temSkillId == 0 || temSkillId == 34804)
            {
                var skill = input.skill;
                // With is_lock_target at 0 a fresh search runs every time. Any other value reuses
                // the targets already cached under "targets".
                if (skill.GetBaseConfig().is_lock_target == 0)
                {
                    BussinessData.RangeInfo dmgRange = input.skill.GetDmgRange();
                    int atkNum = input.skill.GetAtkNum();
                    // For skill 60013 with a towerRefracteParam array, the target cap grows with
                    // the number of archer heroes in the caster's group whose step is at least
                    // param[0]. Each such archer adds param[1], and the total added is capped at
                    // param[2]. For example, params [2,1,3] with 5 qualifying archers add min(5,3)
                    // = 3.
                    if (skill.skillId == 60013)
                    {
                        List<int> towerRefracteParams = skill.GetSkillParamsArrayInt("towerRefracteParam");
                        if (towerRefracteParams != null)
                        {
                            // The hero list is borrowed from a pool and released straight after
                            // counting, so no reference to it may be kept.
                            var allHeros = FindHeroEntityPool.Get();
                            battleEntityProxy.GetHeroListByGroupIndex(relEntity.entityData.groupIndex, allHeros);
                            int archnum = 0;
                            foreach (var item in allHeros)
                            {
                                if (item.IsArcher() && item.entityData.step >= towerRefracteParams[0])
                                {
                                    ++archnum;
                                }
                            }
                            FindHeroEntityPool.Release(allHeros);
                            if (archnum > 0)
                            {
                                atkNum += System.Math.Min(towerRefracteParams[1] * archnum, towerRefracteParams[2]);
                            }
                        }
                    }

                    // Targets keep the selector's default order unless the config priority_type is
                    // 6 or the skill id is 822008; either of those switches the order to
                    // hp_height.
                    var priorityType = BattleDefine.TargetPriorityType.keep;
                    if (skill.GetConfig().priority_type == 6 || skill.skillId == 822008)
                    {
                        priorityType = BattleDefine.TargetPriorityType.hp_height;
                    }

                    targets = new List<int>();
                    // Fills targets with at most atkNum entity ids found within dmgRange of the
                    // caster. The list is then cached, which is where the other attack actions
                    // here read "targets" from.
                    GeometrySkillSelector.SkillFindEntity(
                          relEntity, /**攻击范围*/
                          dmgRange, /**技能几何类*/
                          input.skill, /**相对坐标相关*/
                          input.transInfo,
                          targets,/**结果列表*/
                          atkNum, /**有攻击目标数*/
                          priorityType
                    );
                    AddCacheData("targets", targets);
                }
                else
                {
                    targets = GetCacheData<List<int>>("targets") ?? new List<int>();
                }
                // From here on temSkillId holds the real skill id, so the id checks and hitParam
                // below use it.
                temSkillId = skill.skillId;
            }
            else
            {
                targets = GetCacheData<List<int>>("targets") ?? new List<int>();
            }

            // With no targets, nothing is hit, no event fires, no entity is spawned and no attack
            // sound plays.
            if (targets == null || targets.Count == 0) return;
            //强袭突击
            if (temSkillId == 12202) dicTargetNumFinalDmgRatio = DT.BattleData.data_chess_const[125].GetArrayArrayInt()[0];
            //冰雹战鼓
            else if (temSkillId == 12603) dicTargetNumFinalDmgRatio = DT.BattleData.data_chess_const[126].GetArrayArrayInt()[0];

            // The before-attack event fires once with the target count, ahead of both the spawn
            // path and the direct-hit path.
            battleEventCtrl.OnAtkAllBefore(relEntityId, temSkillId, targets.Count, null, 0, 0);
            // With isCreateEntity set, damage is left to the spawned entities: one laser entity
            // per target, or one entity carrying the whole list. No hit, effect or attack sound is
            // produced here.
            if (GetBool("isCreateEntity"))
            {
                if (GetBool("isLaser"))
                {
                    foreach (int item in targets)
                    {
                        CreateLaserEntity(item);
                    }
                }
                else
                {
                    CreateEntity(targets);
                }
                return;
            }


            BattleHitParam hitParam = new BattleHitParam
            {
                skillId = temSkillId,
                skillLev = input.skill.skillLev,
                mainTransInfo = input.transInfo,
                groupIndex = relEntity.entityData.groupIndex,
            };

            //技能本身增伤百分比
            int finalDmgRatio = 1000;
            // Ratios are per-mille with 1000 as the neutral value, so every bonus is applied as an
            // offset from 1000.
            int dicTarDmg = 0;
            if (ExistsParam("finalDmgRatio")) finalDmgRatio = GetInt("finalDmgRatio");

            //效果给予的增伤比例
            int effectBuffRatio = input.param.finalDmgRatio;
            // For example, a node ratio of 1200 and an effect ratio of 1100 give 1200 + 1100 -
            // 1000 = 1300. An effect ratio of 0 leaves the node value unchanged.
            if (effectBuffRatio != 0) finalDmgRatio = finalDmgRatio + effectBuffRatio - 1000;
            // The entry for the current target count is used only when the table has at least that
            // many entries. For example, 3 targets read index 2, and a value of 900 there gives
            // dicTarDmg = -100.
            if (dicTargetNumFinalDmgRatio != null && targets.Count <= dicTargetNumFinalDmgRatio.Count)
            {
                dicTarDmg = dicTargetNumFinalDmgRatio[targets.Count - 1] - 1000;
            }

            bool isPlaySound = false;
            // One hitParam instance is reused for every target, so any field not written for a
            // target keeps the value set for the previous one.
            foreach (int targetId in targets)
            {
                var targetEntity = battleEntityProxy.GetEntity(targetId);
                // Bosses and elites get only the base ratio and no append. Every other target also
                // gets the target-count offset.
                if (!FindEntityUtils.IsBossOrElite(targetEntity))
                {
                    // Skill 33200 consumes the cached aryFinalDmgAppend front to back, one value
                    // per non-boss target, and falls back to 0 once the list is empty. Because
                    // values are removed from the cached list itself, they stay used up for later
                    // runs.
                    if (temSkillId == 33200)   //处刑
                    {
                        List<int> aryFinalDmgAppend = GetCacheData<List<int>>("aryFinalDmgAppend");
                        if (aryFinalDmgAppend != null)
                        {
                            if (aryFinalDmgAppend.Count > 0)
                            {
                                hitParam.finalDmgAppend = aryFinalDmgAppend[0];
                                aryFinalDmgAppend.RemoveAt(0);
                            }
                            else
                            {
                                hitParam.finalDmgAppend = 0;
                            }
                        }
                    }
                    hitParam.finalDmgRatio = finalDmgRatio + dicTarDmg;
                }
                else
                {
                    hitParam.finalDmgAppend = 0;
                    hitParam.finalDmgRatio = finalDmgRatio;
                }
                // Each target receives a hit result and a hit effect, using the node's effect
                // settings and the sound chosen in OnStart.
                battleHitResultCtrl.HitResult(relEntityId, targetId, BattleDefine.HitType.skill, hitParam);
                battleEffectCtrl.PlayHitEffect(relEntityId, targetId, GetInt("effectId"), GetInt("boneType"), GetBool("isBreakBone"), GetInt("effectLastTime"), hitAudioId);
                isPlaySound = true;
            }

            int attackAudioId = GetInt("attackAudioId");
            // The attack sound plays at most once per call. It needs at least one processed
            // target, a non-zero id, and permission from battlePvpProxy for the caster's group.
            if (isPlaySound)
            {
                if (attackAudioId != 0 && battlePvpProxy.IsPlaySound(relEntity.entityData.groupIndex, attackAudioId))
                {
                    CSSoundManager.Instance.PlaySkill(attackAudioId, false, false);
                }
            }
        }

        /// <summary>
        /// Spawns one normal-attack entity that carries the full target list plus this node's and
        /// the input's params. Its transform comes from the skill's begin position when one is set,
        /// otherwise from the input transform.
        /// </summary>
        private void CreateEntity(List<int> targets)
        {
            BTreeInput input = GetInput();
            var skill = input.skill;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(input.relEntityId);
            int groupIndex = entity.entityData.groupIndex;
            SkillRelTransInfo planTransInfo;
            int centerGrid = input.centerGrid;
            var beginPos = skill.GetBeginPos();
            // With a begin position, a new transform takes that position and the input's
            // direction, and the center grid is recomputed from its x and z.
            if (beginPos != null)
            {
                planTransInfo = new SkillRelTransInfo();
                VInt3 begin = beginPos;
                planTransInfo.posX = begin.x;
                planTransInfo.posY = begin.y;
                planTransInfo.posZ = begin.z;
                planTransInfo.dirX = input.transInfo.dirX;
                planTransInfo.dirZ = input.transInfo.dirZ;

                centerGrid = battleLevelProxy.PosToGrid(begin.x, begin.z);
            }
            else
            {
                planTransInfo = input.transInfo;
            }
            NormalAtkEntityData entityData = new NormalAtkEntityData();
            entityData.centerGrid = centerGrid;
            entityData.entityType = BattleDefine.EntityType.btree;
            entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            entityData.group = entity.entityData.group;
            entityData.groupIndex = groupIndex;
            entityData.relId = input.relEntityId;
            entityData.skill = skill;
            entityData.skillId = skill.skillId;
            entityData.skillLev = skill.skillLev;
            entityData.transInfo = planTransInfo;
            entityData.attr = EntityData.CreateAtkEntityAttr();
            BattleNormalAtkEntity normalAtkEntity = new BattleNormalAtkEntity(entityData);
            normalAtkEntity.nodeParam = param;
            normalAtkEntity.inputParams = input.param;
            normalAtkEntity.targets = targets;
            normalAtkEntity.Create();

            // Registered immediately, whereas the prompt multistep and rotate split actions use
            // AddAtkEntityNextFrame.
            battleEntityProxy.AddAtkEntity(entityData.id, normalAtkEntity);
        }

        /// <summary>
        /// Spawns one entity per target, placed at that target's current position and facing the
        /// input direction, with a one-element target list. A target id that no longer resolves to
        /// an entity is skipped.
        /// </summary>
        private void CreateLaserEntity(int targetId)
        {
            BTreeInput input = this.GetInput();
            var skill = input.skill;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(input.relEntityId);
            var targetEntity = battleEntityProxy.GetEntity(targetId);
            if (targetEntity == null) return;

            VInt3 targetPos = targetEntity.GetPos();
            int groupIndex = entity.entityData.groupIndex;
            SkillRelTransInfo planTransInfo = new SkillRelTransInfo();
            planTransInfo.posX = targetPos.x;
            planTransInfo.posY = targetPos.y;
            planTransInfo.posZ = targetPos.z;
            planTransInfo.dirX = input.transInfo.dirX;
            planTransInfo.dirZ = input.transInfo.dirZ;

            int centerGrid = battleLevelProxy.PosToGrid(targetPos.x, targetPos.z);
            NormalAtkEntityData entityData = new NormalAtkEntityData();
            entityData.centerGrid = centerGrid;
            entityData.entityType = BattleDefine.EntityType.btree;
            entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            entityData.group = entity.entityData.group;
            entityData.groupIndex = groupIndex;
            entityData.relId = input.relEntityId;
            entityData.skill = skill;
            entityData.skillId = skill.skillId;
            entityData.skillLev = skill.skillLev;
            entityData.transInfo = planTransInfo;
            entityData.attr = EntityData.CreateAtkEntityAttr();
            BattleNormalAtkEntity normalAtkEntity = new BattleNormalAtkEntity(entityData);
            normalAtkEntity.nodeParam = param;
            normalAtkEntity.inputParams = input.param;
            normalAtkEntity.targets = new List<int>() { targetId };
            normalAtkEntity.Create();

            battleEntityProxy.AddAtkEntity(entityData.id, normalAtkEntity);
        }
    }
}
