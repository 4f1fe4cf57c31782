
/*
 * Registers DungeonCtrl and DungeonProxy with this facade during its initialization.
 */
namespace Game.Bussiness
{
    public  class DungeonFacade : Facade
    {
        protected override void __initFacade()
        {
            this.BindCtrl<DungeonCtrl>(this);
            this.BindProxy<DungeonProxy>(this);
        }
    }
}
