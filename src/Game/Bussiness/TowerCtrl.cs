
/*
 * Empty controller; unlike its siblings, OnInitialize here does not call OnLuaReload.
 */
namespace Game.Bussiness
{
    public class TowerCtrl : Controller
    {
        public TowerCtrl(Facade facade) : base(facade) { }

        public override void OnInitialize() { }
        public override void OnLuaReload() { return; }

        
    }
}
