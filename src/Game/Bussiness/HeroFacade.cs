/*
 * Registers HeroCtrl and HeroProxy with this facade during its initialization.
 */
using Game.Logic;

namespace Game.Bussiness
{
	public class HeroFacade : Facade
	{
		protected override void __initFacade()
		{
			this.BindCtrl<HeroCtrl>(this); //底层  实例会返回单例，每次引用返回的都是单例里保存的
			this.BindProxy<HeroProxy>(this); //上层  实例会返回新类，调用需返回原型lua
		}
	}
}
