/*
 * Bridges C# callers to the Lua DungeonProxy. OnLuaReload gets the Lua class table, obtains its
 * instance through Facade.GetProxy and caches the SendMsg function. Each getter then fetches the
 * named Lua function from the class table and calls it with the instance as its first argument.
 * OnInitialize must run before any call, because the tables start null. Results are converted by
 * the Lua bridge, except in GetMissionInfoById, which copies fields out of the returned table one
 * by one.
 */
using System;
using UnityEngine;
using Game.Logic;
using Game.BussinessData;
using LuaInterface;

namespace Game.Bussiness{
	public class DungeonProxy: Proxy
	{

        private LuaTable proxyClassTable = null;  // 原生table
        private LuaTable instanceTable = null;  // 原生table
        /// <summary>
        /// Unlike the getters, which look up their function on every call, this is cached once per
        /// reload; it stays stale until OnLuaReload runs again.
        /// </summary>
        LuaFunction sendMsgFunc = null;
        private GameContext ctx = GameContext.GetInstance();

        public DungeonProxy(Facade facade) : base(facade)
        {
		}
        

        public override void OnLuaReload()
        {
             // Runs again after a Lua reload, so that the class, instance and SendMsg references
             // point at the reloaded Lua tables.
             LuaFunction luaGetProxy  = ((LuaTable)ctx.LuaState["Facade"]).GetLuaFunction("GetProxy");
             this.proxyClassTable = (LuaTable)ctx.LuaState["DungeonProxy"];
             this.instanceTable = luaGetProxy.Invoke<LuaTable, LuaTable>(proxyClassTable);
             sendMsgFunc = this.proxyClassTable.GetLuaFunction("SendMsg");
        }

        public override void OnInitialize()
        {
            this.OnLuaReload();
        }

        public int GetLastestChapter()
        {
            LuaFunction fc = this.proxyClassTable.GetLuaFunction("GetLastestChapter");
            return fc.Invoke<LuaTable, int>(this.instanceTable);
        }

        public bool GetChapterFirstClear(int chapterId)
        {
            LuaFunction fc = this.proxyClassTable.GetLuaFunction("GetChapterFirstClear");
            return fc.Invoke<LuaTable, int, bool>(this.instanceTable, chapterId);
        }


        public void Send_16560(int settleGateId)
        {
            // Calls the Lua SendMsg with message number 16560 and the gate id; nothing is
            // returned.
            sendMsgFunc.Call<LuaTable, int, int>(this.instanceTable, 16560, settleGateId);
        }

        public int[] GetHpDebuffChapter1()
        {
            LuaFunction fc = this.proxyClassTable.GetLuaFunction("GetHpDebuffChapter1");
            return fc.Invoke<LuaTable, int[]>(this.instanceTable);
        }
        public int[] GetHpDebuffChapter2()
        {
            LuaFunction fc = this.proxyClassTable.GetLuaFunction("GetHpDebuffChapter2");
            return fc.Invoke<LuaTable, int[]>(this.instanceTable);
        }
        public int GetHpDebuffVal1()
        {
            LuaFunction fc = this.proxyClassTable.GetLuaFunction("GetHpDebuffVal1");
            return fc.Invoke<LuaTable, int>(this.instanceTable);
        }

        public int GetHpDebuffVal2()
        {
            LuaFunction fc = this.proxyClassTable.GetLuaFunction("GetHpDebuffVal2");
            return fc.Invoke<LuaTable, int>(this.instanceTable);
        }

        public string GetLevelEventDesc(int eventId)
        {
            LuaFunction fc = this.proxyClassTable.GetLuaFunction("GetLevelEventDesc");
            return fc.Invoke<LuaTable, int, string>(this.instanceTable, eventId);
        }

        public string GetLevelEventName(int eventId)
        {
            LuaFunction fc = this.proxyClassTable.GetLuaFunction("GetLevelEventName");
            return fc.Invoke<LuaTable, int, string>(this.instanceTable, eventId);
        }

        public ScMissionLevelInfo GetMissionInfoById(int chapterId)
        {
            LuaFunction fc = this.proxyClassTable.GetLuaFunction("GetMissionInfoById");
            LuaTable luaT = fc.Invoke<LuaTable, int, LuaTable>(this.instanceTable, chapterId);
            // A nil result gives null. Otherwise each field is read by name, and a missing one
            // becomes 0 because Convert.ToInt32 turns null into 0.
            if (luaT != null)
            {
                return new ScMissionLevelInfo
                {
                    chapter_id = Convert.ToInt32(luaT["chapter_id"]),
                    mission_type = Convert.ToInt32(luaT["mission_type"]),
                    unlock = Convert.ToInt32(luaT["unlock"]),
                    gate_max = Convert.ToInt32(luaT["gate_max"]),
                    pass_count = Convert.ToInt32(luaT["pass_count"]),
                    open_day = Convert.ToInt32(luaT["open_day"]),
                    failed = Convert.ToInt32(luaT["failed"])
                };
            }
            return null;
        }
    }
}
