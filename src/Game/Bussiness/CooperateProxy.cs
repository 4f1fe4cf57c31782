/*
 * Bridges C# callers to the Lua CooperateProxy. InitLua gets the Lua class table and obtains its
 * instance through Facade.GetProxy. Each getter then fetches the named function from the class
 * table and calls it with the instance as its first argument. OnInitialize, or OnLuaReload, must
 * run before any getter, because both tables start null. A Lua reload needs OnLuaReload again so
 * that the references follow the reloaded tables.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.UI;
using Game.Logic;
using LuaInterface;
using Game.BussinessData;

namespace Game.Bussiness{
	public class CooperateProxy: Proxy
	{
        LuaTable instanceTable;
        LuaTable proxyTable;
        /// <summary>
        /// Taken once when the proxy is constructed; every Lua lookup below goes through its
        /// LuaState.
        /// </summary>
        private GameContext ctx = GameContext.GetInstance();
		public CooperateProxy(Facade facade):base(facade){
          
		}
        public override void OnLuaReload()
        {
            
            this.InitLua();
        }

        public override void OnInitialize()
        {
            this.OnLuaReload();
        }
        /// <summary>
        /// The instance table comes from Lua, not from C#, so any later call works on whatever
        /// object Facade.GetProxy returned here.
        /// </summary>
        private void InitLua()
        {

             LuaFunction luaGetProxy  = ((LuaTable)ctx.LuaState["Facade"]).GetLuaFunction("GetProxy");
             this.proxyTable = (LuaTable)ctx.LuaState["CooperateProxy"];
             this.instanceTable = luaGetProxy.Invoke<LuaTable, LuaTable>(proxyTable);
        }

        public Dictionary<int, List<CooperateEventInfo>> GetCoopBuffData()
        {
            LuaFunction fc = this.proxyTable.GetLuaFunction("GetCoopBuffData");
            LuaTable luaT = fc.Invoke<LuaTable, LuaTable>(this.instanceTable);
            Dictionary<int, List<CooperateEventInfo>> dict = new Dictionary<int, List<CooperateEventInfo>>();
            // The Lua result maps each key to an array of tables that carry event_id and
            // fix_value; each key becomes one dictionary entry holding the events in array order.
            foreach (DictionaryEntry item in luaT.ToDictTable())
            {
                var key = Convert.ToInt32(item.Key);
                // Each value must be a Lua table, or the cast throws; an empty array gives an
                // empty list for that key.
                var luaArrayTable = ((LuaTable)item.Value).ToArrayTable();
                var tmpList = new List<CooperateEventInfo>();
                for (int i = 0; i < luaArrayTable.Length; i++)
                {
                    var luaTable = (LuaTable)luaArrayTable.ElementAt(i);
                    var cooperateEventInfo = new CooperateEventInfo();
                    cooperateEventInfo.event_id = Convert.ToInt32(luaTable["event_id"]);
                    // A missing field reads as null, and Convert.ToInt32 turns null into 0, so an
                    // absent fix_value becomes 0 rather than the class default of 2; fractional
                    // Lua numbers are rounded.
                    cooperateEventInfo.fix_value = Convert.ToInt32(luaTable["fix_value"]);
                    tmpList.Add(cooperateEventInfo);
                }
                // Two Lua keys that convert to the same integer would make Add throw.
                dict.Add(key, tmpList);
            }
            return dict;
        }

        public Dictionary<int, List<CooperateEventInfo>> GetCoopLevelToEventData()
        {
            return new Dictionary<int, List<CooperateEventInfo>>();
        }

        public string GetBuffItemTips(int index, int levelId)
        {
            LuaFunction fc = this.proxyTable.GetLuaFunction("GetBuffItemTips");
            return fc.Invoke<LuaTable, int, int, string>(this.instanceTable, index, levelId);
        }

        public string GetBuffItemTipsByEventId(int eventId)
        {
            LuaFunction fc = this.proxyTable.GetLuaFunction("GetBuffItemTipsByEventId");
            return fc.Invoke<LuaTable, int, string>(this.instanceTable, eventId);
        }

        public ScCooperateInfo GetCooperateData()
        {
            return new ScCooperateInfo();
        }

        public bool IsNewCoop()
        {
            LuaFunction fc = this.proxyTable.GetLuaFunction("IsNewCoop");
            return fc.Invoke<LuaTable, bool>(this.instanceTable);
        }

        public int GetCoopDungeonType(int lev)
        {
            LuaFunction fc = this.proxyTable.GetLuaFunction("GetCoopDungeonType");
            return fc.Invoke<LuaTable, int, int>(this.instanceTable, lev);
        }

        /// <summary>
        /// Hands the UI Text component itself to Lua, so any change to it is made on the Lua side;
        /// nothing comes back.
        /// </summary>
        public void SetCoopFloorText(int difficulty, Text text)
        {
            LuaFunction fc = this.proxyTable.GetLuaFunction("SetCoopFloorText");
            fc.Call<LuaTable, int, Text>(this.instanceTable, difficulty, text);
        }

        public bool GetCanShowStarFireRankBtn()
        {
            LuaFunction fc = this.proxyTable.GetLuaFunction("GetCanShowStarFireRankBtn");
            return fc.Invoke<LuaTable, bool>(this.instanceTable);
        }
    }
}
