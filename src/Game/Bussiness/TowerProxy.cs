/*
 * Proxy whose GetBDTowerData returns null as written; its initialization and reload hooks do
 * nothing.
 */
using Game.BussinessData;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Game.Bussiness
{
    public class TowerProxy : Proxy
    {
        public TowerProxy(Facade facade) : base(facade) { }
        public override void OnInitialize() { }
        public override void OnLuaReload() { return; }

        public Sc16900 GetBDTowerData()
        {
            return null;
        }
    }
}
