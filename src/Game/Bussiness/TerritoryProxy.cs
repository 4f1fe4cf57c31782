/*
 * Answers monster-book queries by asking the Lua TerritoryProxy. Each call resolves the instance
 * through Facade.GetProxy and caches nothing, so it needs no initialization and always uses the
 * current Lua tables.
 */
using Game.Logic;
using LuaInterface;

namespace Game.Bussiness
{
    public class TerritoryProxy : Proxy
    {
        private GameContext ctx = GameContext.GetInstance();
        public TerritoryProxy(Facade facade) : base(facade) { }

        public override void OnLuaReload() { return; }
        public override void OnInitialize() { OnLuaReload(); }
        
        public bool ExistMonsterBookStatus(int unitTipsId)
        {
            LuaFunction luaFunc = ((LuaTable) ctx.LuaState["Facade"]).GetLuaFunction("GetProxy");
            LuaTable proxyClassTable = (LuaTable) ctx.LuaState["TerritoryProxy"];
            LuaTable proxyInstanceTable = luaFunc.Invoke<LuaTable, LuaTable>(proxyClassTable);
            // Passes the instance as self and the id as the second argument, returning Lua's bool.
            return proxyClassTable.GetLuaFunction("ExistMonsterBookStatus").Invoke<LuaTable,int,bool>(proxyInstanceTable, unitTipsId);
        }
    }
}
