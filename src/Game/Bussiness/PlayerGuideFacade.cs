/*
 * Binds the six guide controllers and PlayerGuideProxy to this facade in __initFacade, the hook
 * the facade uses to register its members.
 */
using LuaInterface;

namespace Game.Bussiness
{
    public class PlayerGuideFacade : Facade
    {
        protected override void __initFacade()
        {
            // 注册Ctrl
            this.BindCtrl<PlayerBaseGuideCtrl>(this);
            this.BindCtrl<PlayerBattleGuideCtrl>(this);
            this.BindCtrl<PlayerGuideCtrl>(this);
            this.BindCtrl<PlayerGuideEventCtrl>(this);
            this.BindCtrl<PlayerGuideUINodeCtrl>(this);
            this.BindCtrl<PlayerOtherGuideCtrl>(this);
            this.BindProxy<PlayerGuideProxy>(this);
        }
    }
}
