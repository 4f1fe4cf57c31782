/*
 * Completes the passive on every needNum-th atk_entity_create event ("次数") registered with the
 * bound entity's id and the "技能ID" skill, then restarts the count.
 */
namespace Game.Bussiness
{
    public class SkillEntityCreateCountCond : PassiveCondBase
    {
        private BattleEventParam eventParam;
        public override void OnAwake()
        {
            needNum = GetInt("次数");
            eventParam = new BattleEventParam
            {
                callParam = OnEvent,
                entityId = bindPassive.bindEntity.entityData.id,
                skillId = GetInt("技能ID")
            };
            battleEventCtrl.AddListener(BattleDefine.Event.atk_entity_create, eventParam);
        }
        public override void OnDestroy()
        {
            if (eventParam != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.atk_entity_create, eventParam);
                eventParam = null;
            }
        }
        public long OnEvent(BattleEventCallParam param, int eventType)
        {
            ++count;
            // count is at least 1 here, so needNum 0 or 1 fires on every event. Example with
            // needNum 2: it fires on events 2, 4 and 6.
            if (count < needNum)
            {
                return 0;
            }
            count = 0;
            CondComplete(param);
            return 1;
        }
    }
}
