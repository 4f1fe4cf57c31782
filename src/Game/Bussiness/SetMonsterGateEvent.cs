
/*
 * Overwrites battlePvpProxy.curGateId with the configured 波次, or 0 when absent.
 */
namespace Game.Bussiness
{
    // 设置当前所在波次数
    public class SetMonsterGateEvent : EventBase
    {
        protected override OptResult OnExecute()
        {
            battlePvpProxy.curGateId = GetInt("波次", 0);
            return OptResult.True;
        }
    }
}
