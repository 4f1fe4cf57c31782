/*
 * Counts skill_atk events for the bound entity's configured skill and completes the condition on
 * every 次数-th one, resetting the count each time. OnDestroy removes the listener and clears the
 * field.
 */
using Game.BussinessData;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    public class SkillAtkNumCond : PassiveCondBase
    {
        public BattleEventParam eventParam;

        public override void OnAwake()
        {
            needNum = GetInt("次数", 0);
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
            if (eventParam != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.skill_atk, eventParam);
                eventParam = null;
            }
        }

        /// <summary>
        /// With 次数 4, events 1 to 3 return -1, and the fourth completes, returns 1 and restarts the
        /// count. With 次数 0 or 1, every event completes.
        /// </summary>
        public long OnEvent(BattleEventCallParam param, int eventType)
        {
            count++;
            if (count < needNum)
            {
                return -1;
            }
            count = 0;
            CondComplete(param);
            return 1;
        }
    }
}
