
/*
 * Replaces the existing summon currency with 数值, or 0 if absent, instead of adding to it.
 */
namespace Game.Bussiness
{
    //设置召唤币
    public class SetSpEvent : EventBase
    {
        protected override OptResult OnExecute()
        {
            int num = GetInt("数值", 0);
            // 直接赋值
            battleProxy.SetExistSp(num);
            return OptResult.True;
        }
    }
}
