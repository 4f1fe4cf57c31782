/*
 * Counts skill_kill_unit events for the bound entity's configured skill. It completes the
 * condition on every 次数-th kill and starts again from zero after each completion.
 */
using Game.BussinessData;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    public class SkillKillNumCond : PassiveCondBase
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
            battleEventCtrl.AddListener(BattleDefine.Event.skill_kill_unit, eventParam);
        }

        public override void OnDestroy()
        {
            battleEventCtrl.RemoveListener(BattleDefine.Event.skill_kill_unit, eventParam);
        }

        /// <summary>
        /// With 次数 2, kills alternate between returning -1 and completing with 1.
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
