/*
 * Proxy registered by the mission facade; its lifecycle hooks run but do no work, because
 * OnLuaReload is empty.
 */
using UnityEngine;
using Game.Logic;
using LuaInterface;

namespace Game.Bussiness
{
    public class MissionProxy : Proxy
    {
        public MissionProxy(Facade facade) : base(facade)
        {

        }

        public override void OnLuaReload()
        {

        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }

    }
}
