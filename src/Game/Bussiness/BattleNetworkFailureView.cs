using UnityEngine;
using UnityEngine.UI;


namespace Game.Bussiness
{
    /// <summary>
    /// Modal panel on the high canvas that tears down any running player guide when shown and sends
    /// the player back to login when dismissed.
    /// </summary>
    public class BattleNetworkFailureView : BaseView
    {
        PlayerGuideCtrl playerGuideCtrl;
        PlayerBaseGuideCtrl playerBaseGuideCtrl;
        PlayerGuideProxy playerGuideProxy;
        PlayerGuideUINodeCtrl playerGuideUiNodeCtrl;
        
        public BattleNetworkFailureView()
        {
            SetParent(WindowManager.Instance.GetHighCanvasObj().transform);
            SetAsset("Prefabs/UI/battle/battle_network_failure_view.prefab", AssetType.Prefab);
            SetModuleName("Battle");

            // The four guide controllers are looked up once here and reused by OnShow and
            // OnConfirmClicked.
            playerGuideCtrl = Facade.GetCtrl<PlayerGuideCtrl>();
            playerBaseGuideCtrl = Facade.GetCtrl<PlayerBaseGuideCtrl>();
            playerGuideProxy = Facade.GetProxy<PlayerGuideProxy>();
            playerGuideUiNodeCtrl = Facade.GetCtrl<PlayerGuideUINodeCtrl>();
        }

        private RectTransform main, panel;
        private Button btnClose;
        private Button btnConfirm;

        protected override void OnSetViewType()
        {
            this.SetViewType(UIDefine.ViewType.Panel);
        }

        protected override void OnCacheObject() {
            main = FindRectTransform("Main");
            panel = FindRectTransform("Panel");
            // Both button paths are relative to Main, so OnCacheObject must run before
            // OnBindListener sets their clicks.
            btnClose = CustomUnityUtils.GetNodeButtonComponent(main, "bg/btnClose");
            btnConfirm = CustomUnityUtils.GetNodeButtonComponent(main, "btnConfirm");
        }

        protected override void OnBindListener() {
            ToLuaShortcut.SetClick(btnConfirm, OnConfirmClicked);
            // Close and Confirm share one handler, so the panel cannot be dismissed without
            // returning to login.
            ToLuaShortcut.SetClick(btnClose, OnConfirmClicked);
        }

        protected override void OnShow(object args = null)
        {
            // The current guide's action is deleted by id first; ClearGuideActions then empties
            // whatever remains.
            playerGuideProxy.DeleteGuideAction(playerGuideCtrl.GetGuideId());
            Facade.GetCtrl<BattleCtrl>().SetGuidePause(true);
            playerGuideUiNodeCtrl.CleanAllPanel();
            playerBaseGuideCtrl.ForceCleanLockScreen();
            playerGuideProxy.ClearGuideActions();
        }

        void OnConfirmClicked()
        {
            // Guides are stopped and this view is closed before the UI camera reset and
            // ReturnToLogin(true).
            playerBaseGuideCtrl.StopAndCleanAllGuide();
            Facade.GetCtrl<BattlePvpCtrl>().CloseBattleNetworkFailureView();
            Facade.GetCtrl<BattleOverCtrl>().ResetUICamera();
            Facade.GetCtrl<LoginCtrl>().ReturnToLogin(true);
        }
    }
}
