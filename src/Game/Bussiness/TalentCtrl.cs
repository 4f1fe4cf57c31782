
/*
 * Controller whose CheckTalentActiveTipsView has an empty body; OnInitialize only calls
 * OnLuaReload, which returns at once.
 */
namespace Game.Bussiness
{
    public class TalentCtrl : Controller
    {
        public TalentCtrl(Facade facade) : base(facade) { }
        public override void OnLuaReload() { return; }
        public override void OnInitialize() { OnLuaReload(); }
        
        public void CheckTalentActiveTipsView()
        {
        }
    }
}
