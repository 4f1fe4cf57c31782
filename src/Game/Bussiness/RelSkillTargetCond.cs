/*
 * Registers for rel_skill events with entity id 0 and the skill id from "技能ID" (-2 when missing).
 * It completes the passive with each incoming event's parameter, and has no tick logic.
 */
namespace Game.Bussiness
{
    public class RelSkillTargetCond : PassiveCondBase
    {
        public BattleEventParam eventParam;
        public override void OnAwake()
        {
            eventParam = new BattleEventParam();
            eventParam.callParam = OnEvent;
            // Uses 0 rather than the bound entity's id; how the event controller matches 0 and -2
            // is decided there.
            eventParam.entityId = 0;
            eventParam.skillId = GetInt("技能ID", -2);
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

        public override void OnReset()
        {
        }

        public long OnEvent(BattleEventCallParam param, int eventType)
        {
            CondComplete(param);
            return 1;
        }

        public override void OnUpdate(int delta)
        {
        }
    }
}
