/*
 * Runs a timed channel that repeatedly buffs and hits targets around the caster until its lasting
 * time runs out or a rampart-length condition ends it early. OnStart reads the node parameters and
 * shows an optional unit effect. Each OnUpdate first checks the early-exit condition, then ticks
 * the buff timer and the attack timer. Both timers draw targets from GetAttackTargets, which can
 * keep a locked list in aryTargets and share it through the "targets" cache. Ending through
 * OnReset removes a configured buff, fires an end-trigger skill at the locked targets and destroys
 * the effect. Deletion only destroys the effect.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.BussinessData;

namespace Game.Bussiness
{
    public class ActionMoveMultisAttack : BNodeAction
    {
        /// <summary>
        /// Holds the locked targets, which are only filled on the isLockTarget path. The same list
        /// object is stored in the "targets" cache, so later readers of that cache see it change.
        /// </summary>
        private readonly List<int> aryTargets = new List<int>();
        private int attackInterval;

        private int attackWaitTime;
        private int lastingTime;
        private int addBuffInterval;
        private int addBuffWaitTime;
        private int addBuffId;

        private int rampartLengthRemove;
        private int completeRemoveBuffId;
        private int triggerSkillId;
        private int skillId;
        private int skillLev;
        private UnitEffect unitEffect;
        
        /// <summary>
        /// Deletion passes true, which skips the buff removal and the end-trigger skill and only
        /// tears down the unit effect.
        /// </summary>
        protected override void __delete()
        {
            ResetInternal(true);
            base.__delete();
        }

        /// <summary>
        /// lastingTime must be read before ShowUnitEffect, because the effect's duration is taken
        /// from it.
        /// </summary>
        protected override void OnStart()
        {
            input = GetInput();
            
            attackInterval = GetInt("attackInterval");
            lastingTime = GetInt("lastingTime");
            addBuffInterval = GetInt("addBuffInterval");
            addBuffId = GetInt("addBuffId");
            
            rampartLengthRemove = GetInt("rampartLengthRemove");
            completeRemoveBuffId = GetInt("completeRemoveBuffId");
            triggerSkillId = GetInt("endTriggerSkillId");
            
            var skill = input.skill;
            skillId = skill.skillId;
            skillLev = skill.skillLev;
            relEntity = battleEntityProxy.GetEntity(input.relEntityId);
            
            // Starting each wait at its full interval makes the first buff and the first attack
            // fire on the first update.
            attackWaitTime = attackInterval;
            addBuffWaitTime = addBuffInterval;
            aryTargets.Clear();
            ShowUnitEffect();
        }

        protected override BNodeState OnUpdate(int delta)
        {
            // An early exit still goes through OnReset, so the completion buff removal and the
            // end-trigger skill happen as on timeout.
            if (CheckNeedRemove())
            {
                OnReset();
                return BNodeState.success;
            }
            // The buff runs before the attack, and its call to GetAttackTargets may refresh
            // aryTargets before Attack reads it.
            AddBuff(delta);
            Attack(delta);
            lastingTime -= delta;
            if (lastingTime <= 0)
            {
                OnReset();
                return BNodeState.success;
            }
            return BNodeState.running;
        }

        /// <summary>
        /// completeRemoveBuffId is cleared before the null check. It is therefore consumed once per
        /// start even when the caster no longer has the buff.
        /// </summary>
        private void RemoveBuff(bool isDelete)
        {
            if (!isDelete)
            {
                if (completeRemoveBuffId > 0)
                {
                    var input = GetInput();
                    if (input != null)
                    {
                        var relEntityId = input.relEntityId;
                        var relEntity = battleEntityProxy.GetEntity(relEntityId);
                        if (relEntity != null)
                        {
                            int buffId = completeRemoveBuffId;
                            var buffBase = relEntity.GetBuffById(buffId);
                            completeRemoveBuffId = 0;
                            if (buffBase == null)
                            {
                                return;
                            }
                            buffBase.SetRemove();
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Only active when rampartLengthRemove is positive. It returns true when the caster's grid
        /// rampart length is at least the threshold. With locked targets, it also returns true when
        /// every locked target that still exists is at or above the threshold, with at least one
        /// existing.
        /// </summary>
        private bool CheckNeedRemove()
        {
            if (rampartLengthRemove > 0)
            {
                var input = GetInput();
                if (input == null)
                {
                    return false;
                }

                var relEntityId = input.relEntityId;
                var entity = battleEntityProxy.GetEntity(relEntityId);
                if (entity != null && battleProxy.GetRampartLength(entity.curGrid) > rampartLengthRemove - 1)
                {
                    return true;
                }

                if (aryTargets.Count > 0)
                {
                    var isFind = false;
                    foreach (int id in aryTargets)
                    {
                        var find = battleEntityProxy.GetEntity(id);
                        if (find != null)
                        {
                            isFind = true;
                            // With a threshold of 3, one existing locked target at 2 keeps the
                            // channel going. If all existing locked targets are at 3 or more, it
                            // ends. If none exist, it keeps going.
                            if (find.rampartLength < rampartLengthRemove)
                            {
                                return false;
                            }
                        }
                    }

                    if (isFind)
                    {
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }
        
        private List<int> GetAttackTargets()
        {
            var input = GetInput();
            if (input == null)
            {
                return null;
            }

            var relEntity = battleEntityProxy.GetEntity(input.relEntityId);
            var transInfo = input.transInfo;
            List<int> targetList;
            // Non-lock skills search afresh each call, nearest to self first, capped at GetAtkNum,
            // and cache the result. Lock skills reuse the cached list, or an empty one.
            if (input.skill.GetBaseConfig().is_lock_target == 0)
            {
                var dmgRange = input.skill.GetDmgRange();
                var atkNum = input.skill.GetAtkNum();
                var targetType = BattleDefine.TargetPriorityType.self_lately_dis;
                targetList = new List<int>();
                GeometrySkillSelector.SkillFindEntity(relEntity, dmgRange, input.skill, transInfo, targetList,
                    atkNum, targetType);
                AddCacheData("targets", targetList);
            }
            else
            {
                targetList = GetCacheData<List<int>>("targets") ?? new List<int>();
            }
            
            // The position is reset after the search, so it affects the range checks below and
            // every later hit that reads input.transInfo.
            if (relEntity != null && GetBool("isResetTransInfo"))
            {
                var pos = relEntity.GetPos();
                transInfo.posX = pos.x;
                transInfo.posY = pos.y;
                transInfo.posZ = pos.z;
            }
            
            // Locked targets stay in the list while they exist and remain inside the damage range,
            // and all others are dropped. The list is then topped up from the fresh search until
            // it reaches GetAtkNum.
            if (GetBool("isLockTarget"))
            {
                if (aryTargets.Count > 0)
                {
                    var aryInRangeTargets = new HashSet<int>();
                    var aryRemove = new List<int>();
                    for (int i = 0; i < aryTargets.Count; ++i)
                    {
                        var id = aryTargets[i];
                        var entity = battleEntityProxy.GetEntity(id);
                        if (entity != null && GeometryFindEntity.IsInRange(entity.GetPos(), input.skill.GetDmgRange(), 
                                transInfo))
                        {
                            aryInRangeTargets.Add(id);
                        }
                        else
                        {
                            aryRemove.Add(i);
                        }
                    }

                    // Indices are removed from the highest down, so earlier indices stay valid
                    // while removing.
                    for (int i = aryRemove.Count - 1; i >= 0; --i)
                    {
                        aryTargets.RemoveAt(aryRemove[i]);
                    }
                    
                    var atkNum = input.skill.GetAtkNum();
                    var curNum = aryTargets.Count;
                    if (targetList != null && curNum < atkNum)
                    {
                        foreach (var id in targetList)
                        {
                            // The ids that remain in aryTargets are exactly those in
                            // aryInRangeTargets, so this check keeps duplicates out.
                            if (!aryInRangeTargets.Contains(id))
                            {
                                aryTargets.Add(id);
                                curNum++;
                                if (curNum >= atkNum)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // When nothing is locked yet, the whole search result is taken as the locked
                    // list.
                    aryTargets.Clear();
                    if (targetList != null)
                    {
                        aryTargets.AddRange(targetList);
                    }
                }

                AddCacheData("targets", aryTargets);
                return aryTargets;
            }
            return targetList;
        }

        /// <summary>
        /// At most one firing happens per update, even when delta spans several intervals, because
        /// only one interval is subtracted. An interval of zero or less fires on every update.
        /// </summary>
        private void AddBuff(int delta)
        {
            addBuffWaitTime += delta;
            if (addBuffWaitTime < addBuffInterval)
            {
                return;
            }

            addBuffWaitTime -= addBuffInterval;
            var input = GetInput();
            if (addBuffId <= 0 || input == null)
            {
                return;
            }

            var targetList = GetAttackTargets();
            if (targetList == null || targetList.Count == 0)
            {
                return;
            }
            foreach (var id in targetList)
            {
                var target = battleEntityProxy.GetEntity(id);
                if (target != null)
                {
                    // The buff is created with the caster's id under "entityId".
                    Dictionary<string, object> props = new Dictionary<string, object>() { { "entityId", input.relEntityId } };
                    BuffBase.Create(addBuffId, target, props);
                }
            }
        }

        private void Attack(int delta)
        {
            attackWaitTime += delta;
            if (attackWaitTime < attackInterval)
            {
                return;
            }

            attackWaitTime -= attackInterval;
            // Once aryTargets has entries, the attack reuses them without searching. Only
            // AddBuff's call refreshes the locked list from then on.
            var targetList = aryTargets.Count > 0 ? aryTargets : GetAttackTargets();
            if (targetList == null || targetList.Count == 0)
            {
                return;
            }

            var input = GetInput();
            var relEntityId = input.relEntityId;
            var relEntity = battleEntityProxy.GetEntity(relEntityId);
            if (relEntity == null)
            {
                return;
            }

            var transInfo = input.transInfo;
            // A non-zero "tempSkillId" in the cache replaces the skill id for hits and for the
            // step event.
            int skillId = GetCacheDataInt("tempSkillId");
            skillId = skillId == 0 ? input.skill.skillId : skillId;
            var hitParam = new BattleHitParam
            {
                skillId = skillId,
                skillLev = input.skill.skillLev,
                mainTransInfo = transInfo,
                groupIndex = relEntity.entityData.groupIndex,
                isEnergyAtk = input.isEnergyAtk
            };
            int effectId = GetInt("effectId"), boneType = GetInt("boneType");
            int effectLastTime = GetInt("effectLastTime");
            int hitAudioId = GetInt("hitAudioId");
            bool isBreakBone = GetBool("isBreakBone");
            foreach (int targetId in targetList)
            {
                battleHitResultCtrl.HitResult(relEntityId, targetId, BattleDefine.HitType.skill, hitParam);
                battleEffectCtrl.PlayHitEffect(relEntityId, targetId, effectId, boneType, isBreakBone, effectLastTime, hitAudioId);
            }
            // One step event is raised per volley, not per target.
            battleEventCtrl.OnSkillAtkStep(relEntityId, skillId);
        }

        private void ShowUnitEffect()
        {
            var effectId = GetInt("unitEffectId");
            if (effectId <= 0)
            {
                return;
            }

            var input = GetInput();
            if (input == null)
            {
                return;
            }
            
            var entity = battleEntityProxy.GetEntity(input.relEntityId);
            var ue = new UnitEffect(input.groupIndex);
            ue.BindStaticEntity(entity);

            ue.SetIsTop(GetBool("isTop"));
            ue.SetIsBottom(GetBool("isBottom"));
            
            var name = UtilsPath.GetSkillEffect(effectId);
            ue.SetEffectPath(name, effectId);

            // offsetPos is given in thousandths, so a value of 500 becomes 0.5.
            var posOffset = GetVInt3("offsetPos");
            var x = posOffset.x * 0.001f;
            var y = posOffset.y * 0.001f;
            var z = posOffset.z * 0.001f;
            // The effect's yaw follows the cast direction, falling back to +Z when the direction
            // is zero.
            if (GetBool("isRotate"))
            {
                var dir = new Vector3(0, 0, 1);
                var transInfo = input.transInfo;
                if (transInfo.dirX != 0 || transInfo.dirZ != 0)
                {
                    dir.x = transInfo.dirX;
                    dir.z = transInfo.dirZ;
                }

                if (Mathf.Approximately(dir.x, 0) && Mathf.Approximately(dir.z, 0))
                {
                    dir = new Vector3(0, 0, 1);
                }
                
                var y1 = Quaternion.LookRotation(dir).eulerAngles.y;
                // For this skill id, the yaw is snapped to 30 below 180 degrees and to 330
                // otherwise.
                if (input.skill.skillId == 50513)
                {
                    if (y1 >= 0 && y1 < 180)
                    {
                        y1 = 30;
                    }
                    else if (y1 >= 180 && y1 <= 360)
                    {
                        y1 = 330;
                    }
                }

                if (battleProxy.IsPvpFlipEntity(input.groupIndex))
                {
                    y1 = -y1;
                }
                ue.SetRotate(null, y1);
                
                // The x offset follows the direction's side. A direction with x near zero drops
                // it, and a negative x mirrors it, so 0.5 becomes -0.5.
                if (Mathf.Approximately(dir.x, 0))
                {
                    x = 0;
                }
                else if (dir.x < 0)
                {
                    x = -x;
                }
            }
            ue.SetPos(x, y, z);

            ue.SetBone(GetInt("unitBoneType"), GetBool("isUnitBreakBone"));
            // Milliseconds are converted to seconds, so a lastingTime of 3000 shows the effect for
            // 3 s.
            ue.SetTime(lastingTime * 0.001f,
                GetInt("delayShowTime") * 0.001f);

            var layer = GetBool("isTop") ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
            ue.SetScale(0.8f, 0.8f, 0.8f);
            ue.SetLayer(layer);
            ue.BindEntity(entity);
            ue.SetActive(true);
            ue.Play();
            unitEffect = ue;
        }

        public override void OnReset()
        {
            ResetInternal(false);
        }
        
        private void ResetInternal(bool isDelete)
        {
            RemoveBuff(isDelete);
            CheckTriggerSkill(isDelete);
            if (unitEffect != null)
            {
                unitEffect.SetActive(false);
                unitEffect.DeleteMe();
                unitEffect = null;
            }
        }

        /// <summary>
        /// Fires the configured end skill once at the locked targets, passing this node's skill id
        /// as triggerSkillId. If the caster lacks that skill, it is created at this node's skill
        /// level, added and sorted first. Because aryTargets only fills on the isLockTarget path,
        /// the trigger only fires on that path.
        /// </summary>
        private void CheckTriggerSkill(bool isDelete)
        {
            if (aryTargets.Count > 0 && triggerSkillId > 0 && !isDelete && relEntity != null)
            {
                var triggerParam = new SkillRelTransParam();
                triggerParam.triggerSkillId = skillId;
                var triggerSkill = relEntity.GetSkillById(triggerSkillId);
                if (triggerSkill == null)
                {
                    triggerSkill = new GeometryEntitySkill(triggerSkillId, skillLev, relEntity);
                    relEntity.AddSkill(triggerSkill);
                    relEntity.SortSkills();
                }
                triggerSkill.Release(aryTargets, null, triggerParam);
                triggerSkillId = 0;
            }
        }
    }
}
