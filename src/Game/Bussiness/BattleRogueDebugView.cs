/*
 * Debug panel for picking rogue entries by hand during a battle and then applying them. Opening it
 * through the bound event backs up the rogue controller's current use data, points the selection
 * dictionary at that live data, pauses the battle and draws two lists: the pickable pool and the
 * picks so far. Each accepted pick raises a count in the live dictionary and appends a record to
 * aryUseRogue. Reset restores the backup; finish also restores the backup, then replays every
 * record through UseRogue and resumes the battle. Rows in both lists are pooled GameObjects,
 * reused by position and destroyed only on delete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Bussiness
{
    public class BattleRogueDebugView : BaseViewExtend
    {
        /// <summary>
        /// Deep copy of the use data as it stood when the panel opened. It is only ever copied
        /// from, so reset and finish can each restore the same starting state.
        /// </summary>
        private Dictionary<int, RogueUseElement> dicUseRogueDataBackup;
        private List<BattleRogueItem> rogueItems = new List<BattleRogueItem>();
        private List<BattleRogueItem> selectRogueItems = new List<BattleRogueItem>();
        /// <summary>
        /// This is the same dictionary object as battleRogueCtrl.dicUseRogueData, not a copy, so
        /// counts changed here are visible to the controller until finish swaps in the backup.
        /// </summary>
        private Dictionary<int, RogueUseElement> dicRogueSelectData;
        /// <summary>
        /// Ordered log of single picks, each holding a rogue id and a pool index; finish replays
        /// them in this order.
        /// </summary>
        private List<BattleDebugUseRogue> aryUseRogue = new List<BattleDebugUseRogue>();

        private RectTransform rogueDebugNode;
        private RectTransform scrRogue;
        private RectTransform rogueCentent;
        private GameObject rogueItemTemplate;
        private RectTransform scrSelectRogue;
        private RectTransform selectRogueCentent;
        private GameObject selectRogueItemTemplate;

        public BattleRogueDebugView(BaseView baseView) : base(baseView)
        {

        }

        /// <summary>
        /// Destroys the instantiated rows of both lists; the row templates are not destroyed.
        /// </summary>
        protected override void __delete()
        {
            base.__delete();

            foreach (var item in rogueItems)
            {
                GameObject.Destroy(item.obj);
            }
            foreach (var item in selectRogueItems)
            {
                GameObject.Destroy(item.obj);
            }

            rogueItems.Clear();
            selectRogueItems.Clear();
        }

        public override void OnCacheObject()
        {
            rogueDebugNode = FindRectTransform("debug_node/rogue_debug_node");
            scrRogue = FindRectTransform(rogueDebugNode, "scr_rogue");
            rogueCentent = FindRectTransform(scrRogue, "content");
            rogueItemTemplate = FindRectTransform(scrRogue, "item_template").gameObject;
            scrSelectRogue = FindRectTransform(rogueDebugNode, "scr_select_rogue");
            selectRogueCentent = FindRectTransform(scrSelectRogue, "content");
            selectRogueItemTemplate = FindRectTransform(scrSelectRogue, "item_template").gameObject;
        }

        public override void OnBindListener()
        {
            rogueDebugNode.GetNodeButtonComponent("btn_reset").SetClick(OnResetClicked);
            rogueDebugNode.GetNodeButtonComponent("btn_select_all").SetClick(OnSelectAllClicked);
            rogueDebugNode.GetNodeButtonComponent("btn_finish").SetClick(OnFinishClicked);

        }
        public override void OnBindEvent()
        {
            BindEvent(ShowRogueDebugView);
        }

        public override void OnShow(object args)
        {

        }
        public override void OnHide()
        {
            rogueDebugNode.SetSmartActive(false);
        }
        public void ShowRogueDebugView()
        {
            // The backup must be taken before any pick touches the live dictionary, because both
            // reset and finish rebuild from it.
            this.dicUseRogueDataBackup = CloneUtils.Copytab(battleRogueCtrl.dicUseRogueData);
            this.dicRogueSelectData = battleRogueCtrl.dicUseRogueData;
            // A fresh log is started each time the panel opens, so no record from an earlier
            // opening carries over.
            this.aryUseRogue = new List<BattleDebugUseRogue>();

            UpdateRogue();
            UpdateSelectRogue();

            rogueDebugNode.SetSmartActive(true);
            // The battle stays paused while picking; OnFinishClicked is where this view resumes
            // it.
            battlePvpCtrl.PauseBattle(true);
        }
        public void UpdateRogue()
        {
            // Every pooled row is hidden first, then rows are reused by position. Only the rows
            // filled in this pass are shown again, so leftover rows from a longer earlier list
            // stay hidden.
            foreach (var item in this.rogueItems)
            {
                item.obj.SetSmartActive(false);
            }
            int itemNum = 0;
            foreach (var elem in battleRogueCtrl.roguePoolData)
            {
                var rogueId = elem.rogueId;
                var cfg = battleRogueCtrl.GetRogueConfig(rogueId);
                // Entries that fail the precondition are skipped without taking a row. Row index i
                // therefore counts only passing entries, and OnSelectAllClicked counts the same
                // way.
                if (!battleRogueCtrl.CheckPreCondition(cfg))
                    continue;

                int i = itemNum;

                BattleRogueItem item = i < rogueItems.Count ? rogueItems[i] : null;
                if (item == null)
                {
                    item = new BattleRogueItem();
                    item.obj = GameObject.Instantiate(this.rogueItemTemplate);
                    item.transform = item.obj.GetComponent<RectTransform>();
                    item.transform.SetParentNormalizedScale(rogueCentent, 0.9f, 0.9f);
                    item.lblName = item.transform.Find("lbl_name").GetComponent<Text>();
                    item.lblNum = item.transform.Find("lbl_num").GetComponent<Text>();
                    item.btnAdd = item.transform.Find("btn_add").GetComponent<Button>();
                    item.imgIcon = item.transform.Find("img_icon").GetComponent<Image>();
                    item.lblDesc = item.transform.Find("lbl_desc").GetComponent<Text>();
                    rogueItems.Add(item);
                }
                item.rogueConfig = cfg;
                item.rogueIndex = elem.index;
                // The click handler receives the row position i, not the rogue id, and looks the
                // row up again in rogueItems.
                item.btnAdd.SetClick(ChangeRogueSelectNum, i, 1);

                if (cfg.hero_id != 0)
                {
                    var heroInfo = Game.BussinessData.DT.HeroData.data_get_base[cfg.hero_id];
                    SetSprite(item.imgIcon, $"Textures/Icon/Single/hero_half_draw/{heroInfo.icon}.png");
                }
                else
                {
                    // Writes the pool's id into the config object, because ChangeRogueSelectNum
                    // later reads the id back from rogueConfig.rogue_id.
                    cfg.rogue_id = rogueId;
                    if (cfg.icon == 0)
                        UnityEngine.Debug.LogErrorFormat("rogue icon不能为0[rogueId:{0}]", rogueId);
                    SetSprite(item.imgIcon, $"Textures/Icon/Single/battle_rogue_icon/{cfg.icon}.png");
                }
                item.lblName.text = cfg.name;

                RogueUseElement ruElem;
                int num = dicRogueSelectData.TryGetValue(rogueId, out ruElem) ? ruElem.num : 0;
                item.lblNum.text = "x" + num;
                // A row whose count has reached its select limit is greyed, e.g. a can_select_num
                // of 2 with a count of 2.
                if (num >= cfg.can_select_num)
                {
                    UIUtils.GreyAll(item.transform);
                }
                else
                {
                    UIUtils.NotGreyAll(item.transform);
                }
                var desc = battleRogueCtrl.GetDisposeRogueBattleInfoDesc(cfg);
                item.lblDesc.text = desc;
                item.obj.SetSmartActive(true);

                ++itemNum;
            }
            if (itemNum == 0)
            {
                this.rogueCentent.sizeDelta = new Vector2(this.rogueCentent.sizeDelta.x, 0);
            }
            else
            {
                // Content height comes from rows of three cells, each 350 high with no spacing.
                // For example, 7 entries give CeilToInt(7/3f) = 3 rows, so a height of 1050.
                var num = 3;
                var height = 350;
                var spaceHeight = 0;
                var height2 = (height + spaceHeight) * Mathf.CeilToInt((float)itemNum / num);
                this.rogueCentent.sizeDelta = new Vector2(this.rogueCentent.sizeDelta.x, height2);
            }
        }

        public void UpdateSelectRogue()
        {
            foreach (var item in this.selectRogueItems)
            {
                item.obj.SetSmartActive(false);
            }
            int itemNum = 0;
            // Lists every entry in the live dictionary, including counts that were already there
            // before the panel opened.
            foreach (var item in dicRogueSelectData)
            {
                var cfg = battleRogueCtrl.GetRogueConfig(item.Key);
                AssertExUtils.IsNotNull(cfg, "无法通过[{0}]找到rogueConfig", item.Key);
                int i = itemNum;

                BattleRogueItem sItem = i < this.selectRogueItems.Count ? this.selectRogueItems[i] : null;
                if (sItem == null)
                {
                    sItem = new BattleRogueItem();
                    sItem.obj = GameObject.Instantiate(selectRogueItemTemplate);
                    sItem.transform = sItem.obj.GetComponent<RectTransform>();
                    sItem.transform.SetParentNormalized(selectRogueCentent);
                    sItem.lblName = sItem.transform.Find("lbl_name").GetComponent<Text>();
                    sItem.lblDesc = sItem.transform.Find("lbl_desc").GetComponent<Text>();
                    sItem.lblNum = sItem.transform.Find("lbl_num").GetComponent<Text>();
                    this.selectRogueItems.Add(sItem);
                }
                sItem.lblName.text = cfg.name;
                var desc = battleRogueCtrl.GetDisposeRogueBattleInfoDesc(cfg);
                sItem.lblDesc.text = desc;

                var num = item.Value.num;
                sItem.lblNum.text = "x" + num;
                sItem.obj.SetSmartActive(true);

                ++itemNum;
            }
            if (itemNum == 0)
            {
                this.selectRogueCentent.sizeDelta = new Vector2(this.selectRogueCentent.sizeDelta.x, 0);
            }
            else
            {
                // One entry per row, 40 high plus 5 spacing, so 4 entries give 45 × 4 = 180.
                var num = 1;
                var height = 40;
                var spaceHeight = 5;
                var height2 = (height + spaceHeight) * Mathf.CeilToInt((float)itemNum / num);
                this.selectRogueCentent.sizeDelta = new Vector2(this.selectRogueCentent.sizeDelta.x, height2);
            }
        }

        /// <summary>
        /// Adds num picks to the row at index; a num of zero or less is ignored.
        /// </summary>
        public void ChangeRogueSelectNum(int index, int num)
        {
            if (num <= 0)
                return;
            var debugItem = rogueItems[index];
            var rogueId = debugItem.rogueConfig.rogue_id;
            RogueUseElement elem;
            if (dicRogueSelectData.TryGetValue(rogueId, out elem))
            {
                // The limit is checked against the count before adding. With a limit of 3 and a
                // count of 2, a pick of 1 brings the count to 3, and the next pick is refused with
                // a tip.
                if (elem.num >= debugItem.rogueConfig.can_select_num)
                {
                    NoticeManager.Instance.FloatTipsByString(T.TI18N("选择次数已达上限"));
                    return;
                }
                elem.num += num;
            }
            else
            {
                // A first pick creates the entry without a limit check and stores num as its
                // count.
                elem = new RogueUseElement();
                elem.rogueId = rogueId;
                elem.rogueIndex = debugItem.rogueIndex;
                elem.num = num;
                dicRogueSelectData[rogueId] = elem;
            }
            // Each accepted call adds one log record whatever num is. Both lists are then redrawn
            // so the counts and greying match.
            var debugUseRogueElem = new BattleDebugUseRogue();
            debugUseRogueElem.rogueId = rogueId;
            debugUseRogueElem.rogueIndex = debugItem.rogueIndex;
            aryUseRogue.Add(debugUseRogueElem);
            UpdateRogue();
            UpdateSelectRogue();
        }

        public void OnResetClicked()
        {
            // A new copy is made so the backup stays untouched for a later reset or finish. The
            // selection reference then points at the new live dictionary.
            battleRogueCtrl.dicUseRogueData = CloneUtils.Copytab(dicUseRogueDataBackup);
            dicRogueSelectData = battleRogueCtrl.dicUseRogueData;
            // The log is cleared as well, so picks undone by the reset are not replayed.
            aryUseRogue.Clear();
            UpdateRogue();
            UpdateSelectRogue();
        }

        public void OnSelectAllClicked()
        {
            // i advances only for entries that pass the precondition, matching the row order
            // UpdateRogue built, so each call targets the row for that entry. Rows already at
            // their limit show the tip and stay unchanged.
            int i = 0;
            foreach (var item in battleRogueCtrl.roguePoolData)
            {
                var rogueId = item.rogueId;
                var cfg = battleRogueCtrl.GetRogueConfig(rogueId);
                if (battleRogueCtrl.CheckPreCondition(cfg))
                {
                    ChangeRogueSelectNum(i, 1);
                    ++i;
                }
            }
        }

        public void OnFinishClicked()
        {
            var dicUseRogueDataCache = CloneUtils.Copytab(dicRogueSelectData);
            // The picked counts are wiped from the live dictionary, and the controller gets a
            // fresh copy of the backup. UseRogue below then starts from the state at opening and
            // applies the logged picks itself, rather than relying on the preview counts.
            dicRogueSelectData.Clear();

            battleRogueCtrl.dicUseRogueData = CloneUtils.Copytab(dicUseRogueDataBackup);

            foreach (var item in aryUseRogue)
            {
                // Each logged pick is applied one at a time, for the proxy's group index, in the
                // order the picks were made.
                battleRogueCtrl.UseRogue(item.rogueId, item.rogueIndex, battlePvpProxy.groupIndex, BattleDefine.UseRogueType.normal);
            }
            aryUseRogue.Clear();

            rogueDebugNode.SetSmartActive(false);
            battlePvpCtrl.PauseBattle(false);
        }

        /// <summary>
        /// One logged pick: the rogue id and its index in the rogue pool.
        /// </summary>
        private class BattleDebugUseRogue
        {
            public int rogueId;
            public int rogueIndex;
        }
    }
}
