/*
 * Proxy that forwards calls to the Lua LoginProxy instance. It resolves that instance once in the
 * constructor through Facade.GetProxy and keeps it; OnLuaReload does not refresh it, unlike the
 * proxies that resolve in InitLua.
 */
using UnityEngine;
using Game.Logic;
using LuaInterface;

namespace Game.Bussiness
{
    public class LoginProxy : Proxy
    {
        /// <summary>
        /// Instance and class table of the Lua LoginProxy, set only in the constructor.
        /// </summary>
        private LuaTable ctrlInstanceTable;
        private LuaTable ctrlClassTable;

        private GameContext ctx = GameContext.GetInstance();

        public LoginProxy(Facade facade) : base(facade)
        {
            var facadeInstanceGetProxy = (ctx.LuaState["Facade"] as LuaTable).GetLuaFunction("GetProxy");
            ctrlClassTable = ctx.LuaState["LoginProxy"] as LuaTable;
            ctrlInstanceTable = facadeInstanceGetProxy.Invoke<LuaTable, LuaTable>(ctrlClassTable);
        }

        public override void OnLuaReload()
        {

        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }

        public void ResetBackgroudCheckTime()
        {

        }


        public void ResetBattleReinInfo()
        {
            // The function is looked up on the class table on each call and invoked with the
            // stored instance as self.
            var luaFuncResetBattleReinInfo = ctrlClassTable.GetLuaFunction("ResetBattleReinInfo");
            luaFuncResetBattleReinInfo.Call<LuaTable>(ctrlInstanceTable);
        }

    }
}
