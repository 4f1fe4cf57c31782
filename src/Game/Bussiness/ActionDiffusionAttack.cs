/*
 * Behaviour-tree action that spawns a single diffusion attack entity at the input's target grid
 * and succeeds in the same update. OnStart and OnReset are empty, so the node keeps no state
 * between runs. The spawned entity gets the releasing entity's group data, a fresh unique id, a
 * back reference to this node and zero move speed.
 */
using UnityEngine;
using Game.BussinessData;

namespace Game.Bussiness
{
    /// <summary>
    /// 扩散攻击
    ///
    /// 从目标点释放一个扩散效果
    /// </summary>
    public class ActionDiffusionAttack : BNodeAction
    {
        protected override void OnStart()
        {
        }

        /// <summary>
        /// 中断恢复
        /// </summary>
        public override void OnReset()
        {
        }

        protected override BNodeState OnUpdate(int delta)
        {
            this.Attack();
            return BNodeState.success;
        }

        private void Attack()
        {
            BTreeInput input = GetInput();
            GeometryEntitySkill skill = input.skill;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(input.relEntityId);
            int groupIndex = entity.entityData.groupIndex;

            DiffusionAttackEntityData atkEntityData = new DiffusionAttackEntityData();
            atkEntityData.attr = EntityData.CreateAtkEntityAttr();
            // The diffusion is placed from the input's target grid rather than from a target
            // entity, so no target lookup is needed.
            atkEntityData.targetGrid = input.targetGrid;
            atkEntityData.entityType = BattleDefine.EntityType.btree;
            atkEntityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            atkEntityData.group = entity.entityData.group;
            atkEntityData.groupIndex = groupIndex;
            atkEntityData.relId = input.relEntityId;
            atkEntityData.skill = skill;
            atkEntityData.skillId = skill.skillId;
            atkEntityData.skillLev = skill.skillLev;
            atkEntityData.transInfo = input.transInfo;
            atkEntityData.attr = EntityData.CreateAtkEntityAttr();

            BattleDiffusionAttackEntity battleAtkEntity = new BattleDiffusionAttackEntity(atkEntityData);
            battleAtkEntity.nodeParam = this.param;
            battleAtkEntity.skillTreeAction = this;
            // Both speed attributes are zero here, unlike the moving attack actions, which read
            // moveSpeed.
            battleAtkEntity.InitAttr("base_move_speed", 0);
            battleAtkEntity.InitAttr("add_move_speed", 0);
            battleAtkEntity.Create();
            battleEntityProxy.AddAtkEntity(atkEntityData.id, battleAtkEntity);
        }
    }
}
