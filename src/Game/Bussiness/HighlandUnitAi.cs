

/*
 * Drives a highland summoned unit that keeps its locked target in the hero entity's
 * lastAtkEntityId. Each tick it drops the lock when the target is gone or unselectable and asks
 * the selector for a skill, passing the locked id. It locks onto the first target again only when
 * the skill allows quick target finding and the battle is not a single-week challenge.
 */
namespace Game.Bussiness
{
    /// 高台召唤单位AI
    public class HighlandUnitAi : AIBase
    {
        private int lastAtkEntityId;

        public override void UpdateLogic(int delta)
        {
            var npcEntity = (BattleHeroEntity)bindEntity;
            // 目标失效，取消锁定
            if (npcEntity.lastAtkEntityId != 0)
            {
                var unit = battleEntityProxy.GetEntity(npcEntity.lastAtkEntityId);
                if (unit == null
                    || false == FindEntityUtils.IsCanSelect(unit, FindEntityDefine.OperateType.atk, true, BattleDefine.AtkType.none, bindEntity)
                )
                {
                    npcEntity.lastAtkEntityId = 0;
                }
            }

            var findResult = GeometrySkillSelector.GetRelSkill(bindEntity, 0, npcEntity.lastAtkEntityId);
            var skill = findResult.skill;
            var entityIds = findResult.entitys;
            if (!CheckSkillFindResult(findResult)) return;
            
            if (skill.AllowQuickFindTarget() && !battleProxy.IsSingleWeekChallenge())
            {
                npcEntity.lastAtkEntityId = entityIds[0];
            }
            skill.Release(entityIds);
        }
    }
}
