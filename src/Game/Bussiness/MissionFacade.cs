/*
 * Registers the mission controller and the mission proxy with this facade during its
 * initialization.
 */
using Game.Logic;
using LuaInterface;

namespace Game.Bussiness
{
    public class MissionFacade : Facade
    {
        protected override void __initFacade()
        {
            BindCtrl<MissionCtrl>(this);
            BindProxy<MissionProxy>(this);
        }
    }
}
