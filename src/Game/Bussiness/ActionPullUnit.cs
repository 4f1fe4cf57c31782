/*
 * A behaviour-tree action that spawns one pull unit aimed at the first cached target and then
 * succeeds at once. OnUpdate reads the "targets" list from the node cache. With no list, or an
 * empty one, it succeeds without doing anything, and it also spawns nothing if the first target's
 * entity cannot be found. The spawned BattlePullUnitAtkEntity starts at the input's transform
 * position, takes the input's target tile and skill and the caster's group, gets zero move speed,
 * and is registered with the entity proxy after Create.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class ActionPullUnit : BNodeAction
    {
        protected override void __delete()
        {
            
            base.__delete();
        }

        public override void OnAwake()
        {
            
        }

        public override void OnReset()
        {
            
        }

        protected override BNodeState OnUpdate(int delta)
        {
            var targets = GetCacheData<List<int>>("targets");
            if (targets is null || targets.Count == 0)
            {
                return BNodeState.success;
            }

            // Only the first id is used; any further ids in the list are ignored.
            var targetId = targets[0];
            var target = battleEntityProxy.GetEntity(targetId);
            if (target != null)
            {
                var input = GetInput();
                var transInfo = input.transInfo;
                var baseEntity = battleEntityProxy.GetEntity(input.relEntityId);
                var groupIndex = baseEntity.entityData.groupIndex;
                var entityData = new PullUnitEntityData();
                entityData.attr = EntityData.CreateAtkEntityAttr();
                entityData.targetGrid = input.targetGrid;
                entityData.entityType = BattleDefine.EntityType.btree;
                entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
                entityData.group = baseEntity.entityData.group;
                entityData.groupIndex = groupIndex;
                entityData.relId = input.relEntityId;
                entityData.skill = input.skill;
                entityData.skillId = input.skill.skillId;
                entityData.skillLev = input.skill.skillLev;
                entityData.beginPos = VInt3.Pop(transInfo.posX, transInfo.posY, transInfo.posZ);
                entityData.targetId = targetId;
                var unit = new BattlePullUnitAtkEntity(entityData);
                unit.nodeParam = param;
                unit.inputParams = input.param;
                unit.InitAttr("base_move_speed", 0);
                unit.InitAttr("add_move_speed", 0);
                unit.Create();
                battleEntityProxy.AddAtkEntity(entityData.id, unit);
            }
            return BNodeState.success;
        }
    }
}
