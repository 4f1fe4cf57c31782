/*
 * Controller with one bridge call. It fetches the Lua MissionFacade instance through
 * Facade.GetFacade and sends it an OnMissionChallengeActive event carrying the flag. All lookups
 * happen per call, so OnLuaReload has nothing to refresh.
 */
using UnityEngine;
using Game.Logic;
using LuaInterface;

namespace Game.Bussiness
{
    public class MissionCtrl : Controller
    {
        private GameContext ctx = GameContext.GetInstance();

        public MissionCtrl(Facade facade) : base(facade)
        {

        }

        public override void OnLuaReload()
        {

        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }

        public void OnMissionChallengeActive(bool flag)
        {
            var luaFunc = (ctx.LuaState["Facade"] as LuaTable).GetLuaFunction("GetFacade");
            var classTable = ctx.LuaState["MissionFacade"] as LuaTable;
            var instance = luaFunc.Invoke<LuaTable, LuaTable>(classTable);

            // NotifyEvent is taken from the class table and given the facade instance as self.
            var notifyEventFunc = classTable.GetLuaFunction("NotifyEvent");
            notifyEventFunc.Call<LuaTable, string, bool>(instance, "OnMissionChallengeActive", flag);
        }
    }
}
