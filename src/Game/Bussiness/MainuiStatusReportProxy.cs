/*
 * Proxy over the Lua MainuiStatusReportProxy. InitLua runs on initialize and on each reload, and
 * caches the class table and the instance returned by Facade.GetProxy. The two methods add or
 * remove a view name by calling the Lua function of the same name on that instance, looking the
 * function up on every call.
 */
using UnityEngine;
using Game.Logic;
using LuaInterface;

namespace Game.Bussiness
{
    public class MainuiStatusReportProxy : Proxy
    {
        /// <summary>
        /// Lua class table; functions are resolved from it by name per call, so only the table
        /// itself needs refreshing on reload.
        /// </summary>
        private LuaTable proxyTable;
        private LuaTable instanceTable;

        private GameContext ctx = GameContext.GetInstance();

        public MainuiStatusReportProxy(Facade facade) : base(facade)
        {

        }

        void InitLua()
        {
            var facadeClassTable = ctx.LuaState["Facade"] as LuaTable;
            var facadeInstanceGetProxy = facadeClassTable.GetLuaFunction("GetProxy");

            // proxy
            proxyTable = ctx.LuaState["MainuiStatusReportProxy"] as LuaTable;

            // GetProxy receives the class table and returns the live proxy instance used as self
            // below.
            instanceTable = facadeInstanceGetProxy.Invoke<LuaTable, LuaTable>(proxyTable);
        }

        public override void OnLuaReload()
        {
            InitLua();
        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }

        public void AddCurStatusShowView(string name)
        {
            // The view name is passed straight to Lua; C# keeps no record of which views were
            // added.
            proxyTable.GetLuaFunction("AddCurStatusShowView").Call<LuaTable, string>(instanceTable, name);
        }

        public void RemoveCurStatusShowView(string name)
        {
            proxyTable.GetLuaFunction("RemoveCurStatusShowView").Call<LuaTable, string>(instanceTable, name);
        }
    }
}
