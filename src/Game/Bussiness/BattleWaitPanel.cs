/*
 * Shows and hides one battle wait panel, created on first use and cached in a shared static field
 * so that later activations reuse the same instance.
 */
namespace Game.Bussiness
{
    public class BattleWaitPanel : BaseView
    {
        public BattleWaitPanel()
        {
            this.SetAsset("Prefabs/UI/battle/battle_wait_panel.prefab", AssetType.Prefab);
            this.SetParent(UIDefine.canvasRoot);
        }

        protected override void OnSetViewType()
        {
            this.SetViewType(UIDefine.ViewType.Panel);
            this.SetModuleName("Battle");
        }

        /// <summary>
        /// Passing false before any panel exists does nothing, and passing true creates the panel
        /// only when none is cached yet.
        /// </summary>
        public static void Active(bool flag)
        {
            if (flag && BattleDefine.waitPanel != null)
            {
                BattleDefine.waitPanel.Show();
            }
            else if (flag && BattleDefine.waitPanel == null)
            {
                // The new instance is stored before Show so that later calls find it and reuse it
                // instead of building another.
                BattleDefine.waitPanel = new BattleWaitPanel();
                BattleDefine.waitPanel.Show();
            }
            else if (!flag && BattleDefine.waitPanel != null)
            {
                BattleDefine.waitPanel.Hide();
            }
        }

        protected override void OnShow(object args = null)
        {
        }
    }
}
