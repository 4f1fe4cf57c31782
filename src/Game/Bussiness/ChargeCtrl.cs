/*
 * Passes the ad confirmation through to Lua. It looks up the Facade and ChargeCtrl tables in the
 * global Lua state, gets the controller instance through Facade.GetCtrl, and calls the Lua
 * OnConfirmAdClicked with that instance as self and the ad id. All lookups repeat on each call.
 */
using System;
using Game.Logic;
using Game.BussinessData;
using LuaInterface;
using UnityEngine;
using Game.Bussiness;

namespace Game.Bussiness
{
    public class ChargeCtrl : Controller
    {
        private GameContext ctx = GameContext.GetInstance();

        public ChargeCtrl(Facade facade) : base(facade)
        {
        }

        public override void OnLuaReload()
        {

        }

        public override void OnInitialize()
        {
            this.OnLuaReload();
        }

        public void OnConfirmAdClicked(Int32 adId)
        {
            var LF_facade_GetCtrl = ((LuaTable)this.ctx.LuaState["Facade"]).GetLuaFunction("GetCtrl");
            var LT_charge_ctrl = (LuaTable)this.ctx.LuaState["ChargeCtrl"];

            var LT_charge_ctrl_table = LF_facade_GetCtrl.Invoke<LuaTable, LuaTable>(LT_charge_ctrl); 

            LT_charge_ctrl.GetLuaFunction("OnConfirmAdClicked").Call(LT_charge_ctrl_table, adId);
        }
    }
}
