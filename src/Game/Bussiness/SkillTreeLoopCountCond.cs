/*
 * Listens for skill_tree_loop events registered with the bound entity's id and the "技能ID" skill.
 * The "次数" param picks the mode: "第一次" fires when loopCount is 1, and "最后一次" fires when loopCount
 * + 1 equals loopMaxNum. Any other value is read as a number and fires on every Nth event, then
 * restarts the count.
 */
namespace Game.Bussiness
{
    public class SkillTreeLoopCountCond : PassiveCondBase
    {
        private BattleEventParam eventParam;
        public override void OnAwake()
        {
            eventParam = new BattleEventParam
            {
                callParam = OnEvent,
                entityId = bindPassive.bindEntity.entityData.id,
                skillId = GetInt("技能ID")
            };
            battleEventCtrl.AddListener(BattleDefine.Event.skill_tree_loop, eventParam);
        }
        public override void OnDestroy()
        {
            if (eventParam != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.skill_tree_loop, eventParam);
                eventParam = null;
            }
        }
        public long OnEvent(BattleEventCallParam param, int eventType)
        {
            // The mode is re-read from the raw param table on every event.
            var type = ConfigUtils.TryGetString(this.param, "次数");
            if (!string.IsNullOrEmpty(type) && type == "第一次")
            {
                if (param.loopCount != 1)
                {
                    return 0;
                }
            }
            else if (!string.IsNullOrEmpty(type) && type == "最后一次")
            {
                // Example: with loopMaxNum 4 this fires at loopCount 3.
                if (param.loopCount + 1 != param.loopMaxNum)
                {
                    return 0;
                }
            }
            else
            {
                // Example with 次数 2: it fires on events 2, 4 and 6. A missing or 0 value fires on
                // every event.
                var need = GetInt("次数");
                ++count;
                if (count < need)
                {
                    return 0;
                }
                count = 0;
            }
            CondComplete(param);
            return 1;
        }
    }
}
