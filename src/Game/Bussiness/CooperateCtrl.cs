/*
 * Controller with no state of its own: OnInitialize only runs OnLuaReload, whose body is empty, so
 * it holds no Lua references.
 */
using Game.Logic;
using UnityEngine;
using LuaInterface;
using Game.BussinessData;
using Game.Bussiness;

namespace Game.Bussiness{
	public class CooperateCtrl: Controller
    {
		public CooperateCtrl(Facade facade):base(facade)
        {

        }
        public override void OnLuaReload()
        {
        }

        public override void OnInitialize()
        {
            this.OnLuaReload();
        }
    }
}
