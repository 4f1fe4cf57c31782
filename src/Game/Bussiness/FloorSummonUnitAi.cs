/*
 * Runs a static summoned unit purely from events: it has no per-tick logic and acts only when a
 * unit_enter_range event fires for its group. OnAwake fixes the unit's position and forward
 * direction as the origin of its detection range and registers OnUnitEnterRange, and __delete
 * removes that listener. On each event, the handler checks the entering unit against the range and
 * then releases a skill. When the selector finds a target, the skill is re-chosen for that first
 * target.
 */
using System.Collections.Generic;
using Game.BussinessData;

namespace Game.Bussiness
{
    /// 普通静态单位AI
    public class FloorSummonUnitAi : AIBase
    {
        private SkillRelTransInfo rangeTransInfo;
        private BattleEventParam eventParam;  // 监听单位进入范围事件
        private bool isCooperate;     // 是否为联机模式
        bool isDouble;       // 是否为PVP模式
        
        protected override void __delete()
        {
            if (eventParam != null)
            {
                // Removes the listener before base cleanup so the event controller stops calling
                // back into this AI.
                battleEventCtrl.RemoveListener(BattleDefine.Event.unit_enter_range, eventParam);
                eventParam = null;
            }

            base.__delete();
        }
        
        public override void OnAwake()
        {
            // Captured once here, so the detection range stays where the unit stood at awake.
            rangeTransInfo = new SkillRelTransInfo();
            var pos = bindEntity.GetPos();
            var forward = bindEntity.GetForward();
            rangeTransInfo.posX = pos.x;
            rangeTransInfo.posY = pos.y;
            rangeTransInfo.posZ = pos.z;
            rangeTransInfo.dirX = forward.x;
            rangeTransInfo.dirZ = forward.z;
            
            isCooperate = battleProxy.battleType == BattleDefine.BattleType.cooperate;
            
            eventParam = new BattleEventParam();
            eventParam.groupIndex = bindEntity.entityData.groupIndex;
            eventParam.callParam = OnUnitEnterRange;
            battleEventCtrl.AddListener(BattleDefine.Event.unit_enter_range, eventParam);
        }

        /// <summary>
        /// Returns 1 when a skill is released and 0 otherwise. It returns 0 while the unit is
        /// already casting, when the entering unit is filtered out or out of range, and when no
        /// skill is found.
        /// </summary>
        protected long OnUnitEnterRange(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventUnitEnterRangeCallParam) _param;
            if (bindEntity.IsState(BattleDefine.EntityState.rel_skill)) return 0;
            var id = param.id;
            var unit = battleEntityProxy.GetEntity(id);
            
            // 同组过滤，联机或者PVP模式不过滤
            if (!isCooperate && !isDouble &&
                unit.entityData.groupIndex != bindEntity.entityData.groupIndex)
            {
                return 0;
            }
            
            // Uses this AI's param.geometryRange placed at the awake position, not the skill's own
            // range.
            if (!GeometryFindEntity.IsInRange(unit.GetPos(), this.param.geometryRange, rangeTransInfo))
                return 0;
            
            GeometrySkillFindResult findResult = GeometrySkillSelector.GetRelSkill(bindEntity);
            GeometryEntitySkill skill = findResult.skill;
            List<int> entityIds = findResult.entitys;
            int attackerId = 0;
            GeometryEntitySkill finalSkill = skill;
            List<int> finalEntityIds = entityIds;
            if (entityIds != null)
            {
                attackerId = entityIds[0];
            }
            // With a target found, the skill is re-chosen for that first target and the target
            // list is narrowed to it alone. If that lookup yields null, nothing is released.
            if (finalSkill != null && attackerId > 0)
            {
                finalSkill = GeometrySkillSelector.GetRelSkillByAtkEntity(bindEntity.entityData.id, attackerId);
                List<int> newEntityIds = new List<int>();
                newEntityIds.Add(attackerId);
                finalEntityIds = newEntityIds;
            }
            if (finalSkill == null)
            {
                return 0;
            }
            finalSkill.Release(finalEntityIds);
            return 1;
        }
    }
}
