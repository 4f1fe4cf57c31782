
/*
 * Binds TerritoryCtrl and TerritoryProxy to this facade in __initFacade.
 */
namespace Game.Bussiness
{
    public class TerritoryFacade : Facade
    {
        protected override void __initFacade()
        {
            this.BindCtrl<TerritoryCtrl>(this);
            this.BindProxy<TerritoryProxy>(this);
        }
    }
}
