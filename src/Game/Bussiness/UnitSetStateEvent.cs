

/*
 * Turns on SetHealSecond for each non-boss, non-elite monster as it is created, when 单位类型 is
 * 非精英BOSS. It subscribes to create_unit in OnAwake and does the check in OnEvent, which returns 1
 * whatever the outcome.
 */
namespace Game.Bussiness
{
    public class UnitSetStateEvent : EventBase
    {
        public override void OnAwake()
        {
            var eventParams = new BattleEventParam();
            eventParams.callParam = OnEvent;
            AddEvent(BattleDefine.Event.create_unit, eventParams);
        }

        public long OnEvent(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventCreateUnitCallParam)_param;
            var entity = battleEntityProxy.GetEntity(param.id);

            if (GetString("单位类型") == "非精英BOSS" && !FindEntityUtils.IsBossOrElite(entity) && param.entityType == BattleDefine.EntityType.monster)
            {
                var npcEntity = (BattleNpcEntity)entity;
                npcEntity.SetHealSecond(true);
            }
            return 1;
        }

        protected override void OnDestroy()
        {
        }
    }
}
