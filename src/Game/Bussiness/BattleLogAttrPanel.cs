/*
 * Sets up a panel on the top canvas whose Main/Scroll hierarchy hosts a one-column looping list of
 * BattleLogItem cells, built from a hidden template. OnCacheObject finds the scroll nodes and the
 * template. CreateLoop needs those fields, so it must run after OnCacheObject, and OnCreate calls
 * it. OnShow then calls RefreshData, which does nothing until the loop exists. Clicking the
 * "panel" node closes the view by name, and __delete releases the loop.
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
    public class BattleLogAttrPanel : BaseView
    {
        /// <summary>
        /// Built once by CreateLoop and set back to null in __delete; RefreshData and CreateLoop
        /// both test it for null.
        /// </summary>
        private LoopScrollView<BattleLogItem> loop;
        /// <summary>
        /// Replaced with a new list on each refresh; LoopCallback checks indexes against its count.
        /// </summary>
        private List<Dictionary<string, int>> dataList;

        private RectTransform main;
        private RectTransform scroll;
        private RectTransform scrollContent;

        private GameObject itemClone;

        public BattleLogAttrPanel()
        {
            SetModuleName("Battle");
            SetAsset("Prefabs/UI/battle/battle_log_attr_panel.prefab", AssetType.Prefab);
            SetParent(WindowManager.Instance.GetTopCanvas().transform);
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
                // Clearing the field after DeleteMe lets RefreshData and CreateLoop treat the loop
                // as gone.
                loop = null;
            }

            base.__delete();
        }

        protected override void OnCacheObject()
        {
            this.main = FindRectTransform("Main");
            this.scroll = FindRectTransform(main, "Scroll");
            this.scrollContent = FindRectTransform(scroll, "ContentPanel");
            this.itemClone = FindRectTransform(main, "itemClone").gameObject;
            // The template node itself stays hidden; it is handed to the loop as
            // settings.template.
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
            RefreshData();
        }

        private void OnCloseClick()
        {
            // Closes the view registered under this panel's own name,
            // and does not resume the battle.
            ViewManager.Instance.CloseView(nameof(BattleLogAttrPanel));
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

            // A fresh list replaces the previous one, so no entries carry over from an earlier
            // showing.
            dataList = new List<Dictionary<string, int>>();

            // The row count is set before ResetLoop and StartLoop. JumpIndex is given Count, one
            // past the last index, to target the end of the list; with 5 entries it jumps to 5.
            loop.SetMaxCount(dataList.Count);
            loop.ResetLoop();
            loop.StartLoop();
            loop.JumpIndex(dataList.Count);
        }

        private void CreateLoop()
        {
            // Guard that makes CreateLoop safe to call more than once; an existing loop is kept.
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
            // One column of 596 by 118 cells with 10 units between rows and no padding, laid out
            // from the top.
            settings.constraintCount = 1;
            settings.template = itemClone;
            settings.content = scrollContent;
            settings.callback = LoopCallback;

            loop = LoopScrollView<BattleLogItem>.Create(settings);
        }

        private void LoopCallback(BattleLogItem item, int index)
        {
            // Only indexes below the current list count are handled.
            if (index < dataList.Count)
            {
            }
        }

        public void dummy()
        {
        }
    }
}
