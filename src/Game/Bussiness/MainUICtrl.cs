/*
 * Bridges C# callers to the Lua main UI. InitLua runs from OnInitialize and again on every
 * OnLuaReload. It fetches the Lua MainuiFacade instance with its NotifyEvent function, and the
 * MainuiCtrl instance with its class table. Display toggles are sent as events through
 * NotifyEvent, with the event name as the first argument after the facade instance. Queries and
 * cleanup look up a function by name on the ctrl class table each time and call it on the ctrl
 * instance. Every non-empty method except GetMopUpNodePos needs InitLua to have run first, or the
 * cached fields are null.
 */
using UnityEngine;
using Game.Logic;
using LuaInterface;

namespace Game.Bussiness
{
    public class MainUICtrl : Controller
    {
        /// <summary>
        /// NotifyEvent of the Lua MainuiFacade class; it is stale after a Lua reload until InitLua
        /// runs again.
        /// </summary>
        private LuaFunction notifyEventFunc;

        /// <summary>
        /// Lua MainuiFacade instance passed as self to notifyEventFunc.
        /// </summary>
        private LuaTable instanceTable;
        /// <summary>
        /// Lua MainuiCtrl instance and class, used for direct function calls instead of events.
        /// </summary>
        private LuaTable ctrlInstanceTable;
        private LuaTable ctrlClassTable;

        private GameContext ctx = GameContext.GetInstance();

        public MainUICtrl(Facade facade) : base(facade)
        {
        }

        void InitLua()
        {
            var facadeClassTable = (ctx.LuaState["Facade"] as LuaTable);
            var facadeInstanceGetFacade = facadeClassTable.GetLuaFunction("GetFacade");

            var facadeClassTableMainui = ctx.LuaState["MainuiFacade"] as LuaTable;
            // GetFacade receives the class table and returns its live instance.
            instanceTable = facadeInstanceGetFacade.Invoke<LuaTable, LuaTable>(facadeClassTableMainui);

            // Taken from the class table, so each event call must pass instanceTable explicitly as
            // self.
            notifyEventFunc = facadeClassTableMainui.GetLuaFunction("NotifyEvent");

            // ctrl
            var facadeInstanceGetCtrl = facadeClassTable.GetLuaFunction("GetCtrl");

            ctrlClassTable = ctx.LuaState["MainuiCtrl"] as LuaTable;
            ctrlInstanceTable = facadeInstanceGetCtrl.Invoke<LuaTable, LuaTable>(ctrlClassTable);
        }

        public override void OnLuaReload()
        {
            // Runs again on reload so the cached tables and functions point into the new Lua
            // state.
            InitLua();
        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }

        public Vector3 GetMopUpNodePos()
        {
            // Always returns the origin; Lua is not consulted.
            return Vector3.zero;
        }

        public void MainActive(bool flag)
        {
            // The event name is the first argument after self, and the flag follows it; the same
            // pattern serves the other bool toggles below.
            notifyEventFunc.Call<LuaTable, string, bool>(instanceTable, "MainActive", flag);
        }

        public void ChangeFPSActive(bool flag)
        {
            notifyEventFunc.Call<LuaTable, string, bool>(instanceTable, "ChangeFPSActive", flag);
        }

        public void ShowTopMask(bool flag)
        {
            notifyEventFunc.Call<LuaTable, string, bool>(instanceTable, "ShowTopMask", flag);
        }

        public void CleanSpineGraphicPool()
        {
            var luaFuncCleanSpineGraphicPool = ctrlClassTable.GetLuaFunction("CleanSpineGraphicPool");
            // After self, the function name itself is passed again as a string argument.
            luaFuncCleanSpineGraphicPool.Call<LuaTable, string>(ctrlInstanceTable, "CleanSpineGraphicPool");
        }

        public void RemoveAllPoint()
        {
            var luaFuncRemoveAllPoint = ctrlClassTable.GetLuaFunction("RemoveAllPoint");
            luaFuncRemoveAllPoint.Call<LuaTable, string>(ctrlInstanceTable, "RemoveAllPoint");
        }

        public void ShowInfoVisiable(bool flag)
        {
            notifyEventFunc.Call<LuaTable, string, bool>(instanceTable, "ShowInfoVisiable", flag);
        }

        public void TopShow(bool flag)
        {
            notifyEventFunc.Call<LuaTable, string, bool>(instanceTable, "TopShow", flag);
        }

        public void BottomShow(bool flag)
        {
            notifyEventFunc.Call<LuaTable, string, bool>(instanceTable, "BottomShow", flag);
        }

        public bool IsMainUICreated()
        {
            var luaFuncRemoveAllPoint = ctrlClassTable.GetLuaFunction("IsMainUICreated");
            return luaFuncRemoveAllPoint.Invoke<LuaTable, string, bool>(ctrlInstanceTable, "RemoveAllPoint");
        }

        public void HideFinger()
        {
            // This event has no payload: only self and the event name are passed.
            notifyEventFunc.Call<LuaTable, string>(instanceTable, "HideFinger");
        }

        public void ShowHighAssetVisiable(bool flag, string name = null, bool isForce = false)
        {
            // name defaults to null and isForce to false, and both are still passed to Lua when
            // the caller omits them.
            notifyEventFunc.Call<LuaTable, string, bool, string, bool>(instanceTable, "ShowHighAssetVisiable", flag, name, isForce);
        }

        public void SetDoTweenVisible(bool flag)
        {
            // Calls the ctrl function directly instead of sending an event through NotifyEvent.
            ctrlClassTable.GetLuaFunction("SetDoTweenVisible").Call<LuaTable, bool>(ctrlInstanceTable, flag);
        }

        public void SetMissionTextNodeVisiable(bool flag)
        {
            notifyEventFunc.Call<LuaTable, string, bool>(instanceTable, "SetMissionTextNodeVisiable", flag);
        }

        public void SetMissionScene()
        {

        }

        /// <summary>
        /// 获取当前章节id
        /// </summary>
        /// <returns></returns>
        public int GetCurrentChapterId()
        {
            // Looks up GetChapterId on the ctrl class and converts its return value to int.
            var luaFunc = ctrlClassTable.GetLuaFunction("GetChapterId");
            return luaFunc.Invoke<LuaTable, int>(ctrlInstanceTable);
        }

        public void OnClickBossOrElite()
        {
            notifyEventFunc.Call<LuaTable, string>(instanceTable, "OnClickBossOrElite");
        }

        public void ChangeTab(int index)
        {
            // index is passed through unchanged, with no range check on the C# side.
            notifyEventFunc.Call<LuaTable, string, int>(instanceTable, "ChangeTab", index);
        }

        public void ChangeTabStand(int index)
        {
            notifyEventFunc.Call<LuaTable, string, int>(instanceTable, "ChangeTabStand", index);
        }

        public void ShowMainuiHangUpEffect(int effectId)
        {
            // effectId is forwarded as the event payload without validation.
            notifyEventFunc.Call<LuaTable, string, int>(instanceTable, "ShowMainuiHangUpEffect", effectId);
        }

        public void ClearLevelData()
        {
            notifyEventFunc.Call<LuaTable, string>(instanceTable, "ClearLevelData");
        }

        public int GetLevelID()
        {
            var luaFunc = ctrlClassTable.GetLuaFunction("GetLevelID");
            // Invoke converts the Lua return value to int.
            return luaFunc.Invoke<LuaTable, int>(ctrlInstanceTable);
        }

        public void OpenGM()
        {

        }

        public string GetTotemItemGemstoneDesc(int entryBaseId)
        {
            var luaFunc = ctrlClassTable.GetLuaFunction("GetTotemItemGemstoneDesc");
            // Forwards entryBaseId to the Lua function and returns the text it produces.
            return luaFunc.Invoke<LuaTable, int, string>(ctrlInstanceTable, entryBaseId);
        }

        public string GetTotemItemCollectionDetailDesc(int entryBaseId)
        {
            var luaFunc = ctrlClassTable.GetLuaFunction("GetTotemItemCollectionDetailDesc");
            return luaFunc.Invoke<LuaTable, int, string>(ctrlInstanceTable, entryBaseId);
        }

        public int GetTotemItemIcon(int entryBaseId)
        {
            var luaFunc = ctrlClassTable.GetLuaFunction("GetTotemItemIcon");
            {
                // The icon value comes back from Lua converted to int.
                return luaFunc.Invoke<LuaTable, int, int>(ctrlInstanceTable, entryBaseId);
            }
        }

        public void HideMainView()
        {
            notifyEventFunc.Call<LuaTable, string>(instanceTable, "ClearLevelData");
        }

        public string GetUnitDescLua(int id)
        {
            var luaFunc = ctrlClassTable.GetLuaFunction("GetUnitDesc");
            // Forwards id to Lua GetUnitDesc and returns its string.
            return luaFunc.Invoke<LuaTable, int, string>(ctrlInstanceTable, id);
        }


        public string GetMonsterDetailLightDescLua(int id)
        {
            var luaFunc = ctrlClassTable.GetLuaFunction("GetMonsterDetailLightDesc");
            // Forwards id to Lua GetMonsterDetailLightDesc and returns its string.
            return luaFunc.Invoke<LuaTable, int, string>(ctrlInstanceTable, id);
        }
    }
}
