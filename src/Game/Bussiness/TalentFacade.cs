
/*
 * Binds TalentCtrl and TalentProxy to this facade in __initFacade.
 */
namespace Game.Bussiness
{
    public class TalentFacade : Facade
    {
        protected override void __initFacade()
        {
            this.BindCtrl<TalentCtrl>(this);
            this.BindProxy<TalentProxy>(this);
        }
    }
}
