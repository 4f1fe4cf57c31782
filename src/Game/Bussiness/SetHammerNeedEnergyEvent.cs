/*
 * Execution does nothing and always reports OptResult.True.
 */
namespace Game.Bussiness
{
    public class SetHammerNeedEnergyEvent : EventBase
    {
        protected override OptResult OnExecute()
        {
            return OptResult.True;
        }
    }
}
