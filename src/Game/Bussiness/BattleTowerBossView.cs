/*
 * Shows a boss introduction popup and pauses the battle while it is open. OnShow fills the
 * portrait, name and description from unit data for a fixed boss id and pauses BattlePvpCtrl. It
 * then decides whether a click may close the view at once, or only after a timer fires when the
 * data dictionary sets "needWait". A click on the root button closes the view through ViewManager,
 * and OnHide resumes the battle.
 */
using Game.BussinessData;
using Game.Logic;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Bussiness
{
    public class BattleTowerBossView : BaseView
    {
        TimerAction closeTimer;

        Image imgBoss;
        RectTransform bgNode;
        RectTransform bossDescNode;
        Text lblBossDesc;
        Text lblBossName;
        /// <summary>
        /// Gate for OnCloseClicked; OnShow sets it, or the wait timer's callback sets it later.
        /// </summary>
        private bool canClose = false;
        /// <summary>
        /// Once true, further clicks do not call CloseView again.
        /// </summary>
        private bool isPlayingCloseAnim = false;

        protected override void OnSetViewType()
        {
            this.SetAdaptMode(UIDefine.AdaptMode.limit);
            this.SetAsset("Prefabs/UI/battle/battle_tower_boss_view.prefab", AssetType.Prefab);
            this.SetParent(UIDefine.canvasRoot);
        }

        protected override void __delete()
        {
            // Removes a pending wait timer so its callback cannot run on a deleted view.
            if (closeTimer != null)
            {
                TimerManager.Instance.RemoveTimer(closeTimer);
                closeTimer = null;
            }
        }

        protected override void OnCacheObject()
        {
            imgBoss = CustomUnityUtils.GetNodeImageComponent(transform, "img_boss");
            bgNode = (RectTransform)transform.Find("desc_node/img_bg");
            bossDescNode = (RectTransform)transform.Find("desc_node");
            lblBossDesc = CustomUnityUtils.FindTextComponent(transform, "desc_node/img_bg/lbl_desc");
            lblBossName = CustomUnityUtils.FindTextComponent(transform, "desc_node/img_bg/lbl_desc/lbl_name");
        }

        protected override void OnBindListener()
        {
            global::ToLuaShortcut.SetClick(this.transform.GetComponent<Button>(), OnCloseClicked);
        }

        protected override void OnShow(object data = null)
        {
            // data is cast without a check, so it must be a Dictionary<string, object> or null.
            Dictionary<string, object> tempInfo = (Dictionary<string, object>)data;

            int bossId = 31001;
            UnitInfo m = DT.UnitData.data_unit_data[bossId];
            SetSprite(this.imgBoss, UtilsPath.GetSingleIcon("Textures/Icon/Single/unit_draw/{0}.png", m.icon));
            lblBossDesc.text = m.unit_desc;
            lblBossName.text = m.unit_name;

            Facade.GetCtrl<BattlePvpCtrl>().PauseBattle(true);

            if (ConfigUtils.GetParamBool(tempInfo, "needWait"))
            {
                canClose = false;
                // Drops any timer left from an earlier show before adding a new one, so only one
                // callback can unlock closing.
                if (closeTimer != null)
                {
                    TimerManager.Instance.RemoveTimer(closeTimer);
                    closeTimer = null;
                }
                closeTimer = TimerManager.Instance.AddTimer(1, 3.0f, delegate (object obj)
                {
                    this.canClose = true;
                });
            }
            else
            {
                canClose = true;
            }
        }

        protected override void OnHide()
        {
            Facade.GetCtrl<BattlePvpCtrl>().PauseBattle(false);
        }

        void OnCloseClicked()
        {
            // Clicks that arrive before canClose is true are ignored, not queued.
            if (!canClose)
            {
                return;
            }
            if (isPlayingCloseAnim == false)
            {
                isPlayingCloseAnim = true;
                ViewManager.Instance.CloseView(this.name);
            }
        }
    }
}
