/*
 * Deals skill hits either on a list of timestamps (step mode) or on a fixed interval for a lasting
 * time (interval mode), choosing targets afresh or from the "targets" cache on each hit. OnAwake
 * fixes the mode, and OnStart reads the timing and optionally stretches lastingTime from skill
 * parameters. OnStart also moves the cast position and, for one skill, loads a list of extra final
 * damage values. OnUpdate calls Attack, which fires at most one hit round per update, and then
 * decides from the mode whether the node is still running.
 */
using System.Collections.Generic;
using Game.BussinessData;

namespace Game.Bussiness
{
    public class ActionMultistepAttack : BNodeAction
    {
        private enum AttackMode
        {
            step,
            interval
        }
        private int stepIndex;
        private int stepNum;
        private int attackWaitTime;
        private AttackMode attackMode;
        private bool isStep;
        private bool isInterval;
        private List<int> atkStep;
        private int lastingTime;
        private List<int> aryFinalDmgAppend;
        private int attackInterval;
        private int rotateY;
        private int rotateSpeed;
        
        protected override void __delete()
        {
            OnReset();
            base.__delete();
        }

        public override void OnAwake()
        {
            // The mode is read once at awake from the integer attackMode, where 0 is step and 1 is
            // interval.
            attackMode = (AttackMode)GetInt("attackMode");
        }

        protected override void OnStart()
        {
            isStep = attackMode == AttackMode.step;
            isInterval = attackMode == AttackMode.interval;
            if (isStep)
            {
                atkStep = GetIntArray("atkStep");
                // stepIndex is 1-based and points at the next step to fire.
                stepIndex = 1;
                stepNum = atkStep.Count;
                // Step times are measured from the start and are never subtracted; e.g.
                // [0,300,600] hits at 0, 300 and 600 ms. An empty list fires no hit.
                attackWaitTime = 0;
            }
            else if (isInterval)
            {
                attackInterval = GetInt("attackInterval");
                lastingTime = GetInt("lastingTime");
                // Starting at the full interval makes the first hit land on the first update.
                attackWaitTime = attackInterval;
            }

            var input = GetInput();
            var skill = input.skill;
            if (GetBool("isChangeByParam"))
            {
                // The skill parameter is added first and then multiplies. For example, 2000 + 500
                // = 2500, and with a multiple of 2 the result is 5000. A zero multiple leaves
                // lastingTime unchanged.
                var tempLastingTime = skill.GetSkillParamsInt("lastingTime");
                if (tempLastingTime != 0)
                {
                    lastingTime += tempLastingTime;
                }
            
                var tempLastingTimeMultiple = skill.GetSkillParamsInt("lastingTimeMultiple");
                if (tempLastingTimeMultiple != 0 && lastingTime != 0)
                {
                    lastingTime *= tempLastingTimeMultiple;
                }
                rotateY = skill.GetSkillParamsInt("rotateY");
                rotateSpeed = skill.GetSkillParamsInt("rotateSpeed");
            }
            var beginPos = skill.GetBeginPos();
            // The skill's begin position, when present, replaces the cast position used for target
            // search and hits.
            if (beginPos != null)
            {
                input.transInfo.posX = beginPos.x;
                input.transInfo.posY = beginPos.y;
                input.transInfo.posZ = beginPos.z;
            }

            if (skill.skillId == 50302)
            {
                int girdIndex = 93;
                if (battleProxy.IsCooperate())
                {
                    girdIndex = 211;
                }
                var girdPos = battleLevelProxy.GetGridPos(girdIndex);
                input.transInfo.posX = girdPos.x;
                input.transInfo.posZ = girdPos.z;
                input.transInfo.dirX = 0;
                input.transInfo.dirZ = 1000;
            }

            if (skill.skillId == 30500)
            {
                // The list is copied because hits consume it with RemoveAt.
                aryFinalDmgAppend = CloneUtils.Copytab(DT.BattleData.data_chess_const[120].GetArrayArrayInt()[0]);
            }
        }

        protected override BNodeState OnUpdate(int delta)
        {
            Attack(delta);

            if (isStep)
            {
                // Running continues until every step has fired. An empty list reports success on
                // the first update.
                if (stepIndex <= stepNum)
                {
                    return BNodeState.running;
                }
            }
            else if (isInterval)
            {
                lastingTime -= delta;
                if (lastingTime <= 0)
                {
                    return BNodeState.success;
                }
                return BNodeState.running;
            }

            return BNodeState.success;
        }

        private void Attack(int delta)
        {
            attackWaitTime += delta;
            // Only one step fires per update even if several are due. With [0,300,600] and a delta
            // of 500, the three steps take three updates.
            if (isStep)
            {
                if (stepIndex > stepNum)
                {
                    return;
                }
                var waitTime = atkStep[stepIndex - 1];
                if (attackWaitTime < waitTime)
                {
                    return;
                }

                stepIndex++;
            }
            else if (isInterval)
            {
                if (attackWaitTime < attackInterval)
                {
                    return;
                }

                attackWaitTime -= attackInterval;
            }
            
            var input = GetInput();
            var relEntityId = input.relEntityId;
            var relEntity = battleEntityProxy.GetEntity(relEntityId);
            var transInfo = input.transInfo;
            
            List<int> targetList;
            // Non-lock skills search afresh each round, nearest to the target first, and cache the
            // result. Lock skills reuse the cache.
            if (input.skill.GetBaseConfig().is_lock_target == 0)
            {
                var dmgRange = input.skill.GetDmgRange();
                var atkNum = input.skill.GetAtkNum();
                var targetType = BattleDefine.TargetPriorityType.target_lately_dis;
                targetList = new List<int>();
                GeometrySkillSelector.SkillFindEntity(relEntity, dmgRange, input.skill, transInfo, targetList,
                    atkNum, targetType);
                AddCacheData("targets", targetList);
            }
            else
            {
                targetList = GetCacheData<List<int>>("targets") ?? new List<int>();
            }
            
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
            // hitParam is one object for the whole round. A boss or elite target is therefore hit
            // with whatever finalDmgAppend the previous target set.
            foreach (int targetId in targetList)
            {
                if (!FindEntityUtils.IsBossOrElite(battleEntityProxy.GetEntity(targetId)))
                {
                    // Extra damage values are handed out in order, one per ordinary target, and
                    // continue across rounds. With [a, b] and three ordinary targets, the hits get
                    // a, b and then 0.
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
                battleHitResultCtrl.HitResult(relEntityId, targetId, BattleDefine.HitType.skill, hitParam);
                battleEffectCtrl.PlayHitEffect(relEntityId, targetId, GetInt("effectId"), GetInt("boneType"), 
                    GetBool("isBreakBone"), GetInt("effectLastTime"), GetInt("hitAudioId"));
            }
            // One step event is raised per hit round.
            battleEventCtrl.OnSkillAtkStep(relEntityId, skillId);
        }

        public override void OnReset()
        {
        }
    }
}
