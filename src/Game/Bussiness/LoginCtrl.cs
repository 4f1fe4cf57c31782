/*
 * Controller whose work is done by the Lua LoginCtrl. Each method asks the Lua Facade.GetCtrl for
 * the live instance of that class and then calls the named method on it with the instance as self.
 * Nothing is cached, so every call resolves against the current Lua state and OnLuaReload has
 * nothing to refresh.
 */
using UnityEngine;
using Game.Logic;
using LuaInterface;

namespace Game.Bussiness
{
    public class LoginCtrl : Controller
    {
        private GameContext ctx = GameContext.GetInstance();

        public LoginCtrl(Facade facade) : base(facade)
        {
        }

        public override void OnLuaReload()
        {

        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }

        public void ForceReturnToMainView()
        {
            // GetCtrl receives the class table and returns its instance; both are resolved per
            // call, so a reloaded Lua state is picked up without any cached fields to update.
            var luaFunc = (ctx.LuaState["Facade"] as LuaTable).GetLuaFunction("GetCtrl");
            var ctrlClassTable = ctx.LuaState["LoginCtrl"] as LuaTable;
            var ctrlInstanceTable = luaFunc.Invoke<LuaTable, LuaTable>(ctrlClassTable);

            var luaFunc1 = ctrlClassTable.GetLuaFunction("ForceReturnToMainView");
            luaFunc1.Call<LuaTable>(ctrlInstanceTable);
        }

        public void ReturnToLogin(bool forceHasLogin)
        {

        }

        public void CloseBlackView()
        {
            var luaFunc = (ctx.LuaState["Facade"] as LuaTable).GetLuaFunction("GetCtrl");
            var ctrlClassTable = ctx.LuaState["LoginCtrl"] as LuaTable;
            var ctrlInstanceTable = luaFunc.Invoke<LuaTable, LuaTable>(ctrlClassTable);

            var luaFuncCloseBlack = ctrlClassTable.GetLuaFunction("CloseBlackView");
            luaFuncCloseBlack.Call<LuaTable>(ctrlInstanceTable);
        }


    }
}
