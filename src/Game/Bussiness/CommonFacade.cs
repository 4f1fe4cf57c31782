/*
 * Relays engine-side moments to the Lua CommonFacade as events.
 */
using Game.Logic;
using Game.BussinessData;
using LuaInterface;

namespace Game.Bussiness
{
    public class CommonFacade : Facade
    {
        private GameContext ctx = GameContext.GetInstance();

        protected override void __initFacade()
        {
        }

        //黑幕播完
        public void OnBlackViewCompleted()
        {
            // Gets the Lua CommonFacade instance through Facade.GetFacade on every call and sends
            // it the OnBlackViewCompleted event by name.
            var LF_facade_GetFacade = ((LuaTable)this.ctx.LuaState["Facade"]).GetLuaFunction("GetFacade");
            var LT_common_facade = (LuaTable)this.ctx.LuaState["CommonFacade"];
            var instance = LF_facade_GetFacade.Invoke<LuaTable, LuaTable>(LT_common_facade);
            LT_common_facade.GetLuaFunction("NotifyEvent").Call(instance, "OnBlackViewCompleted");
        }
    }
}
