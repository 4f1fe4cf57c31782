/*
 * Lets C# code ask the Lua HeroController for text, by looking up its class table and controller
 * instance through Facade.GetCtrl on each call. Nothing is cached, so the empty OnLuaReload needs
 * nothing to refresh, and a reloaded Lua state is picked up on the next call.
 */
using Game.Logic;
using LuaInterface;
using Game.BussinessData;

namespace Game.Bussiness{
	public class HeroCtrl: Controller
    {
        private GameContext ctx = GameContext.GetInstance();
        public HeroCtrl(Facade facade):base(facade)
        {

        }

        public override void OnLuaReload()
        {

        }

        public override void OnInitialize()
        {
            this.OnLuaReload();
        }

        /// <summary>
        /// Passes the controller instance as the first argument of the class-table function, the
        /// same way the proxies pass their instances.
        /// </summary>
        public string GetCareerDesc(int career)
        {
            LuaFunction luaGetController  = ((LuaTable)ctx.LuaState["Facade"]).GetLuaFunction("GetCtrl");
            LuaTable lt = (LuaTable)ctx.LuaState["HeroCtrl"];
            LuaTable ctrl = luaGetController.Invoke<LuaTable, LuaTable>(lt);
            LuaFunction luaGetCareerDesc = lt.GetLuaFunction("GetCareerDesc");
            return luaGetCareerDesc.Invoke<LuaTable, int, string>(ctrl, career);
        }

        /// <summary>
        /// Uses the same lookup as GetCareerDesc and passes both strings through to the Lua
        /// function unchanged.
        /// </summary>
        public string GetColorDesc(string careerDesc, string color)
        {
            LuaFunction luaGetController = ((LuaTable)ctx.LuaState["Facade"]).GetLuaFunction("GetCtrl");
            LuaTable lt = (LuaTable)ctx.LuaState["HeroCtrl"];
            LuaTable ctrl = luaGetController.Invoke<LuaTable, LuaTable>(lt);
            LuaFunction luaGetColorDesc = lt.GetLuaFunction("GetColorDesc");
            return luaGetColorDesc.Invoke<LuaTable, string, string, string>(ctrl, careerDesc, color);
        }
    }
}
