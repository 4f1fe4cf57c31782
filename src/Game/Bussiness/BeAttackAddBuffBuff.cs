/*
 * Reacts to the bound entity being crit by a skill. In the "被技能暴击" condition it subscribes to the
 * crit-damage event for the configured "技能ID". Each event that arrives after the "间隔时间" cooldown
 * creates every "BUFFID" buff on the entity. Any other condition flags the buff for removal right
 * away. OnUpdate fills the waitTime timer and OnEventInner empties it, so the two must share the
 * same fields.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class BeAttackAddBuffBuff : BuffBase
    {
        private const int DeductHpBeforeEvent = BattleDefine.Event.do_skill_dmg_crit;

        private int needWaitTime;
        private int waitTime;

        private List<int> buffIds;

        public override void OnAwake()
        {
            needWaitTime = GetInt("间隔时间");
            // waitTime starts full, so the first qualifying event triggers without waiting.
            waitTime = needWaitTime;
            buffIds = GetIntList("BUFFID");

            if (GetString("条件") == "被技能暴击")
            {
                BattleEventParam param = new BattleEventParam()
                {
                    entityId = bindEntity.entityData.id,
                    skillId = GetInt("技能ID"),
                    callParam = OnEventInner,
                };
                AddEvent(DeductHpBeforeEvent, param);
            }
            else
            {
                SetRemove(true);
            }
            
        }

        protected override void OnUpdate(int delta)
        {
            // With no interval, waitTime stays 0 and the check 0 < 0 never blocks, so every event
            // triggers.
            if (needWaitTime != 0)
            {
                waitTime += delta;
            }
        }

        protected long OnEventInner(BattleEventCallParam _param, int eventType)
        {
            // Example: interval 3000 with only 1200 elapsed since the last trigger, so the event
            // is ignored.
            if (waitTime < needWaitTime)
                return 0;
            waitTime = 0;

            Dictionary<string, object> buffParam = new Dictionary<string, object>();
            // entityId and heroId are read from this buff's own param, not from the event's
            // _param.
            buffParam["entityId"] = ConfigUtils.GetParamInt(param, "entityId", 0);
            buffParam["heroId"] = ConfigUtils.GetParamInt(param, "heroId", 0);
            foreach (int buffId in buffIds)
            {
                Create(buffId, bindEntity, buffParam);
            }

            return 0;
        }

        protected override void OnDestroy()
        {
        }
    }
}
