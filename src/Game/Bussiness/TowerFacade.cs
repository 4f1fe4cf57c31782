
/*
 * Binds TowerCtrl and then TowerProxy to this facade in __initFacade.
 */
namespace Game.Bussiness
{
    public class TowerFacade : Facade
    {
        protected override void __initFacade()
        {
            // 注册Ctrl
            this.BindCtrl<TowerCtrl>(this);
            
            // 注册Proxy
            this.BindProxy<TowerProxy>(this);
        }
    }
}
