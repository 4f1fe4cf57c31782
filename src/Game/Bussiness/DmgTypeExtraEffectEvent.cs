/*
 * Adds buffs on hit. At awake it subscribes to entity_be_atk for the "伤害类型" damage type. On each
 * hit against a living target it rolls the "概率" chance and, on success, creates every "BUFFID"
 * buff on that target.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

namespace Game.Bussiness
{
    public class DmgTypeExtraEffectEvent : EventBase
    {
        public override void OnAwake()
        {
            BattleEventParam bevent = new BattleEventParam();
            bevent.dmgType = BattleDefine.HeroDmgNameToType[GetString("伤害类型")];
            bevent.callParam = OnEntityBeAtk;
            AddEvent(BattleDefine.Event.entity_be_atk, bevent);
        }

        private long OnEntityBeAtk(BattleEventCallParam _params, int eventtype)
        {
            BattleEventEntityBeHitCallParam param = (BattleEventEntityBeHitCallParam)_params;
            // A missing target id becomes 0 through GetValueOrDefault. A target that is not found
            // or is dead returns 0 and gets no buff.
            BattleBaseEntity entity = battleEntityProxy.GetEntity(param.targetId.GetValueOrDefault());
            if (entity == null || entity.IsState(BattleDefine.EntityState.die))
            {
                return 0L;
            }
            
            // 概率触发
            if (BattleHelper.ProbPctValue(GetInt("概率")))
            {
                List<int> buffList = GetIntList("BUFFID");
                foreach (int buffId in buffList)
                {
                    BuffBase.Create(buffId, entity);
                }
            }
            
            return 1L;
        }
    }
}
