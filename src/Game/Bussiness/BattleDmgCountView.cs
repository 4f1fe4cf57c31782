/*
 * Drives the in-battle live damage panel: two columns of bars, one bar per unit of group 1 on the
 * left and group 2 on the right, that slide and fade in when the count button is toggled.
 * OnCacheObject builds the twelve bar items once from a hidden template. OnShow resets visibility
 * and picks the blue/red side layout. OnBeginRunLogic fills the slots from the battle's hero lists
 * and maps each base id to its slot. RefreshHeroDmgItem then reads the damage totals, sorts each
 * side, scales the bars against the larger top value and reorders the slots; it runs when the
 * slots are filled, when the panel opens, and from RefreshHeroDmg as time accumulates.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Game.Bussiness;
using Game.BussinessData;
using Game.Logic;

namespace Game.Bussiness
{
    /// <summary>
    /// 战斗实时伤害界面
    /// </summary>
    public class BattleDmgCountView : BaseViewExtend
    {

        /// <summary>
        /// Root of the panel; its Canvas and width are read from it, and every other node below is
        /// looked up under it.
        /// </summary>
        RectTransform dmgCountNode;
        /// <summary>
        /// 控制伤害界面层级的容器面板
        /// </summary>
        private Canvas canvas;
        /// <summary>
        /// Panel width plus 10, captured once when objects are cached.
        /// </summary>
        float moveWidth;
        /// <summary>
        /// 英雄伤害模板
        /// </summary>
        GameObject heroDmgItemTemplate;

        RectTransform rightNode;
        
        RectTransform leftNode;
        
        /// <summary>
        /// Faded between 0 and 1 by the show/hide tween; OnShow starts both sides at 0.
        /// </summary>
        CanvasGroup rightNodeCanvasGroup;

        CanvasGroup leftNodeCanvasGroup;
       
        /// <summary>
        /// Share labels, shown only in cooperate battles, reading e.g. 34% and 66%.
        /// </summary>
        Text lblLeftPercent;
        Text lblRightPercent;
        RectTransform lblLeftBlueTitle;
        RectTransform lblLeftRedTitle;
        RectTransform lblRightBlueTitle;
        RectTransform lblRightRedTitle;
        /// <summary>
        /// 伤害数据
        /// </summary>

        List<DmgItem> leftDmgItems = new List<DmgItem>();
        List<DmgItem> rightDmgItems = new List<DmgItem>();
        /// <summary>
        /// Slot number (1 to 6) to the anchored Y of the left column's item holder of that number;
        /// both columns reuse these heights when RefreshHeroDmgItem reorders bars by rank.
        /// </summary>
        Dictionary<int, float> dicDmgItemIndexPosY = new Dictionary<int, float>();

        RectTransform leftBlueNode;
        RectTransform leftRedNode;
        RectTransform rightBlueNode;
        RectTransform rightRedNode;

        /// <summary>
        /// Toggle button; its bg sprite switches between battle_41 while closed and battle_42 while
        /// open.
        /// </summary>
        RectTransform btnDmgCount;
        Image imgDmgCount;
        /// <summary>
        /// Debug button that opens BattleLogPanel; hidden in OnCreate.
        /// </summary>
        RectTransform btnDebugDmgCount;
        Image imgDebugDmgCount;
        bool isShowDmgCount;

        /// <summary>
        /// Seconds accumulated by RefreshHeroDmg since the last timed refresh.
        /// </summary>
        float heroDmgRefreshWaitTime = 0.0f;

        /// <summary>
        /// True while the panel is toggled open; RefreshHeroDmg does nothing while it is false.
        /// </summary>
        bool isShowPanel;
        /// <summary>
        /// Set once UpdateRoleHeroList has filled the slots, so timed refreshes never run against
        /// empty base-id mappings.
        /// </summary>
        bool isInitItem;

        /// <summary>
        /// Running show/hide tween; destroyed before a new one starts and when the view hides.
        /// </summary>
        CSLeanBase showAnimation;

        /// <summary>
        /// Each side's unit list, extended with extra entries for a strategy unit or a defense so
        /// that RefreshHeroDmgItem reads their damage too; null until the first UpdateRoleHeroList.
        /// </summary>
        List<ScArenaHeroInfo> leftHeroList;
        List<ScArenaHeroInfo> rightHeroList;



        /// <summary>
        /// Base id to 0-based item slot on each side; if a base id appears twice, the later slot
        /// wins.
        /// </summary>
        Dictionary<int, int> dicLeftHeroIndex = new Dictionary<int, int>();
        Dictionary<int, int> dicRightHeroIndex = new Dictionary<int, int>();
        /// <summary>
        /// Damage rows rebuilt on each refresh and sorted by realDmgValue; cleared on hide.
        /// </summary>
        List<BattleResultRoundInfo> leftDmgData = new List<BattleResultRoundInfo>();
        List<BattleResultRoundInfo> rightDmgData = new List<BattleResultRoundInfo>();

        /// <summary>
        /// 英雄总伤害的刷新时间
        /// </summary>
        private int heroDmgRefreshTime;

        /// <summary>
        /// Designed column heights, restored whenever no defense row is added.
        /// </summary>
        float leftNodeHeight;
        float rightNodeHeight;

        public BattleDmgCountView(BaseView baseView) : base(baseView)
        {

        }

        /// <summary>
        /// Caches nodes and builds the twelve bar items; every other method here works through the
        /// references stored in this step.
        /// </summary>
        public override void OnCacheObject()
        {
            dmgCountNode = this.Find<RectTransform>("battle_run_node/dmg_count_node");
            canvas = dmgCountNode.GetComponent<Canvas>();

            moveWidth = dmgCountNode.sizeDelta.x + 10;

            heroDmgItemTemplate = dmgCountNode.FindNodeGameObject("hero_dmg_item_template");
            // The template itself stays hidden; only its clones are shown.
            heroDmgItemTemplate.SetSmartActive(false);

            leftNode = FindRectTransform(dmgCountNode, "left_node");
            rightNode = FindRectTransform(dmgCountNode, "right_node");
            leftNodeHeight = leftNode.sizeDelta.y;
            rightNodeHeight = rightNode.sizeDelta.y;

            rightNodeCanvasGroup = rightNode.GetCanvasGroupComponent();
            leftNodeCanvasGroup = leftNode.GetCanvasGroupComponent();


            lblLeftPercent = leftNode.FindTextComponent("lbl_percent");
            lblRightPercent = rightNode.FindTextComponent("lbl_percent");

            leftBlueNode = FindRectTransform(leftNode, "blue");
            leftRedNode = FindRectTransform(leftNode, "red");
            lblLeftBlueTitle = FindRectTransform(leftBlueNode, "lbl_title");
            lblLeftRedTitle = FindRectTransform(leftRedNode, "lbl_title");

            rightBlueNode = FindRectTransform(rightNode, "blue");
            rightRedNode = FindRectTransform(rightNode, "red");
            lblRightBlueTitle = FindRectTransform(rightBlueNode, "lbl_title");
            lblRightRedTitle = FindRectTransform(rightRedNode, "lbl_title");

            // Items 1-6 go under the left column's item1..item6 holders and 7-12 under the right
            // column's, so i - 6 maps item 7 to item1 on the right.
            for (int i = 1; i <= 12; i++)
            {
                DmgItem item = new DmgItem();

                item.obj = GameObject.Instantiate(heroDmgItemTemplate);
                item.transform = (RectTransform)item.obj.transform;
                if (i <= 6)
                {
                    item.parent = FindRectTransform(dmgCountNode, $"left_node/hero_dmg_items/item{i}");
                    item.transform.SetParentNormalized(item.parent);
                }
                else
                {
                    item.parent = FindRectTransform(dmgCountNode, $"right_node/hero_dmg_items/item{i - 6}");
                    item.transform.SetParentNormalized(item.parent);
                }


                item.heroBg = (item.transform).GetNodeImageComponent("item_node/bg");
                item.heroIcon = (item.transform).GetNodeImageComponent("item_node/icon");
                item.imgDmg = (item.transform).GetNodeImageComponent("img_dmg");
                item.lblName = (item.transform).FindTextComponent("lbl_name");
                item.lblNameOutline = (item.transform).GetNodeOutlineExComponent("lbl_name");
                item.lblValue = (item.transform).FindTextComponent("lbl_value");
                // Only left holders record their Y, keyed 1..6; a missing holder is logged and
                // leaves no entry for that slot.
                if (i <= 6)
                {
                    leftDmgItems.Add(item);
                    if (item.parent != null)
                    {
                        dicDmgItemIndexPosY[i] = item.parent.anchoredPosition.y;
                    }
                    else
                    {
                        PrintUtils.LogErrorFormat("无法找到item.parent.{0}", i);
                    }
                }
                else
                {
                    rightDmgItems.Add(item);

                }
            }

            btnDmgCount = FindRectTransform(dmgCountNode, "btn_dmg_count");
            imgDmgCount = btnDmgCount.GetNodeImageComponent("bg");
            btnDebugDmgCount = FindRectTransform(dmgCountNode, "btn_debug_dmg_count");
            imgDebugDmgCount = btnDebugDmgCount.GetNodeImageComponent("bg");

        }

        public override void OnBindListener()
        {
            btnDmgCount.GetButtonComponent().SetClick(OnDmgCountClicked);
            btnDebugDmgCount.GetButtonComponent().SetClick(OnDebugDmgCountClicked);
            
        }
        public override void OnBindEvent()
        {
            // Subscribes the handlers so events raised elsewhere can reset the debug icon, show or
            // hide the toggle button, and start filling slots when battle logic begins.
            BindEvent(ResetDebugDmgCountImage);
            BindEvent<bool>(SetDmgCountButtonVisible);
            BindEvent(OnBeginRunLogic);
        }
        public override void OnCreate()
        {
            btnDebugDmgCount.SetSmartActive(false);
        }
        /// <summary>
        /// Returns the panel to its closed state on every show: both columns hidden at alpha 0,
        /// toggle icon closed and the refresh timer reset.
        /// </summary>
        public override void OnShow(object args)
        {
            isShowDmgCount = true;
            heroDmgRefreshWaitTime = 0.0f;
            isShowPanel = false;
            rightNodeCanvasGroup.alpha = 0;
            leftNodeCanvasGroup.alpha = 0;
            rightNode.SetSmartActive(false);
            leftNode.SetSmartActive(false);
            imgDmgCount.SetSpriteSameAtlas("battle_41");
            // Watching a battle puts the panel on sorting order 32002, far above the 11 used in
            // normal play.
            canvas.sortingOrder = BattleDefine.isWatchBattle ? 32002 : 11;
            lblLeftPercent.SetSmartActive(battleProxy.IsCooperate());
            lblRightPercent.SetSmartActive(battleProxy.IsCooperate());
            // Cooperate battles move the titles to x -76.19 to leave room for the share label and
            // colour the sides by the local group: group 1 sees blue on the left, any other group
            // sees red on the left. Other modes show blue left and red right with titles at x 0.
            if (battleProxy.IsCooperate())
            {
                lblLeftBlueTitle.SetAnchoredPositionX(-76.19f);
                lblLeftRedTitle.SetAnchoredPositionX(-76.19f);
                lblRightBlueTitle.SetAnchoredPositionX(-76.19f);
                lblRightRedTitle.SetAnchoredPositionX(-76.19f);
                if (battlePvpProxy.groupIndex == 1)
                {
                    leftBlueNode.SetSmartActive(true);
                    leftRedNode.SetSmartActive(false);
                    rightBlueNode.SetSmartActive(false);
                    rightRedNode.SetSmartActive(true);

                }
                else
                {
                    leftBlueNode.SetSmartActive(false);
                    leftRedNode.SetSmartActive(true);
                    rightBlueNode.SetSmartActive(true);
                    rightRedNode.SetSmartActive(false);
                }
            }
            else
            {
                lblLeftBlueTitle.SetAnchoredPositionX(0);
                lblLeftRedTitle.SetAnchoredPositionX(0);
                lblRightBlueTitle.SetAnchoredPositionX(0);
                lblRightRedTitle.SetAnchoredPositionX(0);
                leftBlueNode.SetSmartActive(true);
                leftRedNode.SetSmartActive(false);
                rightBlueNode.SetSmartActive(false);
                rightRedNode.SetSmartActive(true);
            }
            // The root is activated only after both columns have been hidden and zeroed, so
            // nothing flashes before the first toggle.
            dmgCountNode.SetSmartActive(true);
        }
        public override void OnHide()
        {
            // Brings back the toggle button that SetDmgCountButtonVisible may have hidden and
            // stops any running tween before the data is cleared.
            SetDmgCountButtonVisible(true);
            if (showAnimation != null)
            {
                showAnimation.Destroy();
                showAnimation = null;
            }
            leftDmgData.Clear();
            rightDmgData.Clear();
        }

        /// <summary>
        /// Runs when battle logic begins: fills the slots first, then raises ShakePrepareView if
        /// battleCtrl.CheckMonsterConfig() holds.
        /// </summary>
        private void OnBeginRunLogic()
        {
            UpdateRoleHeroList();
            if (battleCtrl.CheckMonsterConfig())
            {
                NotifyEvent("ShakePrepareView");
            }
        }

        /// <summary>
        /// 更新双方英雄列表
        /// </summary>
        private void UpdateRoleHeroList()
        {
            // Fills a slot from hero config: quality background, a half-length icon chosen by
            // BattleUtils.GetHeroIconId for that group, and the name.
            void UpdateHeroDmgItem(DmgItem eachItem, int baseId,int groupIndex)
            {
                HeroInfo heroConfig = DT.HeroData.data_get_base[baseId];
                eachItem.heroBg.SetSpriteSameAtlas(KvData.HeroQualityItemBg[heroConfig.quality]);
                var heroIconId = BattleUtils.GetHeroIconId(baseId, groupIndex);
                SetSprite(eachItem.heroIcon, string.Format("Textures/Icon/Single/hero_half_draw/{0}.png", heroIconId));
                eachItem.lblName.text = heroConfig.name;
                eachItem.obj.SetSmartActive(true);
            }
            // Fills a slot for the wall defense with quality background 8, the default defense
            // icon and a localized name.
            void UpdateDefenseDmgItem(DmgItem eachItem)
            {
                eachItem.heroBg.SetSpriteSameAtlas(KvData.HeroQualityItemBg[8]);
                SetSprite(eachItem.heroIcon, string.Format("Textures/Icon/Single/defense_icon/{0}.png", KvData.DefaultDefenseIconId));
                eachItem.lblName.text = T.TI18N("城墙机关");
                eachItem.obj.SetSmartActive(true);
            }


            int group1 = 1;//左边是蓝方
            int group2 = 2;//右边是红方
            leftHeroList = CloneUtils.Copytab<ScArenaHeroInfo>(battlePvpProxy.roleHeroList[group1]);
            rightHeroList = CloneUtils.Copytab<ScArenaHeroInfo>(battlePvpProxy.roleHeroList[group2]);

            // Mappings are rebuilt from scratch so base ids from an earlier battle can't point at
            // slots.
            this.dicLeftHeroIndex.Clear();
            this.dicRightHeroIndex.Clear();

            // Slot i shows the i-th hero and slots past the list end are hidden; with 4 heroes,
            // slots 0-3 show and 4-5 hide.
            for (int i = 0; i < leftDmgItems.Count; i++)
            {
                DmgItem eachItem = leftDmgItems[i];
                if (leftHeroList.Count > i)
                {
                    var eachHeroInfo = leftHeroList[i];
                    int baseId = eachHeroInfo.base_id;
                    UpdateHeroDmgItem(eachItem, baseId, group1);
                    eachItem.obj.SetSmartActive(true);
                    dicLeftHeroIndex[baseId] = i;
                }
                else
                {
                    eachItem.obj.SetSmartActive(false);
                }
            }
            for (int i = 0; i < rightDmgItems.Count; i++)
            {
                DmgItem eachItem = rightDmgItems[i];
                if (rightHeroList.Count > i)
                {
                    var eachHeroInfo = rightHeroList[i];
                    int baseId = eachHeroInfo.base_id;
                    UpdateHeroDmgItem(eachItem, baseId, group2);
                    eachItem.obj.SetSmartActive(true);
                    dicRightHeroIndex[baseId] = i;
                }
                else
                {
                    eachItem.obj.SetSmartActive(false);
                }
            }

            // A strategy unit that can attack takes the next slot after the heroes, e.g. slot 4
            // after 4 heroes, and is appended to the list so its damage is looked up like a
            // hero's.
            var leftStrategyEntity = battleChessProxy.GetRoleStrategyEntity(group1);
            if (leftStrategyEntity != null && leftStrategyEntity.GetEntityData().canAtk)
            {
                int index = leftHeroList.Count;
                var baseId = leftStrategyEntity.entityData.baseId;
                var eachStrategyConfig = DT.StrategyUnitData.data_strategy_unit[baseId];;
                var eachItem = leftDmgItems[index];
                eachItem.heroBg.SetSpriteSameAtlas(KvData.HeroQualityItemBg[8]);
                SetSprite(eachItem.heroIcon, string.Format("Textures/Icon/Single/hero_half_draw/{0}.png", eachStrategyConfig.icon));
                eachItem.lblName.text = eachStrategyConfig.name;
                eachItem.obj.SetSmartActive(true);
                dicLeftHeroIndex[baseId] = index;
                leftHeroList.Add(new ScArenaHeroInfo() { base_id = baseId });
            }

            var rightStrategyEntity = battleChessProxy.GetRoleStrategyEntity(group2);
            if (rightStrategyEntity != null && rightStrategyEntity.GetEntityData().canAtk)
            {
                int index = rightHeroList.Count;
                var baseId = rightStrategyEntity.entityData.baseId;
                var eachStrategyConfig = DT.StrategyUnitData.data_strategy_unit[baseId];
                var eachItem = rightDmgItems[index];
                eachItem.heroBg.SetSpriteSameAtlas(KvData.HeroQualityItemBg[8]);
                SetSprite(eachItem.heroIcon, string.Format("Textures/Icon/Single/hero_half_draw/{0}.png", eachStrategyConfig.icon));
                eachItem.lblName.text = eachStrategyConfig.name;
                eachItem.obj.SetSmartActive(true);
                dicRightHeroIndex[baseId] = index;
                rightHeroList.Add(new ScArenaHeroInfo() { base_id = baseId });
            }

            // Defense rows are added only when a defense exists and IS_DEBUG is set; each side
            // with rampart skill data gets one row keyed by defaultDefenseId in its next free
            // slot, and both columns grow by 57 to fit it.
            if (battleEnterCtrl.isExistDefense&&DebugUtils.IS_DEBUG)
            {
                //存在机关的一方，需要展示出来。
                int defaultDefenseId = battleEnterCtrl.defaultDefenseId;
                var leftDefenseData = battlePvpProxy.dicGroupIndexRampartAllSkillDatas[group1];
                var rightDefenseData = battlePvpProxy.dicGroupIndexRampartAllSkillDatas[group2];
                if (leftDefenseData.Count > 0)
                {
                    int index = leftHeroList.Count;
                    var eachItem = leftDmgItems[index];
                    UpdateDefenseDmgItem(eachItem);
                    dicLeftHeroIndex[defaultDefenseId] = index;
                    leftHeroList.Add(new ScArenaHeroInfo() { base_id = defaultDefenseId });
                }
                if (rightDefenseData.Count > 0)
                {
                    int index = rightHeroList.Count;

                    var eachItem = rightDmgItems[index];
                    UpdateDefenseDmgItem(eachItem);
                    dicRightHeroIndex[defaultDefenseId] = index;
                    rightHeroList.Add(new ScArenaHeroInfo() { base_id = defaultDefenseId });
                }
                //此时调整大小,增加机关占的高度
                int deltaHeight = 57;
                leftNode.SetSizeDeltaHeight(leftNodeHeight + deltaHeight);
                rightNode.SetSizeDeltaHeight(rightNodeHeight + deltaHeight);
            }
            else
            {
                // Otherwise heights go back to the cached design values, undoing any growth from
                // an earlier battle.
                leftNode.SetSizeDeltaHeight(leftNodeHeight);
                rightNode.SetSizeDeltaHeight(rightNodeHeight);
            }

            // Marks the slots ready for timed refreshes and draws the first values at once.
            isInitItem = true;
            RefreshHeroDmgItem();
        }
        /// <summary>
        /// Timed refresh, fed with the elapsed delta: skipped while the panel is closed or not yet
        /// filled, otherwise waits until the accumulated time reaches heroDmgRefreshTime, then
        /// resets the counter to 0 (any overshoot is dropped) and redraws.
        /// </summary>
        public void RefreshHeroDmg(float delta)
        {
            if (!isShowPanel)
            {
                return;
            }

            if (!isInitItem)
            {
                return;
            }
            heroDmgRefreshWaitTime += delta;
            if (heroDmgRefreshWaitTime < heroDmgRefreshTime)
            {
                return;
            }
            heroDmgRefreshWaitTime = 0.0f;

            RefreshHeroDmgItem();
        }
        /// <summary>
        /// Rebuilds each side's rows from battleResultProxy.dicHeroAllDmg and redraws values, bar
        /// fills, order and shares; returns at once before the first UpdateRoleHeroList.
        /// </summary>
        private void RefreshHeroDmgItem()
        {
            if (leftHeroList == null)
            {
                return;
            }

            leftDmgData.Clear();
            rightDmgData.Clear();

            int group1 = 1;//左边是蓝方
            int group2 = 2;//右边是红方

            var testLeftGroupIndex1 = CloneUtils.Copytab(battleResultProxy.dicHeroAllDmg[group1]);
            foreach (var eachHeroInfo in leftHeroList)
            {
                int baseId = eachHeroInfo.base_id;
                // A unit with no recorded damage gets a zero row, except the defense id, whose
                // values come from that group's defense totals.
                if (!testLeftGroupIndex1.TryGetValue(baseId, out var dmgData))
                {
                    if (baseId == battleEnterCtrl.defaultDefenseId)
                    {
                        dmgData = new BattleResultRoundInfo()
                        {
                            baseId = baseId,
                            dmgValue = battleResultProxy.dicGroupIndexDefenseTotalDmg[group1],
                            realDmgValue = battleResultProxy.dicGroupIndexDefenseRealTotalDmg[group1]
                        };
                    }
                    else
                    {
                        dmgData = new BattleResultRoundInfo()
                        {
                            baseId = baseId,
                            dmgValue = 0,
                            realDmgValue = 0
                        };
                    }
                }
                leftDmgData.Add(dmgData);
            }
            var testLeftGroupIndex2 = CloneUtils.Copytab(battleResultProxy.dicHeroAllDmg[group2]);
            foreach (var eachHeroInfo in rightHeroList)
            {
                int baseId = eachHeroInfo.base_id;
                if (!testLeftGroupIndex2.TryGetValue(baseId, out var dmgData))
                {
                    if (baseId == battleEnterCtrl.defaultDefenseId)
                    {
                        dmgData = new BattleResultRoundInfo()
                        {
                            baseId = baseId,
                            dmgValue = battleResultProxy.dicGroupIndexDefenseTotalDmg[group2],
                            realDmgValue = battleResultProxy.dicGroupIndexDefenseRealTotalDmg[group2]
                        };
                    }
                    else
                    {
                        dmgData = new BattleResultRoundInfo()
                        {
                            baseId = baseId,
                            dmgValue = 0,
                            realDmgValue = 0
                        };
                    }
                }
                rightDmgData.Add(dmgData);
            }

            // After sorting, index 0 supplies the bar scale below and row i is drawn at rank slot
            // i + 1.
            leftDmgData.Sort(ContributionSorter);
            rightDmgData.Sort(ContributionSorter);

            // Each side's first value is clamped to at least 1 so the divisor is never 0, and the
            // larger becomes the shared scale; e.g. left 5000 and right 2000 give max 5000, so a
            // left row of 2500 fills 0.5 and the right 2000 fills 0.4.
            var left = leftDmgData.Count > 0 ? leftDmgData[0].realDmgValue : 0;
            var right = rightDmgData.Count > 0 ? rightDmgData[0].realDmgValue : 0;
            left = Math.Max(left, 1);
            right = Math.Max(right, 1);
            long max = left > right ? left : right;
            long totalLeft = 0;
            long totalRight = 0;
            for (int i = 0; i < leftDmgData.Count; i++)
            {
                BattleResultRoundInfo dmgData = leftDmgData[i];
                // The row's base id finds its item, then the item's holder moves to the Y of rank
                // slot i + 1, so bars reorder by damage while each item keeps showing the same
                // unit.
                int index = dicLeftHeroIndex[dmgData.baseId];
                var eachHeroInfo = leftDmgItems[index];
                if (eachHeroInfo != null)
                {
                    eachHeroInfo.lblValue.text = StringUtils.ToNumberOfBattleThousand(dmgData.realDmgValue, true);
                    eachHeroInfo.imgDmg.fillAmount = dmgData.realDmgValue / (float)max;
                    UIUtils.SetAnchoredPositionY(eachHeroInfo.parent, dicDmgItemIndexPosY[i + 1]);
                    totalLeft += dmgData.realDmgValue;
                }
            }
            for (int i = 0; i < rightDmgData.Count; i++)
            {
                BattleResultRoundInfo dmgData = rightDmgData[i];
                int index = dicRightHeroIndex[dmgData.baseId];
                // Right rows skip any slot index at or past the item count instead of reading it.
                if (rightDmgItems.Count > index)
                {
                    var eachHeroInfo = rightDmgItems[index];
                    eachHeroInfo.lblValue.text = StringUtils.ToNumberOfBattleThousand(dmgData.realDmgValue, true);
                    eachHeroInfo.imgDmg.fillAmount = dmgData.realDmgValue * 1.0f / max;
                    UIUtils.SetAnchoredPositionY(eachHeroInfo.parent, dicDmgItemIndexPosY[i + 1]);
                    totalRight += dmgData.realDmgValue;
                }
            }
            // The left share is rounded up and the right is the remainder, so both sum to 100;
            // e.g. 1000 vs 2000 gives ceil(33.33) = 34% and 66%. With no damage on either side
            // both read 0%.
            if (battleProxy.IsCooperate())
            {
                if (totalLeft == 0 && totalRight == 0)
                {
                    lblLeftPercent.text = "0%";
                    lblRightPercent.text = "0%";
                    return;
                }
                double left1 = Math.Ceiling((100.0f * totalLeft / (totalLeft + totalRight)));
                double right1 = 100 - left1;
                lblLeftPercent.text = left1+ "%";
                lblRightPercent.text = right1 + "%";
            }
            
        }

        /// <summary>
        /// Comparison for List.Sort on realDmgValue through AlgoUtils.SortBigThan.
        /// </summary>
        static int ContributionSorter(BattleResultRoundInfo a, BattleResultRoundInfo b)
        {
            return AlgoUtils.SortBigThan(a.realDmgValue, b.realDmgValue);
        }

        private void OnDmgCountClicked()
        {
            ChangeDmgViewActive();
        }
        /// <summary>
        /// Toggles the panel: flips isShowPanel, kills any running tween and animates both columns
        /// over 0.3 s.
        /// </summary>
        private void ChangeDmgViewActive()
        {
            bool targetActive = !isShowPanel;
            isShowPanel = targetActive;
            if (showAnimation != null)
            {
                showAnimation.Destroy();
                showAnimation = null;
            }
            float targetX = 0;
            float showX = 0;
            //初始化界面.
            float targetAlpha = 0;
            // Opening first redraws (passing 1 s to RefreshHeroDmg, which adds to the timer), then
            // snaps left to x 22 and right to x 0 before tweening left to 120 in single battles or
            // 95.6 otherwise and right to -16.5; single battles keep the right column hidden.
            if (targetActive)
            {
                imgDmgCount.SetSpriteSameAtlas("battle_42");
                RefreshHeroDmg(1.0f);
                targetX = battleProxy.IsSingle()?120: 95.6f;
                showX = -16.5f;
                targetAlpha = 1;
                UIUtils.SetAnchoredPositionX(leftNode, 22);
                UIUtils.SetAnchoredPositionX(rightNode, 0);
                rightNode.SetSmartActive(!battleProxy.IsSingle());
                leftNode.SetSmartActive(true);
            }
            else
            {
                // Closing slides left back to 22 and right to 0 while fading both out.
                imgDmgCount.SetSpriteSameAtlas("battle_41");
                targetX = 22;
                showX = 0;
                targetAlpha = 0;

            }
            //动画,动画的时间是0.3s
            float totalSec = 0.3f;
            CSMoveAnchorXTween rightTween = new CSMoveAnchorXTween(rightNode, showX, totalSec);
            rightTween.SetEase(LeanTweenType.easeOutQuad);
            CSMoveAnchorXTween leftTween = new CSMoveAnchorXTween(leftNode, targetX, totalSec);
            leftTween.SetEase(LeanTweenType.easeOutQuad);

            CSToCanvasGroupAlphaTween rightGroupTween = new CSToCanvasGroupAlphaTween(rightNodeCanvasGroup, targetAlpha, totalSec);
            rightGroupTween.SetEase(LeanTweenType.easeOutQuad);
            CSToCanvasGroupAlphaTween leftGroupTween = new CSToCanvasGroupAlphaTween(leftNodeCanvasGroup, targetAlpha, totalSec);
            leftGroupTween.SetEase(LeanTweenType.easeOutQuad);

            // The delay runs alongside the tweens so the callback fires as the 0.3 s fade ends,
            // deactivating the columns only when this toggle closed them; targetActive is captured
            // per toggle.
            CSDelayTween delayTween = new CSDelayTween(totalSec);
            CSCallBackTween callBackTween = new CSCallBackTween(() => 
            {
                if (!targetActive)
                {
                    rightNode.SetSmartActive(false);
                    leftNode.SetSmartActive(false);
                }
            });
            CSSequenceTween sequenceTween = new CSSequenceTween(delayTween, callBackTween);

            showAnimation = new CSParallelTween(rightTween, leftTween, rightGroupTween, leftGroupTween, sequenceTween);
            showAnimation.Play();
        }
        /// <summary>
        /// Marks the debug icon active and opens the log panel; the bound ResetDebugDmgCountImage
        /// event restores the icon.
        /// </summary>
        private void OnDebugDmgCountClicked()
        {
            imgDebugDmgCount.SetSpriteSameAtlas("battle_42");
            ViewManager.Instance.OpenView("BattleLogPanel");
        }
        private void ResetDebugDmgCountImage()
        {
            imgDebugDmgCount.SetSpriteSameAtlas("battle_41");
        }

        private void SetDmgCountButtonVisible(bool flag)
        {
            btnDmgCount.SetSmartActive(flag);
        }

    }

}
