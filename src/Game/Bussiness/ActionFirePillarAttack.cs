/*
 * Behaviour-tree action that spawns one fire pillar attack entity per existing cached target, up
 * to the skill's target count. The first update calls Attack. When isWaitAtkEntityFinish is set,
 * the node stays running until SetAttackCompleted is called or until Attack finds nothing to
 * spawn; spawned entities can reach SetAttackCompleted through skillTreeAction. Otherwise the node
 * succeeds right after spawning. OnReset marks the node completed and asks every tracked entity to
 * remove itself.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.BussinessData;
using Newtonsoft.Json.Linq;

namespace Game.Bussiness
{
    public class ActionFirePillarAttack : BNodeAction
    {
        /// <summary>
        /// Every spawned pillar is kept here so OnReset can call SetRemove on it.
        /// </summary>
        private List<BattleFirePillarAtkEntity> atkEntitys = new List<BattleFirePillarAtkEntity>();
        private bool isAttack;
        private bool isAttackCompleted;
        /// <summary>
        /// Read from node parameters in OnStart; decides whether OnUpdate waits for completion.
        /// </summary>
        private bool isWaitAtkEntityFinish;
        
        protected override void OnStart()
        {
            isAttack = false;
            isAttackCompleted = false;
            isWaitAtkEntityFinish = GetBool("isWaitAtkEntityFinish");
            
        }
        
        /// <summary>
        /// 中断恢复
        /// </summary>
        public override void OnReset()
        {
            // Completion is set before the pillars are removed, so the node no longer waits on
            // them.
            isAttackCompleted = true;
            foreach (BattleFirePillarAtkEntity entity in atkEntitys)
            {
                entity.SetRemove(true);
            }
        }
        
        protected override BNodeState OnUpdate(int delta)
        {
            if (!isAttack) this.Attack();
            // Example: with isWaitAtkEntityFinish false the node returns success in the same
            // update that spawns; with it true, it returns running until isAttackCompleted is set.
            if (isWaitAtkEntityFinish)
            {
                if (isAttackCompleted) return BNodeState.success;
                return BNodeState.running;
            }
            else
            {
                return BNodeState.success;
            }
        }

        private void Attack()
        {
            // The flag is set before any early return, so Attack runs at most once per run even
            // when no target list exists.
            isAttack = true;
            List<int> targets = this.GetCacheData<List<int>>("targets");
            if (targets == null || targets.Count == 0)
            {
                // An empty list spawns nothing, so the node completes itself before returning.
                isAttackCompleted = true;
                return;
            }

            BTreeInput input = GetInput();
            int relEntityId = input.relEntityId;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(input.relEntityId);

            GeometryEntitySkill skill = input.skill;
            int skillId = skill.skillId;
            int skillLev = skill.skillLev;
            int groupIndex = entity.entityData.groupIndex;

            int targetNum = input.skill.GetTargetNum();
            bool isAtk = false;
            for (int i = 0; i < targets.Count; i++)
            {
                // A positive target count caps the indices checked; zero or less checks every
                // target.
                if(targetNum > 0 && i >=targetNum)
                {
                    break;
                }
                int targetId = targets[i];
                BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(targetId);
                if (targetEntity != null)
                {
                    isAtk = true;
                    VInt3 oriTargetPos = targetEntity.GetPos();
                    SkillEntityData atkEntityData = new SkillEntityData();
                    atkEntityData.entityType = BattleDefine.EntityType.btree;
                    atkEntityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
                    atkEntityData.skill = skill;
                    atkEntityData.skillId = skillId;
                    atkEntityData.skillLev = skillLev;
                    atkEntityData.groupIndex = groupIndex;
                    atkEntityData.relId = relEntityId;
                    atkEntityData.targetId = targetId;
                    // The position is copied into a new VInt3, so the stored target position is
                    // its own value rather than the one GetPos returned.
                    atkEntityData.targetPos = new VInt3(oriTargetPos.x, oriTargetPos.y, oriTargetPos.z);
                    atkEntityData.transInfo = input.transInfo;
                    atkEntityData.isEnergyAtk = input.isEnergyAtk;
                    atkEntityData.attr = new EntityAttrDataInfo();
                    BattleFirePillarAtkEntity battleAtkEntity = new BattleFirePillarAtkEntity(atkEntityData);
                    battleAtkEntity.nodeParam = this.param;
                    battleAtkEntity.skillTreeAction = this;
                    battleAtkEntity.InitAttr("base_move_speed", 0);
                    battleAtkEntity.InitAttr("add_move_speed", 0);
                    battleAtkEntity.Create();
                    battleEntityProxy.AddAtkEntity(atkEntityData.id, battleAtkEntity);
                    atkEntitys.Add(battleAtkEntity); 
                }
            }

            // If every checked target was gone, no pillar exists to call SetAttackCompleted, so
            // completion is set here.
            if (!isAtk)
            {
                isAttackCompleted = true;
            }
        }

        public void SetAttackCompleted()
        {
            isAttackCompleted = true;
        }
    }
}
