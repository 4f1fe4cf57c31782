/*
 * Registers for remove_entity events with the unit id from "单位ID" and the entity type mapped from
 * "单位类型" through BattleDefine.ConfigEntityType. It completes the passive with each event's
 * parameter as it arrives.
 */
namespace Game.Bussiness
{
    public class RemoveEntityEventCond : PassiveCondBase
    {
        public BattleEventParam eventParam;

        public override void OnAwake()
        {
            eventParam = new BattleEventParam
            {
                callParam = OnEvent,
                entityId = GetInt("单位ID"),
                entityType = BattleDefine.ConfigEntityType[GetString("单位类型")]
            };
            battleEventCtrl.AddListener(BattleDefine.Event.remove_entity, eventParam);
        }
        public override void OnDestroy()
        {
            // The null check and reset keep a repeated OnDestroy from removing the listener twice.
            if (eventParam != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.remove_entity, eventParam);
                eventParam = null;
            }
        }
        public long OnEvent(BattleEventCallParam param, int eventType)
        {
            CondComplete(param);
            return 1;
        }
    }
}
