/*
 * Controller with no members beyond its constructor and empty initialization and reload hooks.
 */
using LuaInterface;

namespace Game.Bussiness
{
    public class TerritoryCtrl : Controller
    {
        public TerritoryCtrl(Facade facade) : base(facade) { }
        public override void OnLuaReload() { return; }
        public override void OnInitialize() { OnLuaReload(); }
        
    }
}
