/*
 * Reads the required count from "次数" into needNum and builds an event parameter keyed to the bound
 * entity's id with OnEvent as its callback. OnDestroy drops that reference. The private count
 * field hides the base class's public count.
 */
namespace Game.Bussiness
{
    public class NormalAtkNumCond : PassiveCondBase
    {
        private int count;
        private BattleEventParam eventParam;

        public override void OnAwake()
        {
            needNum = GetInt("次数");
            eventParam = new BattleEventParam
            {
                entityId = bindPassive.bindEntity.entityData.id,
                callParam = OnEvent
            };
        }
        private long OnEvent(BattleEventCallParam param, int eventType)
        {

            return 1;
        }
        public override void OnDestroy()
        {
            if (eventParam != null)
            {
                eventParam = null;
            }
        }
    }
}
