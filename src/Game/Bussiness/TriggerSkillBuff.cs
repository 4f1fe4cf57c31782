/*
 * Makes an entity cast a derived skill (rel_type 2) when the buff's validity condition holds for
 * the bound entity. The caster is the bound entity, or the triggering entity named by "entityId"
 * when "目标" is "触发者". A caster that is not a hero and has no casting AI gets one. The skill is
 * then added, or set to the requested level. It is either released at once at a given target or
 * armed for a number of releases. Further options interrupt the bound monster's current skill and
 * fire attack-derived skills at once from the bound entity's position.
 */
using Game.BussinessData;
using static Game.BussinessData.DT;
using Game.Bussiness;
using System.Collections.Generic;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{

    public class TriggerSkillBuff : BuffBase
    {
        public override void OnAwake()
        {
        }

        protected override bool OnExecute()
        {

            // Both entityId and targetId are the bound entity, so the condition is tested against
            // the entity itself.
            if (!BuffValid.Instance.IsValid(this, config.valid_cond,
                new BuffValidParam()
                {
                    entityId = bindEntity.entityData.id,
                    targetId = bindEntity.entityData.id
                })
           )
            {
                return true;
            }

            int id = GetInt("技能ID", 0);
            int lv = GetInt("技能等级", 0);
            int release_num = GetInt("次数", 0);

            int extra_num = GetInt("概率次数", 0);
            int extra_prob = GetInt("概率", 0);

            // Example: "次数" 1, "概率次数" 2 and "概率" 30 give 3 releases when the roll succeeds and 1
            // otherwise.
            if (extra_num != 0 && extra_prob != 0 && BattleHelper.ProbPctValue(extra_prob))
            {
                release_num += extra_num;
            }

            SkillInfo cfg = Game.BussinessData.DT.SkillData.data_skill_base[id];
            if (cfg.rel_type != 2)
            {
                //只能触发衍生技能，如果是其他类型技能，不能触发
                return true;
            }

            var tempLv = ConfigUtils.TryGetString(configParam, "技能等级");
            // The hero step option wins over any numeric "技能等级".
            if (!string.IsNullOrEmpty(tempLv) && tempLv == "英雄星级")
            {
                lv = bindEntity.entityData.step;
            }

            BattleBaseEntity src = bindEntity;
            var entityId = ConfigUtils.GetParamInt(param, "entityId", 0);

            if (GetString("目标") == "触发者" && entityId != 0)
            {
                // The lookup can return null when the triggering entity no longer exists, and the
                // check below then ends execution.
                src = battleEntityProxy.GetEntity(entityId);
            }


            if (src == null)
            {
                return true;
            }

            // 设置释放状态
            if (src.entityData.entityType != EntityType.hero && !AIBase.HasRelSkillAi(src))
            {
                AIBase.Create((int)AIDefine.NameToId.FloorUnitAi, src); // AiType.SKILL: the cast-skill AI that needs no parameter (FloorPveUnitAi reads param's x/z)
            }


            var skill = src.GetSkillById(id);

            bool isAddSkill = false;
            // An existing skill at another level is upgraded in place, and a missing skill is
            // created at lv.
            if (skill != null && skill.GetSkillLevel() != lv)
            {
                skill.UpgradeSkillLevel(lv);
            }
            else if (skill == null)
            {
                isAddSkill = true;
            }

            if (isAddSkill)
            {
                skill = new GeometryEntitySkill(id, lv, src);
                src.AddSkill(skill);
                src.SortSkills();
            }

            // The filter excludes the bound entity, even when the caster is the triggering entity.
            if (ExistsParam("排除自身"))
            {
                skill.AddTargetFilterByEntityId(bindEntity.entityData.id);
            }

            // Immediate release needs both a "targetId" in the runtime params and a true
            // "isImmediateRelease". Otherwise release_num casts are armed through SetCanRel.
            if (ConfigUtils.ExistsParam(param, "targetId") && ConfigUtils.GetParamBool(param, "isImmediateRelease"))
            {
                skill.Release(new List<int>() { ConfigUtils.GetParamInt(param, "targetId", 0) }, null, SkillRelTransParam.CreateFromDictionary(param));
            }
            else
            {
                skill.SetCanRel(true, release_num);
            }

            if (ExistsParam("打断技能") && GetString("打断技能") == "是" && bindEntity.IsState(EntityState.rel_skill) && bindEntity.IsMonster())
            {
                int targetSkillId = bindEntity.GetStateInt(EntityState.rel_skill);
                var targetSkill = bindEntity.GetSkillById(targetSkillId);

                // Only a skill whose config sets do_break to 1 is interrupted.
                if (targetSkill.GetBaseConfig().do_break == 1)
                {
                    targetSkill.RelBreak();
                }
            }

            // The skill's own extra_param type, or the buff's "无条件" key, decides whether a
            // targeted release happens right away.
            if (ConfigUtils.GetParamString(cfg.extra_param, "类型") == "攻击衍生" || ExistsParam("无条件"))
            {
                VInt3 pos = bindEntity.GetPos();

                // The begin position is the bound entity's, even when src is another entity.
                skill.SetBeginPos(pos);

                if (skill.GetBaseConfig().skill_type == 100 && skill.CanRelease())
                {
                    // Targets are searched around the grid cell of that position, using the
                    // skill's attack range, damage range and target count.
                    var data = FindDataPool.Get();
                    data.rangeParam = skill.GetAtkRange();
                    data.baseConfig = skill.GetBaseConfig();
                    data.levConfig = skill.GetConfig();
                    data.SetEntity(bindEntity);
                    data.dmgRange = skill.GetDmgRange();
                    data.skill = skill;
                    data.targetNum = skill.GetTargetNum();
                    data.centerGrid = battleLevelProxy.PosToGrid(pos.x, pos.z);
                    var target = GeometrySkillSelector.SkillFirstFindEntity(data);

                    // A release with no targets happens only for skills that allow it.
                    if (target.Count > 0 || skill.IsNotTargetRelease())
                        skill.Release(target);
                }
            }


            return true;
        }

        protected override void OnDestroy()
        {

        }

    }
}
