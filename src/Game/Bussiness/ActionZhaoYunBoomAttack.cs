/*
 * Creates one BattleZhaoYunBoomAtkEntity per update for the input's attacker and registers it with
 * battleEntityProxy. The entity carries the skill, its begin position and the input's dragon
 * entity id, and the node always reports success.
 */
using Game.BussinessData;

namespace Game.Bussiness
{
    /**
     * 特效树 - Action - 跟踪攻击
     */
    public class ActionZhaoYunBoomAttack : BNodeAction
    {
        protected override BNodeState OnUpdate(int delta)
        {
            Attack();
            return BNodeState.success;
        }

        private void Attack()
        {
            /**
            * 初始化数据
            */
            BTreeInput input = GetInput();
            GeometryEntitySkill skill = input.skill;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(input.relEntityId);
            var entityGroupIndex = entity.entityData.groupIndex;
            /**
             * 并行创建跟踪攻击实体
             */
            var entityData = new ZhaoYunBoomAtkEntityData();
            entityData.entityType = BattleDefine.EntityType.btree;
            entityData.id = battleEntityProxy.GetEntityUniqueId(entityGroupIndex);

            //给attr富默认值
            entityData.group = entity.entityData.group;
            entityData.groupIndex = entityGroupIndex;
            entityData.relId = input.relEntityId;
            entityData.skill = input.skill;
            entityData.skillId = input.skill.skillId;
            entityData.skillLev = input.skill.skillLev;
            entityData.attr = EntityData.CreateAtkEntityAttr();
            // The start point is the skill's begin position as is, with no fallback to the
            // attacker's position; no bullet count or target data is set.
            entityData.beginPos = skill.GetBeginPos();
            entityData.dragonEntityId = input.dragonEntityId;

            var entity2 = new BattleZhaoYunBoomAtkEntity(entityData);   //多个箭矢一个节点
            entity2.nodeParam = param;
            entity2.Create();
            battleEntityProxy.AddAtkEntity(entityData.id, entity2);
        }
    }
}
