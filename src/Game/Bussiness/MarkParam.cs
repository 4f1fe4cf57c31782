/*
 * Pairs a mark count with a mark value as plain integer fields.
 */
namespace Game.Bussiness;

public class MarkParam
{
	public int markNum;

	public int markValue;
}
