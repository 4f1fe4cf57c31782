
/*
 * Controller bound by PlayerGuideFacade; Enter takes a guide id and has an empty body.
 */
namespace Game.Bussiness
{
    public class PlayerOtherGuideCtrl : Controller
    {
        public PlayerOtherGuideCtrl(Facade facade) : base(facade) { }
        public override void OnLuaReload() { return; }
        public override void OnInitialize() { OnLuaReload(); }
        public void Enter(int guidId)
        {
        }
    }
}
