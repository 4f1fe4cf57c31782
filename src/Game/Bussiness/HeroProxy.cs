/*
 * Bridges C# callers to the Lua HeroProxy by getting its class table and instance through
 * Facade.GetProxy, then calling class-table functions with the instance as the first argument.
 */
using Game.Logic;
using LuaInterface;
using Game.BussinessData;

namespace Game.Bussiness
{
	public class HeroProxy : Proxy
	{
        private LuaTable ctrlInstanceTable = null;  // 原生table
        private LuaTable ctrlClassTable = null;  // 原生table
        
        private GameContext ctx = GameContext.GetInstance();
        /// <summary>
        /// The tables are resolved here, once, and not in the empty OnLuaReload, so the proxy keeps
        /// the tables it found when it was built.
        /// </summary>
        public HeroProxy(Facade facade):base(facade)
        {
            LuaFunction luaGetProxy  = ((LuaTable)ctx.LuaState["Facade"]).GetLuaFunction("GetProxy");
            this.ctrlClassTable = (LuaTable)ctx.LuaState["HeroProxy"];
            this.ctrlInstanceTable = luaGetProxy.Invoke<LuaTable, LuaTable>(ctrlClassTable);
        }
        public override void OnLuaReload()
        {
            
        }
        
        public override void OnInitialize()
        {
            this.OnLuaReload();
        }
        
        public int GetHeroSkinIdByBaseId(int baseId)
        {
            LuaFunction fc = this.ctrlClassTable.GetLuaFunction("GetHeroSkinIdByBaseId");
            return fc.Invoke<LuaTable, int, int>(this.ctrlInstanceTable, baseId);
        }

        /// <summary>
        /// Returns the raw Lua table, so callers read its fields themselves.
        /// </summary>
        public LuaTable GetHeroByBaseId(int baseId)
        {
            LuaFunction fc = this.ctrlClassTable.GetLuaFunction("GetHeroByBaseId");
            return fc.Invoke<LuaTable, int, LuaTable>(this.ctrlInstanceTable, baseId);
        }
    }
}
