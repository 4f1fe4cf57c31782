/*
 * Facade whose initialization registers an ArenaProxy against itself through BindProxy.
 */
namespace Game.Bussiness
{
	public class ActivityFacade : Facade
	{
		protected override void __initFacade()
		{
			//注册代理类
			this.BindProxy<ArenaProxy>(this);
		}
	
		public ActivityFacade() {}
	}
}
