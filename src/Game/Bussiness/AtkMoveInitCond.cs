/*
 * Completes the condition each time atk_move_init is delivered to the listener registered for the
 * bound entity and the configured skill ID. OnDestroy removes that listener and clears the field,
 * so a second call does nothing.
 */
using Game.BussinessData;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    public class AtkMoveInitCond : PassiveCondBase
    {
        BattleEventParam eventParam1;

        public override void OnAwake()
        {
            eventParam1 = new BattleEventParam
            {
                callParam = OnEvent,
                skillId = GetInt("技能ID", 0),
                entityId = bindPassive.bindEntity.entityData.id,
            };
            battleEventCtrl.AddListener(BattleDefine.Event.atk_move_init, eventParam1);
        }

        public long OnEvent(BattleEventCallParam param, int eventType)
        {
            CondComplete(param);
            return 1;
        }

        public override void OnDestroy()
        {
            if (eventParam1 != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.atk_move_init, eventParam1);
                eventParam1 = null;
            }
        }
    }
}
