/*
 * Two steps: none is 0 and default, playeffect is 1.
 */
namespace Game.Bussiness{
	public enum BattleReInStep{
		none,
		playeffect
	}
}
