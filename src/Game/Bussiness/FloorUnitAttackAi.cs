/*
 * Drives a static attacking unit each tick. It skips while casting, move-locked or transmitting.
 * It drops its remembered target when either side has changed grid or the target can no longer be
 * selected, then releases the skill the selector finds. The first normal attack only starts a
 * pre-cooldown. After each release the unit either keeps moving while casting or is stopped,
 * depending on the skill's extra parameter, and RecoverMove undoes this once no skill is found.
 */
using Game.BussinessData;

namespace Game.Bussiness
{
    /// 普通静态单位攻击AI
    public class FloorUnitAttackAi : AIBase
    {
        private bool isAttack;           // 是否已经攻击，用于判断是否移动
        /// <summary>
        /// The target id, plus the target's grid and this unit's grid at the time of the attack.
        /// All three reset to 0 together.
        /// </summary>
        private int lastAtkEntityId;
        private int lastAtkEntityGrid;
        private int lastRelGrid;

        public override void UpdateLogic(int delta)
        {
            if (bindEntity.IsState(BattleDefine.EntityState.rel_skill)) return;
            if (bindEntity.IsState(BattleDefine.EntityState.move_play_anim)) //禁止移动状态
            {
                return;
            }
            if (bindEntity.IsState(BattleDefine.EntityState.transmiting)) return;

            if (lastAtkEntityId != 0)
            {
                // 攻击距离内，直接打上一次攻击的目标
                var unit = battleEntityProxy.GetEntity(lastAtkEntityId);
                if (unit == null
                    || lastAtkEntityGrid != unit.curGrid
                    || lastRelGrid != bindEntity.curGrid
                    || false == FindEntityUtils.IsCanSelect(unit, FindEntityDefine.OperateType.atk, true, BattleDefine.AtkType.none, bindEntity)
                )
                {
                    lastAtkEntityId = 0;
                    lastAtkEntityGrid = 0;
                    lastRelGrid = 0;
                }
            }

            var findResult = GeometrySkillSelector.GetRelSkill(bindEntity, 0, 0);
            var skill = findResult.skill;
            var entityIds = findResult.entitys;
            if (!CheckSkillFindResult(findResult))
            {
                RecoverMove();
                return;
            }

            // 普通攻击，先给一个冷却间隔
            if (skill.isNormalAtk && !skill.notFirstAtk)
            {
                skill.SetCurrentCoolingTime(skill.GetPreCoolingTime());
                skill.notFirstAtk = true;
                return;
            }
            if (entityIds.Count > 0)
            {
                lastAtkEntityId = entityIds[0];
                var unit = battleEntityProxy.GetEntity(lastAtkEntityId);
                if (unit != null)
                {
                    lastAtkEntityGrid = unit.curGrid;
                    lastRelGrid = bindEntity.curGrid;
                }
            }
            
            skill.Release(entityIds);

            // 有攻击特殊参数时，我使用回归类型代理我原来的控制权
            var atkParmValueStr = ConfigUtils.GetParamString(skill.GetBaseConfig().extra_param, "攻击");
            // A 攻击 parameter that maps to the casual place type sets move_rel_skill so the unit
            // keeps moving. Any other or empty value stops movement until RecoverMove runs.
            if (!string.IsNullOrEmpty(atkParmValueStr) && BattleDefine.ConfigPlaceTypeIndex[atkParmValueStr] == BattleDefine.PlaceType.casual)
            {
                bindEntity.SetState(BattleDefine.EntityState.move_rel_skill);
            }
            else
            {
                bindEntity.SetMovable(false);
            }
            
            isAttack = true;
        }

        /// 恢复移动
        public void RecoverMove()
        {
            // Undoes the attack once: clears the move-while-casting state, re-enables movement and faces
            // the target.
            if (!isAttack) return;

            bindEntity.ClearState(BattleDefine.EntityState.move_rel_skill);
            bindEntity.SetMovable(true);
            bindEntity.RotateToTarget();
            isAttack = false;
        }
    }
}
