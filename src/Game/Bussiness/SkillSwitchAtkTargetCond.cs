/*
 * Listens to skill_atk events for the bound entity's configured skill. It completes the condition
 * when the reported target differs from the previous event's target.
 */
using Game.BussinessData;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    public class SkillSwitchAtkTargetCond : PassiveCondBase
    {
        public BattleEventParam eventParam;

        int lastTargetId = 0;//上一次技能选中的目标ID

        public override void OnAwake()
        {
            eventParam = new BattleEventParam
            {
                callParam = OnEvent,
                entityId = bindPassive.bindEntity.entityData.id,
                skillId = GetInt("技能ID", 0)
            };
            battleEventCtrl.AddListener(BattleDefine.Event.skill_atk, eventParam);
        }

        public override void OnDestroy()
        {
            battleEventCtrl.RemoveListener(BattleDefine.Event.skill_atk, eventParam);
        }

        /// <summary>
        /// The first event only records a target. For targets 7, 7, 9, the condition completes
        /// once, on 9. A missing targetId is stored as 0, and the event after it cannot complete.
        /// </summary>
        public long OnEvent(BattleEventCallParam param, int eventType)
        {
            var temp = lastTargetId;
            lastTargetId = param.targetId ?? 0;
            //上次有选中的目标而且目标ID不相同，说明选中了新的目标
            if (temp != 0)
            {
                if (temp != lastTargetId)
                {
                    CondComplete(param);
                }
            }
            return 1;
        }
    }
}
