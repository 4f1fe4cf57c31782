

/*
 * Drives a static unit that casts each tick unless it is already casting. It releases the
 * selector's skill; when no skill is given but a target is, it picks a skill for that target and
 * narrows the target list to it.
 */
namespace Game.Bussiness
{
    /// 普通静态单位AI
    public class FloorUnitAi : AIBase
    {
        public override void OnAwake()
        {
        }

        public override void UpdateLogic(int delta)
        {
            if (bindEntity.IsState(BattleDefine.EntityState.rel_skill)) return;

            int targetId = 0;
            var findResult = GeometrySkillSelector.GetRelSkill(bindEntity);
            var skill = findResult.skill;
            if (!CheckSkillFindResult(findResult)) return;
            var entityIds = findResult.entitys;
            if (entityIds != null)
            {
                targetId = entityIds[0];
            }
            if (skill == null && targetId != 0)
            {
                skill = GeometrySkillSelector.GetRelSkillByAtkEntity(bindEntity.entityData.id, targetId);
                entityIds.Clear();
                entityIds.Add(targetId);
            }
            if (skill != null)
            {
                skill.Release(entityIds);
            }
        }
    }
}
