/*
 * Hits the bound entity at a fixed interval while it moves. OnAwake caches the attribute base
 * value and the mode. OnUpdate accumulates frame deltas only while the entity is movable and can
 * move, and sends one buff hit through battleHitResultCtrl each time an interval is reached.
 */
using Game.BussinessData;
using UnityEngine;


namespace Game.Bussiness
{
    public class MoveDmgBuff : BuffBase
    {

        long calValue = 0;
        string valueCalType;
        int timeCount = 0;

        public override void OnAwake()
        {
            calValue = BuffValueCal.GetAttrValue(this);
            valueCalType = ConfigUtils.GetParamString(configParam, "方式");
            AssertExUtils.IsTrue(valueCalType != null, "Buff参数不存在属性增加方式[BuffId.{0}][方式.{1}]", buffId, valueCalType);
        }

        protected override void OnUpdate(int delta)
        {
            if (!bindEntity.isMovable || !bindEntity.CanMove())
            {
                // Stopping resets the timer, so partial progress toward the next hit is lost.
                timeCount = 0;
                return;
            }
            timeCount += delta;
            if (timeCount < ConfigUtils.GetParamInt(configParam, "间隔时间"))
            {
                return;
            }
            // Subtracting keeps the remainder. With interval 100 and deltas of 40, hits come at
            // 120 and then 100, leaving 20 and then 0. At most one hit fires per update.
            timeCount -= ConfigUtils.GetParamInt(configParam, "间隔时间");

            long valueCal = 0;
            if (valueCalType == "固定值")
            {
                valueCal = calValue;
            }
            else if (valueCalType == "百分比")
            {
                valueCal = BattleHelper.CalPctValue(calValue, ConfigUtils.GetParamInt(configParam, "数值"));
            }

            // Modes other than "固定值" and "百分比" give 0, and no hit is sent.
            if (valueCal == 0)
            {
                return;
            }
            int releaseId = ConfigUtils.GetParamInt(param, "entityId");

            var battleHitParam = new BattleHitParam();
            battleHitParam.buffId = buffId;
            battleHitParam.resultValue = valueCal;   
            battleHitParam.dmgType = BuffDefine.DmgTypeIndex[ConfigUtils.GetParamString(configParam, "伤害类型")];
            battleHitParam.groupIndex = bindEntity.entityData.groupIndex;
            battleHitResultCtrl.HitResult(releaseId, bindEntity.entityData.id, BattleDefine.HitType.buff, battleHitParam);
        }

        protected override void OnDestroy()
        {
        }

    }
}
