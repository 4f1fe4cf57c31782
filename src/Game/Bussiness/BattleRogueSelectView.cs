/*
 * Runs the in-battle rogue pick panel, where the player chooses one upgrade card or, in multiple
 * mode, two. OnCacheObject runs once and builds fixed pools by cloning templates into named slots:
 * five monster icons, two buff icons, five progress dots and four cards. __delete destroys these
 * pools and OnHide releases the spine loaders. The ShowRogueSelectView event fills the cards from
 * a RoguePoolElement list and picks a layout, title, animator clip and refresh button state. A
 * card click either calls battleRogueCtrl.UseRogue at once or toggles a two-card choice that
 * OnMultipleConfirmClicked submits. The SelectRogueSuccess event then plays the flip-away sequence
 * held in selectRogueSuccessAnimation, which the next show or hide destroys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG;
using DG.Tweening;
using LuaInterface;

using Game;
using Game.Logic;
using Game.Bussiness;
using Game.BussinessData;

namespace Game.Bussiness
{
    //战斗-肉鸽选择界面
    public class BattleRogueSelectView: BaseViewExtend 
    {
        /// <summary>
        /// Root of the whole panel. Its activeSelf is what IsShowingRogueView reports, and
        /// CloseRogueSelectView and the end of the flip-away sequence both turn it off.
        /// </summary>
        private RectTransform rogueSelectNode;
        private RectTransform effectNode;

        /// <summary>
        /// Card container. Its activeSelf tells whether the panel is already on screen. A
        /// refresh-type show returns early when it is off, and multiple mode plays a different
        /// animator clip when it is already on.
        /// </summary>
        public RectTransform selectNode;
        private CanvasGroup selectNodeCanvasGroup;    
        private Animator selectNodeAnimator;

        /// <summary>
        /// bg and rogueArea are always switched together by ChangeRogueAreaActive. Everything under
        /// rogueArea disappears when the player hides the panel.
        /// </summary>
        private RectTransform bg;        
        private RectTransform rogueArea;

        /// <summary>
        /// Shows the monster and buff icons in multiple mode only. Single mode turns it off.
        /// </summary>
        private RectTransform dungeonNode;
        private Button btnTips;
        private Button btnRefresh;
        private Text lblRefresh;
        private Text lblRefreshText;
		private Image imgRefreshIcon;

        private Button btnHide;
        private RectTransform imgHide;
        private RectTransform imgShow;
        private Text lblHide;

        /// <summary>
        /// Widgets used only in multiple mode: the title with the required count, the refresh
        /// button with item count or privilege badge, and the confirm label that shows the running
        /// "n/2" count.
        /// </summary>
        private RectTransform multipleNode;
        private RectTransform multipleTitleNode;
        private Text lblMultipleTitleNum;
        private Image imgMultipleRefresh;
        private Text lblMultipleRefreshNum;
        private RectTransform multipleRefreshPrivilegeNode;

        private RectTransform tipsNode;
        private Image imgTipsIconBg;
        private Image imgTipsIcon;
        private Text lblTipsDesc;

        /// <summary>
        /// Five progress dots, one per round of a multiple pick. Each dot shows one of three child
        /// states: select, current or normal.
        /// </summary>
        private RectTransform numNode;
        /// <summary>
        /// Fixed-size pools built once in OnCacheObject. Later loops go up to Count and hide
        /// surplus slots instead of creating new ones.
        /// </summary>
        private List<RogueNumItem> numItems;
        private List<DungeonMonsterItem> dungeonMonsterItems;
        private List<DungeonBuffItem> dungeonBuffItems;

        /// <summary>
        /// Exactly four card slots. A card's list position is the zero-based index that its button
        /// passes to OnRogueSelect.
        /// </summary>
        private List<RogueItem> rogueItems;

        private RectTransform titleSpecNode;
        private RectTransform titleCommonNode;
        private Text lblSpecTitleDesc;

        private RectTransform titleMultipleNode;
        private Text lblMultipleTitleLayer;

        private Vector3 rogueStartPos;
        private bool isOpenMonthCard;

        private CSLeanBase showAnimation;
        /// <summary>
        /// Holds the most recently started flip-away sequence until the next show or OnHide
        /// destroys it. While it is non-null, a refresh-type show is ignored.
        /// </summary>
        private CSLeanBase selectRogueSuccessAnimation;
        private RectTransform titleNode;
        private RectTransform rogueItemsNode;
        private Vector3 rogueItemsNodePos;
        private Text lblMultipleConfirm;
        /// <summary>
        /// Millisecond timestamp taken at the end of each show. ReportArenaPvp subtracts it from
        /// the click time to get the decision time.
        /// </summary>
        private long showFrame = 0;

        /// <summary>
        /// Recomputed on every show and cleared in OnShow. It switches OnRogueSelect between
        /// toggling a two-card selection and using the card immediately.
        /// </summary>
        private bool isMultiple = false;

        /// <summary>
        /// True when the show carried a non-zero specAssignHeroId. It selects the special title,
        /// hides refresh, zeroes the reported cost and is passed to ReportSelectRogue.
        /// </summary>
        private bool isSpecAssignHero = false;
        
		public BattleRogueSelectView(BaseView baseView):base(baseView)
        {
		}

		/// <summary>
		/// Tears down the pooled widgets built in OnCacheObject, then runs the base teardown last.
		/// </summary>
		protected override void __delete()
		{
            // For monster, buff and dot items, obj is the slot GameObject rather than the clone.
            // Destroying it also removes the clone placed inside it.
            foreach(var v in this.dungeonMonsterItems)
            {
                if(v.obj != null)
                {
                    GameObject.Destroy(v.obj);
                }
            }
            foreach(var v in this.dungeonBuffItems)
            {
                if(v.obj != null)
                {
                    GameObject.Destroy(v.obj);
                }
            }
            foreach(var v in this.numItems)
            {
                if(v.obj != null)
                {
                    GameObject.Destroy(v.obj);
                }
            }
            // Spine loaders are released with DeleteMe before the card is destroyed, so their
            // graphics are let go through the loader rather than only through object destruction.
            foreach(var v in this.rogueItems)
            {
                if(v.spineLoaders != null)
                {
                    foreach(var v2 in v.spineLoaders)
                    {
                        v2.DeleteMe();
                    }
                    v.spineLoaders = null;
                }

                // For cards, obj is the cloned template itself, not the item slot, so only the
                // clone is destroyed here.
                if(v.obj != null)
                {
                    GameObject.Destroy(v.obj);
                }
            }
            base.__delete();
        }

        /// <summary>
        /// Resolves every widget by fixed hierarchy path once and builds all pools. Later methods
        /// assume every path below exists, and a missing node fails here with a null reference.
        /// </summary>
        public override void OnCacheObject()
        {
            this.rogueSelectNode = this.FindRectTransform("battle_base_node/type_node/union_node/rogue_select_node");
            this.effectNode = this.rogueSelectNode.Find("effect_node") as RectTransform;

            this.selectNode = this.rogueSelectNode.Find("select_node") as RectTransform;
            this.selectNodeCanvasGroup = this.selectNode.GetCanvasGroupComponent();
            this.selectNodeAnimator = this.selectNode.GetAnimatorComponent();
            this.bg = this.selectNode.Find("bg") as RectTransform;

            this.rogueArea = this.selectNode.Find("rogue_area") as RectTransform;

            this.dungeonNode = this.rogueArea.Find("dungeon_node") as RectTransform;
            // Pattern shared by every pool: clone the hidden template, activate the clone and
            // place it inside the numbered slot with SetParentNormalized. Showing or hiding the
            // slot then shows or hides its content.
            Transform itemTemplateTransform = this.dungeonNode.Find("monster_items/item_template").gameObject.transform;
            this.dungeonMonsterItems = new List<DungeonMonsterItem>();
            // Five monster slots, item1 to item5. The button and icon come from the clone, while
            // obj and transform point at the slot.
            for(int i = 1; i <= 5; i++)
            {
                DungeonMonsterItem item = new DungeonMonsterItem();

                GameObject itemObj = GameObject.Instantiate(itemTemplateTransform.gameObject);
                itemObj.SetActive(true);
                Transform itemTransform = itemObj.transform;

                item.transform = this.dungeonNode.Find($"monster_items/item{i}") as RectTransform;
                CustomUnityUtils.SetParentNormalized(itemTransform, item.transform);

                item.obj = item.transform.gameObject;
                item.button = itemTransform.GetComponent<Button>();
                item.imgIcon = itemTransform.GetNodeImageComponent("img_icon");

                this.dungeonMonsterItems.Add(item);
            }
            // The template variable is reused for the buff template. Only two buff slots, item1
            // and item2, exist.
            itemTemplateTransform = this.dungeonNode.Find("buff_items/item_template").gameObject.transform;
            this.dungeonBuffItems = new List<DungeonBuffItem>();
            for(int i = 1; i <= 2; i++)
            {
                DungeonBuffItem item = new DungeonBuffItem();

                GameObject itemObj = GameObject.Instantiate(itemTemplateTransform.gameObject);
                itemObj.SetActive(true);
                Transform itemTransform = itemObj.transform;

                item.transform = this.dungeonNode.Find($"buff_items/item{i}") as RectTransform;
                CustomUnityUtils.SetParentNormalized(itemTransform, item.transform);

                item.obj = item.transform.gameObject;
                item.button = itemTransform.GetComponent<Button>();
                item.imgIcon = itemTransform.GetNodeImageComponent("img_icon");
                
                this.dungeonBuffItems.Add(item);
            }

            
            this.titleNode = this.rogueArea.Find("title_node") as RectTransform;
            this.titleSpecNode = this.titleNode.Find("spec_node") as RectTransform;
            this.lblSpecTitleDesc = this.titleSpecNode.GetNodeTextComponent("lbl_text");

            this.titleCommonNode = this.titleNode.Find("common_node") as RectTransform;


            this.btnTips = this.rogueArea.GetNodeButtonComponent("btn_tips");
            this.numNode = this.rogueArea.Find("num_node") as RectTransform;

            this.numItems = new List<RogueNumItem>();
            Transform numTemplateTransform = this.numNode.Find("item_template").gameObject.transform;
            // Each dot's number, 1 to 5, is written into all three state children once, so later
            // shows only switch which child is visible.
            for(int i = 1; i <= 5; i++)
            {
                RogueNumItem item = new RogueNumItem();

                GameObject itemObj = GameObject.Instantiate(numTemplateTransform.gameObject);
                itemObj.SetActive(true);
                Transform itemTransform = itemObj.transform;

                item.transform = this.numNode.Find($"item{i}") as RectTransform;
                CustomUnityUtils.SetParentNormalized(itemTransform, item.transform);
                item.obj = item.transform.gameObject;
                item.selectNode = itemTransform.Find("select") as RectTransform;
                item.currentNode = itemTransform.Find("current") as RectTransform;
                item.normalNode = itemTransform.Find("normal") as RectTransform;

                item.selectNode.FindTextComponent("text").text = i.ToString();
                item.currentNode.FindTextComponent("text").text = i.ToString();
                item.normalNode.FindTextComponent("text").text = i.ToString();
                
                this.numItems.Add(item);
            }

            
            this.rogueItemsNode = this.rogueArea.Find("rogue_items") as RectTransform;
            // Records the original position of the whole card row.
            this.rogueItemsNodePos = this.rogueItemsNode.anchoredPosition;
            this.rogueItems = new List<RogueItem>();
            Transform rogueTemplateTransform = this.rogueItemsNode.Find("item_template").gameObject.transform;
            // Four cards. Unlike the other pools, transform and obj are the clone and parent is
            // the slot. Layout moves and scales the parent, while the flip tween scales the clone,
            // so the two never overwrite each other.
            for(int i = 1; i <= 4; i++)
            {
                RogueItem rogueItem = new RogueItem();
                rogueItem.obj = GameObject.Instantiate(rogueTemplateTransform.gameObject);
                rogueItem.obj.SetActive(true);
                rogueItem.transform = rogueItem.obj.transform as RectTransform;
                rogueItem.parent = this.rogueItemsNode.Find($"item{i}") as RectTransform;
                CustomUnityUtils.SetParentNormalized(
                    rogueItem.transform, 
                    rogueItem.parent);
                // Original slot and clone positions are cached so the single layout can put slots
                // back after the multiple layout moved them.
                rogueItem.pos = rogueItem.transform.anchoredPosition;
                rogueItem.parentPos = rogueItem.parent.anchoredPosition;
                rogueItem.button = rogueItem.transform.GetButtonComponent();
                // The zero-based index i - 1 is bound as the click argument, so card 1 reports
                // index 0.
                rogueItem.button.SetClick(this.OnRogueSelect, i - 1);
                rogueItem.canvasGroup = rogueItem.transform.GetCanvasGroupComponent();

                rogueItem.imgBg = rogueItem.transform.GetNodeImageComponent("img_bg");
                rogueItem.imgMask = rogueItem.transform.GetNodeImageComponent("img_mask");
                rogueItem.spineNode = rogueItem.transform.Find("spine_node") as RectTransform;
                // The spine node's original Y is kept because special-hero cards shift it down by
                // 32 and other cards restore it.
                rogueItem.spineNodePos = rogueItem.spineNode.anchoredPosition;
                rogueItem.imgSpineBottom = rogueItem.spineNode.GetNodeImageComponent("bottom");
                rogueItem.imgPlatform = rogueItem.transform.Find("img_platform") as RectTransform;

                rogueItem.spine = rogueItem.spineNode.Find("spine") as RectTransform;
                rogueItem.iconNode = rogueItem.transform.Find("icon_node") as RectTransform;
                rogueItem.imgIcon = rogueItem.iconNode.GetNodeImageComponent("icon");

                rogueItem.lblName = rogueItem.transform.FindTextComponent("lbl_name");
                rogueItem.nameOutline = rogueItem.transform.GetNodeOutlineExComponent("lbl_name");
                rogueItem.lblHero = rogueItem.transform.FindTextComponent("lbl_hero");
                rogueItem.lblDesc = rogueItem.transform.FindTextComponent("lbl_desc");
                // The description label's original Y is kept for the same reason. Special-hero
                // cards move it down by 101.
                rogueItem.lblDescPos = (rogueItem.lblDesc.transform as RectTransform).anchoredPosition;
                rogueItem.lblBig = rogueItem.transform.FindTextComponent("lbl_big");                
                rogueItem.careerHeroNode = rogueItem.transform.Find("career_hero_node") as RectTransform;
                rogueItem.careerHeroNodeLayoutGroup = rogueItem.careerHeroNode.GetComponent<HorizontalLayoutGroup>();
                rogueItem.careerHeroItems = new List<RogueHeroItem>();
                // Up to four career portrait slots, hero1 to hero4, are found directly under
                // careerHeroNode instead of being cloned from a template.
                for(int j = 1; j <= 4; j++)
                {
                    RogueHeroItem heroItem = new RogueHeroItem();
                    heroItem.transform = rogueItem.careerHeroNode.Find($"hero{j}") as RectTransform;
                    heroItem.imgIcon = heroItem.transform.GetNodeImageComponent("icon");
                    rogueItem.careerHeroItems.Add(heroItem);
                }
                rogueItem.imgSelect = rogueItem.transform.Find("img_select");
                rogueItem.imgNotSelect = rogueItem.transform.Find("img_not_select");

                this.rogueItems.Add(rogueItem);
            }

            this.btnRefresh = this.rogueArea.GetNodeButtonComponent("btn_refresh");
            this.lblRefresh = this.rogueArea.FindTextComponent("btn_refresh/lbl_refresh");
            this.lblRefreshText = this.rogueArea.FindTextComponent("btn_refresh/text");
			this.imgRefreshIcon = this.rogueArea.GetNodeImageComponent("btn_refresh/image");
			// In ad-required mode the refresh icon uses the base_110 sprite. The Eu branch below
			// and OnShow apply the same sprite.
			if (BaseUtils.CheckSmallGameIsNeedAd())
			{
				ToLuaShortcut.SetSpriteSameAtlas(this.imgRefreshIcon, "base_110");
			}
			
			if(BaseUtils.IsEu())
			{
				ToLuaShortcut.SetSpriteSameAtlas(this.imgRefreshIcon, "base_110");
			}

            // The hide button sits on selectNode, not on rogueArea, so it stays reachable after it
            // hides the area.
            this.btnHide = this.selectNode.GetNodeButtonComponent("btn_hide");
            this.imgHide = this.selectNode.Find("btn_hide/img_hide") as RectTransform;
            this.imgShow = this.selectNode.Find("btn_hide/img_show") as RectTransform;
            this.lblHide = this.selectNode.FindTextComponent("btn_hide/text");
            
            this.multipleNode = this.selectNode.Find("multiple_node") as RectTransform;
            this.multipleTitleNode = this.multipleNode.Find("title") as RectTransform;
            this.lblMultipleTitleNum = this.multipleTitleNode.GetNodeTextComponent("text");
            this.imgMultipleRefresh = this.multipleNode.GetNodeImageComponent("btn_refresh/img_refresh");
            this.lblMultipleRefreshNum = this.multipleNode.GetNodeTextComponent("btn_refresh/lbl_num");
            this.multipleRefreshPrivilegeNode = this.multipleNode.Find("btn_refresh/privilege_node") as RectTransform;
            this.lblMultipleConfirm = this.multipleNode.GetNodeTextComponent("btn_confirm/text");

            //记录一个基础值
            RectTransform sliderTransform = this.Find("battle_base_node/type_node/single_node/top/sli_progress") as RectTransform;
            // Anchored position plus half the slider width. For example, a slider at x = 100 with
            // width 400 gives x = 300, which is the slider's right edge when its pivot is centred.
            this.rogueStartPos = sliderTransform.anchoredPosition + new Vector2(sliderTransform.sizeDelta.x / 2, 0);
        }

        public override void OnBindListener()
        {
            // The hide button binds OptResult.Ignore, which makes ChangeRogueAreaActive toggle
            // instead of forcing a state.
            this.btnTips.SetClick(this.OnTipsClicked);
            this.btnHide.SetClick(this.ChangeRogueAreaActive, OptResult.Ignore);
            // The multiple-mode buttons are looked up by path at bind time because only their
            // handlers are needed, not the components.
            this.multipleNode.GetNodeButtonComponent("btn_refresh").SetClick(this.OnMultipleRefreshClicked);
            this.multipleNode.GetNodeButtonComponent("btn_confirm").SetClick(this.OnMultipleConfirmClicked);
            this.multipleNode.GetNodeButtonComponent("btn_preview").SetClick(this.OnMultiplePreviewClicked);
        }

        public override void OnBindEvent()
        {
            //List<RoguePoolElement>.肉鸽配置信息; bool.是否可刷新; int.指定英雄(0为非指定); bool.是否刷新; string.显示自定义文本
			this.BindEvent<List<RoguePoolElement>, bool, int, bool, string>(this.ShowRogueSelectView);

            // Arguments are rogueId, groupIndex, use type and notShowAnim, in the order
            // SelectRogueSuccess declares them.
            this.BindEvent<int, int, BattleDefine.UseRogueType, bool>(this.SelectRogueSuccess);

            // The close event takes no arguments and only hides the root node.
            this.BindEvent(this.CloseRogueSelectView);
        }

        public override void OnBindLastingEvent()
        {
            // Bound as a lasting event and used as a query. The caller passes a dictionary and
            // reads back the "flag" entry.
            this.BindLastingEvent<Dictionary<string, bool>>(this.IsShowingRogueView);
        }

        /// <summary>
        /// Rebuilds the whole panel for a new set of choices. It runs these steps in order:
        /// interrupt any flip-away, choose the layout, fill each card, set the title and animator,
        /// set the refresh button, reset selection, then show the root. Each step overwrites state
        /// left by the previous show, because all widgets are pooled.
        /// </summary>
        private void ShowRogueSelectView(List<RoguePoolElement> rogueDataList, bool canRefresh, int specAssignHeroId, bool isRefresh, string titleDesc)
        {
            //如果是刷新状态，就要处理以下几个没有翻牌动画的状态
            if(isRefresh)
            {
                //翻牌中/没有展示中 就不允许 刷新
                if(this.selectRogueSuccessAnimation != null || !this.selectNode.gameObject.activeSelf)
                {
                    // Only refresh-type shows are filtered. A normal show always goes ahead and
                    // interrupts whatever is on screen.
                    return;
                }                                        
            }
            
            // Open entity tips are closed before the cards are rebuilt underneath them.
            this.NotifyEvent("HideEntityTipsImmediate");
            CSSoundManager.Instance.Play(313, false);

            //如果翻牌还没结束，就强制结束
            if(this.selectRogueSuccessAnimation != null)
            {
                // The pending sequence ends with callbacks that turn off selectNode and the root.
                // Left running, it would hide the panel that is about to be filled.
                this.selectRogueSuccessAnimation.Destroy();
                this.selectRogueSuccessAnimation = null;
            }                

            // Multiple mode needs both nullable counters on battleRogueCtrl to be set. If either
            // is null, the single layout is used.
            this.isMultiple = battleRogueCtrl.multipleRogueNum != null && battleRogueCtrl.multipleRogueSelectNum != null;
            this.isSpecAssignHero = specAssignHeroId != 0;
            // Single layout: the first three slots go back to their cached position at scale 1 and
            // the fourth is hidden. The card fill loop below can still turn a hidden card back on
            // if data exists for it.
            if(!isMultiple)
            {
                for(int i = 1; i <= this.rogueItems.Count; i++)
                {
                    RogueItem rogueItem = this.rogueItems[i - 1];
                    if(i <= 3)
                    {                            
                        rogueItem.parent.SetAnchoredPosition(rogueItem.parentPos.x, rogueItem.parentPos.y);    
                        rogueItem.parent.SetLocalScaleSingle(1);
                        rogueItem.obj.SetActive(true);
                    }
                    else
                    {
                        rogueItem.obj.SetActive(false);
                    }
                }

                this.dungeonNode.gameObject.SetActive(false);
                this.numNode.gameObject.SetActive(false);                
            }
            else
            {
                // Collects distinct unit ids from the first column of every gate's npcList, in
                // gate enumeration order, and skips units whose unit_category_type is 3. The
                // dictionary only prevents duplicates.
                List<int> nextShowMonsterIds = new List<int>();
                Dictionary<int, bool> monsterIdDic = new Dictionary<int, bool>();
                foreach(var item1 in battleLevelProxy.GetGateList())
                {
                    int[][] npcList = item1.Value.npcList;
                    for(int i = 0; i < npcList.Length; i++)
                    {
                        int unitId = npcList[i][0];
                        if(!monsterIdDic.ContainsKey(unitId))
                        {
                            UnitInfo unitConfig = DT.UnitData.data_unit_data[unitId];
                            if(unitConfig.unit_category_type != 3)
                            {
                                monsterIdDic[unitId] = true;
                                nextShowMonsterIds.Add(unitId);
                            }
                        }
                    }
                }
                
                // Slot i shows the i-th collected monster. Ids past the fifth are not shown, and
                // slots without an id are hidden.
                for(int i = 1; i <= this.dungeonMonsterItems.Count; i++)
                {
                    DungeonMonsterItem item = this.dungeonMonsterItems[i - 1];
                    if(i <= nextShowMonsterIds.Count)
                    {
                        int monsterId = nextShowMonsterIds[i - 1];
                        UnitInfo unitInfo = DT.UnitData.data_unit_data[monsterId];
                        ToLuaShortcut.SetClick(item.button, this.OnMonsterItemClicked, item.transform, monsterId);
                        this.SetSprite(item.imgIcon, string.Format("Textures/Icon/Single/unit_icon/{0}.png", unitInfo.icon));
                        ToLuaShortcut.SetSmartActive(item.obj, true);
                    }
                    else
                    {
                        ToLuaShortcut.SetSmartActive(item.obj, false);
                    }
                }

                // Buff ids come from two sources. The first is at most one event from the battle
                // config with an id strictly between 82000 and 83000; the loop breaks after the
                // first match, so of [82001, 82005] only 82001 is taken. The second is every
                // entered event strictly between 80000 and 81000.
                List<int> huozhuCoopBuffIds = new List<int>();
            
                int[] event_list = battleProxy.config.event_list;
                for(int i = 0; i < event_list.Length; i++)
                {
                    int eventId = event_list[i];
                    if(eventId > 82000 && eventId < 83000)
                    {
                        huozhuCoopBuffIds.Add(eventId);
                        break;
                    }
                }

                foreach(var item1 in battleProxy.enterData.events)
                {   
                    int eventId = item1.event_id;
                    if(eventId > 80000 && eventId < 81000)
                    {
                        huozhuCoopBuffIds.Add(eventId);
                    }
                }

                // Only the first two collected buff ids fit in the buff pool. The click handler
                // receives that event's desc text.
                for(int i = 1; i <= this.dungeonBuffItems.Count; i++)
                {
                    DungeonBuffItem item = this.dungeonBuffItems[i - 1];
                    if(i <= huozhuCoopBuffIds.Count)
                    {                        
                        int eventId = huozhuCoopBuffIds[i - 1];
                        LevelEventInfo huozhuBuffCoopInfo = DT.LevelEventData.data_event_data[eventId];
                        ToLuaShortcut.SetClick(item.button, this.OnBuffItemClicked, item.transform, huozhuBuffCoopInfo.desc);
                        this.SetSprite(item.imgIcon, string.Format("Textures/Icon/Single/coop_buff_icon/{0}.png", huozhuBuffCoopInfo.icon));
                        ToLuaShortcut.SetSmartActive(item.obj, true);
                    }
                    else
                    {
                        ToLuaShortcut.SetSmartActive(item.obj, false);
                    }
                }

                // Dot i is shown only while i <= multipleRogueNum. It is in select state for i <=
                // multipleRogueSelectNum and in current state at multipleRogueSelectNum + 1. For
                // example, with num 3 and selectNum 1, dot 1 is select, dot 2 is current, dot 3 is
                // normal and dots 4 and 5 are hidden.
                for(int i = 1; i <= this.numItems.Count; i++)
                {
                    RogueNumItem item = this.numItems[i - 1];
                    if(battleRogueCtrl.multipleRogueNum >= i)
                    {                        
                        bool isSelect = battleRogueCtrl.multipleRogueSelectNum >= i;
                        bool isCurrent = battleRogueCtrl.multipleRogueSelectNum + 1 == i;
                        ToLuaShortcut.SetSmartActive(item.selectNode, isSelect);
                        ToLuaShortcut.SetSmartActive(item.currentNode, isCurrent);
                        ToLuaShortcut.SetSmartActive(item.normalNode, !isSelect && !isCurrent);
                        ToLuaShortcut.SetSmartActive(item.transform, true);
                    }
                    else
                    {
                        ToLuaShortcut.SetSmartActive(item.transform, false);
                    }
                }

                // Fixed slot offsets for the four-card row: x values of -261, -87, 87 and 261,
                // evenly 174 apart, all at y -125. Combined with scale 0.76 they fit four cards
                // where the single layout uses three.
                List<Vector2> rogueOffsetPosList = new List<Vector2>();
                rogueOffsetPosList.Add(new Vector2(-261, -125));
                rogueOffsetPosList.Add(new Vector2(-87, -125));
                rogueOffsetPosList.Add(new Vector2(87, -125));
                rogueOffsetPosList.Add(new Vector2(261, -125));

                for(int i = 1; i <= this.rogueItems.Count; i++)
                {
                    RogueItem rogueItem = this.rogueItems[i - 1];
                    if(i <= 4)
                    {
                        Vector2 offsetPos = rogueOffsetPosList[i - 1];
                        rogueItem.parent.SetAnchoredPosition(offsetPos.x, offsetPos.y);
                        rogueItem.parent.SetLocalScaleSingle(0.76f);
                        // The clone is zeroed inside its slot so only the slot offset decides
                        // where the card appears.
                        rogueItem.transform.SetAnchoredPosition(0, 0);
                        rogueItem.obj.SetActive(true);
                    }
                    else
                    {
                        rogueItem.obj.SetActive(false);
                    }
                }

                // After layout, all four cards are turned on. The fill loop below hides those
                // without usable data.
                foreach(var item in this.rogueItems)
                {
                    item.obj.SetActive(true);
                }
                this.dungeonNode.gameObject.SetActive(true);
                this.numNode.gameObject.SetActive(true);    
            }


            // Card i takes rogueDataList[i - 1]. A shorter list leaves the remaining cards with
            // rogueId and rogueIndex set to 0 and hidden, so SelectRogueSuccess leaves them out of
            // the reported id list.
            for(int i = 1; i <= this.rogueItems.Count; i++)
            {
                RogueItem item = this.rogueItems[i - 1];

                RoguePoolElement data = null;
                if(rogueDataList.Count >= i)
                {
                    data = rogueDataList[i - 1];
                }
                if(data != null)
                {
                    // rogueId and rogueIndex are stored before the config null check. A card whose
                    // config lookup returns null is hidden but keeps its ids.
                    RogueInfo rogueConfig = battleRogueCtrl.GetRogueConfig(data.rogueId);

                    item.rogueId = data.rogueId;
                    item.rogueIndex = data.rogueIndex;
                    List<int> selectRogueIdList = battleRogueCtrl.dicGroupIndexSelectRogueIdList[battlePvpProxy.groupIndex];
                    // selectIndex is one more than the number of rogues this group has already
                    // picked. After two picks it is 3. It is later passed to UseRogue in single
                    // mode.
                    item.selectIndex = selectRogueIdList.Count + 1;

                    if(rogueConfig != null)
                    {
                        bool isUltimateSkill = rogueConfig.is_ultimate_skill == 1;
                        bool isSpecHeroRogue = rogueConfig.tag == 2;

                        // A card shows a hero spine when the config names a hero or has tag 2.
                        // Otherwise it shows a static icon.
                        if(rogueConfig.hero_id != 0 || isSpecHeroRogue)
                        {
                            int heroBaseId = rogueConfig.hero_id;
                            if(heroBaseId == 0)
                            {
                                // When hero_id is 0, the param value is a 1-based position in the
                                // current group's lineup. Index 2 reads roleHeroList[1]. An index
                                // of 0 leaves heroBaseId at 0 for the lookup below.
                                int index = ConfigUtils.GetParamInt(rogueConfig.battle_info_param, "英雄序号", 0);
                                if(index != 0)
                                {
                                    List<ScArenaHeroInfo> roleHeroList = battlePvpProxy.roleHeroList[battlePvpProxy.groupIndex];
                                    AssertExUtils.IsTrue(roleHeroList.Count >= index, "编队中第{0}个英雄不存在", index);
                                    heroBaseId = roleHeroList[index - 1].base_id;
                                }
                            }

                            HeroInfo heroConfig = DT.HeroData.data_get_base[heroBaseId];

                            // Exactly one of spineNode and iconNode is visible per card.
                            // ShowHeroSpine rebuilds the spine loaders for this card.
                            item.spineNode.gameObject.SetActive(true);
                            item.iconNode.gameObject.SetActive(false);
                            this.ShowHeroSpine(item, heroConfig, rogueConfig);

                            if(isSpecHeroRogue)
                            {
                                // Tag-2 cards add a hero line built from the star level in
                                // battle_info_param and the hero's name.
                                item.lblHero.text = string.Format(T.TI18N("{0}星{1}!"), 
                                    rogueConfig.battle_info_param["星级"].GetInt(), heroConfig.name);
                            }
                                
                        }
                        else
                        {
                            if(rogueConfig.icon == 0)
                            {
                                // A zero icon is only logged. The sprite path is still built from
                                // it.
                                PrintUtils.LogErrorFormat("rogue icon不能为0[rogueId.{0}]", data.rogueId);
                            }

                            item.spineNode.gameObject.SetActive(false);
                            item.iconNode.gameObject.SetActive(true);
                            this.SetSprite(item.imgIcon, string.Format("Textures/Icon/Single/battle_rogue_icon/{0}.png", rogueConfig.icon));
                        }                        

                        item.lblName.text = rogueConfig.name;
                        string descStr = battleRogueCtrl.GetDisposeRogueBattleInfoDesc(rogueConfig);
                        item.lblDesc.text = descStr;

                        // Three visual styles. Tag 2 uses a platform with no mask and no "big"
                        // label, and shifts the spine and description down. Ultimate skills use
                        // the 47/46 sprites and show the "big" label. Ordinary cards use the 21/24
                        // sprites with the mask on. Each style sets its own name outline colour.
                        if(isSpecHeroRogue)
                        {
                            item.imgMask.gameObject.SetActive(false);
                            ToLuaShortcut.SetSpriteSameAtlas(item.imgBg, "battle_835");
                            item.imgSpineBottom.gameObject.SetActive(false);
                            item.imgPlatform.gameObject.SetActive(true);
                            item.lblBig.gameObject.SetActive(false);
                            item.nameOutline.OutlineColor = new Color(130f / 255f, 79f / 255f, 18f / 255f, 1f);
                            item.lblHero.gameObject.SetActive(true);

                            item.spineNode.SetAnchoredPositionY(item.spineNodePos.y - 32);
                            (item.lblDesc.transform as RectTransform).SetAnchoredPositionY(item.lblDescPos.y - 101);
                        }
                        else if(isUltimateSkill)
                        {
                            item.imgMask.gameObject.SetActive(false);
                            ToLuaShortcut.SetSpriteSameAtlas(item.imgBg, "battle_47");
                            ToLuaShortcut.SetSpriteSameAtlas(item.imgSpineBottom, "battle_46");
                            item.lblBig.gameObject.SetActive(true);
                            item.nameOutline.OutlineColor = new Color(138f / 255f, 64f / 255f, 14f / 255f, 1f);
                        }
                        else
                        {
                            item.imgMask.gameObject.SetActive(true);
                            ToLuaShortcut.SetSpriteSameAtlas(item.imgBg, "battle_21");
                            ToLuaShortcut.SetSpriteSameAtlas(item.imgSpineBottom, "battle_24");
                            item.lblBig.gameObject.SetActive(false);
                            item.nameOutline.OutlineColor = new Color(3f / 255f, 40f / 255f, 62f / 255f, 1f);
                        }

                        // Every non-tag-2 card restores the platform, hero label and cached
                        // positions, because this pooled card may have been styled as tag 2 on an
                        // earlier show.
                        if(!isSpecHeroRogue)
                        {
                            item.imgSpineBottom.gameObject.SetActive(true);
                            item.imgPlatform.gameObject.SetActive(false);
                            item.lblHero.gameObject.SetActive(false);
                            item.spineNode.SetAnchoredPositionY(item.spineNodePos.y);
                            (item.lblDesc.transform as RectTransform).SetAnchoredPositionY(item.lblDescPos.y);
                        }

                        
                        // Tag 6 shows portraits of entered heroes from one career. The career is
                        // taken from the first precondition whose condition value matches the key
                        // and is mapped through HeroEnum.ConfigCareerName. A missing faction name
                        // there throws a dictionary lookup error.
                        if(rogueConfig.tag != 0
                        && rogueConfig.tag == 6)
                        {
                            int career = 0;
                            foreach(var item2 in rogueConfig.precondition)
                            {
                                string condition = ConfigUtils.GetParamString(item2, "条件");
                                if(condition == "存在派系英雄")
                                {
                                    string nationName = ConfigUtils.GetParamString(item2, "派系");
                                    career = HeroEnum.ConfigCareerName[nationName];
                                    break;
                                }
                            }
                            if(career != 0)
                            {
                                List<HeroInfo> showHeroDataList = new List<HeroInfo>();
                                foreach(var item2 in battleProxy.enterRoleAttr)
                                {
                                    BattleHeroAttr attr = item2.Value;
                                    if(attr.config.career == career)
                                    {
                                        showHeroDataList.Add(attr.config);
                                    }
                                }
                                if(showHeroDataList.Count > 0)
                                {
                                    item.careerHeroNode.gameObject.SetActive(true);
                                    // Up to four matching heroes fill the portrait slots in
                                    // enumeration order. Extra matches are not shown, and unused
                                    // slots are hidden.
                                    for(int j = 0; j < item.careerHeroItems.Count; j++)
                                    {
                                        RogueHeroItem heroItem = item.careerHeroItems[j];
                                        HeroInfo heroData = null;
                                        if(showHeroDataList.Count > j)
                                        {
                                            heroData = showHeroDataList[j];
                                        }
                                        if(heroData != null)
                                        {
                                            heroItem.transform.gameObject.SetActive(true);
                                            int iconId = BattleUtils.GetHeroIconId(heroData.id, battlePvpProxy.groupIndex);
                                            this.SetSprite(heroItem.imgIcon, string.Format("Textures/Icon/Single/hero_half_draw/{0}.png", iconId));
                                        }
                                        else
                                        {
                                            heroItem.transform.gameObject.SetActive(false);
                                        }
                                        
                                    }   
                                    // Exactly four portraits use a tighter spacing of 4.38. One to
                                    // three portraits use 12.
                                    if(showHeroDataList.Count == 4)
                                    {
                                        item.careerHeroNodeLayoutGroup.spacing = 4.38f;
                                    }
                                    else
                                    {
                                        item.careerHeroNodeLayoutGroup.spacing = 12.0f;
                                    }
                                }
                            }
                        }
                        else
                        {
                            item.careerHeroNode.gameObject.SetActive(false);
                        }

                        // Scale and alpha are reset because the last flip-away left chosen cards
                        // faded and the others at scale 0.
                        item.transform.SetLocalScale(1, 1, 1);
                        item.canvasGroup.alpha = 1;
                        item.obj.SetActive(true);
                    }
                    else
                    {
                        item.obj.SetActive(false);
                    }
                }
                else
                {
                    item.rogueId = 0;
                    item.rogueIndex = 0;
                    item.obj.SetActive(false);
                }
            }

            // Tells other views to hide the rogue description and the hero view while the panel is
            // up.
            this.NotifyEvent("ChangeRogueDescActive", false);
            this.NotifyEvent("HideHeroView");

            // A new show always forces the card area visible, even if the player had hidden it.
            ChangeRogueAreaActive(OptResult.True);
            
            // Title priority is spec-assigned hero first, then multiple mode, then the common
            // title. Only one title node, or the multiple node, ends up active.
            if(isSpecAssignHero)
            {
                // Fails the assertion when the hero id is not in the hero table. A non-empty
                // titleDesc replaces the default text, which is built from the hero's name.
                AssertExUtils.IsTrue(DT.HeroData.data_get_base.TryGetValue(specAssignHeroId, out var heroinfo), "无法通过[specAssignHeroId.{0}]找到HeroData", specAssignHeroId);
                if(!string.IsNullOrEmpty(titleDesc))
                {
                    this.lblSpecTitleDesc.text = T.TI18N(titleDesc);
                }
                else
                {
                    this.lblSpecTitleDesc.text = string.Format(T.TI18N("恭喜获得满星{0}!"), heroinfo.name);
                }
                

                // The animator runs only in multiple mode. It is disabled for the special and
                // common titles.
                this.selectNodeAnimator.enabled = false;
                this.titleSpecNode.gameObject.SetActive(true);
                this.titleCommonNode.gameObject.SetActive(false);
                this.multipleNode.gameObject.SetActive(false);
            }
            else if(isMultiple)
            {
                this.lblMultipleTitleNum.text = string.Format(T.TI18N("请选择{0}个额外强化"), battleRogueCtrl.multipleRogueNum);
                this.lblMultipleConfirm.text = T.TI18N("确定(0/2)");
                this.selectNodeAnimator.enabled = true;
                this.titleSpecNode.gameObject.SetActive(false);
                this.titleCommonNode.gameObject.SetActive(false);
                this.multipleNode.gameObject.SetActive(true);

                // Checked before selectNode is turned on at the end of this block. select2 plays
                // when the panel was already showing, select1 when it is appearing.
                if(this.selectNode.gameObject.activeSelf)
                {
                    this.selectNodeAnimator.Play("battle_main_panel_select2");
                }
                else
                {
                    this.selectNodeAnimator.Play("battle_main_panel_select1");
                }

                // The multiple-mode refresh shows the backpack count of item 61031. With the
                // refresh privilege, a privilege badge replaces the number. The icon is greyed
                // only when there are no items and no privilege.
                int itemCount = Facade.GetProxy<BackpackProxy>().GetItemCount(61031);
                this.lblMultipleRefreshNum.text = itemCount.ToString();
                bool privilege = battleTowerCtrl.existRefreshPrivilege;                    
                this.multipleRefreshPrivilegeNode.gameObject.SetActive(privilege);
                this.lblMultipleRefreshNum.gameObject.SetActive(!privilege);
                this.imgMultipleRefresh.grey = itemCount <= 0 && !privilege;
            }
            else
            {
                this.selectNodeAnimator.enabled = false;
                this.titleSpecNode.gameObject.SetActive(false);
                this.titleCommonNode.gameObject.SetActive(true);
                this.multipleNode.gameObject.SetActive(false);
            }
            this.selectNode.gameObject.SetActive(true);
                       

            int refreshNum = battleRogueCtrl.refreshNum;
            string key = BaseUtils.GetSelfId() + "_canRefreshRogue";
            // Per-player preference. It reads 0 until the first show writes 1, so the refresh
            // button is closed on the very first show.
            int canRefreshRogue = WxGameHelper.GetPrefsInt(key, 0);

            // With old-treasure refreshes left, the count label is hidden and the text, font size
            // and positions switch to the treasure layout. The normal layout restores them. Both
            // use the same icon sprite.
            if(battleRogueCtrl.oldTreasureRefreshNum > 0)
            {
                ToLuaShortcut.SetSmartActive(this.lblRefresh, false);
                this.lblRefreshText.text = T.TI18N("藏品刷新");
                this.lblRefreshText.fontSize = 28;
                ToLuaShortcut.SetSpriteSameAtlas(this.imgRefreshIcon, "base_110", true);
                this.lblRefreshText.transform.SetLocalPositionX(23);
                this.imgRefreshIcon.transform.SetLocalPositionX(-70);
            }
            else
            {
                ToLuaShortcut.SetSmartActive(this.lblRefresh, true);
                this.lblRefreshText.text = T.TI18N("刷新");
                this.lblRefreshText.fontSize = 34;
                ToLuaShortcut.SetSpriteSameAtlas(this.imgRefreshIcon, "base_110", true);
                this.lblRefreshText.transform.SetLocalPositionX(26.5f);
                this.imgRefreshIcon.transform.SetLocalPositionX(-64);
            }

            //关闭刷新的条件：双倍肉鸽、不可刷新、刷新次数为0、指定英雄的肉鸽、首次展示、非单人且非合作战斗
            bool isCloseRefresh = isMultiple
                || !canRefresh || refreshNum <= 0
                || isSpecAssignHero
                || canRefreshRogue == 0
                || (!battleProxy.IsSingle() && !battleProxy.IsCooperate());

            // The click is rebound on every show, so OnRefreshClicked receives the canRefresh,
            // refreshNum and hero id values from this show. The hero id is 0 unless the show is
            // spec-assigned.
            ToLuaShortcut.SetSmartActive(this.btnRefresh, !isCloseRefresh);
            this.btnRefresh.SetClick(this.OnRefreshClicked, canRefresh, refreshNum, isSpecAssignHero ? specAssignHeroId : 0);
            // Clears the selection marks and re-enables buttons that the flip-away or the multiple
            // confirm turned off.
            foreach(var item in this.rogueItems)
            {       
                item.button.enabled = true;
                item.isSelect = false;
                ToLuaShortcut.SetSmartActive(item.imgNotSelect, false);
                ToLuaShortcut.SetSmartActive(item.imgSelect, false);
            }
            this.selectNodeCanvasGroup.alpha = 1;

            // The preference is written only after isCloseRefresh has been computed from the old
            // value, so the first show still sees 0.
            if (canRefreshRogue == 0) {
                WxGameHelper.SetPrefsInt(key, 1);
            }
            

            this.rogueSelectNode.gameObject.SetActive(true);
            // Taken only after the root is visible, so the reported decision time starts when the
            // cards can be seen.
            this.showFrame = Utils.GetTimeInMillisecond();
        }

        /// <summary>
        /// Plays the flip-away for a confirmed pick. Picks by other groups and lottery-type uses
        /// are ignored here, and notShowAnim hides the panel immediately without reporting.
        /// </summary>
        private void SelectRogueSuccess(int rogueId, int groupIndex, BattleDefine.UseRogueType type, bool notShowAnim)
        {
            if(!battlePvpProxy.IsMe(groupIndex)) //非自己回合不可选择
            {
                return;
            }

            //抽奖奖励选项不会执行翻牌动画
            if(type == BattleDefine.UseRogueType.lottery)
            {
                return;
            }

            if(notShowAnim)
            {
                this.selectNode.gameObject.SetActive(false);
                this.rogueSelectNode.gameObject.SetActive(false);
                return;
            }

            //如果翻牌还没结束，就强制结束
            if(this.selectRogueSuccessAnimation != null)
            {
                this.selectRogueSuccessAnimation.Destroy();
                this.selectRogueSuccessAnimation = null;
            }
            // Every card button is disabled so no second pick can start during the tween.
            List<CSLeanBase> animList = new List<CSLeanBase>();
            List<int> rogueIds = new List<int>();
            foreach(var item in this.rogueItems)
            {
                item.button.enabled = false;
                // Only cards with a non-zero rogueId count as offered options in the report.
                if(item.rogueId != 0)
                {
                    rogueIds.Add(item.rogueId);
                }

                CSLeanBase animation = null;
                // The chosen card grows to 1.2 over 0.2s and then fades over 0.15s, in sequence
                // (0.35s in total). The other cards shrink to 0 and fade together over 0.2s.
                if(item.rogueId == rogueId)
                {
                    CSScaleTween anim1 = new CSScaleTween(item.transform, 1.2f, 0.2f);
                    CSToCanvasGroupAlphaTween anim2 = new CSToCanvasGroupAlphaTween(item.canvasGroup, 0, 0.15f);
                    animation = new CSSequenceTween(
                        anim1,
                        anim2
                    );
                }
                else
                {
                    CSScaleTween anim1 = new CSScaleTween(item.transform, 0f, 0.2f);
                    CSToCanvasGroupAlphaTween anim2 = new CSToCanvasGroupAlphaTween(item.canvasGroup, 0, 0.2f);
                    animation = new CSParallelTween(
                        anim1,
                        anim2
                    );
                }                

                animList.Add(animation);
            }

            // The report lists every offered id and the chosen id, and says whether this was a
            // spec-assigned hero pick.
            battleReportCtrl.ReportSelectRogue(rogueIds, rogueId, this.isSpecAssignHero);

            // All card tweens run in parallel, so the sequence waits for the longest (0.35s). Then
            // selectNode is hidden first and the root second.
            CSParallelTween animation1 = new CSParallelTween(animList.ToArray());
            CSCallBackTween callBackAnimation1 = new CSCallBackTween(()=>{
                this.selectNode.gameObject.SetActive(false);
            });
            CSCallBackTween callBackAnimation2 = new CSCallBackTween(()=>{
                this.rogueSelectNode.gameObject.SetActive(false);
            });
            this.selectRogueSuccessAnimation = new CSSequenceTween(
                animation1,
                callBackAnimation1,
                callBackAnimation2
            );
            this.selectRogueSuccessAnimation.Play();
        }

        /// <summary>
        /// Hides only the root. selectNode keeps its state, which affects which animator clip the
        /// next multiple-mode show plays.
        /// </summary>
        private void CloseRogueSelectView()
        {
            this.rogueSelectNode.gameObject.SetActive(false);
        }

        /// <summary>
        /// index is zero-based, as bound in OnCacheObject. In single mode the pick is sent to
        /// battleRogueCtrl at once. In multiple mode the click only toggles the card within a limit
        /// of two.
        /// </summary>
        private void OnRogueSelect(int index)
        {
            //判断是否还有可放置英雄的格子
            List<int> availiableGridList = battleLevelProxy.GetAvailablePlaceGrid(battlePvpProxy.groupIndex);

            RogueItem item = this.rogueItems[index];
            RogueInfo rogueConfig = battleRogueCtrl.GetRogueConfig(item.rogueId);

            if(this.isMultiple == true)
            {
                // Counts the selected cards before this click and how many of them are tag-2 hero
                // cards. Config is only read from cards marked selected.
                int sum = 0;
                int specHeroSum = 0;
                for(int i = 0; i < this.rogueItems.Count; i++)
                {
                    RogueItem item1 = this.rogueItems[i];
                    RogueInfo rogueConfig2 = battleRogueCtrl.GetRogueConfig(item1.rogueId);
                    if(item1.isSelect)
                    {
                        sum++;

                        if(rogueConfig2.tag == 2)
                        {
                            specHeroSum++;
                        }                        
                    }
                }

                // A selected card is always allowed to deselect. Adding a card is refused once two
                // are selected.
                if(item.isSelect == true)
                {
                    item.isSelect = false;
                    item.imgSelect.gameObject.SetActive(false);
                    sum--;
                }
                else if(sum >= 2)
                {
                    NoticeManager.Instance.FloatTipsByString(T.TI18N("最多选择2个强化"));
                }
                else if(rogueConfig.tag == 2 && specHeroSum >= availiableGridList.Count)
                {
                    NoticeManager.Instance.FloatTipsByString(T.TI18N("暂无格子可上阵英雄"));
                }
                else
                {
                    item.isSelect = true;
                    item.imgSelect.gameObject.SetActive(true);
                    sum++;                
                    if(sum == 2)
                    {
                        // Picking the second card in the last round (multipleRogueSelectNum + 1 ==
                        // multipleRogueNum) shows a "finish" hint. Earlier rounds show a
                        // "continue" hint.
                        if(battleRogueCtrl.multipleRogueSelectNum + 1 == battleRogueCtrl.multipleRogueNum)
                        {
                            NoticeManager.Instance.FloatTipsByString(T.TI18N("点击确定完成选择"));
                        }
                        else
                        {
                            NoticeManager.Instance.FloatTipsByString(T.TI18N("点击确定继续选择"));
                        }
                    }
                    else
                    {
                        NoticeManager.Instance.FloatTipsByString(T.TI18N("请再选择1个强化"));
                    }
                }

                // The label always reflects the count after this click, whether the card was
                // added, removed or refused.
                this.lblMultipleConfirm.text = string.Format(T.TI18N("{0}/2 确定"), sum);

                // With two cards selected, every unselected card gets the not-selected overlay.
                // Below two, all overlays are cleared.
                if(sum >= 2)
                {
                    foreach(var item1 in this.rogueItems)
                    {
                        item1.imgNotSelect.gameObject.SetActive(!item1.isSelect);
                    }
                }
                else
                {
                    foreach(var item1 in this.rogueItems)
                    {
                        item1.imgNotSelect.gameObject.SetActive(false);
                    }
                }

            }
            else
            {
                // Single mode hides this card's portraits and the refresh widgets, then submits
                // the pick with its selectIndex and the old-treasure flag. Buttons stay enabled
                // until SelectRogueSuccess disables them.
                item.careerHeroNode.gameObject.SetActive(false);
                this.lblRefresh.gameObject.SetActive(false);
                this.btnRefresh.gameObject.SetActive(false);
                battleRogueCtrl.UseRogue(item.rogueId, item.rogueIndex, battlePvpProxy.groupIndex, BattleDefine.UseRogueType.normal, 0, item.selectIndex, battleRogueCtrl.useOldTreasureSelectRogue);
            }

            // Runs after either branch, so in multiple mode each toggle click also sends a report.
            if (battleReportCtrl.GetIsNeedReportArenaData())
            {
                this.ReportArenaPvp(index);
            }
        }

        /// <summary>
        /// Builds a Lua table for the arena robot report. available_bd_options is 1-based, so card
        /// i goes to key i. It stops at the first inactive card, and selected_bd_option takes the
        /// clicked card's rogueId.
        /// </summary>
        private void ReportArenaPvp(int index)
        {
            LuaTable buildArenaData = GameContext.GetInstance().LuaState.NewTable();
            LuaTable availableBdOptions = GameContext.GetInstance().LuaState.NewTable();
            buildArenaData["available_bd_options"] = availableBdOptions;
            // Spec-assigned picks report a cost of 0. Other picks report the last rogue purchase
            // price from battleProxy.
            int cost = this.isSpecAssignHero ? 0 : battleProxy.GetLastBuyRoguePrice();
            for (int i = 1; i <= rogueItems.Count; i++)
            {
                RogueItem item = rogueItems[i - 1];
                if (!item.obj.activeSelf) break;
                RogueInfo rogue = battleRogueCtrl.GetRogueConfig(item.rogueId);
                // The options table is new, so each entry is created here before it is filled.
                if (availableBdOptions[i] == null)
                {
                    availableBdOptions[i] = GameContext.GetInstance().LuaState.NewTable();
                }
                LuaTable optionData = (LuaTable)availableBdOptions[i];
                optionData["option_id"] = item.rogueId;
                // target_hero_id uses the config hero when it is non-zero. Otherwise it is looked
                // up in SpecialRogueId2Career by rogue id. A resulting 0 is sent as 1.
                int heroId = rogue.hero_id != 0 ? rogue.hero_id : -1;
                if (heroId <= 0)
                {
                    heroId = BattleDefine.SpecialRogueId2Career[item.rogueId];
                }
                optionData["target_hero_id"] = heroId != 0 ? heroId : 1;
                optionData["cost"] = cost;
            }
            buildArenaData["selected_bd_option"] = rogueItems[index].rogueId;
            // Milliseconds since showFrame, narrowed to int.
            buildArenaData["decision_time_ms"] = (int)(Utils.GetTimeInMillisecond() - showFrame);
            battleReportCtrl.BuildReportRobotData(BattleDefine.RobotReportActionType.rouge, index,
                BattleDefine.RobotReportDataType[2],
                buildArenaData);
        }

        /// <summary>
        /// Writes the root's visibility into the caller's dictionary under "flag". The dictionary
        /// is the only output.
        /// </summary>
        private void IsShowingRogueView(Dictionary<string, bool> param)
        {
            param["flag"] = this.rogueSelectNode.gameObject.activeSelf;
        }

        /// <summary>
        /// Checked in order, and the first match wins. Ad-required mode plays ad 15002. Eu goes
        /// through ChargeCtrl with the same id. Old-treasure refreshes open a confirm that
        /// refreshes with the treasure flag. Early single missions without no-ad open a confirm
        /// that refreshes without it. Anything else goes through the ChargeCtrl ad path.
        /// </summary>
        private void OnRefreshClicked(bool canRefresh, int refreshNum, int specAssignHeroId)
        {
            if (BaseUtils.CheckSmallGameIsNeedAd())
			{
				BaseUtils.PlayAd(15002);
				return;
			}
			if(BaseUtils.IsEu())
			{
				Facade.GetCtrl<ChargeCtrl>().OnConfirmAdClicked(15002);
				return;
			}

            MissionInfo missionConfig = battleProxy.missionConfig;
            // True only for single missions with mission_type 1 and chapter_id at most 3, so
            // chapter 4 and above fall through to the ad path.
            bool withinChapter3 = battleProxy.IsSingleMission()
            && missionConfig != null
            && missionConfig.chapter_id <= 3
            && missionConfig.mission_type == 1;
            bool noAd = Facade.GetProxy<ChargeProxy>().IsNoAd();

            //有藏品刷新次数时使用藏品刷新
            if(battleRogueCtrl.oldTreasureRefreshNum > 0)
            {
                NoticeConfirmData data = new NoticeConfirmData();
                data.type = ConfirmData.Style.Ad;
                data.lineSpacing = 1.4f;
                data.content = string.Format("将使用1次特权次数，是否继续？\n（特权剩余{0}次，当前关<color=#458616>免消耗</color>）", 1);
                data.sureLabel = TI18N.Get("确认");
                data.cancelLabel = TI18N.Get("取消");
                data.contentAnchor = TextAnchor.MiddleCenter;
                // The month-card tip in the dialog is hidden for players who already have no-ad.
                data.hideMonthCardTip = noAd;
				
				// The submit action is registered before ConfirmTips opens the dialog. Confirming
				// calls RefreshSingleRandomRogue with the old-treasure flag set to true.
				NoticeManager.Instance.RegisterConfirmSubmitAction(() => 
				{
					//藏品刷新肉鸽
					battleRogueCtrl.RefreshSingleRandomRogue(0, true);
				});
				NoticeManager.Instance.ConfirmTips(data);
                return;
            }

            if(withinChapter3 && !noAd)
            {
                // The remaining free count comes from ArenaProxy and is formatted into the dialog
                // text.
                int adFreeNum = Facade.GetProxy<ArenaProxy>().GetAdFreeTime();

                NoticeConfirmData data = new NoticeConfirmData();
                data.type = ConfirmData.Style.Ad;
                data.lineSpacing = 0.8f;
                data.content = string.Format(T.TI18N("将使用1次特权次数，是否继续？\n（特权剩余{0}次，当前关<color=#458616>免消耗</color>）"), adFreeNum);
                data.sureLabel = T.TI18N("确认");
                data.cancelLabel = T.TI18N("取消");
                data.contentAnchor = TextAnchor.MiddleCenter;

                NoticeManager.Instance.RegisterConfirmSubmitAction(() => 
                {
                    //金币刷新肉鸽
                    battleRogueCtrl.RefreshSingleRandomRogue(0, false);
                });
                NoticeManager.Instance.ConfirmTips(data);
            }
            else
            {
                Facade.GetCtrl<ChargeCtrl>().OnConfirmAdClicked(15002);
            }
        }

        /// <summary>
        /// The refresh privilege always wins and sends SendMsg16910 directly. Otherwise the first
        /// stack of item 61031 (Lua index 1) is used with count 1 through SendMsg10304. With no
        /// stack, the hint text depends on GetSevenDaySigninPay.
        /// </summary>
        private void OnMultipleRefreshClicked()
        {
            if(battleTowerCtrl.existRefreshPrivilege)//特权继续刷新
            {
                battlePvpProxy.SendMsg16910();
                return;
            }

            LuaTable freeRogueRefreshTable = Facade.GetProxy<BackpackProxy>().GetItemsByBaseId(61031);
            if(freeRogueRefreshTable != null && freeRogueRefreshTable.Length > 0)
            {
                LuaTable item = (LuaTable)freeRogueRefreshTable[1];
                Facade.GetProxy<BackpackProxy>().SendMsg10304(1, item["id"], 1, GameContext.GetInstance().LuaState.NewTable());
            }
            else
            {
                if(Facade.GetProxy<TaskProxy>().GetSevenDaySigninPay())
                {
                    NoticeManager.Instance.FloatTipsByString(T.TI18N("道具不足"));
                }
                else
                {
                    NoticeManager.Instance.FloatTipsByString(T.TI18N("道具不足，购买周卡可免费刷新一次"));
                }
            }
        }

        /// <summary>
        /// Submits only when exactly two cards are selected. Each selected card calls UseRogue as a
        /// multiple-type use with the current round number. multipleRogueSelectNum is non-null here
        /// because isMultiple required it. The card buttons and the multiple node are then turned
        /// off until the next show restores them.
        /// </summary>
        private void OnMultipleConfirmClicked()
        {
            List<RogueItem> list = new List<RogueItem>();
            for(int i = 0; i < this.rogueItems.Count; i++)
            {
                RogueItem item = this.rogueItems[i];
                if(item.isSelect)
                {
                    list.Add(item);
                }
            }

            if(list.Count == 2)
            {
                foreach(var item in this.rogueItems)
                {
                    item.button.enabled = false;
                    if(item.isSelect)
                    {
                        battleRogueCtrl.UseRogue(item.rogueId, item.rogueIndex, battlePvpProxy.groupIndex, BattleDefine.UseRogueType.multiple, battleRogueCtrl.multipleRogueSelectNum.Value, 0, 0);
                        // Clearing isSelect here keeps the next show, or a stray click, from
                        // counting these cards again.
                        item.isSelect = false;
                    }
                }
                this.multipleNode.gameObject.SetActive(false);
            }
            else
            {
                NoticeManager.Instance.FloatTipsByString(T.TI18N("请选择2个强化"));
            }
        }

        /// <summary>
        /// The preview opens the hero rogue detail at the title's position, but only after at least
        /// one extra rogue has been used. Otherwise it shows a hint.
        /// </summary>
        private void OnMultiplePreviewClicked()
        {
            if(battleRogueCtrl.useRogueDataList.Count > 0)
            {
                this.NotifyEvent("ShowHeroRogueDetail", 0, this.multipleTitleNode.position, true);
            }
            else
            {
                NoticeManager.Instance.FloatTipsByString(T.TI18N("未选择额外强化"));
            }
        }

        /// <summary>
        /// True or False forces the state. Ignore flips whatever rogueArea currently shows. The
        /// label and the two icons always follow the result, so they stay in step with the area.
        /// </summary>
        private void ChangeRogueAreaActive(OptResult flag = OptResult.Ignore)
        {
            bool setFlag = flag != OptResult.Ignore 
            ? flag == OptResult.True
            : !this.rogueArea.gameObject.activeSelf;
            
            this.bg.SetActive(setFlag);
            this.rogueArea.SetActive(setFlag);

            this.lblHide.text = setFlag ? T.TI18N("隐藏") : T.TI18N("显示");
            this.imgHide.SetActive(setFlag);
            this.imgShow.SetActive(!setFlag);
        }


        private void OnTipsClicked()
        {
            // The four tip lines are joined by newlines into one string.
            string desc = string.Format(T.TI18N(
"1、击杀怪物获得能量\n2、能量充满时可进行技能选择\n3、每次选择时可使用次数刷新\n4、月卡可增加刷新次数"));

            // The tip is placed at x = 0, y = 0 using the button's z, with width capped at 380 and
            // left-aligned text.
            SimpleTipsParam param = new SimpleTipsParam
            {
                desc = desc,
                pos = new Vector3(0, 0, this.btnTips.transform.position.z),
                maxWidth = 380,
                alignment = TextAnchor.MiddleLeft
            };
            TipsManager.Instance.ShowSimpleTips(param);
        }

        //Spine没有配置实时生成，有利于图片的复用
        private void ShowHeroSpine(RogueItem item, HeroInfo heroConfig, RogueInfo rogueConfig)
        {
            // A pooled card may still hold loaders from an earlier show. They are released first
            // so only the new hero remains.
            if(item.spineLoaders != null)
            {
                foreach(var loader in item.spineLoaders)
                {
                    loader.DeleteMe();
                }
                item.spineLoaders = null;
            }

            // The spine id depends on the current group as well as the hero.
            int spineId = BattleUtils.GetHeroSpineId(heroConfig.id, battlePvpProxy.groupIndex);

            // Tag-2 cards with a star entry show one copy of the hero per star. A value above 3
            // falls back to 1, and a value of 0 or below creates no loaders.
            int heroNum = 1;
            if(rogueConfig.tag == 2
            && rogueConfig.battle_info_param.ContainsKey("星级"))
            {
                heroNum = ConfigUtils.GetParamInt(rogueConfig.battle_info_param, "星级", 0);
            }
            
            if(heroNum > 3)
            {
                heroNum = 1;
            }

            SpineData.SpineInfo spineConfig = DT.SpineData.data_get_spine[spineId];
            // The base scale is 10.5 * spineConfig.scale / 140, which is 0.075 times the config
            // scale. Two copies multiply it by about 0.84, and three copies by about 0.78, so a
            // config scale of 1 gives about 0.063 and 0.0585.
            float scale = 21f / 2f * spineConfig.scale / 140f;
            // One copy sits at (0, -18). Two copies stand side by side at x = ±25. Three copies
            // add a third copy above them at (0, 42).
            Vector2[] posArr = {new Vector2(0, -18)};
            if(heroNum == 2)
            {
                scale *= 0.9333f * 0.9f;
                posArr = new Vector2[]{new Vector2(-25, -10), new Vector2(25, -10)};
            }
            else if(heroNum == 3)
            {
                scale *= 0.8667f * 0.9f;
                posArr = new Vector2[]{new Vector2(0, 42), new Vector2(-25, -10), new Vector2(25, -10)};
            }

            item.spineLoaders = new List<SpineTposeGraphicLoader>();
            // posArr has exactly heroNum entries for 1 to 3 copies, so indexing with i - 1 stays
            // in range.
            for(int i = 1; i <= heroNum; i++)
            {
                SpineTposeGraphicLoaderArgs loadArgs = new SpineTposeGraphicLoaderArgs();
                loadArgs.parent = item.spine;
                loadArgs.spineId = spineId;
                loadArgs.anchoredPos = posArr[i - 1];
                loadArgs.scale = new Vector3(scale, scale, scale);
                loadArgs.name = "Spine" + spineId;
                loadArgs.defaultActionName = "stand_loop";
                loadArgs.unscaledTime = true;
                // Every copy loops the stand animation on unscaled time, so it keeps moving when
                // game time scale changes.
                loadArgs.isSingleAnim = true;

                item.spineLoaders.Add(new SpineTposeGraphicLoader(loadArgs));
            }
        }

        //怪物Item点击展开Tips
        private void OnMonsterItemClicked(RectTransform itemTransform, int monsterId)
        {
            // Opens the MonsterTips view with the clicked monster id and the item's world position
            // as anchor.
            LuaTable tableData = GameContext.GetInstance().LuaState.NewTable();
            tableData["monsterId"] = monsterId;
            tableData["pos"] = itemTransform.position;

            ViewManager.Instance.OpenView("MonsterTips", tableData);
        }

        //Buff Item点击展开Tips
        private void OnBuffItemClicked(RectTransform itemTransform, string desc)
        {
            // Shows the buff's description text anchored 130 units below the item, with fixed
            // widen and line-spacing values.
            LuaTable tableData = GameContext.GetInstance().LuaState.NewTable();
            tableData["desc"] = desc;
            tableData["pos"] = itemTransform.position;
            tableData["offsetLocalPos"] = new Vector3(0, -130, 0);
            tableData["widen"] = 0;
            tableData["lineSpacing"] = 1.2;
            TipsManager.Instance.ShowText(tableData);
        }



        /// <summary>
        /// The hide button starts hidden when the view is created.
        /// </summary>
        public override void OnCreate()
        {
			//默认关闭隐藏
			ToLuaShortcut.SetSmartActive(this.btnHide, false);
        }

		public override void OnShow(object args)
		{            
            // Main single missions past chapter 4 set isOpenMonthCard.
            MissionInfo missionConfig = battleProxy.missionConfig;
            this.isOpenMonthCard = battleProxy.IsSingleMission()
            && missionConfig != null 
            && missionConfig.chapter_id > 4
            && missionConfig.mission_type == 1;

			// Each time the view opens, the panel, both titles and the mode flags are reset, so
			// nothing from an earlier battle shows until the next show event.
			this.selectNode.gameObject.SetActive(false);
			this.rogueSelectNode.gameObject.SetActive(false);
            this.titleSpecNode.gameObject.SetActive(false);
            this.titleCommonNode.gameObject.SetActive(false);
            this.isMultiple = false;
            this.isSpecAssignHero = false;
			if (BaseUtils.CheckSmallGameIsNeedAd() || BaseUtils.IsEu())
			{
				ToLuaShortcut.SetSpriteSameAtlas(this.imgRefreshIcon, "base_110");
			}
		}


        /// <summary>
        /// Stops any running panel animations, hides the career portraits and releases all spine
        /// loaders. The pooled widgets themselves stay until __delete.
        /// </summary>
        public override void OnHide()
        {
            if(this.showAnimation != null)
            {
                this.showAnimation.Destroy();
                this.showAnimation = null;
            }
            if(this.selectRogueSuccessAnimation != null)
            {
                this.selectRogueSuccessAnimation.Destroy();
                this.selectRogueSuccessAnimation = null;
            }

            foreach(var item in this.rogueItems)
            {
                item.careerHeroNode.gameObject.SetActive(false);
                if(item.spineLoaders != null)
                {
                    foreach(var loader in item.spineLoaders)
                    {
                        loader.DeleteMe();
                    }                    
                    item.spineLoaders = null;
                }
            }
        }


        /// <summary>
        /// A progress dot. obj and transform are the slot, while the three state nodes come from
        /// the clone inside it.
        /// </summary>
        private class RogueNumItem
		{
			public RectTransform transform;
			public RectTransform selectNode;
			public RectTransform normalNode;
			public RectTransform currentNode;
            public GameObject obj;
		}

        private class RogueHeroItem
        {
            public RectTransform transform;
            public Image imgIcon;
        }

        /// <summary>
        /// Cached widgets and runtime data for one card. transform and obj are the clone, and
        /// parent is the slot it lives in.
        /// </summary>
        private class RogueItem
        {
            public RectTransform transform;
            public RectTransform parent;
            /// <summary>
            /// Vector3 copies of the original anchored positions (z is 0). Only x and y are used
            /// when restoring the layout.
            /// </summary>
            public Vector3 pos;
            public Vector3 parentPos;
            public Button button;
            public CanvasGroup canvasGroup;
            public GameObject obj;

            public Image imgBg;
            public Image imgMask;
            public RectTransform spineNode;
            public Vector3 spineNodePos;
            public Image imgSpineBottom;
            public RectTransform imgPlatform;
            public RectTransform spine;
            public RectTransform iconNode;
            public Image imgIcon;
            public Text lblName;
            public OutlineEx nameOutline;
            public Text lblDesc;
            public Text lblHero;
            public Vector3 lblDescPos;
            public Text lblBig;

            public RectTransform careerHeroNode;
            public HorizontalLayoutGroup careerHeroNodeLayoutGroup;
            public List<SpineTposeGraphicLoader> spineLoaders;
            public List<RogueHeroItem> careerHeroItems;

            /// <summary>
            /// rogueId 0 marks an empty card that had no data on the last show.
            /// </summary>
            public int rogueId;
            public int rogueIndex;
            /// <summary>
            /// Number of rogues the group had picked at show time, plus one.
            /// </summary>
            public int selectIndex;

            public Transform imgSelect;
            public Transform imgNotSelect;
            /// <summary>
            /// Used only by the multiple-mode toggle and confirm. It is reset on each show and
            /// after confirm.
            /// </summary>
            public bool isSelect;
        }

        private class NumItem
        {
            public Transform transform;
            public Transform selectNode;
            public Transform normalNode;
        }

        /// <summary>
        /// Monster icon slot. obj is the slot, and button and imgIcon come from the clone inside
        /// it.
        /// </summary>
        private class DungeonMonsterItem
        {
            public RectTransform transform;
            public GameObject obj;
            public Button button;
            public Image imgIcon;
        }

        /// <summary>
        /// Buff icon slot with the same layout as the monster slot. The click handler shows the
        /// event description.
        /// </summary>
        private class DungeonBuffItem
        {
            public RectTransform transform;
            public GameObject obj;
            public Button button;
            public Image imgIcon;
        }
    }    
}
