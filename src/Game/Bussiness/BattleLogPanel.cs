/*
 * Shows the current battle side's damage log as a scrolling list of per-wave BattleLogItem cells
 * and pauses the PvP battle while open. The constructor fetches the controller and proxy.
 * OnCacheObject finds the scroll nodes, and OnCreate builds the loop from them. Each OnShow pauses
 * the battle and copies the current side's wave entries from BattleResultProxy.aryHeroGateDmgs
 * into dataList. The loop calls LoopCallback for its cells, which forwards each wave dictionary to
 * BattleLogItem.UpdateData. The "panel" button resumes the battle before closing, and __delete
 * releases the loop and raises ResetDebugDmgCountImage.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace Game.Bussiness
{
    public class BattleLogPanel : BaseView
    {
        private BattlePvpCtrl battlePvpCtrl;
        private BattleResultProxy battleResultProxy;

        private LoopScrollView<BattleLogItem> loop;
        /// <summary>
        /// One dictionary per wave, in the proxy's order; the list index doubles as the row index.
        /// </summary>
        private List<Dictionary<int, BattleResultHeroDmgData>> dataList;

        private RectTransform main;
        private RectTransform scroll;
        private RectTransform scrollContent;

        private GameObject itemClone;

        public BattleLogPanel()
        {
            SetModuleName("Battle");
            SetAsset("Prefabs/UI/battle/battle_log_panel.prefab", AssetType.Prefab);
            SetParent(WindowManager.Instance.GetTopCanvas().transform);

            // Both fields are still null during construction, so each is always fetched from
            // Facade.
            this.battlePvpCtrl = battlePvpCtrl ?? Facade.GetCtrl<BattlePvpCtrl>();
            this.battleResultProxy = battleResultProxy ?? Facade.GetProxy<BattleResultProxy>();
        }

        protected override void OnSetViewType()
        {
            SetViewType(UIDefine.ViewType.Panel);
        }

        protected override void __delete()
        {
            if (loop != null)
            {
                loop.DeleteMe();
                loop = null;
            }

            // Raised on every deletion, after the loop has been released.
            NotifyEvent("ResetDebugDmgCountImage");

            base.__delete();
        }

        protected override void OnCacheObject()
        {
            this.main = FindRectTransform("Main");
            this.scroll = FindRectTransform(main, "Scroll");
            this.scrollContent = FindRectTransform(scroll, "ContentPanel");
            this.itemClone = FindRectTransform(main, "itemClone").gameObject;
            ToLuaShortcut.SetSmartActive(itemClone, false);
        }

        protected override void OnBindListener()
        {
            Find("panel").GetComponent<Button>()
                .SetClick(OnCloseClick);
        }

        protected override void OnBindEvent()
        {
        }

        protected override void OnCreate()
        {
            CreateLoop();
        }

        protected override void OnShow(object args)
        {
            // Pauses the battle on each showing; OnCloseClick resumes it.
            battlePvpCtrl.PauseBattle(true);
            RefreshData();
        }

        private void OnCloseClick()
        {
            // Resumes the battle before the view is closed.
            battlePvpCtrl.PauseBattle(false);
            ViewManager.Instance.CloseView(nameof(BattleLogPanel));
        }

        protected override void OnHide()
        {
        }

        private void RefreshData()
        {
            if (loop == null)
            {
                return;
            }

            dataList = new List<Dictionary<int, BattleResultHeroDmgData>>();
            // The side index selects which side's wave list is shown. Entries are copied into a
            // new list, but the dictionaries themselves are shared with the proxy.
            var sideIndex = MultiPlayer.Instance.CurrentSideGroupIndex();
            foreach (var data in battleResultProxy.aryHeroGateDmgs[sideIndex])
            {
                dataList.Add(data);
            }

            loop.SetMaxCount(dataList.Count);
            loop.ResetLoop();
            loop.StartLoop();
            // JumpIndex is given the count, one past the last index, so the view targets the end
            // of the list; with 6 waves it jumps to 6.
            loop.JumpIndex(dataList.Count);
        }

        private void CreateLoop()
        {
            if (loop != null)
            {
                return;
            }

            LoopScrollViewSetting<BattleLogItem> settings = new LoopScrollViewSetting<BattleLogItem>();
            settings.targetSelf = this;
            settings.root = scroll;
            settings.startCorner = StartCorner.top;
            settings.paddingLeft = 0;
            settings.paddingTop = 0;
            settings.spacingX = 0;
            settings.spacingY = 10;
            settings.cellSizeX = 596;
            settings.cellSizeY = 118;
            // Same one-column, 596 by 118 cell layout with 10-unit row spacing as the attribute
            // panel's loop.
            settings.constraintCount = 1;
            settings.template = itemClone;
            settings.content = scrollContent;
            settings.callback = LoopCallback;

            loop = LoopScrollView<BattleLogItem>.Create(settings);
        }

        private void LoopCallback(BattleLogItem item, int index)
        {
            // Only indexes inside dataList are filled; other cells are left as they are.
            if (index < dataList.Count)
            {
                // The row index serves both as the wave label and as the parity that picks the
                // background alpha.
                item.UpdateData(index, dataList[index]);
            }
        }

        public void dummy()
        {
        }
    }
}
