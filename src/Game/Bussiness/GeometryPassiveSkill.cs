/*
 * Passive skill that passes disabling to every passive in lastPassives; SetForceDisable also
 * records the flag in isForceDisable before doing so.
 */
using Game.BussinessData;

namespace Game.Bussiness;

public class GeometryPassiveSkill : GeometrySkillBase
{
	public GeometryPassiveSkill(int skillId, int skillLev, BattleBaseEntity bindEntity)
		: base(skillId, skillLev, bindEntity)
	{
	}

	public void SetForceDisable(bool flag)
	{
		isForceDisable = flag;
		SetDisable(flag);
	}

	public void SetDisable(bool flag)
	{
		foreach (Passive lastPassive in lastPassives)
		{
			lastPassive.SetDisable(flag);
		}
		// Enabling stops here, so ClearCanRel runs only when disabling, and it skips skills whose
		// rel_type is 2.
		if (!flag)
		{
			return;
		}
		foreach (GeometryEntitySkill skill in bindEntity.GetSkills())
		{
			if (skill.GetBaseConfig().rel_type != 2)
			{
				skill.ClearCanRel();
			}
		}
	}
}
