/*
 * Binds the main UI controller and both main UI proxies, the general one and the status report
 * one, to this facade on init.
 */
using Game.Logic;
using LuaInterface;

namespace Game.Bussiness
{
    public class MainUIFacade : Facade
    {
        protected override void __initFacade()
        {
            BindCtrl<MainUICtrl>(this);
            BindProxy<MainUIProxy>(this);
            BindProxy<MainuiStatusReportProxy>(this);
        }
    }
}
