

/*
 * Drives a flying unit that stops to release whatever skill the selector finds. Once no skill is
 * found after an attack, it is made movable again and turned toward its target.
 */
namespace Game.Bussiness
{
    /// 飞行单位的AI
    public class FlyUnitAi : AIBase
    {
        private bool isAttack;           // 是否已经攻击，用于判断是否移动

        public override void UpdateLogic(int delta)
        {
            if (bindEntity.IsState(BattleDefine.EntityState.rel_skill)) return;

            var findResult = GeometrySkillSelector.GetRelSkill(bindEntity);
            var skill = findResult.skill;
            var entityIds = findResult.entitys;
            if (!CheckSkillFindResult(findResult))
            {
                RecoverMove();
                return;
            }


            skill.Release(entityIds);
            // 静止
            bindEntity.SetMovable(false);
            isAttack = true;
        }

        /// 恢复移动
        public void RecoverMove()
        {
            if (!isAttack) return;

            bindEntity.SetMovable(true);
            bindEntity.RotateToTarget();
            isAttack = false;
        }
    }
}
