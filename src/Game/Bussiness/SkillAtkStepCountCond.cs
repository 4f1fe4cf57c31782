/*
 * Counts skill_atk_step events registered with the bound entity's id and the "技能ID" skill. It
 * completes the passive on the event whose count equals "次数". The private count hides the base
 * class's count.
 */
namespace Game.Bussiness
{
    public class SkillAtkStepCountCond : PassiveCondBase
    {
        public BattleEventParam eventParam;
        private int count;

        public override void OnAwake()
        {
            needNum = GetInt("次数");
            eventParam = new BattleEventParam
            {
                callParam = OnEvent,
                entityId = bindPassive.bindEntity.entityData.id,
                skillId = GetInt("技能ID")
            };
            battleEventCtrl.AddListener(BattleDefine.Event.skill_atk_step, eventParam);
        }
        public override void OnDestroy()
        {
            if (eventParam != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.skill_atk_step, eventParam);
                eventParam = null;
            }
        }
        public long OnEvent(BattleEventCallParam param, int eventType)
        {
            ++count;
            // Equality with no reset means a single fire: with needNum 3 only the third event
            // fires, and later events push count past 3. needNum 0 never fires, since count is at
            // least 1 here.
            if (count == needNum)
            {
                CondComplete(param);
            }
            return 0;
        }
    }
}
