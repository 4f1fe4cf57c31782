/*
 * Completes the passive on every needNum-th rel_skill_complete event registered with the bound
 * entity's id and the "技能ID" skill, then restarts the count. For heroes with "星级次数倍率" set, the
 * needed count grows with entityData.step.
 */
namespace Game.Bussiness
{
    public class SkillCompleteCountCond : PassiveCondBase
    {
        private BattleEventParam eventParam;
        public override void OnAwake()
        {
            needNum = GetInt("次数");
            // needNum becomes 次数 + 倍率 × step + 1. Example: 次数 5 and 倍率 2 give 8 at step 1 and 6 at
            // step 0.
            if (ExistsParam("星级次数倍率") && bindPassive.bindEntity.IsHero())
            {
                //star从0开始
                needNum += GetInt("星级次数倍率") * bindPassive.bindEntity.entityData.step + 1;
            }
            eventParam = new BattleEventParam
            {
                callParam = OnEvent,
                entityId = bindPassive.bindEntity.entityData.id,
                skillId = GetInt("技能ID")
            };
            battleEventCtrl.AddListener(BattleDefine.Event.rel_skill_complete, eventParam);
        }
        public override void OnDestroy()
        {
            if (eventParam != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.rel_skill_complete, eventParam);
                eventParam = null;
            }
        }
        public long OnEvent(BattleEventCallParam param, int eventType)
        {
            ++count;
            // Example with needNum 3: events 1 and 2 return 0, event 3 completes, returns 1 and
            // sets count back to 0.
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
