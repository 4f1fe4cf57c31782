/*
 * Proxy over the Lua MainuiProxy. InitLua runs on initialize and on reload, and caches the
 * instance plus its SendMsg and SetFunctionOpen functions for use by SendMsg10052. GetFunctionOpen
 * and IsGetBattleConfig instead resolve the instance again on each call, so they work even before
 * InitLua runs. IsOpenGm always returns false.
 */
using System;
using UnityEngine;
using Game.Logic;
using LuaInterface;

namespace Game.Bussiness
{
    public class MainUIProxy : Proxy
    {
        /// <summary>
        /// Both functions are taken from the class table at InitLua and are called with
        /// instanceTable as self.
        /// </summary>
        LuaFunction sendMsgFunc;
        LuaFunction setFunctionOpenFunc;

        private LuaTable instanceTable;

        private GameContext ctx = GameContext.GetInstance();

        public MainUIProxy(Facade facade) : base(facade)
        {

        }

        void InitLua()
        {
            var facadeClassTable = ctx.LuaState["Facade"] as LuaTable;

            var facadeInstanceGetProxy = facadeClassTable.GetLuaFunction("GetProxy");
            var proxyClassTableMainui = ctx.LuaState["MainuiProxy"] as LuaTable;
            instanceTable = facadeInstanceGetProxy.Invoke<LuaTable, LuaTable>(proxyClassTableMainui);

            sendMsgFunc = proxyClassTableMainui.GetLuaFunction("SendMsg");
            setFunctionOpenFunc = proxyClassTableMainui.GetLuaFunction("SetFunctionOpen");
        }

        public override void OnLuaReload()
        {
            InitLua();
        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }

        public int GetFunctionOpen(string funcName)
        {
            var facadeClassTable = ctx.LuaState["Facade"] as LuaTable;
            var facadeInstanceGetProxy = facadeClassTable.GetLuaFunction("GetProxy");
            var proxyClassTableMainui = ctx.LuaState["MainuiProxy"] as LuaTable;
            // This local shadows the instanceTable field; it is resolved fresh here and not read
            // from the cache.
            var instanceTable = facadeInstanceGetProxy.Invoke<LuaTable, LuaTable>(proxyClassTableMainui);

            var luaFuncgetFunctionOpen = proxyClassTableMainui.GetLuaFunction("GetFunctionOpen");

            // Invoke converts the Lua return value to int.
            return luaFuncgetFunctionOpen.Invoke<LuaTable, string, int>(instanceTable, funcName);
        }

        public bool IsGetBattleConfig()
        {
            var facadeClassTable = ctx.LuaState["Facade"] as LuaTable;
            var facadeInstanceGetProxy = facadeClassTable.GetLuaFunction("GetProxy");
            var proxyClassTableMainui = ctx.LuaState["MainuiProxy"] as LuaTable;
            var instanceTable = facadeInstanceGetProxy.Invoke<LuaTable, LuaTable>(proxyClassTableMainui);

            // Reads a field instead of calling a function. A Lua boolean arrives as a C# bool
            // whose ToString is True or False, which Convert.ToBoolean parses. A nil field leaves
            // bInfo null, and ToString then throws.
            var bInfo = instanceTable["isGetBattleConfig"];
            return Convert.ToBoolean(bInfo.ToString());
        }


        public bool IsOpenGm()
        {
            return false;
        }

        public void SendMsg10052(string funName, int progress)
        {
            // SetFunctionOpen runs on the instance first; then SendMsg receives the literal 10052
            // followed by the same name and progress.
            setFunctionOpenFunc.Call<LuaTable, string, int>(instanceTable, funName, progress);
            sendMsgFunc.Call<LuaTable, int, string, int>(instanceTable, 10052, funName, progress);
        }
    }
}
