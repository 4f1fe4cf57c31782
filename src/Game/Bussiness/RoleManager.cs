/*
 * Holds a C# copy of the player's role fields, filled by SyncRoleInfo from the Lua
 * RoleManager.Instance.RoleData table.
 */
using Game.Logic;
using LuaInterface;
using System;
using UnityEngine;

namespace Game.Bussiness
{
    public class RoleInfo
    {
        public string name;
        public int battle_num;
        public int id;
        public int zone_id;
        public string platform;
        public int charge;
        public int srv_open_day;
    }

    public class RoleManager
    {
        public static RoleManager Instance = new RoleManager();

        public RoleInfo RoleData = new RoleInfo();

        GameContext ctx = GameContext.GetInstance();

        #region 构造方法

        private RoleManager()
        {
        }

        #endregion

        public void SyncRoleInfo()
        {
            try
            {
                // Any missing table or failed conversion throws into the catch below, which logs
                // it; fields assigned before the failure keep their new values and later ones keep
                // their old values.
                LuaTable cached = (LuaTable)((LuaTable)((LuaTable)ctx.LuaState["RoleManager"])
                    ["Instance"])
                    ["RoleData"];

                // Convert.ToInt32 rounds a fractional number to the nearest integer with ties to
                // even, so 2.5 becomes 2, and a nil field becomes 0; charge is not read here.
                RoleData.battle_num = Convert.ToInt32(cached["battle_num"]);
                RoleData.name = Convert.ToString(cached["name"]);
                RoleData.id = Convert.ToInt32(cached["id"]);
                RoleData.zone_id = Convert.ToInt32(cached["zone_id"]);
                RoleData.platform = Convert.ToString(cached["platform"]);
                RoleData.srv_open_day = Convert.ToInt32(cached["srv_open_day"]);
            }
            catch (Exception e)
            {
                PrintUtils.LogError("RoleManager.SyncRoleInfo() error:" + e.Message);
                Debug.LogException(e);
            }
        }
    }
}
