/*
 * Amplifies damage through a total_amplify_dmg event callback on the bound entity. OnReduceHp
 * builds a key value from "数值", addNum, the event's fixValue, the stack count and an optional
 * "strategyAttrFixRate" per-mille rate. It then applies that key to dmgValue as a percentage or
 * per-mille according to "方式". Any other mode returns 0 but still counts an execution.
 */
using Game.BussinessData;
using System.Collections.Generic;
using UnityEngine;


namespace Game.Bussiness
{
    public class TotalAmplifyDmgBuff : BuffBase
    {
        BattleDefine.HeroDmgType dmgType = BattleDefine.HeroDmgType.normal;
        public override void OnAwake()
        {
            var battleEventParam = new BattleEventParam()
            {
                entityId = bindEntity.entityData.id,
                skillId = GetInt("技能ID"),
                callParam = OnReduceHp
            };
            AddEvent(BattleDefine.Event.total_amplify_dmg, battleEventParam);
        }

        protected long OnReduceHp(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventTotalAmplifyDmgCallParam)_param;
            long amplifyValue = 0;
            int addNum = ConfigUtils.GetParamInt(this.param, "addNum", 1);
            int keyValue = GetInt("数值") * addNum;
            if (param.fixValue != 0)
            {
                keyValue *= param.fixValue.GetValueOrDefault();
            }

            // Stacks multiply the key value only when the config's overlay type is overlay_result.
            if (config.overlay_type == (int)BuffDefine.Overlay.overlay_result)
            {
                keyValue *= overlayNum;
            }

            // The per-mille rate applies only when it is present and the key is nonzero, so a zero
            // key skips the call.
            if (ConfigUtils.ExistsParam(this.param, "strategyAttrFixRate") && keyValue != 0)
            {
                keyValue = BattleHelper.CalPerMilValue(keyValue, ConfigUtils.GetParamInt(this.param, "strategyAttrFixRate"));
            }

            if (GetString("方式") == "百分比")
            {
                amplifyValue = BattleHelper.CalPctValue(param.dmgValue ?? 0, keyValue);
            }
            else if (GetString("方式") == "千分比")
            {
                amplifyValue = BattleHelper.CalPerMilValue(param.dmgValue ?? 0, keyValue);
            }
            AddExecNum();
            return amplifyValue;
        }

        protected override void OnDestroy()
        {

        }

    }
}
