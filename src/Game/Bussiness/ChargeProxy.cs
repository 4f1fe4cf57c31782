/*
 * Answers purchase-state questions by asking Lua. Each query looks up Facade and ChargeProxy in
 * the global Lua state on every call, gets the proxy instance through Facade.GetProxy, and returns
 * the Boolean from the matching Lua method called with that instance.
 */
using System;
using Game.Logic;
using LuaInterface;
using UnityEngine;
using Game.BussinessData;
using Game.Bussiness;

namespace Game.Bussiness
{
    public class ChargeProxy : Proxy
    {
        private GameContext ctx = GameContext.GetInstance();

        public ChargeProxy(Facade facade) : base(facade)
        {
        }

        public override void OnLuaReload()
        {
            
        }

        public override void OnInitialize()
        {
            this.OnLuaReload();
        }

        public Boolean IsOpenSpeed2X()
        {//检查是否购买双倍
            // Asks the Lua proxy whether double speed is open.
            var LF_facade_GetProxy = ((LuaTable)this.ctx.LuaState["Facade"]).GetLuaFunction("GetProxy");
            var LT_charge_proxy = (LuaTable)this.ctx.LuaState["ChargeProxy"];
            var LT_charge_proxy_table = LF_facade_GetProxy.Invoke<LuaTable, LuaTable>(LT_charge_proxy);
            return LT_charge_proxy.GetLuaFunction("IsOpenSpeed2X").Invoke<LuaTable, Boolean>(LT_charge_proxy_table);
        }

        public Boolean IsNoAd()
        {
            // Same lookup as IsOpenSpeed2X, returning the Lua IsNoAd result.
            var LF_facade_GetProxy = ((LuaTable)this.ctx.LuaState["Facade"]).GetLuaFunction("GetProxy");
            var LT_charge_proxy = (LuaTable)this.ctx.LuaState["ChargeProxy"];
            var LT_charge_proxy_table = LF_facade_GetProxy.Invoke<LuaTable, LuaTable>(LT_charge_proxy);
            return LT_charge_proxy.GetLuaFunction("IsNoAd").Invoke<LuaTable, Boolean>(LT_charge_proxy_table);
        }
    }
}
