/*
 * Registers the charge controller and charge proxy with this facade when it initialises.
 */
using Game.BussinessData;

namespace Game.Bussiness
{
    public class ChargeFacade : Facade
    {
        protected override void __initFacade()
        {
            this.BindCtrl<ChargeCtrl>(this);
            this.BindProxy<ChargeProxy>(this);
        }
    }
}
