/*
 * Battle-guide controller that mostly forwards to the Lua PlayerBattleGuideCtrl instance, resolved
 * through Facade.GetCtrl on every call. It also holds one C# event: SetInGuiding creates it, and
 * OnKillMonsterDoneEvent marks it for removal and drops the reference. OnKillMonsterDoneEvent
 * reaches only the most recent event that SetInGuiding created. ResetData overrides the base
 * method and forwards to the Lua ResetData.
 */
using UnityEngine;
using Game.Logic;
using LuaInterface;

namespace Game.Bussiness
{
    public class PlayerBattleGuideCtrl : Controller
    {
        /// <summary>
        /// Event created by SetInGuiding; it is null when none is pending.
        /// </summary>
        EventBase killMonsterEvent;

        private GameContext ctx = GameContext.GetInstance();

        public PlayerBattleGuideCtrl(Facade facade) : base(facade)
        {
        }

        public override void OnLuaReload()
        {

        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }

        /// <summary>
        /// Delegates entirely to Lua; no C# state is reset here, including killMonsterEvent.
        /// </summary>
        public override void ResetData()
        {
            var luaFunc = (ctx.LuaState["Facade"] as LuaTable).GetLuaFunction("GetCtrl");
            var classTable = ctx.LuaState["PlayerBattleGuideCtrl"] as LuaTable;
            var instance = luaFunc.Invoke<LuaTable, LuaTable>(classTable);

            var func1 = classTable.GetLuaFunction("ResetData");
            func1.Call<LuaTable>(instance);
        }

        public bool IsInGuiding()
        {
            var luaFunc = (ctx.LuaState["Facade"] as LuaTable).GetLuaFunction("GetCtrl");
            var classTable = ctx.LuaState["PlayerBattleGuideCtrl"] as LuaTable;
            var instance = luaFunc.Invoke<LuaTable, LuaTable>(classTable);

            // Reads IsInGuiding as a field of the instance and does not call it. Convert.ToBoolean
            // on a null object gives false, so a missing field reads as not guiding, while a Lua
            // boolean converts directly.
            return System.Convert.ToBoolean(instance["IsInGuiding"]);
        }

        public void SetInGuiding()
        {
            // A second call replaces the held reference without removing the earlier event.
            killMonsterEvent = EventBase.Create(10206, null);
        }

        public void OnKillMonsterDoneEvent()
        {
            if (killMonsterEvent != null)
            {
                // Flags the event for removal and then drops the reference, so a second call does
                // nothing.
                killMonsterEvent.SetRemove(true);
                killMonsterEvent = null;
            }
        }

        public void StartFourStarTutorialGuide(int threeHeroBaseId, int fourHeroBaseId)
        {
            var luaFunc = (ctx.LuaState["Facade"] as LuaTable).GetLuaFunction("GetCtrl");
            var classTable = ctx.LuaState["PlayerBattleGuideCtrl"] as LuaTable;
            var instance = luaFunc.Invoke<LuaTable, LuaTable>(classTable);
            // Both hero base ids pass to Lua in the order given.
            classTable.GetLuaFunction("StartFourStarTutorialGuide").Call<LuaTable, int, int>(instance, threeHeroBaseId, fourHeroBaseId);
        }

        public void EnterMainUIDirect(bool flag)
        {
            var luaFunc = (ctx.LuaState["Facade"] as LuaTable).GetLuaFunction("GetCtrl");
            var classTable = ctx.LuaState["PlayerBattleGuideCtrl"] as LuaTable;
            var instance = luaFunc.Invoke<LuaTable, LuaTable>(classTable);

            classTable.GetLuaFunction("EnterMainUIDirect").Call<LuaTable>(instance);
        }

        public void StartBuyRogueGuide()
        {
            var luaFunc = (ctx.LuaState["Facade"] as LuaTable).GetLuaFunction("GetCtrl");
            var classTable = ctx.LuaState["PlayerBattleGuideCtrl"] as LuaTable;
            var instance = luaFunc.Invoke<LuaTable, LuaTable>(classTable);

            classTable.GetLuaFunction("StartBuyRogueGuide").Call<LuaTable>(instance);
        }

        public void AngelMergeGuide()
        {
            var luaFunc = (ctx.LuaState["Facade"] as LuaTable).GetLuaFunction("GetCtrl");
            var classTable = ctx.LuaState["PlayerBattleGuideCtrl"] as LuaTable;
            var instance = luaFunc.Invoke<LuaTable, LuaTable>(classTable);

            var func = classTable.GetLuaFunction("AngelMergeGuide");
            // The null check skips a Lua class that has no AngelMergeGuide function, so the call
            // does not fail.
            if (func != null)
            {
                func.Call<LuaTable>(instance);
            }
        }

        public void StartCrossPvpMonsterGuide()
        {
            var luaFunc = (ctx.LuaState["Facade"] as LuaTable).GetLuaFunction("GetCtrl");
            var classTable = ctx.LuaState["PlayerBattleGuideCtrl"] as LuaTable;
            var instance = luaFunc.Invoke<LuaTable, LuaTable>(classTable);

            // The function is looked up and called in one expression, with the freshly resolved
            // instance as self.
            classTable.GetLuaFunction("StartCrossPvpMonsterGuide").Call<LuaTable>(instance);
        }
    }
}
