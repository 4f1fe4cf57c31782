/*
 * Plays the stand animation on the bound entity every logic tick.
 */
namespace Game.Bussiness
{
	
	/*
	 * 主界面奔袭战打牌单位出现等待AI
	*/
	public class MainuiStandUnitAi : AIBase
	{
		public override void UpdateLogic(int delta)
		{
			bindEntity.PlayAnim("stand");
		}
	}
}
