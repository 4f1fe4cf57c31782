/*
 * Behaviour-tree action that spawns one conditional cycle attack entity per cached target that
 * still exists, then succeeds in the same update. Targets come from the tree cache key "targets".
 * Each spawned entity gets its own unique id from the releasing entity's group index, the node's
 * parameters and the configured moveSpeed. It is then registered with the entity proxy and
 * announced through OnAtkMoveInit.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.BussinessData;
using Newtonsoft.Json.Linq;

namespace Game.Bussiness
{
    public class ActionCondCycleAttack : BNodeAction
    {
        protected override BNodeState OnUpdate(int delta)
        {
            this.Attack();
            return BNodeState.success;
        }

        private void Attack()
        {
            BTreeInput input = GetInput();
            BattleBaseEntity entity = battleEntityProxy.GetEntity(input.relEntityId);
            int groupIndex = entity.entityData.groupIndex;
            List<int> targets = this.GetCacheData<List<int>>("targets");
            // With no cached target list nothing is spawned, yet OnUpdate still reports success.
            if (targets == null) return;
            foreach (int targetId in targets)
            {
                // Targets the proxy no longer finds are skipped, so a list of three ids with one
                // gone yields two entities.
                if (battleEntityProxy.GetEntity(targetId) != null)
                {
                    CondCycleAtkEntityData atkEntityData = new CondCycleAtkEntityData();
                    atkEntityData.centerGrid = input.centerGrid;
                    atkEntityData.entityType = BattleDefine.EntityType.btree;
                    atkEntityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
                    atkEntityData.group = entity.entityData.group;
                    atkEntityData.groupIndex = groupIndex;
                    atkEntityData.relId = input.relEntityId;
                    atkEntityData.skill = input.skill;
                    atkEntityData.skillId = input.skill.skillId;
                    atkEntityData.skillLev = input.skill.skillLev;
                    atkEntityData.transInfo = input.transInfo;
                    atkEntityData.targetId = targetId;
                    atkEntityData.attr = EntityData.CreateAtkEntityAttr();

                    BattleCondCycleAtkEntity battleAtkEntity = new BattleCondCycleAtkEntity(atkEntityData);
                    battleAtkEntity.nodeParam = this.param;
                    battleAtkEntity.InitAttr("base_move_speed", GetInt("moveSpeed"));
                    battleAtkEntity.InitAttr("add_move_speed", 0);
                    battleAtkEntity.Create();
                    battleEntityProxy.AddAtkEntity(atkEntityData.id, battleAtkEntity);
                    // The event is raised once per spawned entity, with that entity's target id,
                    // after the entity is registered.
                    battleEventCtrl.OnAtkMoveInit(input.relEntityId, input.skill.skillId, targetId);
                }
            }
        }
    }
}
