/*
 * Behaviour-tree action that, on each update, spawns one big fire pillar attack entity for the
 * releasing entity's skill and reports success at once. It reads the releasing entity and skill
 * from the tree input and fills a BigFirePillarAtkEntityData with ids, group index and transform
 * info. It then creates the entity, speed taken from the sweepSpeed parameter, and registers it
 * with the entity proxy.
 */
using UnityEngine;
using Game.BussinessData;
using Newtonsoft.Json.Linq;

namespace Game.Bussiness
{
    public class ActionBigFirePillarAttack : BNodeAction
    {
        protected override BNodeState OnUpdate(int delta)
        {
            this.Attack();
            // The node succeeds in the same update that spawns, so nothing here keeps track of the
            // spawned entity afterwards.
            return BNodeState.success;
        }

        private void Attack()
        {
            BTreeInput input = GetInput();
            int relEntityId = input.relEntityId;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(input.relEntityId);

            GeometryEntitySkill skill = input.skill;
            int skillId = skill.skillId;
            int skillLev = skill.skillLev;
            int groupIndex = entity.entityData.groupIndex;

            BigFirePillarAtkEntityData atkEntityData = new BigFirePillarAtkEntityData();
            atkEntityData.entityType = BattleDefine.EntityType.btree;
            // The unique id is drawn per group index, and the same id keys the entity in
            // AddAtkEntity below.
            atkEntityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            atkEntityData.skill = skill;
            atkEntityData.skillId = skillId;
            atkEntityData.skillLev = skillLev;
            atkEntityData.groupIndex = groupIndex;
            atkEntityData.relId = relEntityId;
            atkEntityData.transInfo = input.transInfo;
            atkEntityData.attr = new EntityAttrDataInfo();

            BattleBigFirePillarAtkEntity battleAtkEntity = new BattleBigFirePillarAtkEntity(atkEntityData);
            battleAtkEntity.nodeParam = this.param;
            battleAtkEntity.InitAttr("base_move_speed", GetInt("sweepSpeed"));
            battleAtkEntity.InitAttr("add_move_speed", 0);
            battleAtkEntity.Create();
            battleEntityProxy.AddAtkEntity(atkEntityData.id, battleAtkEntity);
        }

    }
}
