/*
 * On execute, it sets the damage attribute type of the "技能ID" skill on the bound hero to the type
 * that HeroDmgNameToType gives for "属性". On destroy it resets the type to none only if the skill
 * still holds this buff's type, so a different type set later is kept. A skill id of 0 or less
 * makes both steps do nothing.
 */
namespace Game.Bussiness
{
    public class ChangeDmgAttrTypeBuff : BuffBase
    {
        int skillId;
        BattleDefine.HeroDmgType dmgAttrType;

        public override void OnAwake()
        {
            skillId = ConfigUtils.GetParamInt(configParam, "技能ID");
            dmgAttrType = BattleDefine.HeroDmgNameToType[ConfigUtils.GetParamString(configParam, "属性")];

        }

        protected override bool OnExecute()
        {
            if (skillId > 0)
            {
                ((BattleHeroEntity)bindEntity).SetSkillDmgAttrType(skillId, dmgAttrType);
            }
            return true;
        }

        protected override void OnDestroy()
        {
            if (skillId > 0 && ((BattleHeroEntity)bindEntity).GetSkillDmgAttrType(skillId) == dmgAttrType)
            {
                ((BattleHeroEntity)bindEntity).SetSkillDmgAttrType(skillId, BattleDefine.HeroDmgType.none);
            }

        }

        protected override void OnReset()
        {
        }
    }
}
