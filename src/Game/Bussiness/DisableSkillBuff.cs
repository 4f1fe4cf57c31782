/*
 * Force-disables skills on the bound entity while the buff's validity condition holds, and
 * re-enables them when the condition stops holding or the buff is destroyed. The "技能ID" list mixes
 * real skill IDs with sentinel values. 0 disables every active and passive skill, -1 attack skills
 * (skill_type 1), -2 all other active skills, and -3 all passive skills. The IDs it disables are
 * recorded in two sets, so only those skills are turned back on later.
 */
using static Game.BussinessData.DT;
using Game.Bussiness;
using Game.Logic;
using System.Collections.Generic;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    public class DisableSkillBuff : BuffBase
    {
        /// <summary>
        /// Active skill IDs this buff has disabled. Nothing ever clears this set, so IDs gathered
        /// in earlier executions are also re-enabled.
        /// </summary>
        HashSet<int> disableSkills = new HashSet<int>();
        /// <summary>
        /// Passive skill IDs this buff has disabled, filled only by the 0 or -3 sentinels.
        /// </summary>
        HashSet<int> pasvSkillls = new HashSet<int>();

        protected override bool OnExecute()
        {

            // The valid branch disables and the invalid branch undoes it, so repeated executions
            // follow the condition on and off.
            if (BuffValid.Instance.IsValid(this, config.valid_cond,BuffValidParam.Null))
            {
                HashSet<int> skillIds = new HashSet<int>();

                List<int> ids = ConfigUtils.GetParamIntArray(configParam, "技能ID");

                foreach (int skillId in ids)
                {
                    skillIds.Add(skillId);
                }

                // A negative or zero sentinel can never match a real skill ID in the per-ID check
                // below.
                bool isEnabledAtk = skillIds.Contains(-1);

                bool isEnabledRel = skillIds.Contains(-2);

                bool isEnabledAll = skillIds.Contains(0);

                bool isEnabledPassive = skillIds.Contains(-3);

                // Each skill is disabled by the first rule it matches. Example: with IDs {-1,
                // 205}, every skill_type 1 skill is disabled, plus skill 205 whatever its type,
                // and passive skills stay untouched.
                foreach (var skill in bindEntity.GetSkills())
                {
                    if (isEnabledAll)
                    {
                        skill.SetForceDisable(true);
                        disableSkills.Add(skill.skillId);
                        continue;
                    }


                    if (isEnabledAtk && skill.GetBaseConfig().skill_type == 1)
                    {
                        skill.SetForceDisable(true);
                        disableSkills.Add(skill.skillId);
                        continue;
                    }

                    if (isEnabledRel && skill.GetBaseConfig().skill_type != 1)
                    {
                        skill.SetForceDisable(true);
                        disableSkills.Add(skill.skillId);
                        continue;
                    }

                    if (skillIds.Contains(skill.skillId))
                    {
                        skill.SetForceDisable(true);
                        disableSkills.Add(skill.skillId);
                        continue;
                    }
                }

                // Passive skills are disabled only through -3 or 0. Listing a passive skill's own
                // ID does nothing.
                if (isEnabledPassive || isEnabledAll)
                {
                    foreach (var node in bindEntity.GetPasvSkills().Items())
                    {
                        var skill = node.Value;

                        skill.SetForceDisable(true);
                        pasvSkillls.Add(skill.skillId);
                    }
                }
            }
            else
            {
                // Skills are looked up again by ID. A skill removed in the meantime returns null
                // and is skipped.
                foreach (var skillId in disableSkills)
                {
                    var skill = bindEntity.GetSkillById(skillId);
                    if (skill != null)
                    {
                        skill.SetForceDisable(false);
                    }
                }

                foreach (var skillId in pasvSkillls)
                {
                    var skill = bindEntity.GetPasvSkillById(skillId);
                    if (skill != null)
                    {
                        skill.SetForceDisable(false);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Performs the same undo as the invalid branch, so skills disabled by this buff come back
        /// when it ends.
        /// </summary>
        protected override void OnDestroy()
        {
            foreach (var skillId in disableSkills)
            {
                var skill = bindEntity.GetSkillById(skillId);
                if (skill != null)
                {
                    skill.SetForceDisable(false);
                }
            }

            foreach (var skillId in pasvSkillls)
            {
                var skill = bindEntity.GetPasvSkillById(skillId);
                if (skill != null)
                {
                    skill.SetForceDisable(false);
                }
            }
        }

    }
}
