/*
 * Holds a keyed DynamicValueInfo alongside the value last set for it.
 */
using Game.BussinessData;

namespace Game.Bussiness;

public class WaitResetSkillTreeParamsElement
{
	public string key;

	public DynamicValueInfo value;

	public DynamicValueInfo lastSetValue;
}
