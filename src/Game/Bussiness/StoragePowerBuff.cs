/*
 * Holds the entity in a storage_power charge state, with an optional animation, until execution.
 * Execution may install or re-level a configured active skill and mark it castable. If the entity
 * can no longer take an attack, the buff is removed early. Destroy always clears the state and
 * sends HideMonsterSkillCountDownItem with the entity id.
 */
namespace Game.Bussiness
{
    public class StoragePowerBuff : BuffBase
    {
        public override void OnAwake()
        {
            var anim = ConfigUtils.GetParamString(configParam, "动作");
            if (anim != null && anim.Length > 0) {
                bindEntity.PlayAnim(anim, 0f, false);
            }

            bindEntity.SetState(BattleDefine.EntityState.storage_power);
        }

        protected override void OnUpdate(int delta)
        {
            //受到攻击且不可逆的时候移除蓄力状态
            if (!bindEntity.CanTakeAttack())
            {
                SetRemove(true);
            }
        }

        protected override bool OnExecute()
        {
            bindEntity.ClearState(BattleDefine.EntityState.storage_power);

            int skillId = GetInt("技能ID", 0);
            int skillLv = GetInt("技能等级", 0);
            //覆盖技能
            if(skillId != 0 && skillLv != 0)
            {
                // Only initiative skills can be forced; otherwise nothing is installed and false
                // is returned.
                if (battleConfigProxy.Get_SkillData_data_skill_base(skillId).rel_type != (int)BattleDefine.SkillRelType.initiative)
                {
                    return false;
                }
                var curSkill = bindEntity.GetSkillById(skillId);
                var skillChange = false;
                if (curSkill == null) {
                    skillChange = true;
                }
                // A skill at another level is replaced by a new one at 技能等级, and the skill list is
                // then resorted.
                if (curSkill != null && curSkill.GetSkillLevel() != skillLv) {
                    bindEntity.RemoveSkill(skillId);
                    skillChange = true;
                }
                if (skillChange) {
                    curSkill = new GeometryEntitySkill(skillId, skillLv, bindEntity);
                    bindEntity.AddSkill(curSkill);

                    bindEntity.SortSkills();
                }

                // 如果技能存在可以直接施放
                curSkill.SetCanRel(true, 0);
                var find = GeometrySkillSelector.GetRelSkill(bindEntity);
                // 去除多余的判断，只有技能可施放的前提下校验是否存在目标
                if (find.skill == null || find.entitys == null || find.entitys.Count <= 0) {
                    curSkill.SetCanRel(false, 0);
                }
            }

            return true;
        }

        protected override void OnDestroy()
        {
            bindEntity.ClearState(BattleDefine.EntityState.storage_power);
            battleFacade.NotifyEvent("HideMonsterSkillCountDownItem", bindEntity.entityData.id);
        }
    }
}
