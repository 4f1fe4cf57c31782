/*
 * Registers a check_miss_dmg handler on the bound entity that decides whether a single incoming
 * hit is cancelled. OnAwake subscribes the handler and fills the excluded-career set from config.
 * Each check then runs the validity condition, the career filter and the "伤害方式"/"概率" roll, in that
 * order. Each successful cancel is counted with AddExecNum before returning 1.
 */
using System.Collections.Generic;

//免疫本次伤害
//任意承受伤害时免疫本次受到的伤害，记录存在时间内发生本次免疫效果的次数
namespace Game.Bussiness
{
    public class MissDmgBuff : BuffBase
    {
        /// <summary>
        /// Holds the career ids whose damage this buff does not cancel; it has at most one entry,
        /// taken from "排除职业".
        /// </summary>
        private Dictionary<int, bool> excludeCareers = new Dictionary<int, bool>();
        private int missCount;

        public override void OnAwake()
        {
            BattleEventParam eventParam = new BattleEventParam();
            eventParam.entityId = bindEntity.entityData.id;
            eventParam.callParam = OnCheckMissDmg;
            AddEvent(BattleDefine.Event.check_miss_dmg, eventParam);
            excludeCareers.Clear();

            if (ExistsParam("排除职业"))
            {
                var careerName = GetString("排除职业");
                excludeCareers[HeroEnum.ConfigCareerName[careerName]] = true;
            }
        }

        public long OnCheckMissDmg(BattleEventCallParam _param, int eventType)
        {
            BattleEventCheckMissDmgCallParam param = (BattleEventCheckMissDmgCallParam)_param;
            // Judging by this branch, 1 means the damage is dodged and 0 means it lands. Note that
            // an invalid condition returns 0.
            if (BuffValid.Instance.IsValid(this, config.valid_cond, new BuffValidParam { entityId = bindEntity.entityData.id, targetId = bindEntity.entityData.id }) == false)
            {
                return 0;
            }
            // A relCareer found in excludeCareers returns 0 before any roll is made.
            if (excludeCareers.TryGetValue((int)param.relCareer, out bool value) && value)
            {
                return 0;
            }

            //技能过滤
            if (GetString("伤害方式") == "任意")
            {
                var prop = GetInt("概率", 0);
                // A "概率" of 0 means a guaranteed cancel, not a zero chance. Any other value goes
                // to ProbPctValue and cancels only when that roll succeeds.
                if (prop == 0)
                {
                    AddExecNum();
                    return 1;
                }
                else
                {
                    if (BattleHelper.ProbPctValue(prop))
                    {
                        AddExecNum();
                        return 1;
                    }
                }
            }
            return 0;
        }

        protected override void OnDestroy()
        {

        }

        protected override void OnReset()
        {
            missCount = 0;
        }

    }
}
