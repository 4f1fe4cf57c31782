/*
 * Completes the passive on every needNum-th rel_skill event ("次数") registered with the bound
 * entity's id and the "技能ID" skill, then resets the count to 0.
 */
namespace Game.Bussiness
{
    public class SkillReleaseCountCond : PassiveCondBase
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
            battleEventCtrl.AddListener(BattleDefine.Event.rel_skill, eventParam);
        }
        public override void OnDestroy()
        {
            if (eventParam != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.rel_skill, eventParam);
                eventParam = null;
            }
        }
        public long OnEvent(BattleEventCallParam param, int eventType)
        {
            ++count;
            // count is at least 1 here, so needNum 0 or 1 fires on every release. Example with
            // needNum 4: it fires on releases 4 and 8.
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
