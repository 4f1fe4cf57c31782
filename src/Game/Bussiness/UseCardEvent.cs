/*
 * Executes with no effect of its own and always returns OptResult.True.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 使用卡牌增益
    /// </summary>
    public class UseCardEvent : EventBase
    {
        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }
        
        protected override OptResult OnExecute()
        {
            return OptResult.True;
        }
    }
}
