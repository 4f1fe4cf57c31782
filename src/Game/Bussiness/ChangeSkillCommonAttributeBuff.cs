/*
 * Applies configured changes to one or more skills of the entity the buff is bound to, and can
 * undo part of them when the buff ends. OnAwake fixes the list of skill ids once. OnExecute checks
 * the buff's validity condition and runs ChangeSkillCommonAttribute on each of those skills the
 * entity actually has. OnDestroy reverses a subset of the changes, but only if execution succeeded
 * and the "移除还原" param exists. Apply and revert each re-read the same params and use the same
 * fixValue and addNum rules, so the amounts removed match the amounts added as long as the params
 * are unchanged in between.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class ChangeSkillCommonAttributeBuff : BuffBase
    {
        /// <summary>
        /// Set only after a successful OnExecute. OnDestroy checks it, so nothing is reverted for a
        /// buff whose validity check failed or that never executed.
        /// </summary>
        private bool isExcute = false;
        /// <summary>
        /// Skill ids used by both apply and revert. They are set in OnAwake and not reassigned
        /// afterwards.
        /// </summary>
        private List<int> changeSkillIds;

        public override void OnAwake()
        {
            //修改技能编号
            changeSkillIds = this.GetIntList("技能ID");
            // Fallback when "技能ID" is absent: the ids from "额外主技能", or an empty list, plus the
            // bound hero's configured main skill id, so the main skill is always targeted in this
            // case. The cast requires bindEntity to be a BattleHeroEntity.
            if (changeSkillIds == null)
            {
                changeSkillIds = this.GetIntList("额外主技能") ?? new List<int>();
                changeSkillIds.Add(((BattleHeroEntity)(object)bindEntity).GetConfigData().main_skillId);
            }
        }

        protected override bool OnExecute()
        {
            //条件判断
            if (!BuffValid.Instance.IsValid(this,this.config.valid_cond, new BuffValidParam()))
            {
                // Returning false leaves isExcute false, which makes OnDestroy skip the revert.
                return false;
            }
            foreach (var value in changeSkillIds)
            {
                GeometryEntitySkill skill = bindEntity.GetSkillById(value);
                // Ids the entity has no skill for are skipped silently.
                if (skill != null)
                {
                    this.ChangeSkillCommonAttribute(skill);
                }
            }

            isExcute = true;
            return true;
        }

        /// <summary>
        /// Each attribute is touched only when its param is non-zero, or for the passive lists when
        /// the list exists, so one config can change any subset. Counts are written as the current
        /// value plus the delta, while percentages and ranges are passed as deltas to the skill's
        /// Change methods.
        /// </summary>
        protected void ChangeSkillCommonAttribute(GeometryEntitySkill skill)
        {
            //改变技能表现
            int change_play_id = this.GetInt("技能表现ID", 0);
            int change_target_num = this.GetInt("目标数量", 0);
            int change_atk_num = this.GetInt("攻击数量", 0);
            int change_bullet_num = this.GetInt("弹道数量", 0);
            int change_all_atk_speed = this.GetInt("冷却时间", 0);
            int change_repeat_num = this.GetInt("连发次数", 0);

            int prob_target_num = this.GetInt("概率目标数量", 0);

            List<int> remove_lasting_passive_ids = this.GetIntList("移除持久被动ID");
            List<int> add_lasting_passive_ids = this.GetIntList("添加持久被动ID");
            List<int> remove_trigger_passive_ids = this.GetIntList("移除触发被动ID");
            List<int> add_trigger_passive_ids = this.GetIntList("添加触发被动ID");

            int change_geo_atk_range_percent = this.GetInt("几何攻击范围百分比", 0);
            int change_grid_atk_range = this.GetInt("格子攻击范围", 0);
            int change_grid_atk_range_completely = this.GetInt("替换格子攻击范围", 0);



            int change_dmgRange = this.GetInt("伤害范围百分比", 0);
            int change_dmgHeight = this.GetInt("伤害长度百分比", 0);
            int change_dmgWidth = this.GetInt("伤害宽度百分比", 0);
            int change_dmgAngle = this.GetInt("伤害角度百分比", 0);
            int change_cycle_radius = this.GetInt("几何圆半径增加", 0);
            int change_track_skill_id = this.GetInt("牵引技能ID", 0);

            if (change_play_id != 0)
                skill.SetTempPlayId(change_play_id);
            if (change_target_num != 0)
            {
                // The target count is multiplied by fixValue only when both the "修正数量" param and a
                // runtime fixValue exist. For example, 目标数量 2 with fixValue 3 adds 6 targets.
                if (this.ExistsParam("修正数量")
                    && ConfigUtils.ExistsParam(param, "fixValue"))
                {
                    change_target_num *= ConfigUtils.GetParamInt(this.param, "fixValue", 0);
                }
                skill.SetTempTargetNum(skill.GetTargetNum(false) + change_target_num);
            }
            if (change_atk_num != 0)
                skill.SetTempAtkNum(skill.GetAtkNum() + change_atk_num);
            if (change_bullet_num != 0)
            {
                // Here the configured bullet count only switches the change on. The amount added
                // comes from addNum, and fixValue overrides it when both exist: 弹道数量 1, addNum 2
                // and fixValue 4 adds 4 bullets.
                if (ConfigUtils.ExistsParam(param, "addNum"))
                {
                    change_bullet_num = ConfigUtils.GetParamInt(this.param, "addNum", 0);
                }
                if (ConfigUtils.ExistsParam(param, "fixValue"))
                {
                    change_bullet_num = ConfigUtils.GetParamInt(this.param, "fixValue", 0);
                }
                skill.SetTempBulletNum(skill.GetBulletNum(true) + change_bullet_num);
            }
            if (change_all_atk_speed != 0)
            {
                // The value is negated before it is passed. "百分比" routes it to the percentage
                // argument and any other mode to the flat argument, so a configured 10 passes -10.
                if(this.GetString("方式") == "百分比")
                {
                    bindEntity.ChangeSkillExtraAtkSpeed(skill.skillId, 0, -change_all_atk_speed, 0);
                }
                else
                {
                    bindEntity.ChangeSkillExtraAtkSpeed(skill.skillId, -change_all_atk_speed, 0, 0);
                }
            }
            
            if (change_repeat_num != 0)
            {
                skill.ChangeRepeatNum(change_repeat_num);
            }

            if (prob_target_num != 0)
            {
                // Stores a chance-based extra target count together with the "概率" chance. The
                // revert resets both to 0.
                skill.SetProbSkillParams("targetNum", prob_target_num, this.GetInt("概率", 0));
            }

            if (remove_lasting_passive_ids != null)
            {
                skill.RemoveLastingPassiveByIds(remove_lasting_passive_ids);
            }

            if (add_lasting_passive_ids != null)
            {
                skill.AddLastingPassivesByIds(add_lasting_passive_ids);
            }

            if (remove_trigger_passive_ids != null)
            {
                skill.RemoveTriggerPassivesByIds(remove_trigger_passive_ids);
            }

            if (add_trigger_passive_ids != null)
            {
                skill.AddTriggerPassivesByIds(add_trigger_passive_ids);
            }

            if (change_geo_atk_range_percent != 0)
            {
                // Same fixValue multiplier as the target count, but without needing the "修正数量"
                // param.
                if (ConfigUtils.ExistsParam(param, "fixValue"))
                {
                    change_geo_atk_range_percent *= ConfigUtils.GetParamInt(this.param, "fixValue", 0);
                }
                skill.ChangeGeometryAtkRangePercent(change_geo_atk_range_percent);
            }
            
            if (change_cycle_radius != 0)
            {
                skill.ChangeCycleRadius(change_cycle_radius);
            }
            
            if (change_grid_atk_range != 0)
            {
                skill.ChangeGridAtkRange(change_grid_atk_range);
            }
            // Replacement is switched on by the string value "是". It replaces the grid cells as a
            // whole instead of adding to them.
            if (this.GetString("替换格子攻击范围") == "是")
            {
                //由权重决定使用哪里组格子范围
                List<int> random_weights = this.GetIntList("替换权重");
                var elements = new List<WeightElement>();
                foreach (int val in random_weights)
                {
                    elements.Add(new WeightElement { weight = val });
                }
                // A hitIndex of 1, 2 or 3 picks the matching X/Y list pair. Any other index keeps
                // the X1/Y1 lists read just below.
                int newSelect  = BattleHelper.RandByWeight(elements).hitIndex;

                List<int> changeX = this.GetIntList("攻击范围X1");
                List<int> changeY = this.GetIntList("攻击范围Y1");
                if(newSelect == 1)
                {
                    changeX = this.GetIntList("攻击范围X1");
                    changeY = this.GetIntList("攻击范围Y1");
                }
                else if(newSelect == 2)
                {
                    changeX = this.GetIntList("攻击范围X2");
                    changeY = this.GetIntList("攻击范围Y2");
                }
                else if (newSelect == 3)
                {
                    changeX = this.GetIntList("攻击范围X3");
                    changeY = this.GetIntList("攻击范围Y3");
                }
                var changePosList  = new List<List<int>>();
                // The X and Y lists are paired by index into [x, y] cells, so the chosen Y list
                // must be at least as long as its X list.
                for(int i =0;i<changeX.Count;i++)
                {
                    changePosList.Add( new List<int>() { changeX[i], changeY[i] });
                }
                skill.ChangeGridAtkRangeCompletely(changePosList);
            }
            if (change_dmgRange != 0)
            {
                if (ConfigUtils.ExistsParam(param, "fixValue"))
                {
                    // Scales the damage range percent by fixValue. For example, 10 with fixValue 3
                    // changes it by 30.
                    int myLevel = ConfigUtils.GetParamInt(this.param, "fixValue", 1);
                    change_dmgRange *= myLevel;
                }
                skill.ChangeDmgRangePercent(change_dmgRange);
            }
            if (change_dmgHeight != 0)
            {
                skill.ChangeDmgHeightPercent(change_dmgHeight);
            }
            if (change_dmgWidth != 0)
            {
                skill.ChangeDmgWidthPercent(change_dmgWidth);
            }
            if (change_dmgAngle != 0)
            {
                skill.ChangeDmgRangeAnglePercent(change_dmgAngle);
            }
            if (change_track_skill_id != 0)
            {
                skill.SetTrackSkillId(change_track_skill_id);
            }

        }

        /// <summary>
        /// Reverts target count, attack count, chance targets, bullet count, damage range, height
        /// and width, added lasting passives, play id, geometry range percent and cooldown.
        /// </summary>
        protected override void OnDestroy()
        {
            if (!isExcute)
                return;
            
            // Reverting is opt-in. Without "移除还原", the changes stay on the skill after the buff
            // ends.
            if (!this.ExistsParam("移除还原"))
                return;

            foreach (var value in changeSkillIds)
            {
                GeometryEntitySkill skill = bindEntity.GetSkillById(value);
                if (skill != null)
                {
                    //还原技能表现
                    int change_target_num = this.GetInt("目标数量", 0);
                    if (change_target_num != 0)
                    {
                        // The same fixValue scaling as in apply keeps the subtraction equal to
                        // what was added.
                        if (this.ExistsParam("修正数量")
                            && ConfigUtils.ExistsParam(param, "fixValue"))
                        {
                            change_target_num *= ConfigUtils.GetParamInt(this.param, "fixValue", 0);
                        }
                        skill.SetTempTargetNum(skill.GetTargetNum(false) - change_target_num);
                    }
                    int change_atk_num = this.GetInt("攻击数量", 0);
                    if (change_atk_num != 0)
                        skill.SetTempAtkNum(skill.GetAtkNum() - change_atk_num);
                    int prob_target_num = this.GetInt("概率目标数量", 0);
                    if (prob_target_num != 0)
                    {
                        // Clears the chance-based target entry entirely instead of subtracting
                        // from it.
                        skill.SetProbSkillParams("targetNum", 0, 0);
                    }
                    int change_bullet_num = this.GetInt("弹道数量", 0);
                    if (change_bullet_num != 0)
                    {
                        // Same addNum and fixValue precedence as in apply, so the amount
                        // subtracted equals the amount added.
                        if (ConfigUtils.ExistsParam(param, "addNum"))
                        {
                            change_bullet_num = ConfigUtils.GetParamInt(this.param, "addNum", 0);
                        }
                        if (ConfigUtils.ExistsParam(param, "fixValue"))
                        {
                            change_bullet_num = ConfigUtils.GetParamInt(this.param, "fixValue", 0);
                        }
                        skill.SetTempBulletNum(skill.GetBulletNum(true) - change_bullet_num);
                    }
                    int change_dmgRange = this.GetInt("伤害范围百分比", 0);
                    if (change_dmgRange != 0)
                    {
                        if (ConfigUtils.ExistsParam(param, "fixValue"))
                        {
                            int myLevel = ConfigUtils.GetParamInt(this.param, "fixValue", 1);
                            change_dmgRange *= myLevel;
                        }
                        // Percent changes are undone by passing the negated delta.
                        skill.ChangeDmgRangePercent(-change_dmgRange);
                    }
                    int change_dmgHeight = this.GetInt("伤害长度百分比", 0);
                    if (change_dmgHeight != 0)
                    {
                        skill.ChangeDmgHeightPercent(-change_dmgHeight);
                    }
                    int change_dmgWidth = this.GetInt("伤害宽度百分比", 0);
                    if (change_dmgWidth != 0)
                    {
                        skill.ChangeDmgWidthPercent(-change_dmgWidth);
                    }
                    List<int> add_lasting_passive_ids = this.GetIntList("添加持久被动ID");
                    if (add_lasting_passive_ids != null)
                    {
                        // The lasting passives this buff added are removed again.
                        skill.RemoveLastingPassiveByIds(add_lasting_passive_ids);
                    }
                    int change_play_id = this.GetInt("技能表现ID", 0);
                    // Clears the temporary play id by setting it to 0.
                    if (change_play_id != 0)
                        skill.SetTempPlayId(0);

                    // Guarded by whether the param exists, not by a non-zero value as in apply. A
                    // zero value passes 0.
                    if (this.ExistsParam("几何攻击范围百分比"))
                    {
                        int change_geo_atk_range_percent = this.GetInt("几何攻击范围百分比", 0);
                        // This reverts the percent scaled by fixValue, as apply did when that
                        // param was present.
                        if (ConfigUtils.ExistsParam(param, "fixValue"))
                        {
                            change_geo_atk_range_percent *= ConfigUtils.GetParamInt(this.param, "fixValue", 0);
                        }
                        skill.ChangeGeometryAtkRangePercent(-change_geo_atk_range_percent);
                    }
                    int change_all_atk_speed = this.GetInt("冷却时间", 0);
                    if (change_all_atk_speed != 0)
                    {
                        // The positive value passed here cancels the negated value that apply
                        // passed.
                        if (this.GetString("方式") == "百分比")
                        {
                            bindEntity.ChangeSkillExtraAtkSpeed(skill.skillId, 0, change_all_atk_speed, 0);
                        }
                        else
                        {
                            bindEntity.ChangeSkillExtraAtkSpeed(skill.skillId, change_all_atk_speed, 0, 0);
                        }
                    }
                }
            }
        }

    }


}
