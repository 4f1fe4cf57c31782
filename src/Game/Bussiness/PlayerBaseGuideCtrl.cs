/*
 * Controller that forwards guide queries and resets to the Lua PlayerBaseGuideCtrl instance. It
 * fetches that instance through Facade.GetCtrl on every call, so nothing is cached between Lua
 * reloads. Each method looks up the named function on the class table and calls it with the
 * instance as self. Only ResetPlayerGuiding tolerates a missing function.
 */
using UnityEngine;
using Game.Logic;
using LuaInterface;

namespace Game.Bussiness
{
    public class PlayerBaseGuideCtrl : Controller
    {
        private GameContext ctx = GameContext.GetInstance();

        public PlayerBaseGuideCtrl(Facade facade) : base(facade)
        {

        }

        public override void OnLuaReload()
        {

        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }

        public bool IsInGuiding()
        {
            var luaFunc = (ctx.LuaState["Facade"] as LuaTable).GetLuaFunction("GetCtrl");
            var classTable = ctx.LuaState["PlayerBaseGuideCtrl"] as LuaTable;
            var instance = luaFunc.Invoke<LuaTable, LuaTable>(classTable);

            var func = classTable.GetLuaFunction("IsInGuiding");
            // Invoke converts the Lua return value to bool.
            return func.Invoke<LuaTable, bool>(instance);
        }

        public void ForceCleanLockScreen()
        {
            var luaFunc = (ctx.LuaState["Facade"] as LuaTable).GetLuaFunction("GetCtrl");
            var classTable = ctx.LuaState["PlayerBaseGuideCtrl"] as LuaTable;
            var instance = luaFunc.Invoke<LuaTable, LuaTable>(classTable);

            var func1 = classTable.GetLuaFunction("ForceCleanLockScreen");
            // Called with the instance as self and no other arguments; any result from Lua is
            // ignored.
            func1.Call<LuaTable>(instance);
        }

        public void StopAndCleanAllGuide()
        {
            var luaFunc = (ctx.LuaState["Facade"] as LuaTable).GetLuaFunction("GetCtrl");
            var classTable = ctx.LuaState["PlayerBaseGuideCtrl"] as LuaTable;
            var instance = luaFunc.Invoke<LuaTable, LuaTable>(classTable);

            // Lookup and call happen in one expression, with the freshly resolved instance as
            // self.
            classTable.GetLuaFunction("StopAndCleanAllGuide").Call<LuaTable>(instance);
        }

        /// <summary>
        /// 当切换 warnning 环境的时候需要重置 玩家引导, 
        /// 不然会因为内存地址的改变而导致引导中的数据丢失
        /// </summary>
        public void ResetPlayerGuiding()
        {
            var luaFunc = (ctx.LuaState["Facade"] as LuaTable).GetLuaFunction("GetCtrl");
            var classTable = ctx.LuaState["PlayerBaseGuideCtrl"] as LuaTable;
            var instance = luaFunc.Invoke<LuaTable, LuaTable>(classTable);

            var func1 = classTable.GetLuaFunction("ResetPlayerGuidingInLua");
            // Returns silently if the Lua class has no ResetPlayerGuidingInLua function.
            if (func1 != null)
            {
                func1.Call<LuaTable>(instance);
            }
        }
    }
}
