/*
 * Holds one float ratio together with integer start and end values.
 */
namespace Game.Bussiness;

public class BigSkillRatioElement
{
	public int startValue;

	public int endValue;

	public float ratio;
}
