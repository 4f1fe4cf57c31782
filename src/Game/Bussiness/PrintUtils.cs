/*
 * Wraps UnityEngine.Debug logging and stamps each message with the current logic frame from the
 * replaceable getLogicFrame delegate; most variants also add a stack trace from DebugUtils. The
 * plain, color and most format variants print only when DebugUtils.IS_DEBUG is set. LogError and
 * LogErrorFormat always print, and they first push version and battle details through
 * SetCustomInfo. The LogTable overloads dump structured data through TablePrinter, as a VInt3
 * field listing, or through a Lua-side Print.LogTable function.
 */
using System.Diagnostics;
using System.Linq;
using System.Text;
using Game.Logic;
using LuaInterface;
using UnityEngine;

using Debug = UnityEngine.Debug;

namespace Game.Bussiness
{
    public class PrintUtils
    {
        /// <summary>
        /// Supplies the frame number stamped on each log; the default returns 0 until another
        /// delegate is assigned.
        /// </summary>
        public delegate int GetLogicFrame();

        public static GetLogicFrame getLogicFrame = () => { return 0; };
        
        /// <summary>
        /// msg is inserted through "{0}", so braces inside it are not parsed as format items; the
        /// output is the message followed by a "LogicFrame [n]" line.
        /// </summary>
        public static void Log(string msg)
        {
            if (!DebugUtils.IS_DEBUG)
            {
                return;
            }

            var msgLogic = new StringBuilder();
            msgLogic.AppendFormat("{0}", msg);
            msgLogic.AppendFormat("\r\nLogicFrame [{0}]", getLogicFrame());

            Debug.Log(msgLogic.ToString());
        }

        /// <summary>
        /// Unity rich-text color tags that the color variants wrap around the message.
        /// </summary>
        const string colorPrefix = "<color=#E8F41B>";
        const string colorPostfix = "</color>";
        
        public static void LogColor(string msg)
        {
            if (!DebugUtils.IS_DEBUG)
            {
                return;
            }
            var msgLogic = new StringBuilder();
            msgLogic.AppendFormat("{0}", colorPrefix);
            msgLogic.AppendFormat("{0}", msg);
            msgLogic.AppendFormat("{0}", colorPostfix);
            msgLogic.AppendFormat("\r\nLogicFrame [{0}]", getLogicFrame());
            Debug.Log(msgLogic.ToString());
        }

        /// <summary>
        /// Puts the frame line before the message instead of after it, and adds no stack trace.
        /// </summary>
        public static void LogInfo(string msg)
        {
            if (!DebugUtils.IS_DEBUG)
            {
                return;
            }


            var msgLogic = new StringBuilder();

            msgLogic.AppendFormat("LogicFrame [{0}]\r\n", getLogicFrame());

            msgLogic.Append(msg);

            Debug.Log(msgLogic.ToString());
        }

        /// <summary>
        /// Logs in every build. During a battle outside hero skill preview, it sends battle type,
        /// level, store, round, robot flag, role name, uuid and both sides' heroes to
        /// SetCustomInfo, but only when IS_DEBUG is off. Outside a battle, only the two version
        /// values are set.
        /// </summary>
        public static void LogError(string msg)
        {
            var msgDebug = new StringBuilder();
            msgDebug.AppendFormat("{0}", msg);
            msgDebug.AppendFormat("\r\n{0}", DebugUtils.GetStackTrace());
        
            if (!BattleDefine.isHeroSkillPreview && Facade.GetProxy<BattleProxy>().IsBattle())
            {
                // These reads run before the IS_DEBUG check, so the proxies and
                // RoleManager.Instance.RoleData must be reachable whenever IsBattle is true, even
                // in debug builds.
                var battleType = Facade.GetProxy<BattleProxy>().battleType;
                var levelId = Facade.GetProxy<BattleProxy>().levelId;
                var storeId = Facade.GetCtrl<BattleEnterCtrl>().GetPvpRandomStoreId();
                var IsRobot = Facade.GetProxy<BattlePvpProxy>().isRobot.ToString();
                var round = Facade.GetProxy<BattlePvpProxy>().round;
                var IsWatchBattle = BattleDefine.isWatchBattle.ToString();
                var RoleName = RoleManager.Instance.RoleData.name;
                var uuid = Facade.GetProxy<BattleProxy>().enterData.uuid;

                if (!DebugUtils.IS_DEBUG)
                {
                    DalmeVioSdkUtils.SetCustomInfo("LogicFrame", getLogicFrame().ToString(), "LogicFrame");
                    DalmeVioSdkUtils.SetCustomInfo("CSVerion", BaseUtils.CSVersionToNum().ToString(), "CSVerion");
                    DalmeVioSdkUtils.SetCustomInfo("ResVersion", GameContext.GetInstance().ResVersion.ToString(), "ResVersion");
                    DalmeVioSdkUtils.SetCustomInfo("BattleType", battleType.ToString(), "BattleType");
                    DalmeVioSdkUtils.SetCustomInfo("LevelId", levelId.ToString(), "关卡Id");
                    DalmeVioSdkUtils.SetCustomInfo("StoreId", storeId.ToString(), "StoreId");
                    DalmeVioSdkUtils.SetCustomInfo("Round", round.ToString(), "回合");
                    DalmeVioSdkUtils.SetCustomInfo("IsRobot", IsRobot.ToString(), "是否机器人");
                    DalmeVioSdkUtils.SetCustomInfo("RoleName", RoleName.ToString(), "角色名");
                    DalmeVioSdkUtils.SetCustomInfo("uuid", uuid.ToString(), "uuid");
                    DalmeVioSdkUtils.SetCustomInfo("MyHero", Facade.GetProxy<BattleProxy>().DumpHero().ToString(), "我方英雄");
                    DalmeVioSdkUtils.SetCustomInfo("OppoHero", Facade.GetProxy<BattlePvpProxy>().DumpHero().ToString(), "对方英雄");
                }
            }
            else
            {
                DalmeVioSdkUtils.SetCustomInfo("CSVerion", BaseUtils.CSVersionToNum().ToString(), "CSVerion");
                DalmeVioSdkUtils.SetCustomInfo("ResVersion", GameContext.GetInstance().ResVersion.ToString(), "ResVersion");
            }
            // The custom info is set before this call, so it is already in place when the error is
            // written.
            Debug.LogError(msgDebug.ToString());
        }

        /// <summary>
        /// Here msg is the format string, so literal braces must be doubled or AppendFormat throws
        /// FormatException.
        /// </summary>
        public static void LogFormat(string msg, params object[] args)
        {
            if (!DebugUtils.IS_DEBUG)
            {
                return;
            }

            var msgLogic = new StringBuilder();

            msgLogic.AppendFormat(msg, args);

            msgLogic.AppendLine();
            msgLogic.AppendFormat("LogicFrame [{0}]\r\n", getLogicFrame());
            msgLogic.Append(DebugUtils.GetStackTrace());

            Debug.Log(msgLogic.ToString());
        }
        
        /// <summary>
        /// Unlike the other info and format variants it has no IS_DEBUG check, so it prints in
        /// every build, colored the same way as LogColorFormat.
        /// </summary>
        public static void LogInfoFormat(string msg, params object[] args)
        {
            var msgLogic = new StringBuilder();

            msgLogic.Append(colorPrefix);
            msgLogic.AppendFormat(msg, args);
            msgLogic.Append(colorPostfix);

            msgLogic.AppendFormat("\r\nLogicFrame [{0}]\r\n", getLogicFrame());
            msgLogic.Append(DebugUtils.GetStackTrace());

            Debug.Log(msgLogic.ToString());
        }

        public static void LogColorFormat(string msg, params object[] args)
        {
            if (!DebugUtils.IS_DEBUG)
            {
                return;
            }
            var msgLogic = new StringBuilder();

            msgLogic.Append(colorPrefix);
            msgLogic.AppendFormat(msg, args);
            msgLogic.Append(colorPostfix);

            msgLogic.AppendFormat("\r\nLogicFrame [{0}]\r\n", getLogicFrame());
            msgLogic.Append(DebugUtils.GetStackTrace());

            Debug.Log(msgLogic.ToString());
        }

        /// <summary>
        /// Does the same battle and version reporting as LogError, after formatting msg with args.
        /// </summary>
        public static void LogErrorFormat(string msg, params object[] args)
        {
            var msgDebug = new StringBuilder();
            msgDebug.AppendFormat(msg, args);
            msgDebug.AppendLine();
            msgDebug.Append(DebugUtils.GetStackTrace());

            if (!BattleDefine.isHeroSkillPreview && Facade.GetProxy<BattleProxy>().IsBattle())
            {
                var battleType = Facade.GetProxy<BattleProxy>().battleType;
                var levelId = Facade.GetProxy<BattleProxy>().levelId;
                var storeId = Facade.GetCtrl<BattleEnterCtrl>().GetPvpRandomStoreId();
                var IsRobot = Facade.GetProxy<BattlePvpProxy>().isRobot.ToString();
                var round = Facade.GetProxy<BattlePvpProxy>().round;
                var IsWatchBattle = BattleDefine.isWatchBattle.ToString();
                var RoleName = RoleManager.Instance.RoleData.name;
                var uuid = Facade.GetProxy<BattleProxy>().enterData.uuid;

                if (!DebugUtils.IS_DEBUG)
                {
                    DalmeVioSdkUtils.SetCustomInfo("LogicFrame", getLogicFrame().ToString(), "LogicFrame");
                    DalmeVioSdkUtils.SetCustomInfo("CSVerion", BaseUtils.CSVersionToNum().ToString(), "CSVerion");
                    DalmeVioSdkUtils.SetCustomInfo("ResVersion", GameContext.GetInstance().ResVersion.ToString(), "ResVersion");
                    DalmeVioSdkUtils.SetCustomInfo("BattleType", battleType.ToString(), "BattleType");
                    DalmeVioSdkUtils.SetCustomInfo("LevelId", levelId.ToString(), "关卡Id");
                    DalmeVioSdkUtils.SetCustomInfo("StoreId", storeId.ToString(), "StoreId");
                    DalmeVioSdkUtils.SetCustomInfo("Round", round.ToString(), "回合");
                    DalmeVioSdkUtils.SetCustomInfo("IsRobot", IsRobot.ToString(), "是否机器人");
                    DalmeVioSdkUtils.SetCustomInfo("RoleName", RoleName.ToString(), "角色名");
                    DalmeVioSdkUtils.SetCustomInfo("uuid", uuid.ToString(), "uuid");
                    DalmeVioSdkUtils.SetCustomInfo("MyHero", Facade.GetProxy<BattleProxy>().DumpHero().ToString(), "我方英雄");
                    DalmeVioSdkUtils.SetCustomInfo("OppoHero", Facade.GetProxy<BattlePvpProxy>().DumpHero().ToString(), "对方英雄");
                }
            }
            else
            {
                DalmeVioSdkUtils.SetCustomInfo("CSVerion", BaseUtils.CSVersionToNum().ToString(), "CSVerion");
                DalmeVioSdkUtils.SetCustomInfo("ResVersion", GameContext.GetInstance().ResVersion.ToString(), "ResVersion");
            }


            Debug.LogError(msgDebug.ToString());
        }

        /// <summary>
        /// Non-null objects are printed by TablePrinter.LogData; null prints "&lt;name&gt;:is null"
        /// through Log.
        /// </summary>
        public static void LogTable(string name, object obj)
        {
            if (!DebugUtils.IS_DEBUG)
            {
                return;
            }
            if (obj != null)
            {
                TablePrinter.LogData(name, obj);
            }
            else
            {
                Log(name + ":is null");
            }
        }

        /// <summary>
        /// Prints x, y and z on separate lines, at error level through Debug.LogError.
        /// </summary>
        public static void LogTable(string name, VInt3 obj)
        {
            if (!DebugUtils.IS_DEBUG)
            {
                return;
            }
            if (obj != null)
            {
                StringBuilder msg = new StringBuilder();
                msg.AppendFormat("{0}:\nx = {1},\ny = {2},\nz = {3}", name, obj.x, obj.y, obj.z);
                Debug.LogError(msg.ToString());
            }
            else
            {
                Log(name + ":is null");
            }
        }

        /// <summary>
        /// Looks up the global Lua table Print on the shared LuaState and calls its LogTable
        /// function with the name and the table.
        /// </summary>
        public static void LogTable(string name, LuaTable obj)
        {
            if (!DebugUtils.IS_DEBUG)
            {
                return;
            }
            if (obj != null)
            {
                var printTable = (LuaTable)GameContext.GetInstance().LuaState["Print"];
                printTable.GetLuaFunction("LogTable").Call(name, obj);
            }
            else
            {
                Log(name + ":is null");
            }
        }

        /// <summary>
        /// Wraps the name in a red color tag and passes obj on without a null check.
        /// </summary>
        public static void LogTableColor(string name, object obj)
        {
            if (!DebugUtils.IS_DEBUG)
            {
                return;
            }
            TablePrinter.LogData(string.Format("<color='#FF0000'>{0}</color>", name), obj);
        }
    
    }
}
