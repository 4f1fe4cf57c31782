/*
 * Forwards a configured draw cost value to the battle facade.
 */
namespace Game.Bussiness
{
    public class SetNextDrawChessSpEvent : EventBase
    {
        protected override OptResult OnExecute()
        {
            var value  = GetInt("数值",0);
            var method = GetString("方式");
            // Any method other than 刷新金币降低 sends SetNextDrawSp.
            if(method == "刷新金币降低")
            {
                battleFacade.NotifyEvent("ReduceDrawSp", value);
            }
            else
            {
                battleFacade.NotifyEvent("SetNextDrawSp", value);
            }
            return OptResult.True;
        }
    }
}
