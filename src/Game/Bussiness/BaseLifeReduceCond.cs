/*
 * Fires each time the base life of the bound entity's group, reported through base_life_change
 * events, drops another configured percentage step below maximum. lifeStep remembers the highest
 * step already rewarded, so each step fires only once.
 */
using Game.BussinessData;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    //当生命降低(例如10%)时
    class BaseLifeReduceCond : PassiveCondBase
    {
        public BattleEventParam eventParam;

        int lifeStep = 0;//生命缓存变化

        public override void OnAwake()
        {
            eventParam = new BattleEventParam
            {
                callParam = OnEvent,
                groupIndex = bindPassive.bindEntity.entityData.groupIndex
            };
            battleEventCtrl.AddListener(BattleDefine.Event.base_life_change, eventParam);
        }

        public override void OnDestroy()
        {
            if (eventParam != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.base_life_change, eventParam);
                eventParam = null;
            }
        }

        public long OnEvent(BattleEventCallParam param, int eventType)
        {
            long curLife = param.value ?? 0;
            long maxLife = param.maxValue ?? 0;
            // Only the "百分比" mode is handled; any other mode returns 1 without completing.
            int percent = ConfigUtils.GetParamInt(base.param, "数值", 0);//40%
            if (ConfigUtils.GetParamString(base.param, "方式") == "百分比")
            {
                // With 数值 40: at 55 of 100 life, the lost percent is 45 and the step is 1, so the
                // event fires and lifeStep becomes 1. At 15 life, 85 is lost and the step is 2, so
                // it fires again. Nothing here lowers lifeStep, so healing cannot re-arm a step.
                int nowLifePercent = 100 - (int)IntMath.Divide(curLife * 100, maxLife);
                int needStep = IntMath.DivideFloor(nowLifePercent, percent);

                if (needStep > lifeStep)
                {
                    CondComplete(param);
                    lifeStep = needStep;
                }
            }
            return 1;
        }
    }
}
