/*
 * Forwards chat events from battle code to the Lua ChatProxy. OnLuaReload caches the Lua class
 * table and its instance from Facade.GetProxy, so OnInitialize must run before any call. Running
 * it again after a Lua reload refreshes the cached tables. Each public method calls the Lua
 * function of the same name with the cached instance as self.
 */
using Game.Logic;
using Game.BussinessData;
using LuaInterface;

namespace Game.Bussiness
{
    public class ChatProxy : Proxy
    {
        private GameContext ctx = GameContext.GetInstance();
        private LuaTable proxyTable;
        private LuaTable instanceTable;

        public ChatProxy(Facade facade) : base(facade)
        {
        }

        public override void OnLuaReload()
        {
            // Re-fetching both tables here means later calls use the reloaded Lua code, not the
            // tables from before the reload.
            LuaFunction LF_facade_GetProxy = ((LuaTable)this.ctx.LuaState["Facade"]).GetLuaFunction("GetProxy");
            this.proxyTable = (LuaTable)this.ctx.LuaState["ChatProxy"];
            this.instanceTable = LF_facade_GetProxy.Invoke<LuaTable, LuaTable>(this.proxyTable);
        }

        public override void OnInitialize()
        {
            this.OnLuaReload();
        }

        public void DeleteHistory()
        {
            this.proxyTable.GetLuaFunction("DeleteHistory").Call(this.instanceTable);
        }

        public void BattleOverChatFun()
        {
            this.proxyTable.GetLuaFunction("BattleOverChatFun").Call(this.instanceTable);
        }

        public void BattleEnterChatFun()
        {
            this.proxyTable.GetLuaFunction("BattleEnterChatFun").Call(this.instanceTable);
        }
    }
}
