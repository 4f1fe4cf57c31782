/*
 * Drives a ground monster that takes turns between skills. Every tick it asks the skill selector
 * for a usable skill and releases it, but rel_type 0 skills are held to a 2000 ms gap.
 * releaseSkillInterval counts the time since the last gap-resetting release. lastReleaseSkillId
 * sends an immediate repeat of the same skill past the gap check. When no skill is found after an
 * attack, RecoverMove restores walking and turns the unit toward the param x and z position.
 */
using Game.BussinessData;

namespace Game.Bussiness
{
    /// 怪物轮流攻击
    public class FloorPveUnitAi : AIBase
    {
        private bool isBossOrElite;      // 是否是精英怪或BOSS
        private int  releaseSkillInterval;   // 释放技能间隔
        private int  lastReleaseSkillId;   // 上次释放的技能id
        private bool isAttack;           // 是否已经攻击，用于判断是否移动

        public override void OnAwake()
        {
            isBossOrElite = FindEntityUtils.IsBossOrElite(bindEntity);
            // Starting at 2000 lets the first gap-checked skill fire at once.
            releaseSkillInterval = 2000;
        }

        public override void UpdateLogic(int delta)
        {
            // Accumulates before the state checks, so time keeps passing while the unit is casting
            // or move-locked.
            releaseSkillInterval += delta;
            
            if (bindEntity.IsState(BattleDefine.EntityState.rel_skill)) return;
            if (bindEntity.IsState(BattleDefine.EntityState.move_play_anim)) //禁止移动状态
            {
                return;
            }

            var findResult = GeometrySkillSelector.GetRelSkill(bindEntity, 0, 0);
            var skill = findResult.skill;
            var entityIds = findResult.entitys;

            if (skill == null)
            {
                RecoverMove();
                return;
            }

            if (!bindEntity.IsState(BattleDefine.EntityState.storage_power))
            {
                if ((skill.GetBaseConfig().rel_type == 0) && (skill.GetConfig().id != lastReleaseSkillId))
                {
                    // 如果释放冷却小于2s则不执行或者剩余冷却时间
                    if (releaseSkillInterval >= 2000)
                    {
                        skill.Release(entityIds);
                        releaseSkillInterval = 0;
                        lastReleaseSkillId = skill.GetConfig().id;
                    }
                    else
                    {
                        // Instead of releasing, pushes the skill's current cooling to
                        // GetCoolingTime() plus the rest of the gap. At an interval of 1500 that
                        // adds 500 ms.
                        skill.SetCurrentCoolingTime(skill.GetCoolingTime() + 2000 - releaseSkillInterval);
                    }
                }
                else
                {
                    // Other rel_type values, or a repeat of the last recorded skill, release at
                    // once. Only rel_type 2 restarts the gap and records the id.
                    skill.Release(entityIds);
                    // 瞬发技能不受限制
                    if (skill.GetBaseConfig().rel_type == 2)
                    {
                        releaseSkillInterval = 0;
                        lastReleaseSkillId = skill.GetConfig().id;
                    }
                }
            }
            else
            {
                // While the unit is storing power, the found skill is broken off instead of
                // released.
                skill.RelBreak();
            }

            isAttack = true;
        }

        /// 恢复移动
        private void RecoverMove()
        {
            if (!isAttack) return;

            if (!bindEntity.IsState(BattleDefine.EntityState.storage_power))
            {
                bindEntity.PlayAnim("move");
            }

            // Turns toward the position held in this AI's param, ignoring its y.
            bindEntity.RotateToPos(VInt3.Pop(param.x, 0, param.z));
            isAttack = false;
        }
    }
}
