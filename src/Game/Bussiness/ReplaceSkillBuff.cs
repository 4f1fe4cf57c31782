/*
 * Replaces one skill of the bound entity with another on execution, and when "移除重置" is configured,
 * restores the old skill on destroy. The new ID can be overridden per mode (PvP, single mode,
 * cooperative). Its level comes from config, from the entity's step when "新技能等级" is "星级", or from
 * the old skill. The chosen IDs and level are copied into fields only when "移除重置" has a value, and
 * OnDestroy reads them back.
 */
using static Game.BussinessData.DT;
using Game.Bussiness;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    public class ReplaceSkillBuff : BuffBase
    {
        /// <summary>
        /// Written only at the end of OnExecute. Until then the locals of the same names inside
        /// OnExecute hide these fields.
        /// </summary>
        private int oldSkillId;
        private int newSkillId;
        private int newSkillLevel;

        public override void OnAwake()
        {

        }

        protected override bool OnExecute()
        {
            // When "条件" is "非合作", the whole replacement is skipped in cooperative battles.
            if (GetString("条件") == "非合作" && battleProxy.IsCooperate()) { return true; }

            int oldSkillId = GetInt("旧技能ID", 0);
            int newSkillId = GetInt("新技能ID", 0);
            int newSkillLevel = 0;
            bool isNewBriefStarLevel = false;

            var tempNewStrategySkillLevel = ConfigUtils.TryGetString(configParam, "新技能等级");
            // With "星级", the level stays 0 here and is replaced by the entity's step just before
            // the skill is built.
            if (!string.IsNullOrEmpty(tempNewStrategySkillLevel) && tempNewStrategySkillLevel == "星级")
            {
                isNewBriefStarLevel = true;
            }
            else
            {
                newSkillLevel = GetInt("新技能等级", 0);
            }

            if (battleProxy.IsPvp())
            {
                var tempId = GetInt("pvp新技能ID", 0);
                if (tempId != 0)
                {
                    newSkillId = tempId;
                }
            }
            else if (battleProxy.IsSingleMode())
            {
                var tempId = GetInt("肉鸽新技能ID", 0);
                if (tempId != 0)
                {
                    newSkillId = tempId;
                }
            }
            else if (battleProxy.IsCooperate())
            {
                var tempId = GetInt("合作新技能ID", 0);
                if (tempId != 0)
                {
                    newSkillId = tempId;
                }
            }

            if (oldSkillId != 0)
            {
                var oldSkill = bindEntity.GetSkillById(oldSkillId);

                if (oldSkill != null)
                {
                    // When no level is configured, the old skill's level is taken, so the new
                    // skill inherits it.
                    if (newSkillLevel == 0)
                    {
                        newSkillLevel = oldSkill.skillLev;
                    }
                    //不管什么情况,先移除原技能
                    bindEntity.RemoveSkill(oldSkillId);
                }

            }


            // If the new skill already exists with no level known or at the wanted level, the
            // method returns early. The fields below are then not saved, and OnDestroy has nothing
            // to restore.
            if (newSkillId != 0)
            {
                var newSkill = bindEntity.GetSkillById(newSkillId);

                if (newSkill != null)
                {
                   
                    if (newSkillLevel==0 || newSkill.skillLev == newSkillLevel)
                    {
                        return true;
                    }

                    bindEntity.RemoveSkill(newSkillId);
                }

                // Fallback order is the entity's step, then the monster skill level, then 1.
                // Example: step 0 and monsterSkillLev 3 give level 3.
                if (newSkillLevel == 0)
                {
                    if (bindEntity.entityData.step != 0)
                    {
                        newSkillLevel = bindEntity.entityData.step;
                    }
                    else if (((MonsterEntityData)bindEntity.entityData).monsterSkillLev != 0)
                    {
                        newSkillLevel = ((MonsterEntityData)bindEntity.entityData).monsterSkillLev;
                    }
                    else
                    {
                        newSkillLevel = 1;
                    }
                }

                // Overrides every source above, including a level inherited from the old skill.
                if (isNewBriefStarLevel)
                {
                    newSkillLevel = bindEntity.entityData.step;
                }
                newSkill = new GeometryEntitySkill(newSkillId, newSkillLevel, bindEntity);
                bindEntity.AddSkill(newSkill);
                // Skills are re-sorted after each add.
                bindEntity.SortSkills();
            }


            var clearOnRemove = GetString("移除重置");

            // Any non-empty value enables the restore, while OnDestroy only checks that the key
            // exists.
            if (clearOnRemove != null && clearOnRemove.Length > 0)
            {
                this.oldSkillId = oldSkillId;
                this.newSkillId = newSkillId;
                this.newSkillLevel = newSkillLevel;
            }

            return true;
        }

        protected override void OnDestroy()
        {
            // Restoring also requires the entity to still be a valid hero in the chess proxy.
            if (ExistsParam("移除重置") && battleChessProxy.IsVaildHero(bindEntity.entityData.id))
            {
                //先移除新技能
                if (newSkillId != 0 && bindEntity.GetSkillById(newSkillId) != null)
                {
                    bindEntity.RemoveSkill(newSkillId);
                }
                //再恢复就技能
                if (oldSkillId != 0)
                {
                    var skill = bindEntity.GetSkillById(oldSkillId);

                    if (skill != null)
                    {
                        // The old skill is rebuilt at newSkillLevel, not at the level it had
                        // before. Example: if config gave the new skill level 5, the restored old
                        // skill is also level 5; if the level was inherited from an old skill at
                        // 2, it returns at 2.
                        if (newSkillLevel == 0 || skill.skillLev == newSkillLevel)
                        {
                            return;
                        }

                        bindEntity.RemoveSkill(oldSkillId);
                    }

                    skill = new GeometryEntitySkill(oldSkillId, newSkillLevel, bindEntity);

                    bindEntity.AddSkill(skill);
                    bindEntity.SortSkills();
                }
            }
        }
    }
}
