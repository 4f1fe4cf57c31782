/*
 * Plain data holders for a PvP mode. OpData keeps an operation counter next to a map of outgoing
 * PvpOperateData, each carrying a protocol id, a short id, its operation index and raw bytes. The
 * other types describe a battle record, skill-card parameters, a lane layout, and one result
 * payload that groups scores, frames and Lua tables.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
using Game.BussinessData;
using LuaInterface;
namespace Game.Bussiness
{
	class OpData
	{
		public int opIndex = 0;
		public FifoMap<Int32, PvpOperateData> sendMsgs;
	}
	class PvpOperateData
	{
		public int protoId = 0;
		public string idShort;
		public int opIndex = 0;
		public byte[] op = null;
	}
    //战报操作保存格式
    public class PkRoleElement
    {
        public string id_short;
        public int index;
        public List<ScArenaHeroInfo> heroList;
    };
    //技能卡操作
    public class SkillCardParam
    {
        public int groupIndex;
        public Dictionary<string, object> param;
    }
    //换路组成
    public class ChangeLineElement
    {
        /// <summary>
        /// Restores the state the field initializers give: both lanes present and empty, and only
        /// specId set to 20000.
        /// </summary>
        public void ResetData() 
        {
            // Assigns new inner maps rather than clearing them, so any outside reference to the
            // old lane maps keeps its entries.
            dicLines = new Dictionary<int, Dictionary<int, int>>() { { 1, new Dictionary<int, int>() }, { 2, new Dictionary<int, int>() } };
            // The clear drops every other key, so only specId remains afterwards.
            dicSpec.Clear();
            dicSpec["specId"] = 20000;
        }
        public Dictionary<int, Dictionary<int, int>> dicLines = new Dictionary<int, Dictionary<int, int>>() { { 1, new Dictionary<int, int>() }, { 2, new Dictionary<int, int>() } };
        public Dictionary<string, int> dicSpec = new Dictionary<string, int>() { { "specId", 20000 } };
    }
    public class SendData16509
    {
        public int levelId;
        public int time;
        public int result;
        public BattleFrame[] op;
        public string opMd5;
        public int version;
        public int frames;
        public string uuid;
        public string id_short;
        public int rounds;
        public int gate;
        public int kill_num;
        public int kill_monster_hp_rate;
        public int boss_kill_num;
        public int hp_rate;
        public string report;
        public int spawn_gate;
        public string extra;
        public LuaTable misc;
        public LuaTable misc2;
    }
}
