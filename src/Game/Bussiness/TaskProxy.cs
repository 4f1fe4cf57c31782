/*
 * Reads task data held by the Lua TaskProxy. OnLuaReload, also run by OnInitialize, caches the
 * class table, the instance from Facade.GetProxy and the SendMsg function. GetSevenDaySigninPay
 * needs that setup first, or proxyTable is null.
 */
using LuaInterface;
using Game.BussinessData;
using Game.Logic;

namespace Game.Bussiness
{
    public class TaskProxy : Proxy
    {
        private LuaFunction sendMsgFunc;
        private LuaTable instanceTable;
        private LuaTable proxyTable;
        
        private GameContext ctx = GameContext.GetInstance();
        
        public TaskProxy(Facade facade) : base(facade) { }

        private void InitLua()
        {
            LuaFunction luaFunc = ((LuaTable) ctx.LuaState["Facade"]).GetLuaFunction("GetProxy");
            proxyTable = (LuaTable) ctx.LuaState["TaskProxy"];
            instanceTable = luaFunc.Invoke<LuaTable, LuaTable>(proxyTable);
            sendMsgFunc = proxyTable.GetLuaFunction("SendMsg");
        }

        public override void OnLuaReload() { InitLua(); }
        public override void OnInitialize() { OnLuaReload(); }
       
        public bool GetSevenDaySigninPay() {
            // Class function called with the cached instance as self; the function itself is
            // looked up anew each time.
            return proxyTable.GetLuaFunction("GetSevenDaySigninPay").Invoke<LuaTable,bool>(instanceTable);
        }
        
    }
}
