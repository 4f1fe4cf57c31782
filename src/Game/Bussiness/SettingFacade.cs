/*
 * Binds SettingCtrl to this facade in __initFacade; no proxy is registered.
 */
using Game.Logic;

namespace Game.Bussiness
{
    public class SettingFacade : Facade
    {
        protected override void __initFacade()
        {
            // 注册Ctrl
            this.BindCtrl<SettingCtrl>(this);
        }
    }
}
