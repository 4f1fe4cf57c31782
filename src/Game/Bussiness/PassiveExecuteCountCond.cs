/*
 * Registers for execute_passive events with the bound entity's id and the "被动ID" passive id. It
 * completes the passive on every needNum-th event ("次数"), then restarts the count. Example:
 * needNum 3 fires on events 3, 6 and 9.
 */
namespace Game.Bussiness
{
    public class PassiveExecuteCountCond : PassiveCondBase
    {
        public BattleEventParam eventParam;
        public override void OnAwake()
        {
            needNum = GetInt("次数");
            eventParam = new BattleEventParam
            {
                callParam = OnEvent,
                entityId = bindPassive.bindEntity.entityData.id,
                passiveId = GetInt("被动ID"),
            };
            battleEventCtrl.AddListener(BattleDefine.Event.execute_passive, eventParam);
        }
        public override void OnDestroy()
        {
            battleEventCtrl.RemoveListener(BattleDefine.Event.execute_passive, eventParam);
        }
        public long OnEvent(BattleEventCallParam param, int eventType)
        {
            ++count;
            // count is at least 1 here, so needNum 0 or 1 fires on every event. The callback
            // returns -1 while counting and 1 on completion.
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
