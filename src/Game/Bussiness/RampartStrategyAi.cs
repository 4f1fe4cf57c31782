/*
 * Picks and releases a skill each update for a rampart-strategy entity, preferring the target it
 * last attacked. That remembered id is dropped when the entity is gone or no longer selectable for
 * attack. When the skill allows quick targeting, outside single week-challenge battles, the id is
 * replaced by the first target.
 */
namespace Game.Bussiness
{
    public class RampartStrategyAi : AIBase
    {
        private int lastAtkEntityId = 0;
        // 非同进同出，可一直使用这个正常释放的技能放血
        public override void UpdateLogic(int delta)
        {
            var entity = bindEntity as BattleRampartStrategyEntity;
            if (entity.lastAtkEntityId != 0)
            {
                var target = battleEntityProxy.GetEntity(entity.lastAtkEntityId);
                if (target == null || !FindEntityUtils.IsCanSelect(target, FindEntityDefine.OperateType.atk))
                {
                    entity.lastAtkEntityId = 0;
                }
            }
            var result = GeometrySkillSelector.GetRelSkill(bindEntity, 0, entity.lastAtkEntityId);
            var skill = result.skill;
            var targets = result.entitys;
            if (!CheckSkillFindResult(result)) return;
            var entitySkill = skill;

            if (skill.AllowQuickFindTarget() && !battleProxy.IsSingleWeekChallenge()) // 怪塔关卡不允许固定技能选择
            {
                entity.lastAtkEntityId = targets[0];
            }

            entitySkill.Release(targets);
        }
    }
}
