/*
 * A C# front for the Lua ArenaProxy. Each call fetches the Lua instance through Facade.GetProxy
 * and invokes the named Lua method on it, so no Lua references are held between calls.
 */
using LuaInterface;
using Game.Logic;

namespace Game.Bussiness {
    public class ArenaProxy : Proxy
    {
        private GameContext ctx = GameContext.GetInstance();
        
        public ArenaProxy(Facade facade) : base(facade) { }

        /// <summary>
        /// Left empty because nothing from Lua is cached, so there is nothing to refresh.
        /// </summary>
        public override void OnLuaReload()
        {
        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }

        /// <summary>获取无广告时间
        /// </summary>
        public int GetAdFreeTime()
        {
            // The lookups are repeated on every call, so the result always reflects the current
            // Lua state.
            var getFun = ((LuaTable)ctx.LuaState["Facade"]).GetLuaFunction("GetProxy");
            var proxyTable = (LuaTable)ctx.LuaState["ArenaProxy"];            
            var proxy = getFun.Invoke<LuaTable, LuaTable>(proxyTable);
            return proxyTable.GetLuaFunction("GetAdFreeTime").Invoke<LuaTable, int>(proxy);
        }
        
        public LuaTable GetArenaData() {
            var getFun = ((LuaTable)ctx.LuaState["Facade"]).GetLuaFunction("GetProxy");
            var proxyTable = (LuaTable)ctx.LuaState["ArenaProxy"];
            var proxy = getFun.Invoke<LuaTable, LuaTable>(proxyTable);
            return proxyTable.GetLuaFunction("GetArenaData").Invoke<LuaTable, LuaTable>(proxy);
        }
    }

}
