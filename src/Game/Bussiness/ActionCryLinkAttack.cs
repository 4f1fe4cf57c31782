/*
 * Behaviour-tree action that spawns one cry link attack entity per existing cached target, up to
 * the skill's target count, and succeeds in the same update. Each entity takes the releasing
 * entity's group and group index, a fresh unique id, the target id and the configured moveSpeed.
 * It is then created and registered with the entity proxy.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.BussinessData;
using Newtonsoft.Json.Linq;

namespace Game.Bussiness
{
    public class ActionCryLinkAttack : BNodeAction
    {
        protected override BNodeState OnUpdate(int delta)
        {
            this.Attack();
            return BNodeState.success;
        }

        protected void Attack()
        {
            BTreeInput input = GetInput();
            List<int> targets = this.GetCacheData<List<int>>("targets");
            // A null or empty target list spawns nothing; the node still succeeds.
            if (targets == null || targets.Count == 0)
            {
                return;
            }

            int targetNum = input.skill.GetTargetNum();
            BattleBaseEntity entity = battleEntityProxy.GetEntity(input.relEntityId);
            int groupIndex = entity.entityData.groupIndex;
            for (int i = 0; i < targets.Count; i++)
            {
                // Example: targetNum 3 with five targets checks indices 0 to 2 only, while
                // targetNum 0 or less checks all five. A missing target inside that range still
                // uses up a slot.
                if(targetNum > 0 && i >=targetNum)
                {
                    break;
                }
                int targetId = targets[i];
                if (battleEntityProxy.GetEntity(targetId) != null)
                {
                    CryLinkAtkEntityData atkEntityData = new CryLinkAtkEntityData();
                    atkEntityData.entityType = BattleDefine.EntityType.btree;
                    // Each entity gets its own unique id from the group index, and that id is
                    // reused as its key in AddAtkEntity.
                    atkEntityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
                    atkEntityData.group = entity.entityData.group;
                    atkEntityData.groupIndex = groupIndex;
                    atkEntityData.relId = input.relEntityId;
                    atkEntityData.skill = input.skill;
                    atkEntityData.skillId = input.skill.skillId;
                    atkEntityData.skillLev = input.skill.skillLev;
                    atkEntityData.attr = EntityData.CreateAtkEntityAttr();
                    atkEntityData.targetId = targetId;
                    atkEntityData.transInfo = input.transInfo;
                    BattleCryLinkAtkEntity battleAtkEntity = new BattleCryLinkAtkEntity(atkEntityData);
                    battleAtkEntity.nodeParam = this.param;
                    battleAtkEntity.InitAttr("base_move_speed", GetInt("moveSpeed"));
                    battleAtkEntity.InitAttr("add_move_speed", 0);
                    battleAtkEntity.Create();
                    battleEntityProxy.AddAtkEntity(atkEntityData.id, battleAtkEntity);
                }
            }
        }
    }
}
