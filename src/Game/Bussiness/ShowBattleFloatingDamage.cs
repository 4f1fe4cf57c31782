/*
 * Drives two tooltip panels over the battle grid. One describes the crit or attack-speed bonus of
 * a clicked platform and is positioned beside that platform on screen. The other lists the
 * rampart's damage reduction, shield and immunity count. OnCacheObject must run first, because
 * every handler uses the nodes and heights it caches. Crit tips arrive through an event, while the
 * rampart panel opens from its button unless the bool event has blocked it. Both panels share one
 * close button, and OnHide closes everything.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game.Bussiness
{
    /// <summary>
    /// Pair received with the crit-grid event. A Text equal to the crit label selects crit
    /// formatting; any other text is treated as attack speed.
    /// </summary>
    public class TextValueItem
    {
        public string Text;
        public int Value;
    }

    public class BattleGridNodeView : BaseViewExtend
    {
        // 城墙
        private bool isShowRampartTips = false;
        /// <summary>
        /// Cached by InitRampartTips and reused by UpdateRampartData, which does not query the
        /// proxy for it again.
        /// </summary>
        private int rampartReduceDamageValue;  // 城墙减少伤害
        /// <summary>
        /// Set through the bool event. ShowRampartTips does nothing while this is false, and OnShow
        /// turns it back on.
        /// </summary>
        private bool isCanShowRampartTips = true;
        private List<RampartAttrItem> rampartAttrItems = new List<RampartAttrItem>();
        
        // 暴击和攻速台子
        private List<CritGridTipItem> aryCritGridTipItems = new List<CritGridTipItem>();

        private RectTransform gridNodeParent;
        private RectTransform critGridTipsNode;
        private Button btnClose;
        private Text lblGridName;
        private RectTransform gridItemsNode;
        
        /// <summary>
        /// Panel height for a single row; ShowCritGridTips grows it by one itemHeight for each
        /// extra row.
        /// </summary>
        private float originCritGridTipsHeight;
        private float itemHeight;
        private float itemSpacing;
        
        private RectTransform rampartTipsNode;
        private float rampartTipsNodeHeight;
        private RectTransform rampartAttrItemsNode;
        private float rampartAttrItemsNodeHeight;
        private Button btnRampart;
        
        public BattleGridNodeView(BaseView baseView) : base(baseView)
        {
        }

        public override void OnCacheObject()
        {
            gridNodeParent = FindRectTransform("battle_run_node/grid_node_parent");
            critGridTipsNode = (RectTransform)gridNodeParent.Find("crit_grid_tips_node");
            btnClose = gridNodeParent.GetNodeButtonComponent("btn_grid_close");
            lblGridName = critGridTipsNode.Find("lbl_name").GetComponent<Text>();
            gridItemsNode = (RectTransform)critGridTipsNode.Find("items");
            
            // Exactly two rows exist, so at most two properties get a row.
            for (int i = 1; i <= 2; i++)
            {
                var item = new CritGridTipItem();
                item.transform = (RectTransform)gridItemsNode.Find(string.Format("item{0}", i));
                item.lblAttrName = item.transform.Find("lbl_attr_name").GetComponent<Text>();
                item.lblAttrValue = item.transform.Find("lbl_attr_value").GetComponent<Text>();
                aryCritGridTipItems.Add(item);
            }
            originCritGridTipsHeight = critGridTipsNode.sizeDelta.y;
            // Row height is read from the second row and used for both.
            itemHeight = aryCritGridTipItems[1].transform.sizeDelta.y;
            itemSpacing = gridItemsNode.GetComponent<VerticalLayoutGroup>().spacing;
            
            rampartTipsNode = (RectTransform) gridNodeParent.Find("rampart_tips_node");
            rampartTipsNodeHeight = rampartTipsNode.rect.height;
            rampartAttrItemsNode = (RectTransform) rampartTipsNode.Find("items");
            rampartAttrItemsNodeHeight = rampartAttrItemsNode.rect.height;
            
            // Three rows, filled in order with damage reduction, shield and immunity count.
            for (int i = 1; i <= 3; i++)
            {
                var rampartAttrItem = new RampartAttrItem();
                rampartAttrItem.transform = (RectTransform)rampartTipsNode.Find(string.Format("items/item{0}", i));
                rampartAttrItem.lblName = rampartAttrItem.transform.Find("lbl_attr_name").GetComponent<Text>();
                rampartAttrItem.lblValue = rampartAttrItem.transform.Find("lbl_attr_value").GetComponent<Text>();
                rampartAttrItems.Add(rampartAttrItem);
            }

            btnRampart = gridNodeParent.Find("btn_rampart").GetComponent<Button>();
            // On non-wide screens, the tips node and its button have their anchored Y scaled to 80
            // percent, so a Y of 500 becomes 400.
            if (BaseUtils.IsWideScreen() == false)
            {
                float multiple = 0.8f;
                RectTransform rampartBtnTransform = btnRampart.transform.GetComponent<RectTransform>();
                rampartTipsNode.SetAnchoredPositionY(rampartTipsNode.anchoredPosition.y * multiple);
                rampartBtnTransform.SetAnchoredPositionY(rampartBtnTransform.anchoredPosition.y * multiple);
            }
        }

        public override void OnBindListener()
        {
            btnClose.SetClick(OnCloseClicked);
            btnRampart.SetClick(ShowRampartTips);
        }
        
        public override void OnBindEvent()
        {
            BindEvent<int, List<TextValueItem>>(ShowCritGridTips);
            BindEvent<bool>(SetShowRampartTips);
        }

        public override void OnCreate()
        {
        }

        /// <summary>
        /// Rebuilds the rampart rows for the current battle and starts with both panels and the
        /// close button hidden.
        /// </summary>
        public override void OnShow(object args)
        {
            isCanShowRampartTips = true;
            InitRampartTips();
            critGridTipsNode.SetSmartActive(false);
            rampartTipsNode.SetSmartActive(false);
            btnClose.SetSmartActive(false);
            isShowRampartTips = false;
        }

        public override void OnHide()
        {
            OnCloseClicked();
        }

        private void OnCloseClicked()
        {
            critGridTipsNode.SetSmartActive(false);
            rampartTipsNode.SetSmartActive(false);
            btnClose.SetSmartActive(false);
            isShowRampartTips = false;
        }

        public void Refresh()
        {
            UpdateRampartData();
        }

        /// <summary>
        /// 暴击台子需要显示的文本
        /// </summary>
        private void ShowCritGridTips(int grid, List<TextValueItem> aryProperty)
        {
            critGridTipsNode.SetSmartActive(true);
            btnClose.SetSmartActive(true);
            
            TinyPos gridPos = battleLevelProxy.GetGridPos(grid);
            float posX = gridPos.x;
            float posZ = gridPos.z;
            // Grid coordinates are scaled by 0.001 before projecting through the entity camera.
            // The screen point is then converted into gridNodeParent's local space using the UI
            // camera.
            Vector3 worldPos = BattleDefine.entityCamera.WorldToScreenPoint(new Vector3(posX*0.001f, BattleDefine.offsetY * 0.001f, posZ * 0.001f));
            Vector2 locPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(gridNodeParent, worldPos, CameraUtils.GetUICamera(), out locPos);
            // 关卡暴击台子一共8个
            int gridType = 8;
            // 行
            int row = (int)(Math.Ceiling(grid / ((double) gridType)));
            // 列
            int col = grid - gridType * (row - 1);
            // 是否是右边的台子
            bool isRightGrid = col >= 6;
            if (DebugUtils.IS_DEBUG)
            {
                PrintUtils.LogFormat("grid.{0},row.{1},col.{2},isRight.{3}", grid, row, col, isRightGrid);    
            }
            float posValue = 0;
            int offset = 44;
            // With eight platforms per row, grid 14 gives row ceil(14/8)=2 and col 6, so it is
            // right-side. Grid 5 gives col 5, so it is left-side. A right-side panel is placed
            // left of the platform by its own width plus 44; a left-side panel is placed 44 to the
            // right.
            if (isRightGrid)
            {
                posValue = locPos.x - critGridTipsNode.sizeDelta.x - offset;
            }
            else
            {
                posValue = locPos.x + offset;
            }
            critGridTipsNode.SetLocalPosition(posValue, locPos.y, 0);
            // After placement, the anchored X is clamped to the range 0 to 390.
            var resultPosX = Mathf.Clamp(critGridTipsNode.anchoredPosition.x, 0, 390);
            critGridTipsNode.SetAnchoredPosition(resultPosX, critGridTipsNode.anchoredPosition.y);

            bool isContentCrit = false;
            bool isContentSkillSpeed = false;
            for (int i = 0; i < aryCritGridTipItems.Count; i++)
            {
                var item = aryCritGridTipItems[i];
                TextValueItem data = null;
                // Rows without a matching property are hidden, and properties beyond the two rows
                // are never shown.
                if (aryProperty.Count > i)
                {
                    data = aryProperty[i];
                }
                if (data != null)
                {
                    item.transform.SetSmartActive(true);
                    if (data.Text == "暴击")
                    {
                        item.lblAttrName.text = T.TI18N("台上英雄暴击率");
                        // Crit values use integer division by 10, so 155 displays as +15%. Attack
                        // speed is shown unchanged.
                        item.lblAttrValue.text = string.Format("+{0}%", data.Value / 10);
                        isContentCrit = true;
                    }
                    else
                    {
                        item.lblAttrName.text = T.TI18N("台上英雄攻速");
                        item.lblAttrValue.text = string.Format("+{0}%", data.Value);
                        isContentSkillSpeed = true;
                    }
                }
                else
                {
                    item.transform.SetSmartActive(false);
                }
            }
            // The title reflects which kinds were seen. An empty list sets neither flag and falls
            // through to the attack-speed title.
            if (isContentCrit && isContentSkillSpeed)
            {
                lblGridName.text = T.TI18N("暴击/攻速台子");
            }
            else if (isContentCrit)
            {
                lblGridName.text = T.TI18N("暴击台子");
            }
            else
            {
                lblGridName.text = T.TI18N("攻速台子");
            }
            
            // 选中物体显示的行数
            int itemCount = aryProperty.Count;
            // 总高度
            gridItemsNode.SetSizeDeltaHeight(itemHeight * itemCount + (itemSpacing - 1) * itemCount);
            // The list height is itemHeight*count + (itemSpacing-1)*count. For example, rows 40
            // high with spacing 5 and two items give 88, and the panel grows by 40. Zero items
            // give a list height of 0 and reset the panel to its base height.
            if (itemCount > 1)
            {
                // 选中物体后面显示的节点自动适配
                critGridTipsNode.SetSizeDeltaHeight(originCritGridTipsHeight + itemHeight * (itemCount - 1));
            }
            else
            {
                // 重置
                critGridTipsNode.SetSizeDeltaHeight(originCritGridTipsHeight);
            }
        }

        /// <summary>
        /// 城墙显示的tips节点
        /// </summary>
        private void InitRampartTips()
        {
            // Starts from the cached full heights. Each zero value hides its row and removes 45
            // from both the panel and the list, so zero shield and zero immunity shrink both by
            // 90.
            float height = rampartTipsNodeHeight;
            float attrItemsHeight = rampartAttrItemsNodeHeight;
            int subHeight = 45;
            rampartAttrItems[0].lblValue.text = rampartReduceDamageValue.ToString();
            int reduceDamageValue = battlePvpProxy.GetRampartReduceDamageValue();
            long selfShield = battlePvpProxy.GetSelfShield();
            int immuneTimes = battleHeroEchoAttributeCtrl.GetSpecAttr((int)KvData.AttrNameToId.wall_damage_immunity, battlePvpProxy.groupIndex);
            // The button is shown only if at least one of the three values is non-zero.
            btnRampart.SetSmartActive(reduceDamageValue != 0 ||selfShield != 0 || immuneTimes != 0);
            rampartReduceDamageValue = reduceDamageValue;
            for (int i = 1; i <= 3; i++)
            {
                var item = rampartAttrItems[i - 1];
                long value = 0;
                if (i == 1)
                {
                    item.lblName.text = T.TI18N("城墙受到伤害减少");
                    value = reduceDamageValue;
                }
                else if (i == 2)
                {
                    item.lblName.text = T.TI18N("城墙护盾值");
                    value = selfShield;
                }
                else if (i == 3)
                {
                    item.lblName.text = T.TI18N("城墙免疫伤害次数");
                    value = immuneTimes;
                }
                if (value != 0)
                {
                    item.lblValue.text = value.ToString();
                    item.transform.SetSmartActive(true);
                }
                else
                {
                    item.transform.SetSmartActive(false);
                    // 为空减少一行高度
                    height -= subHeight;
                    attrItemsHeight -= subHeight;
                }
            }
            rampartTipsNode.SetSizeDeltaHeight(height);
            rampartAttrItemsNode.SetSizeDeltaHeight(attrItemsHeight);
        }

        private void SetShowRampartTips(bool flag)
        {
            isCanShowRampartTips = flag;
        }

        private void ShowRampartTips()
        {
            if (isCanShowRampartTips == false)
            {
                return;
            }
            // This flag must be set before UpdateRampartData, which returns immediately while it
            // is false.
            isShowRampartTips = true;
            UpdateRampartData();
            rampartTipsNode.SetSmartActive(true);
            btnClose.SetSmartActive(true);
        }

        private void UpdateRampartData()
        {
            // Runs only while the rampart panel is open. Shield and immunity are queried fresh,
            // while reduction uses the value cached at show time. Row visibility and heights are
            // not recalculated here, so a row hidden at show stays hidden.
            if (isShowRampartTips == false)
            {
                return;
            }
            rampartAttrItems[0].lblValue.text = rampartReduceDamageValue.ToString();
            rampartAttrItems[1].lblValue.text = battlePvpProxy.GetSelfShield().ToString();
            rampartAttrItems[2].lblValue.text = battleHeroEchoAttributeCtrl.GetSpecAttr((int)KvData.AttrNameToId.wall_damage_immunity, battlePvpProxy.groupIndex).ToString();
        }

        /// <summary>
        /// Handles for one crit-grid row, cached once in OnCacheObject.
        /// </summary>
        private class CritGridTipItem
        {
            public RectTransform transform;
            public Text lblAttrName;
            public Text lblAttrValue;
        }

        /// <summary>
        /// Handles for one rampart row, cached once in OnCacheObject.
        /// </summary>
        private class RampartAttrItem
        {
            public RectTransform transform;
            public Text lblName;
            public Text lblValue;
        }
    }
}
