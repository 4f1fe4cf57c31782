
/*
 * Registers CooperateCtrl and CooperateProxy with this facade during its initialization.
 */
namespace Game.Bussiness{
	
	public class CooperateFacade : Facade{
		protected override void __initFacade(){
            this.BindCtrl<CooperateCtrl>(this);
            this.BindProxy<CooperateProxy>(this);
        }
	}
}
