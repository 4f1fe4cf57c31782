/*
 * Registers the login controller and the login proxy with this facade when the facade initializes.
 */
using Game.Logic;
using LuaInterface;

namespace Game.Bussiness
{
    public class LoginFacade : Facade
    {
        protected override void __initFacade()
        {
            BindCtrl<LoginCtrl>(this);
            BindProxy<LoginProxy>(this);
        }
    }
}
