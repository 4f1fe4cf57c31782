/*
 * Counts kill events for the bound entity and completes the condition each time the combined count
 * reaches the configured "次数". It listens to both the assist-kill event and the own-kill event.
 * The two listener objects share one callback, and therefore one counter. OnAwake registers both
 * listeners. OnDestroy unregisters whichever are still set and nulls them, so a repeated destroy
 * does nothing.
 */
using Game.BussinessData;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// 协助击杀数量：召唤出来的载体不算
    /// </summary>
    public class AssistOrSelfKillNumCond : PassiveCondBase
    {
        /// <summary>
        /// Each listener object is kept in its own field so it can be removed from its own event on
        /// destroy.
        /// </summary>
        BattleEventParam eventParam1;//协助击杀
        BattleEventParam eventParam2;//自己击杀

        public override void OnAwake()
        {
            needNum = GetInt("次数", 0);
            eventParam1 = new BattleEventParam
            {
                callParam = OnEvent,
                entityId = bindPassive.bindEntity.entityData.id
            };
            battleEventCtrl.AddListener(BattleDefine.Event.assist_kill_unit, eventParam1);

            eventParam2 = new BattleEventParam
            {
                callParam = OnEvent,
                entityId = bindPassive.bindEntity.entityData.id
            };
            battleEventCtrl.AddListener(BattleDefine.Event.kill_unit, eventParam2);
        }

        public override void OnDestroy()
        {
            if (eventParam1 != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.assist_kill_unit, eventParam1);
                eventParam1 = null;
            }
            if (eventParam2 != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.kill_unit, eventParam2);
                eventParam2 = null;
            }
        }

        public override void OnReset()
        {
        }

        /// <summary>
        /// Assists and own kills feed the same counter. With 次数 = 3, the sequence assist, kill,
        /// assist completes on the third event and resets count to 0; the first two return -1. With
        /// 次数 0 or 1, every event completes.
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

        public override void OnUpdate(int delta)
        {
        }
    }
}
