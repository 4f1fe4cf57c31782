/*
 * For each listed skill the bound entity has, adjusts its cooldown according to "方式". "百分比" passes
 * "数值" to SetNextCoolingTime, and an empty mode resets the cooldown outright. When "立刻重置" has any
 * value and the skill is the one currently being released, its release is also broken off.
 */
using static Game.BussinessData.DT;
using Game.Bussiness;
using System.Collections.Generic;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    public class ResetSkillCoolingTimeBuff : BuffBase
    {
        public override void OnAwake()
        {
        }

        protected override bool OnExecute()
        {
            List<int> skillIds = ConfigUtils.GetParamIntArray(configParam, "技能ID");
            string resetType = ConfigUtils.GetParamString(configParam, "方式");
            int resetValue = ConfigUtils.GetParamInt(configParam, "数值", 0);

            string resetNow = ConfigUtils.GetParamString(configParam, "立刻重置");

            // Listed IDs the entity does not have are skipped.
            foreach (var skillId in skillIds)
            {
                var skill = bindEntity.GetSkillById(skillId);
                if (skill != null)
                {
                    if (resetType == "百分比")
                    {
                        skill.SetNextCoolingTime(resetValue);
                    }

                    if (!string.IsNullOrEmpty(resetNow) && bindEntity.GetStateInt(EntityState.rel_skill) == skillId)
                    {
                        skill.RelBreak();
                    }

                    // Any mode other than empty or "百分比" leaves the cooldown alone, though it can
                    // still break the release.
                    if (string.IsNullOrEmpty(resetType))
                    {
                        skill.ResetCoolingTime();
                    }
                }

            }
            return true;
        }

        protected override void OnDestroy()
        {

        }
    }
}
