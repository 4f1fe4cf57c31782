/*
 * Arena facade that, on initialization, binds an ArenaCtrl first and then an ArenaProxy.
 */
namespace Game.Bussiness
{
	public class ArenaFacade : Facade
	{
		protected override void __initFacade()
		{
			//注册类
			this.BindCtrl<ArenaCtrl>(this);
			this.BindProxy<ArenaProxy>(this);
		}
	
		public ArenaFacade() {}
	}
}
