/*
 * Drives the in-battle overlay of a Unity uGUI view: the player's life and shield bars, banners
 * that announce a boss, the list of acquired rogue effects with merging and tooltips, the
 * per-group effect counters, and the monster-tips flow. That flow slides in a short card for a
 * newly seen boss and opens a detail list of the level's monsters. OnCacheObject resolves node
 * references once, OnShow resets per-battle state and builds the monster list, and the handlers
 * bound in OnBindEvent then update the UI as the battle reports changes. Life nodes, effect
 * loaders, pooled rogue items and scroll detail items are created lazily on first use. OnHide
 * tears down timers, tweens, loaders and the grid listener, and nulls the life nodes so the next
 * show looks them up again; seen unit ids and a first-run flag are kept in per-player preferences.
 */
using System.Collections.Generic;
using System.Text;
using System;
using UnityEngine;
using UnityEngine.UI;
using Table = LuaInterface.LuaTable;
using Game.Logic;
using Game.BussinessData;

namespace Game.Bussiness
{
    /// <summary>
    /// 战斗耦合UI界面(通关关卡界面)
    /// </summary>
    public class BattleUnionView : BaseViewExtend
    {
        /// <summary>
        /// Bundles the options for CreateEffectLoader. Fields left unset keep C# defaults: pos is
        /// the zero vector and sortingOrder is 0, so a caller that wants no sorting-order change
        /// must pass -1. customLayer moves the loaded object to a custom layer, and
        /// addRectTransform applies pos as a centred anchored position instead of a local position.
        /// </summary>
        private class CreateUIEffectLoaderArgs
        {
            public int effectId;
            public RectTransform parent;
            public int sortingOrder;
            public Vector3 pos;
            public OptResult active;
            public bool customLayer;
            public bool addRectTransform;
        }

        /// <summary>
        /// Set in OnShow from the battle controller. While false, InitMissionMonsterData and
        /// SaveUnitTipsId return early and the whole entity tips node stays hidden.
        /// </summary>
        private bool isShowMonsterTips = false;
        /// <summary>
        /// Index into aryMonsterTipsData of the next entry UpdateEntityTipsNode will try to show.
        /// It advances when a card starts and is reset in OnShow and OnHide.
        /// </summary>
        private int currentNewMonsterIndex = 0;

        /// <summary>
        /// Background sprite per rogue quality, read with the indexer in ShowRogueTipsItem. Only
        /// qualities 3, 4 and 5 have entries, so any other quality throws KeyNotFoundException
        /// there.
        /// </summary>
        private Dictionary<int, string> dicQualityRogueIconBgName = new Dictionary<int, string>()
        {
            [3] = "battle_637",
            [4] = "battle_638",
            [5] = "battle_639"
        };

        private Dictionary<int, string> dicStepScoreImageName = new Dictionary<int, string>() {
                    {1,"battle_805"},
                    {2,"battle_806"},
                    {3,"battle_807"},
                    {4,"battle_808"},
                    {5,"battle_809"},
                    {6,"battle_810"}
                };

        private int gate = 0;
        /// <summary>
        /// 0 means no tooltip is open. Compared with the clicked rogue's id, so a second click on
        /// the same item closes the tooltip instead of reopening it.
        /// </summary>
        private int rogueDescShowId = 0; // 当前显示的详情ID

        // 效果物品
        private Dictionary<int, BattleRogueItem> dicRogueItem = new Dictionary<int, BattleRogueItem>(); // key是rogueId
        /// <summary>
        /// Filled only for descriptions listed in dicMergeRogueDesc. Every rogue whose
        /// battle_info_desc equals a key reuses that one item and its value label.
        /// </summary>
        private Dictionary<string, BattleRogueItem> dicMergeRogueItem = new Dictionary<string, BattleRogueItem>(); // key是desc 显示process的
        /// <summary>
        /// Pool of instantiated rogue items in creation order. Items are hidden rather than
        /// destroyed between shows and are only destroyed in __delete. List order decides each
        /// item's vertical position in ShowRogueTipsItem.
        /// </summary>
        private List<BattleRogueItem> rogueItems = new List<BattleRogueItem>();
        /// <summary>
        /// Format strings compared literally with a rogue's battle_info_desc. A match makes
        /// ShowRogueTipsItem share one item among all rogues with that description instead of
        /// giving each its own.
        /// </summary>
        private HashSet<string> dicMergeRogueDesc = new HashSet<string>() {
            "受伤提升：{0}%",
            "剩余次数：{0}",
        };

        /// <summary>
        /// Unit ids already shown to the player, loaded from preferences by InitUnitTipsId and
        /// written back by SaveUnitTipsId. Only the keys matter; every value stored is true.
        /// </summary>
        private Dictionary<int, bool> dicUnitTipsId = new Dictionary<int, bool>();
        /// <summary>
        /// The level's monster list, built and sorted by mode in InitMissionMonsterData. The detail
        /// panels show it in this order, OnUnitEnterGrid only matches its first entry, and
        /// currentNewMonsterIndex walks it for the short card.
        /// </summary>
        private List<MonsterTips> aryMonsterTipsData = new List<MonsterTips>();

        // 效果数量物品
        private List<RogueCountItem> rogueCountItems = new List<RogueCountItem>();

        // 显示怪物详情
        private List<EntityTipsDetailItem> aryEntityTipsDetailMonsterItems = new List<EntityTipsDetailItem>();

        // 显示总评
        private List<TipsDetailScoreAttrItem> aryEntityTipsDetailScoreAttrItems = new List<TipsDetailScoreAttrItem>();

        private RectTransform unionNode;
        private RectTransform topNode;
        private RectTransform bossComingNode; //boss即将到来节点
        private CanvasGroup bossComingNodeCanvasGroup;
        private RectTransform imgBossComingWarning;

        private RectTransform rogueNode;
        private RectTransform rogueItemsNode;
        private GameObject rogueItemTemplate;

        private RectTransform hpobj; //怪物血条层节点
        private RectTransform lblSelfLifeTrans;

        private RectTransform rogueCountItemNode; //效果的数量节点

        private RectTransform entityTipsNode; //实体叹号UI
        private RectTransform entityTipsDetailNode; //是否显示实体详情节点
        private RectTransform entityTipsDetailContent; //详情窗内容挂点
        private RectTransform entityTipsDetailMonsterNode; //怪物区域
        private RectTransform entityTipsDetailItems; //每个怪物详情挂点
        private RectTransform btnCloseEntityTipsDetail; //关闭实体详情按钮
        private Text lblEntityTipsDetailTitle; //怪物或地形详情标题
        private RectTransform entityTipsShortNode; //是否显示实体的初始信息
        private RectTransform entityTipsShortContentNode; //显示信息的挂点
        private Text lblEntityTipsShortName; //实体名称
        private Text lblEntityTipsShortDesc; //实体描述
        private RectTransform lblEntityTipsShortSpineNode; //实体spine
        private RectTransform btnCloseEntityTipsShort; //关闭按钮
        /// <summary>
        /// Base height of the short card, captured at cache time. UpdateEntityTipsNode adds the
        /// description overflow to this value, not to the current height, so repeated cards do not
        /// keep growing.
        /// </summary>
        private float entityTipsShortContentNodeHeight;
        private RectTransform entityTipsIconNode; //实体叹号
        private Image imgEntityTipsIcon; //实体叹号icon

        private RectTransform bossInWarNode;
        private RectTransform bossInWarImg2;
        private RectTransform bossInWarImg11;

        private bool isPvp = false;
        private bool isSingle = false;
        private bool isDouble = false;
        private bool isCooperate = false;
        private bool isMonsterSpeedUp = false;
        /// <summary>
        /// Number of entries marked new by InitMissionMonsterData. When positive, a grid-entry
        /// listener is registered and, on the first run, the corner icon starts hidden.
        /// </summary>
        private int newMonsterCount = 0;
        private RectTransform selfCooperateLifeNode; //生命值位置节点
        private RectTransform selfLifeNode; //生命值位置节点

        // 英雄生命值小于5%
        private UIEffectLoader myLife5Loader;

        private UIEffectLoader myLife5BorderLoader;

        // 英雄生命值小于30%
        private UIEffectLoader myLife15Loader;

        private UIEffectLoader myLife15BarLoader;

        private UIEffectLoader myLife15BorderLoader;

        /// <summary>
        /// Shared by the main and cooperate life bars for their deferred label layout.
        /// RefreshLifePosition and OnHide remove whatever timer it holds.
        /// </summary>
        private Game.Logic.TimerAction adjustLifeNodeTimer; //调整生命节点计时器
        private Game.Logic.TimerAction rogueDescTimer; //效果详情计时器
        private CSLeanBase bossComingAnimation;
        /// <summary>
        /// Width of the battle canvas life node. SetMainLife slides the shield bar left by this
        /// width times the unfilled fraction.
        /// </summary>
        private float selfLifeNodeWidth;

        private Slider sliSelfLife;
        private Text lblSelfLife;
        private RectTransform imgSelfLifeIconTrans;
        private Slider sliSelfShield;
        private Slider sliLifeLimit;
        private Text lblSelfShield; //盖盾值
        private RectTransform tdSelfEffectNode;
        private RectTransform sliSelfShieldTrans; //盾值挂接节点

        private float selfCooperateLifeNodeWidth;
        private Slider sliSelfCooperateLife; //生命值
        private Text lblSelfCooperateLife;
        private RectTransform imgSelfCooperateLifeIconTrans;
        private Slider sliSelfCooperateShield; //盾值
        private Text lblSelfCooperateShield; //盖盾值

        private Game.Logic.TimerAction bossInWarTimer;
        private UIEffectLoader bossInWar2EffectLoader;
        private UIEffectLoader bossInWar11EffectLoader;

        private BattleTimerAction updateEntityTipsTimer; //实体叹号动画计时器
        private CSLeanBase entityTipsShortAnim;
        /// <summary>
        /// Listener registration kept so it can be removed once the first listed monster is seen,
        /// or when the view hides. Null while no listener is active.
        /// </summary>
        private BattleEventParam checkNewMonsterEvent; //检测怪物进屏

        private RectTransform bossInWarEffectNode;
        /// <summary>
        /// Resting anchored position captured at cache time. ShowBossInWar offsets y from this
        /// value rather than from the current one, so repeated calls do not accumulate the shift.
        /// </summary>
        private Vector2 bossInWarEffectNodeAnchoredPos;

        // 怪物总评
        private Transform entityTipsDetailScoreArea;
        private Image imgEntityTipsDetailScore;
        private Text lblEntityTipsDetailScore;

        private RectTransform entityTipsDetailMonsterArea;

        // 怪物区域
        private RectTransform entityTipsDetailMonsterSpeedUpNode; //是否倍速节点
        private RectTransform entityTipsDetailMonsterItems; //每个怪物详情挂点
        private Text lblEntityTipsDetailMonsterTitle; //怪物或地形详情标题

        private RectTransform entityTipsDetailScrollNode;
        private RectTransform entityTipsDetailScrollItemsNode;
        private GameObject entityTipsDetailScrollItemTemplate;
        /// <summary>
        /// Grows on demand in ShowEntityTipsDetail for cross PvP. Instances are parented under the
        /// scroll items node and kept for reuse across openings.
        /// </summary>
        private List<EntityTipsDetailItem> aryEntityTipsDetailScrollMonsterItems = new List<EntityTipsDetailItem>();

        public BattleUnionView(BaseView baseView) : base(baseView)
        {
        }

        private GameContext ctx = GameContext.GetInstance();
        /// <summary>
        /// Destroys the pooled rogue item objects, which were instantiated at runtime, before
        /// running the base teardown.
        /// </summary>
        protected override void __delete()
        {
            foreach (var rogueItem in rogueItems)
            {
                GameObject.Destroy(rogueItem.obj);
            }
            rogueItems.Clear();
            base.__delete();
        }

        /// <summary>
        /// Resolves and caches every node and component the view uses, by paths relative to the
        /// view or the union node, so the paths must match the prefab hierarchy. OnShow and all
        /// handlers assume these fields are already set.
        /// </summary>
        public override void OnCacheObject()
        {
            unionNode = FindRectTransform("battle_base_node/type_node/union_node");
            {
                topNode = FindRectTransform(unionNode, "top");

                /** boss即将到来窗口节点 */
                bossComingNode = FindRectTransform(unionNode, "boss_coming_node");
                bossComingNodeCanvasGroup = bossComingNode.GetCanvasGroupComponent();
                imgBossComingWarning = FindRectTransform(bossComingNode, "img_warning");

                /** 效果节点 */
                rogueNode = FindRectTransform(unionNode, "rogue_node");
                rogueItemsNode = FindRectTransform(rogueNode, "rogue_items");
                rogueItemTemplate = rogueNode.FindNodeGameObject("rogue_item_template");

                /** 生命值节点 */
                var selfLifeNode = FindRectTransform(unionNode, "self_life_node");
                selfLifeNode.SetSmartActive(false);
                lblSelfLifeTrans = FindRectTransform(selfLifeNode, "sli_life/lbl_life");

                // 查找所有效果物品节点
                rogueCountItemNode = FindRectTransform(unionNode, "top/rogue_count_items");
                // Builds exactly eight counter slots, item1 to item8. RefreshRogueShow fills them
                // in order and drops any data beyond the eighth.
                for (int i = 1; i <= 8; i++)
                {
                    RogueCountItem countItem = new RogueCountItem();
                    countItem.transform = rogueCountItemNode.Find("item" + i);
                    countItem.obj = countItem.transform.gameObject;
                    countItem.button = countItem.transform.GetButtonComponent();
                    // The zero-based index is captured per iteration and passed as the click
                    // argument, so OnRogueCountClicked can index rogueCountItems directly: slot
                    // item3 passes 2.
                    int index = i - 1;
                    countItem.button.SetClick(new UnityEngine.Events.UnityAction<int>(OnRogueCountClicked), index);
                    countItem.iconBg = FindRectTransform(countItem.transform, "icon_bg");
                    countItem.imgHeroIcon = countItem.transform.GetNodeImageComponent("icon_bg/img_hero_icon");
                    countItem.imgRogueIcon = countItem.transform.GetNodeImageComponent("icon_bg/img_rogue_icon");
                    countItem.lblNum = countItem.transform.FindTextComponent("lbl_num");
                    this.rogueCountItems.Add(countItem);
                }
            }

            /** 实体详情节点 */
            entityTipsNode = FindRectTransform(unionNode, "entity_tips_node");
            {
                /**详情节点 */
                entityTipsDetailNode = FindRectTransform(entityTipsNode, "detail_node");
                entityTipsDetailContent = FindRectTransform(entityTipsDetailNode, "content");

                /** 怪物总评节点 */
                entityTipsDetailScoreArea = entityTipsDetailContent.Find("score_area");
                imgEntityTipsDetailScore = entityTipsDetailScoreArea.GetNodeImageComponent("imgScore");
                lblEntityTipsDetailScore = entityTipsDetailScoreArea.FindTextComponent("lblScore");
                this.aryEntityTipsDetailScoreAttrItems.Clear();
                // Three score attribute rows, item1 to item3. The list is cleared first so a
                // second cache call does not duplicate them.
                for (int i = 1; i <= 3; i++)
                {
                    TipsDetailScoreAttrItem item = new TipsDetailScoreAttrItem();
                    item.transform = FindRectTransform(entityTipsDetailScoreArea, "attr_items/item" + i);
                    item.lblAttr = item.transform.Find("lbl_attr").GetComponent<Text>();
                    this.aryEntityTipsDetailScoreAttrItems.Add(item);
                }

                /** 怪物信息节点 */
                entityTipsDetailMonsterArea = FindRectTransform(entityTipsDetailContent, "monster_area");
                lblEntityTipsDetailMonsterTitle = entityTipsDetailMonsterArea.FindTextComponent("title_node/lbl_title");
                entityTipsDetailMonsterSpeedUpNode = FindRectTransform(entityTipsDetailMonsterArea, "monster_speedup_node");
                entityTipsDetailMonsterItems = FindRectTransform(entityTipsDetailMonsterArea, "items");
                this.aryEntityTipsDetailMonsterItems.Clear();
                // Four fixed slots for the non-scroll detail panel, so that panel shows at most
                // the first four entries of aryMonsterTipsData.
                for (int i = 1; i <= 4; i++)
                {
                    RectTransform item = FindRectTransform(entityTipsDetailMonsterArea, "items/item" + i);
                    EntityTipsDetailItem detailItem = new EntityTipsDetailItem();
                    detailItem.transform = item;
                    detailItem.lblName = item.Find("lbl_name").GetComponent<Text>();
                    detailItem.imgTag = item.Find("img_tag").GetComponent<Image>();
                    detailItem.lblDesc = item.Find("lbl_desc").GetComponent<Text>();
                    detailItem.spineNode = FindRectTransform(item, "spine");
                    detailItem.imgNew = FindRectTransform(item, "img_new");
                    detailItem.line = FindRectTransform(item, "line");
                    this.aryEntityTipsDetailMonsterItems.Add(detailItem);
                }
                btnCloseEntityTipsDetail = FindRectTransform(entityTipsDetailNode, "btn_close");

                this.entityTipsDetailScrollNode = (RectTransform)entityTipsNode.Find("detail_scroll_node");
                entityTipsDetailScrollItemsNode = (RectTransform)entityTipsDetailScrollNode.Find("scroll/content/items");
                entityTipsDetailScrollItemTemplate = entityTipsDetailScrollItemsNode.Find("item_template").gameObject;

                /** 实体节点 */
                entityTipsShortNode = FindRectTransform(entityTipsNode, "short_node");
                entityTipsShortContentNode = FindRectTransform(entityTipsShortNode, "content");
                this.entityTipsShortContentNodeHeight = this.entityTipsShortContentNode.sizeDelta.y;
                lblEntityTipsShortName = entityTipsShortContentNode.Find("lbl_name").GetComponent<Text>();
                lblEntityTipsShortDesc = entityTipsShortContentNode.Find("lbl_desc").GetComponent<Text>();
                lblEntityTipsShortSpineNode = FindRectTransform(entityTipsShortContentNode, "spine");
                btnCloseEntityTipsShort = FindRectTransform(entityTipsShortNode, "btn_close");

                entityTipsIconNode = FindRectTransform(topNode, "icon_node");
                imgEntityTipsIcon = entityTipsIconNode.Find("icon").GetComponent<Image>();
            }

            /** boss来啦 */
            bossInWarNode = FindRectTransform(unionNode, "boss_in_war_node");
            bossInWarEffectNode = FindRectTransform(bossInWarNode, "effect_node");
            bossInWarEffectNodeAnchoredPos = bossInWarEffectNode.anchoredPosition;
            bossInWarImg2 = FindRectTransform(bossInWarNode, "effect_node/img_2");
            bossInWarImg11 = FindRectTransform(bossInWarNode, "effect_node/img_11");
        }

        /// <summary>
        /// Wires the buttons. The corner icon opens the detail panel, and each close button hides
        /// its own panel through the matching handler.
        /// </summary>
        public override void OnBindListener()
        {
            btnCloseEntityTipsShort.GetComponent<Button>().SetClick(() =>
            {
                OnCloseEntityTipsShortClicked();
            });
            entityTipsIconNode.GetComponent<Button>().SetClick(() =>
            {
                ShowEntityTipsDetail();
            });
            btnCloseEntityTipsDetail.GetComponent<Button>().SetClick(() =>
            {
                OnCloseEntityTipsDetailClicked();
            });
            entityTipsDetailNode.Find("btn_close").GetComponent<Button>().SetClick(() =>
            {
                OnCloseEntityTipsDetailClicked();
            });
            this.entityTipsDetailScrollNode.Find("btn_close").GetComponent<Button>().SetClick(() =>
            {
                OnCloseEntityTipsDetailScrollClicked();
            });

        }

        /// <summary>
        /// Registers this view's handlers through BindEvent. Handlers that take arguments are bound
        /// with matching generic types; for example, SetCooperateLife receives life text, life
        /// fraction, shield text and shield fraction.
        /// </summary>
        public override void OnBindEvent()
        {
            // 血条相关
            BindEvent(SetMainLife);
            BindEvent<object>(RefreshLifePosition);
            BindEvent<string, float, string, float>(SetCooperateLife);

            // boss来袭
            BindEvent(ShowBossComing);
            BindEvent<int>(ShowRogueTipsItem);
            BindEvent<int, RogueTipsItem>(UpdateRogueTipsItem);
            BindEvent<bool>(ChangeRogueDescActive);

            BindEvent(OnBattleEnterComplete);

            BindEvent<int, int, BattleDefine.UseRogueType, bool>(SelectRogueSuccess);
            BindEvent<int>(RefreshRogueShow);
            BindEvent(HideEntityTipsImmediate);

            BindEvent(ShowNewMonsterTips);
            BindEvent(AdjustEntityTipsNodePosition);

            BindEvent(ShowMonsterSpeedupNode);
            BindEvent(HideMonsterSpeedupNode);

            // boss倍速表现
            BindEvent(ShowBossInWar);

            BindEvent(ShowEntityTipsDetail);
        }

        /// <summary>
        /// SetEntityTipsIconVisible goes through BindLastingEvent, separately from the handlers in
        /// OnBindEvent.
        /// </summary>
        public override void OnBindLastingEvent()
        {
            BindLastingEvent<bool>(SetEntityTipsIconVisible);
        }

        public override void OnCreate()
        {
        }

        /// <summary>
        /// Resets per-battle state for a new battle: mode flags from the battle type, hidden pooled
        /// rogue and counter items, a closed tooltip and closed panels. isShowMonsterTips must be
        /// set before InitMissionMonsterData, which returns early when it is false. The detail
        /// title then depends on whether the battle is a single gold dungeon.
        /// </summary>
        public override void OnShow(object args)
        {
            var battleType = battleProxy.battleType;
            this.isPvp = battleType == BattleDefine.BattleType.pvp;
            this.isSingle = battleType == BattleDefine.BattleType.single;
            this.isCooperate = battleType == BattleDefine.BattleType.cooperate;
            this.isMonsterSpeedUp = false;
            this.newMonsterCount = 0;

            this.currentNewMonsterIndex = 0;
            this.dicRogueItem.Clear();
            this.dicMergeRogueItem.Clear();
            // Pooled items are only hidden. Because both rogue dictionaries were just cleared,
            // ShowRogueTipsItem reassigns every item from scratch.
            foreach (var rogueItem in this.rogueItems)
            {
                rogueItem.obj.SetSmartActive(false);
            }
            foreach (var countItem in this.rogueCountItems)
            {
                // heroId goes back to 0 together with hiding the slot; RefreshRogueShow sets it
                // again for hero slots.
                countItem.heroId = 0;
                countItem.obj.SetSmartActive(false);
            }
            this.ChangeRogueDescActive(false);

            this.bossComingNode.SetSmartActive(false);

            this.isShowMonsterTips = battleCtrl.CheckShowMonsterTips(); //检查是否需要需要展示怪物提示

            this.entityTipsNode.SetSmartActive(this.isShowMonsterTips);
            this.entityTipsDetailNode.SetSmartActive(false);
            this.entityTipsDetailScrollNode.SetSmartActive(false);
            // The icon starts hidden here, and InitMissionMonsterData just below decides whether
            // it is shown.
            this.entityTipsIconNode.SetSmartActive(false);
            bossInWarNode.SetSmartActive(false);

            this.InitMissionMonsterData(); // 初始化怪物wiki相关数据

            if (battleProxy.IsSingleGoldDungeon())
            {
                lblEntityTipsDetailMonsterTitle.text = T.TI18N("本层怪物");
            }
            else
            {
                lblEntityTipsDetailMonsterTitle.text = T.TI18N("本关怪物");
            }
        }

        /// <summary>
        /// Releases everything created during the battle: the five low-life effect loaders, the
        /// spine loaders of both detail lists, timers, tweens and the grid listener. Both life
        /// nodes are nulled so that SetMainLife and SetCooperateLife look them up again, and
        /// recreate their loaders, in the next battle.
        /// </summary>
        public override void OnHide()
        {
            this.selfCooperateLifeNode = null;
            if (myLife5Loader != null)
            {
                myLife5Loader.DeleteMe();
                myLife5Loader = null;
            }
            if (myLife5BorderLoader != null)
            {
                myLife5BorderLoader.DeleteMe();
                myLife5BorderLoader = null;
            }
            if (myLife15Loader != null)
            {
                myLife15Loader.DeleteMe();
                myLife15Loader = null;
            }
            if (myLife15BorderLoader != null)
            {
                myLife15BorderLoader.DeleteMe();
                myLife15BorderLoader = null;
            }
            if (myLife15BarLoader != null)
            {
                myLife15BarLoader.DeleteMe();
                myLife15BarLoader = null;
            }

            this.selfLifeNode = null;
            this.newMonsterCount = 0;
            this.currentNewMonsterIndex = 0;
            this.isMonsterSpeedUp = false;

            // Must run before isShowMonsterTips is cleared on the next line, because
            // SaveUnitTipsId returns without saving when that flag is false.
            this.SaveUnitTipsId(); //保存已经看过的怪物Tips Id
            this.isShowMonsterTips = false;
            this.RemoveUpdateEntityTipsTimer(); //删除实体叹号更新计时器
            if (checkNewMonsterEvent != null)
            {
                BaseViewExtend.battleEventCtrl.RemoveListener(BattleDefine.Event.unit_enter_grid, checkNewMonsterEvent);
                checkNewMonsterEvent = null;
            }
            foreach (var detailItem in this.aryEntityTipsDetailMonsterItems)
            {
                if (detailItem.spineLoader != null)
                {
                    detailItem.spineLoader.DeleteMe();
                    detailItem.spineLoader = null;
                }
            }
            foreach (var detailItem in this.aryEntityTipsDetailScrollMonsterItems)
            {
                if (detailItem.spineLoader != null)
                {
                    detailItem.spineLoader.DeleteMe();
                    detailItem.spineLoader = null;
                }
            }

            if (this.adjustLifeNodeTimer != null)
            {
                TimerManager.Instance.RemoveTimer(this.adjustLifeNodeTimer);
                this.adjustLifeNodeTimer = null;
            }
            RemoveEntityTipsShortAnim();
            this.entityTipsShortNode.SetSmartActive(false);
            entityTipsDetailNode.SetSmartActive(false);
            this.entityTipsIconNode.SetSmartActive(false);

            HideBossInWarNode();
            if (this.bossComingAnimation != null)
            {
                this.bossComingAnimation.Destroy();
                this.bossComingAnimation = null;
            }

            if (this.rogueDescTimer != null)
            {
                TimerManager.Instance.RemoveTimer(this.rogueDescTimer);
                this.rogueDescTimer = null;
            }
        }



        /********************End公共接口区*****************/

        public void Refresh(float delta)
        {
        }

        #region 血条相关

        /// <summary>
        /// Updates the player's life, shield and lost-max-life bars from battlePvpProxy. Fractions
        /// are taken against the initial max life, so a lowered max life shows up on the limit bar.
        /// Example: initial max 1000, current max 800, life 300 and shield 100 give life 0.3,
        /// shield 0.1 and limit 1 - 800/1000 = 0.2. The first call that finds the battle root
        /// caches the life node's parts; in PvP it also lazily creates the low-life effects.
        /// </summary>
        private void SetMainLife()
        {
            long curLife;

            {
                long max_life = battlePvpProxy.GetSelfMaxLife();
                long init_max_life = battlePvpProxy.selfInitMaxLife;
                // An initial max of 0 falls back to the current max, which also keeps that zero
                // out of the divisions below.
                if (init_max_life == 0)
                {
                    init_max_life = max_life;
                }
                long life = battlePvpProxy.GetSelfLife();
                long shield = battlePvpProxy.GetSelfShield();
                // Negative life is clamped to 0, so neither the label nor the bar goes below
                // empty.
                if (life < 0)
                {
                    life = 0;
                }
                curLife = life;
                var lifePercentage = (float)life / init_max_life;
                var shieldPercentage = (float)shield / init_max_life;
                string lifeTextContent;
                // Special attribute 1034 for the player's group. When it is positive, it is
                // appended in parentheses inside a colour tag: life 450 with value 30 gives
                // "450<color=#ffab34>(30)</color>".
                var wallDamageImmunityValue = battleHeroEchoAttributeCtrl.GetSpecAttr(1034, battlePvpProxy.groupIndex);
                if (wallDamageImmunityValue > 0)
                {
                    lifeTextContent = string.Format("{0}<color=#ffab34>({1})</color>", curLife, wallDamageImmunityValue);
                }
                else
                {
                    lifeTextContent = curLife.ToString();
                }

                // One-time lookup of the life node under the battle root. It is skipped while the
                // root transform is unavailable, in which case the method returns just below and
                // tries again on the next call.
                if (selfLifeNode == null && BattleDefine.rootNodeTransform)
                {
                    selfLifeNode = (RectTransform)BattleDefine.rootNodeTransform.Find("battle_canvas/LifeNode");
                    this.selfLifeNodeWidth = this.selfLifeNode.sizeDelta.x;
                    sliSelfLife = selfLifeNode.GetNodeSliderComponent("sli_life");
                    lblSelfLife = selfLifeNode.FindTextComponent("sli_life/lbl_life");
                    imgSelfLifeIconTrans = FindRectTransform(selfLifeNode, "sli_life/lbl_life/img_icon");
                    this.lblSelfShield = selfLifeNode.FindTextComponent("sli_life/lbl_shield");
                    this.tdSelfEffectNode = FindRectTransform(selfLifeNode, "sli_life/effectNode");
                    this.sliSelfShield = selfLifeNode.GetNodeSliderComponent("sli_shield");
                    this.sliSelfShieldTrans = this.sliSelfShield.transform.GetComponent<RectTransform>();
                    this.sliLifeLimit = selfLifeNode.GetNodeSliderComponent("sli_life_limit");

                    this.lblSelfShield.SetSmartActive(shield > 0);
                    lblSelfLife.text = lifeTextContent;
                    // Both labels stay hidden until RefreshLifePosition has sized and placed them.
                    // It then shows the life label, and shows the shield label only when shield is
                    // positive.
                    this.lblSelfLife.SetSmartActive(false);
                    this.lblSelfShield.SetSmartActive(false);

                    // Label layout is deferred through a timer, and RefreshLifePosition removes
                    // that timer when it runs. The same method is also bound as an event, so
                    // layout can be triggered directly.
                    this.adjustLifeNodeTimer = TimerManager.Instance.AddTimer(0, 1, RefreshLifePosition);
                }
                if (selfLifeNode == null)
                {
                    return;
                }

                // Low-life effects exist only in PvP. Each is created once, with its effect
                // inactive, and is later toggled by the thresholds at the end of this method.
                if (this.isPvp)
                {
                    if (this.myLife5BorderLoader == null)
                    {
                        this.myLife5BorderLoader = CreateEffectLoader(new CreateUIEffectLoaderArgs()
                        {
                            effectId = 400445,
                            parent = this.selfLifeNode,
                            sortingOrder = 1,
                            active = OptResult.False,
                            customLayer = true,
                            addRectTransform = true
                        });
                    }
                    if (this.myLife5Loader == null)
                    {
                        this.myLife5Loader = CreateEffectLoader(new CreateUIEffectLoaderArgs()
                        {
                            effectId = 400441,
                            parent = this.selfLifeNode,
                            sortingOrder = 1,
                            pos = new Vector3(-272.7f, 0, 0),
                            active = OptResult.False,
                            customLayer = true,
                            addRectTransform = true
                        });
                    }
                    if (this.myLife15BorderLoader == null)
                    {
                        this.myLife15BorderLoader = CreateEffectLoader(new CreateUIEffectLoaderArgs()
                        {
                            effectId = 400444,
                            parent = this.selfLifeNode,
                            sortingOrder = 1,
                            active = OptResult.False,
                            customLayer = true,
                            addRectTransform = true
                        });
                    }
                    if (this.myLife15Loader == null)
                    {
                        this.myLife15Loader = CreateEffectLoader(new CreateUIEffectLoaderArgs()
                        {
                            effectId = 400440,
                            parent = this.selfLifeNode,
                            sortingOrder = 1,
                            active = OptResult.False,
                            customLayer = true,
                            addRectTransform = true
                        });
                    }
                    // The bar effect is parented to tdSelfEffectNode, whose x scale is later set
                    // to the life fraction, so the effect stretches with the filled part of the
                    // bar.
                    if (this.myLife15BarLoader == null)
                    {
                        this.myLife15BarLoader = CreateEffectLoader(
                            new CreateUIEffectLoaderArgs()
                        {
                            effectId = 400446,
                            parent = this.tdSelfEffectNode,
                            sortingOrder = 1,
                            active = OptResult.False,
                            customLayer = true,
                            addRectTransform = true
                        });
                    }
                }

                lblSelfLife.text = lifeTextContent;
                sliSelfLife.value = lifePercentage;
                sliSelfShield.value = shieldPercentage;

                // The limit bar shows the lost share of max life, and drops to 0 when max life
                // equals its initial value.
                if (init_max_life != max_life)
                {
                    float precent = 1 - (float)max_life / init_max_life;
                    sliLifeLimit.value = precent;
                }
                else
                {
                    sliLifeLimit.value = 0;
                }

                lblSelfShield.text = shield.ToString();
                lblSelfShield.SetSmartActive(shield > 0);

                // The shield bar is slid so it starts where life ends. With life 0.3 and shield
                // 0.1 the offset is 0.4, which moves it to -width × 0.6. Once life plus shield
                // reach 1, it sits at 0.
                var offset = lifePercentage + shieldPercentage;
                if (offset >= 1)
                {
                    sliSelfShieldTrans.SetAnchoredPosition(0, 0);
                }
                else
                {
                    sliSelfShieldTrans.SetAnchoredPosition((-(this.selfLifeNodeWidth) * (1 - offset)), 0);
                }

                // Three bands. Life at or below 30% but above 5% shows the two 15 effects; life at
                // or below 5% shows the two 5 effects; anything above 30% hides all four. The bar
                // effect follows only the 30% limit.
                if (this.isPvp)
                {

                    //tdSelfEffectNode应为进度条净空区域
                    var selfLifeEffectNodeScale = this.tdSelfEffectNode.localScale;
                    selfLifeEffectNodeScale.x = lifePercentage;
                    this.tdSelfEffectNode.localScale = selfLifeEffectNodeScale;
                    // 英雄生命值小于30%
                    this.myLife15BarLoader.SetActive(lifePercentage <= 0.3f);
                    if (lifePercentage <= 0.3f && lifePercentage > 0.05f)
                    {
                        this.myLife15Loader.SetActive(true);
                        this.myLife15BorderLoader.SetActive(true);
                        this.myLife5Loader.SetActive(false);
                        this.myLife5BorderLoader.SetActive(false);
                        // The marker follows the life edge across a 545-wide bar centred on 0,
                        // using x = 545 × p - 272.5. With p = 0.3 it sits at -109. Below about p =
                        // 0.072 the result passes -233.4 and is clamped: p = 0.06 gives -239.8,
                        // which is shown at -233.4.
                        var myLife15BorderLoaderWidth = 545f;
                        var m = 272.5f;
                        var x = myLife15BorderLoaderWidth * lifePercentage - m;

                        if (x <= -233.4f)
                        {
                            x = -233.4f;
                        }

                        this.myLife15Loader.ChangeAnchoredPos(new Vector3(x, 0, 0));
                        return;
                    }
                    else if (lifePercentage <= 0.05f)
                    {
                        this.myLife15Loader.SetActive(false);
                        this.myLife15BorderLoader.SetActive(false);
                        this.myLife5Loader.SetActive(true);
                        this.myLife5BorderLoader.SetActive(true);

                        // Inside the 5% band the effect's x scale shrinks with the remaining life:
                        // p = 0.02 gives 0.4, and p = 0.05 gives 1.
                        var scale = lifePercentage / 0.05f;

                        this.myLife5Loader.ChangeScale(new Vector3(scale, 1, 1));
                        return;
                    }
                    else
                    {
                        this.myLife15Loader.SetActive(false);
                        this.myLife15BorderLoader.SetActive(false);
                        this.myLife5Loader.SetActive(false);
                        this.myLife5BorderLoader.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Sizes the life label to its text and places the icon and the shield label to its left.
        /// It first drops the pending layout timer, so it works as that timer's one-shot callback.
        /// It does nothing until SetMainLife has cached the label.
        /// </summary>
        private void RefreshLifePosition(object obj)
        {
            if (lblSelfLife == null)
            {
                return;
            }

            if (this.adjustLifeNodeTimer != null)
            {
                TimerManager.Instance.RemoveTimer(this.adjustLifeNodeTimer);
                this.adjustLifeNodeTimer = null;
            }

            var textWidth = this.lblSelfLife.preferredWidth;
            // preferredWidth can be 0 when the text has not been laid out yet, so an estimate by
            // life size is used instead. Life 23456 falls in the 10000 band and gets 75, 150000
            // gets 90, and anything below 10000 gets 60.
            if (textWidth == 0)
            {
                var curLife = battlePvpProxy.GetSelfLife();
                if (curLife < 0)
                {
                    curLife = 0;
                }

                if (curLife >= 100000)
                {
                    textWidth = 90;
                }
                else if (curLife >= 10000)
                {
                    textWidth = 75;
                }
                else
                {
                    textWidth = 60;
                }
            }

            var lblSelfLifeTrans = lblSelfLife.transform.GetComponent<RectTransform>();
            lblSelfLifeTrans.sizeDelta = new Vector2(textWidth, lblSelfLifeTrans.sizeDelta.y);

            // The icon sits 5 units further left than the text width.
            this.imgSelfLifeIconTrans.SetAnchoredPosition(-textWidth - 5, 0);
            var lblSelfShieldTrans = this.lblSelfShield.transform.GetComponent<RectTransform>();
            var selfShieldNewY = lblSelfShieldTrans.anchoredPosition.y;
            // The shield label is first snapped to the life label's world position, then shifted
            // left by the text width, keeping its previous anchored y and taking a z of -120.
            lblSelfShieldTrans.position = this.lblSelfLife.transform.position;
            lblSelfShieldTrans.anchoredPosition3D = new Vector3(lblSelfShieldTrans.anchoredPosition.x - textWidth, selfShieldNewY, -120);

            var curShield = battlePvpProxy.GetSelfShield();
            this.lblSelfLife.SetSmartActive(true);
            this.lblSelfShield.SetSmartActive(curShield > 0);
        }

        /// <summary>
        /// Updates the cooperate-mode life bar from values the sender has already formatted. On the
        /// first call it finds the node under the battle root, writes the life text and schedules a
        /// layout that sizes the label to its preferred width and places the icon and shield label,
        /// in the same way as RefreshLifePosition. While the root is unavailable, the method
        /// returns without effect.
        /// </summary>
        private void SetCooperateLife(string lifeText, float lifePercentage, string shieldText, float shieldPercentage)
        {
            if (selfCooperateLifeNode == null)
            {
                if (BattleDefine.rootNodeTransform)
                {
                    selfCooperateLifeNode = FindRectTransform(BattleDefine.rootNodeTransform, "battle_canvas/CooperateLifeNode");
                    this.selfCooperateLifeNodeWidth = selfCooperateLifeNode.sizeDelta.x;
                    sliSelfCooperateLife = selfCooperateLifeNode.GetNodeSliderComponent("sli_life");
                    this.lblSelfCooperateLife = selfCooperateLifeNode.FindTextComponent("sli_life/lbl_life");
                    imgSelfCooperateLifeIconTrans = FindRectTransform(selfCooperateLifeNode, "sli_life/lbl_life/img_icon");
                    sliSelfCooperateShield = selfCooperateLifeNode.GetNodeSliderComponent("sli_shield");
                    this.lblSelfCooperateShield = selfCooperateLifeNode.FindTextComponent("sli_life/lbl_shield");
                }
                if (selfCooperateLifeNode == null)
                {
                    return;
                }

                this.lblSelfCooperateLife.text = lifeText;
                System.Action<object> func = (obj) =>
                {
                    var textWidth = this.lblSelfCooperateLife.preferredWidth;
                    var lblSelfCooperateLifeTrans = this.lblSelfCooperateLife.transform.GetComponent<RectTransform>();
                    lblSelfCooperateLifeTrans.sizeDelta = new Vector2(textWidth, lblSelfCooperateLifeTrans.sizeDelta.y);

                    this.imgSelfCooperateLifeIconTrans.SetAnchoredPosition(-textWidth - 5, 0);
                    var lblSelfShieldTrans = this.lblSelfCooperateShield.GetComponent<RectTransform>();
                    var selfShieldNewY = lblSelfShieldTrans.anchoredPosition.y;
                    lblSelfShieldTrans.position = this.lblSelfCooperateLife.transform.position;
                    lblSelfShieldTrans.SetAnchoredPosition(lblSelfShieldTrans.anchoredPosition.x - textWidth, selfShieldNewY);
                };
                // Stored in the shared adjustLifeNodeTimer field, so OnHide removes it along with
                // the main life timer.
                this.adjustLifeNodeTimer = TimerManager.Instance.AddTimer(1, 1, func, 0);
            }

            if (selfCooperateLifeNode == null)
            {
                return;
            }

            // Same attribute 1034 suffix as the main bar, added after the caller's life text.
            var value = battleHeroEchoAttributeCtrl.GetSpecAttr(1034, battlePvpProxy.groupIndex);
            if (value > 0)
            {
                PrintUtils.LogColorFormat(("wallDamageImmunity.{0}"), value);
                lblSelfCooperateLife.text = string.Format("{0}<color=#ffab34>({1})</color>", lifeText, value);
            }
            else
            {
                lblSelfCooperateLife.text = lifeText;
            }

            this.lblSelfCooperateShield.text = shieldText;
            sliSelfCooperateLife.value = lifePercentage;
            sliSelfCooperateShield.value = shieldPercentage;
        }
        #endregion


        #region  效果相关

        /** 点击已获得效果处理 */
        private void OnRogueClicked()
        {
            // Forwards the click as a ShowRogueShowView notification with no arguments.
            NotifyEvent("ShowRogueShowView");
        }
        #endregion


        #region Boss来啦相关
        /**  boss倍速表现 */
        private void ShowBossInWar()
        {
            // Shows the boss speed-up banner. It hides any previous banner first, places the
            // effect node (250 lower in guild challenges), shows the node, creates or reactivates
            // its two effects and schedules an automatic hide. Sound 358 plays on every call.
            CSSoundManager.Instance.Play(358);
            this.HideBossInWarNode();

            if (battleProxy.IsSingleGuildChallenge())
            {
                // The offset is taken from the cached resting y, so repeated calls land at the
                // same place.
                bossInWarEffectNode.SetAnchoredPositionY(bossInWarEffectNodeAnchoredPos.y - 250);
            }
            else
            {
                bossInWarEffectNode.SetAnchoredPositionY(bossInWarEffectNodeAnchoredPos.y);
            }

            this.bossInWarNode.SetSmartActive(true);
            if (bossInWar2EffectLoader == null)
            {
                bossInWar2EffectLoader = CreateEffectLoader(new CreateUIEffectLoaderArgs()
                {
                    effectId = 410085,
                    parent = bossInWarImg2,
                    sortingOrder = 2,
                    active = OptResult.True
                });
            }
            else
            {
                bossInWar2EffectLoader.SetActive(true);
            }
            if (bossInWar11EffectLoader == null)
            {
                bossInWar11EffectLoader = CreateEffectLoader(new CreateUIEffectLoaderArgs()
                {
                    effectId = 410086,
                    parent = bossInWarImg11,
                    sortingOrder = 5,
                    pos = new Vector3(0, 48, 0),
                    active = OptResult.True
                });
            }
            else
            {
                bossInWar11EffectLoader.SetActive(true);
            }

            // Only one auto-hide timer is live at a time, because the previous one is removed
            // before a new one is scheduled. HideBossInWarNode clears this field too, so it works
            // both as the timer callback and as a direct call.
            if (bossInWarTimer != null)
            {
                TimerManager.Instance.RemoveTimer(bossInWarTimer);
                bossInWarTimer = null;
            }
            bossInWarTimer = TimerManager.Instance.AddTimer(1, 2.1f, this.HideBossInWarNode);
        }

        /// <summary>
        /// Deactivates the effects rather than deleting them, so ShowBossInWar can reuse the
        /// loaders. The optional object parameter lets this method serve as a timer callback.
        /// </summary>
        private void HideBossInWarNode(object obj = null)
        {
            if (this.bossInWar2EffectLoader != null)
            {
                this.bossInWar2EffectLoader.SetActive(false);
            }
            if (this.bossInWar11EffectLoader != null)
            {
                this.bossInWar11EffectLoader.SetActive(false);
            }

            if (this.bossInWarTimer != null)
            {
                TimerManager.Instance.RemoveTimer(this.bossInWarTimer);
                this.bossInWarTimer = null;
            }
            this.bossInWarNode.SetSmartActive(false);
        }

        //boss即将来袭
        private void ShowBossComing()
        {
            // Restarts the boss-coming banner. Any running sequence is destroyed and alpha and
            // scale are reset. A new sequence then fades in over 0.2, scales the warning up to 1.5
            // and back to 1 over 0.4 each with easeOutQuart, fades out over 0.4 and finally hides
            // the node. Sound 303 plays only when IsMe is true for the proxy's group index.
            if (bossComingAnimation != null)
            {
                bossComingAnimation.Destroy();
                bossComingAnimation = null;
            }
            bossComingNodeCanvasGroup.alpha = 0;
            imgBossComingWarning.SetLocalScale(1, 1, 1);
            bossComingNode.SetSmartActive(true);

            var fadeInAnim = new CSToCanvasGroupAlphaTween(bossComingNodeCanvasGroup, 1, 0.2f);
            var zoomInAnim = new CSScaleTween(imgBossComingWarning, 1.5f, 0.4f);
            zoomInAnim.SetEase(LeanTweenType.easeOutQuart);
            var zoomOutAnim = new CSScaleTween(imgBossComingWarning, 1f, 0.4f);
            zoomOutAnim.SetEase(LeanTweenType.easeOutQuart);
            var fadeOutAnim = new CSToCanvasGroupAlphaTween(bossComingNodeCanvasGroup, 0f, 0.4f);
            var finishAction = new CSCallBackTween(() =>
            {
                bossComingNode.SetSmartActive(false);
            });
            bossComingAnimation = new CSSequenceTween(new CSLeanBase[] { fadeInAnim, zoomInAnim, zoomOutAnim, fadeOutAnim, finishAction });
            bossComingAnimation.Play();
            if (battlePvpProxy.IsMe(battlePvpProxy.groupIndex))
            {
                CSSoundManager.Instance.Play(303);
            }
        }

        #endregion

        #region rogue
        /// <summary>
        /// Shows an acquired rogue in the vertical effect list. The slot is the existing merged
        /// item for the rogue's description, or else the first hidden pooled item, or else a new
        /// instance of the template. All pooled items are then repositioned around a midpoint. The
        /// slot is refreshed unless a merged item of equal or higher quality is already showing.
        /// The rogue id is read with the data_rogue_data indexer.
        /// </summary>
        private void ShowRogueTipsItem(int rogueId)
        {
            RogueInfo tipsRogueInfo = DT.RogueData.data_rogue_data[rogueId];

            BattleRogueItem item = null;
            int nodeCount = 0;

            BattleRogueItem mergeItem;
            dicMergeRogueItem.TryGetValue(tipsRogueInfo.battle_info_desc, out mergeItem);
            if (mergeItem != null)
            {
                item = mergeItem;
            }
            // nodeCount ends as the number of visible items, plus one when a hidden item is taken
            // for this rogue. When a merged item exists, hidden items are not counted.
            foreach (var rogueItem in this.rogueItems)
            {
                if (!(rogueItem.obj.activeSelf))
                {
                    if (item == null)
                    {
                        item = rogueItem;
                        nodeCount += 1;
                    }
                }
                else
                {
                    nodeCount += 1;
                }
            }
            // The pool is exhausted, so a new item is instantiated, its parts are cached and its
            // click is bound to open this item's tooltip.
            if (item == null)
            {
                item = new BattleRogueItem();
                item.obj = GameObject.Instantiate(rogueItemTemplate);
                item.transform = item.obj.transform.GetComponent<RectTransform>();
                item.transform.SetParentNormalized(rogueItemsNode);

                item.imgBg = item.transform.GetNodeImageComponent("img_bg");
                item.imgIcon = item.transform.GetNodeImageComponent("img_icon");
                item.progressNode = FindRectTransform(item.transform, "progress_node");
                item.imgProgress = item.transform.GetNodeImageComponent("progress_node/img_progress");
                item.valueNode = FindRectTransform(item.transform, "value_node");
                item.lblValue = item.transform.FindTextComponent("value_node/lbl_value");

                item.index = rogueItems.Count - 1;
                item.transform.GetButtonComponent().SetClick(new UnityEngine.Events.UnityAction<bool, BattleRogueItem>(this.ChangeRogueDescActive), true, item);
                this.rogueItems.Add(item);
                nodeCount += 1;
            }

            {
                //计算每个节点大小和间距
                float itemHeight = 85;
                float spaceSlotWith = 10;
                // Items are 95 apart (85 height plus a 10 gap). midwayNodeCount divides as
                // integers before CeilToInt, so 3 items give 1 and 4 items give 2.
                float intervalWidth = itemHeight + spaceSlotWith;

                // 确定中间点 or 线
                int midwayNodeCount = Mathf.CeilToInt(nodeCount / 2);
                // 单数调整
                if (nodeCount % 2 == 1)
                {
                    // Odd count: the middle index stays at 0 and the others step by 95 in the y
                    // coordinate. With 3 items, index 0 gets 95, index 1 gets 0 and index 2 gets
                    // -95. Hidden pooled items are positioned too.
                    for (int i = 0; i < this.rogueItems.Count; i++)
                    {
                        float anchX = 0;
                        if (i != midwayNodeCount)
                        {
                            anchX = (midwayNodeCount - i) * intervalWidth;
                        }

                        this.rogueItems[i].transform.SetAnchoredPosition(0f, anchX);
                    }
                }
                // 双数调整
                else
                {
                    // Even count: each item goes to (midway - i) × 95 + 47.5 on y, half a step
                    // away from the grid used for odd counts.
                    for (int i = 0; i < this.rogueItems.Count; i++)
                    {
                        float anchX = (midwayNodeCount - i) * intervalWidth + intervalWidth / 2;
                        this.rogueItems[i].transform.SetAnchoredPosition(0f, anchX);
                    }
                }
            }

            // 刷新
            if (mergeItem == null || (mergeItem != null && tipsRogueInfo.quality > mergeItem.rogueConfig.quality))
            {
                // Runs for a newly taken slot, or when a merged item receives a rogue of higher
                // quality, which then replaces the item's config and icon. The quality must have
                // an entry in dicQualityRogueIconBgName. An icon of 0 is only logged, and the
                // sprite path is still set.
                item.rogueConfig = tipsRogueInfo;
                item.imgBg.SetSpriteSameAtlas(this.dicQualityRogueIconBgName[tipsRogueInfo.quality]);
                if (tipsRogueInfo.icon == 0)
                {
                    PrintUtils.LogErrorFormat("rogue icon不能为0[rogueId.{0}]", rogueId);
                }
                SetSprite(item.imgIcon, string.Format("Textures/Icon/Single/battle_rogue_icon/{0}.png", tipsRogueInfo.icon));
                item.imgIcon.grey = false;
                // The value label is shown only for merged items. A new item starts with it hidden
                // unless the merge registration below turns it on.
                item.valueNode.SetSmartActive(mergeItem != null);
                item.progressNode.SetSmartActive(false);
                item.obj.SetActive(true);
                this.dicRogueItem[rogueId] = item;
            }

            // The first rogue with a mergeable description registers its item as the shared one.
            // Later rogues with the same description then take the merge branch here and the merge
            // lookup in UpdateRogueTipsItem.
            if (!(mergeItem != null) && this.dicMergeRogueDesc.Contains(tipsRogueInfo.battle_info_desc))
            {
                dicMergeRogueItem[tipsRogueInfo.battle_info_desc] = item;
                item.valueNode.SetSmartActive(true);
                item.progressNode.SetSmartActive(false);
                Refresh(0);
            }
        }

        /// <summary>
        /// Applies runtime state to a rogue that is already shown. The item is found by description
        /// when that description is mergeable, otherwise by rogue id, and the method returns if
        /// none is shown. A non-null desc shows the value and hides progress; a positive progress
        /// fills and shows the progress node; grey greys the icon and hides both nodes, overriding
        /// the earlier steps.
        /// </summary>
        private void UpdateRogueTipsItem(int rogueId, RogueTipsItem params1)
        {
            BattleRogueItem item = null;

            string battleInfoDesc = DT.RogueData.data_rogue_data[rogueId].battle_info_desc;
            if (dicMergeRogueDesc.Contains(battleInfoDesc))
            {
                dicMergeRogueItem.TryGetValue(battleInfoDesc, out item);
                if (item == null)
                {
                    return;
                }
            }
            else
            {
                dicRogueItem.TryGetValue(rogueId, out item);
                if (item == null)
                {
                    return;
                }
            }

            if (params1.desc != null)
            {
                item.lblValue.text = params1.desc;
                item.valueNode.SetSmartActive(true);
                item.progressNode.SetSmartActive(false);
            }
            else
            {
                item.valueNode.SetSmartActive(false);
            }
            // A progress of 0 or below leaves the progress node in whatever state the desc branch
            // above set.
            if (params1.progress > 0)
            {
                item.imgProgress.fillAmount = params1.progress;
                item.progressNode.SetSmartActive(true);
            }

            item.imgIcon.grey = params1.grey;
            if (params1.grey)
            {
                item.valueNode.SetSmartActive(false);
                item.progressNode.SetSmartActive(false);
            }
        }

        /// <summary>
        /// Single-argument overload used by the bool event; it passes no item.
        /// </summary>
        private void ChangeRogueDescActive(bool flag)
        {
            this.ChangeRogueDescActive(flag, null);
        }

        /// <summary>
        /// Toggles the floating tooltip for a rogue, cancelling any pending auto-close first. With
        /// flag true and a rogue other than the one showing, it opens the tooltip above the item,
        /// records the id and schedules a close. Any other call, including a second click on the
        /// same item, closes tips and clears the id. Passing flag true needs a non-null item.
        /// </summary>
        private void ChangeRogueDescActive(bool flag, BattleRogueItem item = null)
        {
            if (this.rogueDescTimer != null)
            {
                TimerManager.Instance.RemoveTimer(this.rogueDescTimer);
                this.rogueDescTimer = null;
            }

            if (flag && item.rogueConfig.rogue_id != this.rogueDescShowId)
            {
                var infoItem = item.rogueConfig;
                string desc = battleRogueCtrl.GetDisposeRogueBattleInfoDesc(infoItem);
                SimpleTipsParam simpleTipsParam = new SimpleTipsParam()
                {
                    desc = desc,
                    pos = item.transform.position,
                    offsetLocalPos = new Vector3(0, 50, 0),
                    noButton = true,
                    closeCallback = () =>
                    {
                        // Resets the id when the tooltip closes by itself, so the next click on
                        // the same item opens it again.
                        rogueDescShowId = 0;
                    }
                };
                TipsManager.Instance.ShowSimpleTips(simpleTipsParam);
                this.rogueDescShowId = infoItem.rogue_id;

                // 持续时间
                this.rogueDescTimer = TimerManager.Instance.AddTimer(1, 3, (obj) =>
                {
                    // Timer callback: closes the tooltip, then removes its own timer.
                    this.ChangeRogueDescActive(false, item);
                    if (this.rogueDescTimer != null)
                    {
                        TimerManager.Instance.RemoveTimer(this.rogueDescTimer);
                        this.rogueDescTimer = null;
                    }
                });

            }
            else
            {
                TipsManager.Instance.CloseTips();
                this.rogueDescShowId = 0;
            }
        }

        #endregion
        #region Rogue

        private void OnBattleEnterComplete()
        {
        }

        /// <summary>
        /// Uses only the group index and refreshes that group's counters.
        /// </summary>
        private void SelectRogueSuccess(int rogueId, int groupIndex, BattleDefine.UseRogueType type, bool isFinalMultipleRogue = false)
        {
            this.RefreshRogueShow(groupIndex);
        }

        /// <summary>
        /// Rebuilds the eight counter slots for the side currently viewed; updates for other groups
        /// are ignored. An entry is kept when it has a hero, or when it has a rogue whose config
        /// exists with a tag other than 2 and 4. Kept entries fill the slots in enumeration order:
        /// hero entries get a half-length hero image, the others the rogue icon. Unused slots are
        /// hidden, and the first slot's position and the shown count are sent as
        /// UpdateWeekChallengeTotem.
        /// </summary>
        private void RefreshRogueShow(int groupIndex)
        {
            if (MultiPlayer.Instance.CurrentSideGroupIndex() != groupIndex)
            {
                return;
            }
            var useRogueCount = MultiPlayerOp.Instance.GetUseRogueCount(groupIndex);
            var aryRogueCountData = new List<RogueCounterItem>();
            foreach (var kvp in useRogueCount.Items())
            {
                int unionId = kvp.Key;
                var useRogueCounterInfo = kvp.Value;
                int heroId = useRogueCounterInfo.heroId;

                bool flag = false;
                if (heroId != 0)
                {
                    flag = true;
                }
                else if (useRogueCounterInfo.rogueId != 0)
                {
                    var rogueConfig = battleRogueCtrl.GetRogueConfig(useRogueCounterInfo.rogueId);
                    if (rogueConfig != null)
                    {
                        if (rogueConfig.tag != 2 && rogueConfig.tag != 4)
                        {
                            flag = true;
                        }
                    }
                }

                if (flag)
                {
                    var item = new RogueCounterItem()
                    {
                        unionId = unionId,
                        heroId = heroId,
                        iconId = useRogueCounterInfo.iconId,
                        num = useRogueCounterInfo.count,
                        rogueId = useRogueCounterInfo.rogueId,
                    };
                    aryRogueCountData.Add(item);
                }
            }

            int showItemCount = 0;

            for (int i = 0; i < this.rogueCountItems.Count; i++)
            {
                var countItem = this.rogueCountItems[i];
                if (aryRogueCountData.Count > i)
                {
                    var countItemData = aryRogueCountData[i];
                    int heroId = countItemData.heroId;
                    //明确用实VS虚拟角色
                    if (heroId != 0)
                    {
                        countItem.imgHeroIcon.SetSmartActive(true);
                        countItem.imgRogueIcon.SetSmartActive(false);

                        var entityData = battleProxy.GetGroupIndexRoleAttrByBaseId(battlePvpProxy.groupIndex, heroId);
                        // A missing hero is only logged. The icon is still resolved from the hero
                        // base table, which must contain heroId.
                        if (entityData == null)
                        {
                            PrintUtils.LogErrorFormat(("RefreshRogueShow时不存在英雄[heroBaseId:{0}][rogueId:{1}][groupIndex:{2}]"), heroId, countItemData.rogueId, battlePvpProxy.groupIndex);
                        }
                        var heroInfo = DT.HeroData.data_get_base[heroId];
                        countItem.heroId = heroId;
                        int heroIconId = BattleUtils.GetHeroIconId(heroInfo.id, battlePvpProxy.groupIndex);
                        var imageName = string.Format("Textures/Icon/Single/hero_half_draw/{0}.png", heroIconId);
                        SetSprite(countItem.imgHeroIcon, imageName, null, false, false, 3);
                    }
                    else
                    {
                        countItem.imgHeroIcon.SetSmartActive(false);
                        countItem.imgRogueIcon.SetSmartActive(true);
                        countItem.rogueId = countItemData.rogueId;
                        var spriteName = string.Format("Textures/Icon/Single/battle_rogue_icon/{0}.png", countItemData.iconId);
                        SetSprite(countItem.imgRogueIcon, spriteName, null, false, false, 0);
                    }

                    int num = countItemData.num;
                    countItem.lblNum.text = num.ToString();
                    countItem.obj.SetSmartActive(true);
                    showItemCount += 1;
                }
                else
                {
                    countItem.obj.SetSmartActive(false);
                }
            }

            // Sends the first slot's world position even when no slot is shown. rogueCountItems
            // holds eight entries after OnCacheObject.
            NotifyEvent("UpdateWeekChallengeTotem", this.rogueCountItems[0].transform.position, showItemCount);
        }

        /// <summary>
        /// Routes a counter click by the slot's stored heroId. Nonzero opens the hero rogue detail;
        /// zero opens the career rogue detail for the slot's rogueId. Both are anchored at the
        /// slot's world position.
        /// </summary>
        private void OnRogueCountClicked(int index)
        {
            RogueCountItem countItem = this.rogueCountItems[index];
            int heroId = countItem.heroId;
            //点击了英雄
            if (heroId != 0)
            {
                Vector3 pos = countItem.transform.position;
                NotifyEvent("ShowHeroRogueDetail", heroId, pos, false);
            }
            else
            {
                Vector3 pos = countItem.transform.position;
                NotifyEvent("ShowCareerRogueDetail", countItem.rogueId, pos);
            }
        }

        #endregion

        #region  实体叹号相关

        /// <summary>
        /// Moves the short card to the corner icon's world position, then sets its anchored x to
        /// its own width, which is the hidden position the slide tweens use.
        /// </summary>
        private void AdjustEntityTipsNodePosition()
        {
            this.entityTipsShortContentNode.position = this.entityTipsIconNode.position;
            this.entityTipsShortContentNode.SetAnchoredPositionX(entityTipsShortContentNode.sizeDelta.x);
        }

        /** 删除实体叹号更新计时器 */
        private void RemoveUpdateEntityTipsTimer()
        {
            // This timer belongs to BattleTimerManager, not to TimerManager like the view's other
            // timers.
            if (this.updateEntityTipsTimer != null)
            {
                BattleTimerManager.Instance.RemoveTimer(this.updateEntityTipsTimer);
                this.updateEntityTipsTimer = null;
            }
        }

        /** 检测下一个实体叹号的动画显示 */
        private void UpdateEntityTipsNode()
        {
            // Shows the short card for aryMonsterTipsData[currentNewMonsterIndex], but only when
            // no card tween is held and that entry is marked new. Ids in data_strategy_unit with a
            // strategy_type other than 5 are shown as terrain; every other id must exist in
            // data_unit_data. The card is filled and resized, then a tween slides it in, waits and
            // slides it back, while a separate delay reveals the close button.
            if (this.entityTipsShortAnim != null)
            {
                return;
            }
            if (this.currentNewMonsterIndex >= this.aryMonsterTipsData.Count)
            {
                return;
            }
            var itemConfig = this.aryMonsterTipsData[this.currentNewMonsterIndex];

            if (itemConfig.isNew == 0)
            {
                return;
            }

            entityTipsIconNode.SetSmartActive(true);

            var id = itemConfig.id;
            var infoData = new EntityTipsInfo();

            {
                StrategyUnitInfo StrategyUnitInfo;
                // The terrain branch leaves modelId at 0, and that value feeds the spine and icon
                // lookups below.
                if (DT.StrategyUnitData.data_strategy_unit.TryGetValue(id, out StrategyUnitInfo) && StrategyUnitInfo.strategy_type != 5)
                {
                    infoData.name = StrategyUnitInfo.name;
                    infoData.type = "地形";
                    infoData.isBoss = false;
                    infoData.isElite = false;
                    infoData.icon = StrategyUnitInfo.icon;
                    infoData.unitDesc = StrategyUnitInfo.desc;
                    infoData.tagDesc = StrategyUnitInfo.tag_desc;
                }
                else
                {
                    var unitConfig = DT.UnitData.data_unit_data[id];
                    infoData.name = unitConfig.unit_name;
                    infoData.type = "怪物";
                    infoData.isBoss = unitConfig.unit_category_type == 4;
                    infoData.isElite = !(infoData.isBoss);
                    infoData.icon = unitConfig.icon;
                    infoData.unitDesc = mainUICtrl.GetUnitDescLua(id);
                    infoData.tagDesc = unitConfig.tag_desc;
                    infoData.modelId = unitConfig.model_id;
                }
            }

            lblEntityTipsShortName.text = infoData.name;
            lblEntityTipsShortDesc.text = StringUtils.GetMonsterDetailLightDesc(infoData.unitDesc);

            UpdateSpine(lblEntityTipsShortSpineNode, infoData.modelId, OptResult.False);

            SetSprite(imgEntityTipsIcon, string.Format("Textures/Icon/Single/unit_icon/{0}.png", infoData.modelId));
            entityTipsShortNode.SetSmartActive(true);
            btnCloseEntityTipsShort.SetSmartActive(false);

            // Forces a layout pass so that preferredHeight below reflects the new description
            // text.
            Canvas.ForceUpdateCanvases();

            // Height beyond 63 is added to the card's base height. A description with preferred
            // height 100 adds 37; one with height 50 adds nothing.
            var changedAnchoredPosX = this.lblEntityTipsShortDesc.preferredHeight - 63;
            if (changedAnchoredPosX < 0)
            {
                changedAnchoredPosX = 0;
            }

            this.entityTipsShortContentNode.SetSizeDelta(this.entityTipsShortContentNode.sizeDelta.x,
                this.entityTipsShortContentNodeHeight + changedAnchoredPosX);
            // Places the card at x equal to its width, which is the start point of the slide-in to
            // 0.
            this.entityTipsShortContentNode.SetAnchoredPosition(this.entityTipsShortContentNode.sizeDelta.x, this.entityTipsShortContentNode.anchoredPosition.y);
            // 出现动画
            this.RemoveEntityTipsShortAnim();
            var moveAnchorXAnim = new CSMoveAnchorXTween(this.entityTipsShortContentNode, 0, 0.2f);

            // 停留后收回
            var stayAnim = new CSDelayTween(DT.BattleData.data_chess_const[104].GetArrayInt()[0]);
            var moveAnchorXBackAnim = new CSMoveAnchorXTween(this.entityTipsShortContentNode, this.entityTipsShortContentNode.sizeDelta.x, 0.2f);
            var moveXAnim = new CSSequenceTween(new CSLeanBase[] { stayAnim, moveAnchorXBackAnim });
            // -- 停留x秒后出现关闭按钮
            var showBtnStayAnim = new CSDelayTween(DT.BattleData.data_chess_const[100].GetArrayInt()[0]);
            var showCloseBtnAnim = new CSActiveTween(this.btnCloseEntityTipsShort, true);
            var showCloseBtnSequenceAnim = new CSSequenceTween(new CSLeanBase[] { showBtnStayAnim, showCloseBtnAnim });
            // The two delays are the first integer of chess constants 104 (the stay before sliding
            // back) and 100 (the wait before showing the close button). Both branches run side by
            // side after the slide-in.
            var parallelAnim = new CSParallelTween(new CSLeanBase[] { moveXAnim, showCloseBtnSequenceAnim });
            this.entityTipsShortAnim = new CSSequenceTween(new CSLeanBase[] { moveAnchorXAnim, parallelAnim });
            // CheckNextNewMonsterTips runs when the whole sequence finishes.
            this.entityTipsShortAnim.SetComplete(this.CheckNextNewMonsterTips);
            this.entityTipsShortAnim.Play();

            // The index advances as soon as the card starts, so the next call looks at the
            // following entry.
            this.currentNewMonsterIndex += 1; //检测下一个新实体叹号
            return;
        }

        /// <summary>
        /// Destroys and clears the current card tween. UpdateEntityTipsNode only starts a new card
        /// while this field is null.
        /// </summary>
        private void RemoveEntityTipsShortAnim()
        {
            if (this.entityTipsShortAnim != null)
            {
                this.entityTipsShortAnim.Destroy();
                this.entityTipsShortAnim = null;
            }
        }
        /** 让实体叹号节点消失 */
        private void HideEntityTipsShortNode()
        {
            // Animated hide. It cancels the running card tween, hides the close button, slides the
            // card back over 0.1, deactivates the node and finally clears the tween field through
            // a callback step.
            this.RemoveEntityTipsShortAnim();
            this.btnCloseEntityTipsShort.SetSmartActive(false);

            var moveBackAnim = new CSMoveAnchorXTween(this.entityTipsShortContentNode, this.entityTipsShortContentNode.sizeDelta.x, 0.1f);
            var disappearAnim = new CSActiveTween(this.entityTipsShortNode, false);
            var removeAnim = new CSCallBackTween(this.RemoveEntityTipsShortAnim);

            // 动画
            this.entityTipsShortAnim = new CSSequenceTween(new CSLeanBase[] { moveBackAnim, disappearAnim, removeAnim });
            this.entityTipsShortAnim.Play();
        }

        /** 设置左上角实体叹号是否展示 */
        private void SetEntityTipsIconVisible(bool flag)
        {
            // Only toggles the corner icon; the short card and the panels are left as they are.
            entityTipsIconNode.SetSmartActive(flag);
        }

        /** 立刻隐藏实体信息 */
        private void HideEntityTipsImmediate()
        {
            // Instant version of HideEntityTipsShortNode: there is no slide, and the node is
            // simply deactivated.
            this.RemoveEntityTipsShortAnim();
            this.btnCloseEntityTipsShort.SetSmartActive(false);
            this.entityTipsShortNode.SetSmartActive(false);
        }

        /// <summary>
        /// Only one short-card spine exists at a time, because UpdateSpine deletes the previous one
        /// before creating another.
        /// </summary>
        private SpineTposeGraphicLoader entityTipsShortSpine;
        /** 删除spine */
        private void RemoveEntityTipsShortSpine()
        {
            if (entityTipsShortSpine != null)
            {
                entityTipsShortSpine.DeleteMe();
                entityTipsShortSpine = null;
            }
        }

        /// <summary>
        /// Loads the unit's spine under the short card's spine node. It uses the model's table
        /// scale times 0.1 (a table scale of 10 gives 1), the idle action stand_down, and
        /// RefreshMonsterSpinePos as the load callback.
        /// </summary>
        private void UpdateSpine(Transform parent, int modelId, OptResult isSilhouette)
        {
            this.RemoveEntityTipsShortSpine();
            var spineInfo = DT.SpineData.data_get_spine[modelId];
            if (spineInfo != null)
            {
                var scale = spineInfo.scale * 0.1f;
                var args = new SpineTposeGraphicLoaderArgs();
                args.parent = parent;
                args.spineId = modelId;
                args.anchoredPos = new Vector2(5, -37);
                args.scale = new Vector3(scale, scale, 1);
                args.name = "Spine" + modelId;
                args.isSilhouette = isSilhouette;
                args.useSilhouette = true;
                args.slihouetteColor = TerritoryEnum.MaskColor;
                args.defaultActionName = "stand_down";
                args.callback = RefreshMonsterSpinePos;
                this.entityTipsShortSpine = new SpineTposeGraphicLoader(args);
            }
        }

        /// <summary>
        /// Freezes the loaded spine at time scale 0 and applies the monster-book layout to the
        /// short card's spine node. Scale is per mille, so 800 gives 0.8 on x and y, and mirror 1
        /// turns the node 180 degrees around y.
        /// </summary>
        private void RefreshMonsterSpinePos(SpineTposeGraphicLoader spineLoader)
        {
            spineLoader.SetTimeScale(0);
            var infoData = this.GetMonsterbookviewHeroDrawPos(spineLoader.spineId);
            if (infoData != null)
            {
                var t_spine = lblEntityTipsShortSpineNode;
                var multiply = 1;

                t_spine.SetLocalScale((float)(infoData["scale"] * 0.001 * multiply), (float)(infoData["scale"] * 0.001 * multiply), 1);
                var yRot = infoData["mirror"] == 1 ? 180 : 0;
                t_spine.SetLocalEulerAngles(0, yRot, 0);
            }
        }

        #endregion


        #region 地形怪物详情

        /// <summary>
        /// Builds the level's monster list for the tips UI. A local helper adds each unit id once,
        /// skipping 0 and category 3 units and marking category 4 as boss. Sources are a fixed unit
        /// for some modes, cross PvP queue ids that have a career, and every gate's spawn lists and
        /// boss id. Gate bosses not seen before and absent from the monster book become new. The
        /// list is then sorted by mode, the corner icon is set, and a grid listener is added if any
        /// entry is new.
        /// </summary>
        private void InitMissionMonsterData()
        {
            if (!this.isShowMonsterTips)
            {
                return;
            }
            this.InitUnitTipsId();
            //==  整理改关卡“本关怪物/本层怪物”数据, 数组包含怪与精英怪跟boss怪，对应怪物unitId信息
            this.aryMonsterTipsData.Clear();
            Dictionary<int, bool> dicMonsterId = new Dictionary<int, bool>();
            Dictionary<int, bool> dicInstantMonsterId = new Dictionary<int, bool>();
            // career and index are nonzero only for cross PvP entries; index is the 1-based gate
            // number that CrossPvpMonsterSorter uses.
            Action<int, int, int> addMonsterTips = (monsterId, career, index) =>
            {
                if (monsterId == 0)
                {
                    return;
                }
                if (dicMonsterId.ContainsKey(monsterId))
                {
                    return;
                }
                UnitInfo unitConfig;
                // The unit must exist in data_unit_data; the assertion message carries the id.
                AssertExUtils.IsTrue(DT.UnitData.data_unit_data.TryGetValue(monsterId, out unitConfig), "无法通过[{0}]获取data_unit_data", monsterId);
                if (unitConfig.unit_category_type != 3)
                {
                    dicMonsterId[monsterId] = true;
                    bool isBoss = unitConfig.unit_category_type == 4;
                    aryMonsterTipsData.Add(new MonsterTips
                    {
                        id = monsterId,
                        isNew = 0,
                        isBoss = isBoss,
                        career = career,
                        index = index
                    });
                }
            };

            //--特殊处理  行会争夺战怪物不随机写死可循环
            if (battleProxy.IsSingleGuildChallenge())
            {
                addMonsterTips(70001, 0, 0);
            }
            else if (battleProxy.IsSingleWeekChallenge() && battleProxy.levelId == 800007)
            {
                addMonsterTips(40001, 0, 0);
            }
            else if (battleProxy.IsSingleChristmasChallenge())
            {
                addMonsterTips(110001, 0, 0);
            }
            else if (battleProxy.IsCrossPvp())
            {
                List<int> crossPvpMonsterId = GenUnitQueue.Instance.aryCrossPvpMonsterId;
                for (int i = 0; i < crossPvpMonsterId.Count; i++)
                {
                    int gateNum = i + 1;
                    var id = crossPvpMonsterId[i];
                    int career;
                    if (BattleDefine.dicCrossPvpMonsterIdCareer.TryGetValue(id, out career))
                    {
                        addMonsterTips(id, career, gateNum);
                    }
                }
            }


            //--小怪,精英和boss获取
            foreach (var kvp in battleLevelProxy.GetGateList())
            {
                var npcDataPort = kvp.Value;
                //-- 刷出怪物
                if (npcDataPort.npcList != null)
                {
                    foreach (var unitQueue in npcDataPort.npcList)
                    {
                        // Only the first element of each spawn queue is treated as the unit id.
                        var npcId = unitQueue[0];
                        addMonsterTips(npcId, 0, 0);
                    }
                }

                //--boss特殊处理
                addMonsterTips(npcDataPort.unitTipsId, 0, 0);
                if (npcDataPort.carriage_npc_list != null)
                {
                    foreach (var monsters in npcDataPort.carriage_npc_list)
                    {
                        foreach (var monster in monsters)
                        {
                            //-- 刷出怪物
                            if (monster[1] != 0)
                            {
                                // In carriage lists the unit id is element 1 of each entry, and 0
                                // there means no unit.
                                var npcId = monster[1];
                                addMonsterTips(npcId, 0, 0);
                            }
                        }
                    }
                }

                // Only gate boss ids (unitTipsId) can become new; ordinary spawns never do.
                var bosId = npcDataPort.unitTipsId;
                bool hasBook = Facade.GetProxy<TerritoryProxy>().ExistMonsterBookStatus(bosId);
                if (bosId != 0 && !this.dicUnitTipsId.ContainsKey(bosId) && !hasBook)
                {
                    dicInstantMonsterId[bosId] = true;
                }
            }


            // --如果有新怪，那么让列表的新怪排在所有怪物前，怪物之间的顺序不变
            newMonsterCount = 0;
            for (int i = 0; i < this.aryMonsterTipsData.Count; i++)
            {
                MonsterTips item = this.aryMonsterTipsData[i];

                // isNew stores the entry's 1-based position before sorting. It is nonzero exactly
                // for new entries and still records their original order: new entries at positions
                // 2 and 5 get 2 and 5.
                if (dicInstantMonsterId.ContainsKey(item.id))
                {
                    item.isNew = i + 1;
                    newMonsterCount += 1;
                }
            }

            if (isPvp)
            {
                if (battleProxy.IsCrossPvp())
                {
                    aryMonsterTipsData.Sort(CrossPvpMonsterSorter);
                }
                else
                {
                    aryMonsterTipsData.Sort(PvpMonsterSorter);
                }
            }
            else
            {
                aryMonsterTipsData.Sort(CommonMonsterSorter);
            }

            PrintUtils.LogTable("怪物数据", this.aryMonsterTipsData);

            PrintUtils.LogColorFormat("新怪数量：{0}", newMonsterCount);

            // The icon uses the first sorted entry or, in cross PvP, the base monster when it is
            // listed. That unit must exist in data_unit_data.
            MonsterTips firstItemConfig = this.aryMonsterTipsData.Count > 0 ? this.aryMonsterTipsData[0] : null;
            if (battleProxy.IsCrossPvp())
            {
                foreach (var tipsData in aryMonsterTipsData)
                {
                    if (tipsData.id == BattleDefine.crossPvpBaseMonsterId)
                    {
                        firstItemConfig = tipsData;
                        break;
                    }
                }
            }

            if (firstItemConfig != null)
            {
                var unitConfig = DT.UnitData.data_unit_data[firstItemConfig.id];
                SetSprite(imgEntityTipsIcon, string.Format("Textures/Icon/Single/unit_icon/{0}.png", unitConfig.model_id));
            }

            // Per-player flag where 0 means tips are being built for the first time. On that first
            // run the icon is hidden when there are new monsters, and appears once
            // UpdateEntityTipsNode shows a card; later runs always show it.
            var key = BaseUtils.GetSelfId() + "_firstUnitTipsKey";
            bool isFirst = WxGameHelper.GetPrefsInt(key, 0) == 0;
            entityTipsIconNode.SetSmartActive(this.newMonsterCount == 0 || !isFirst);

            if (newMonsterCount > 0)
            {
                // Listens for units entering a fixed set of grid indices; OnUnitEnterGrid handles
                // each event.
                HashSet<int> listenGrids = new HashSet<int>() { 34, 35, 36, 37, 38, 39, 40 };
                var args = new BattleEventParam()
                {
                    listenGrids = listenGrids,
                    callParam = OnUnitEnterGrid
                };

                //-- 添加移动完成看见怪
                checkNewMonsterEvent = args;
                BaseViewExtend.battleEventCtrl.AddListener(BattleDefine.Event.unit_enter_grid, args);
            }

            if (isFirst)
            {
                // The flag is written after the visibility decision above, so only the player's
                // very first run hides the icon.
                WxGameHelper.SetPrefsInt(key, 1);
            }
        }

        /// <summary>
        /// Ordering comes entirely from AlgoUtils.SortBigThan applied to isNew.
        /// </summary>
        private int CommonMonsterSorter(MonsterTips x1, MonsterTips x2)
        {
            return AlgoUtils.SortBigThan(x1.isNew, x2.isNew);
        }
        /// <summary>
        /// Sorts ascending by isNew, with bosses pushed last by adding 1000000. Keys 0, 3 and a
        /// boss with 0 sort as 0, 3, 1000000.
        /// </summary>
        private int PvpMonsterSorter(MonsterTips x1, MonsterTips x2)
        {
            var new1 = x1.isNew;
            var new2 = x2.isNew;
            if (x1.isBoss)
            {
                new1 += 1000000;
            }
            if (x2.isBoss)
            {
                new2 += 1000000;
            }
            if (new1 > new2)
            {
                return 1;
            }
            else if (new1 < new2)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// A higher score sorts first. Each entry starts at 0 and loses 10 for the base monster,
        /// 100 per gate number and 1000 for a boss. For example, a plain unit scores 0, the base
        /// monster -10, a gate 1 unit -100, a gate 3 unit -300 and a boss at gate 1 -1100, in that
        /// order.
        /// </summary>
        private int CrossPvpMonsterSorter(MonsterTips x1, MonsterTips x2)
        {
            int sortBy1 = 0;
            int sortBy2 = 0;

            if (x1.id == BattleDefine.crossPvpBaseMonsterId)
            {
                sortBy1 -= 10;
            }
            if (x2.id == BattleDefine.crossPvpBaseMonsterId)
            {
                sortBy2 -= 10;
            }

            if (x1.index != 0)
            {
                sortBy1 -= x1.index * 100;
            }

            if (x2.index != 0)
            {
                sortBy2 -= x2.index * 100;
            }

            if (x1.isBoss == true)
            {
                sortBy1 -= 1000;
            }

            if (x2.isBoss == true)
            {
                sortBy2 -= 1000;
            }

            if (sortBy1 > sortBy2)
            {
                return -1;
            }
            else if (sortBy1 < sortBy2)
            {
                return 1;
            }
            return 0;
        }


        /// <summary>
        /// Grid-entry callback. When the entering entity's base id matches the first sorted monster
        /// entry, the callback removes its own listener and tries to show the short card. Unknown
        /// entities and other units are ignored, and the return value is 0 in every case.
        /// </summary>
        private long OnUnitEnterGrid(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventUnitEnterGridCallParam)_param;
            var entityId = param.id;

            var entity = battleEntityProxy.GetEntity(entityId);
            if (entity == null)
            {
                return 0;
            }

            if (aryMonsterTipsData.Count > 0)
            {
                var monsterConfig = aryMonsterTipsData[0];
                if (entity.entityData.baseId == monsterConfig.id)
                {
                    if (checkNewMonsterEvent != null)
                    {
                        BaseViewExtend.battleEventCtrl.RemoveListener(BattleDefine.Event.unit_enter_grid, checkNewMonsterEvent);
                        checkNewMonsterEvent = null;
                    }
                    UpdateEntityTipsNode();
                }
            }
            return 0;
        }

        /** 显示实体详情面板 */
        private void ShowEntityTipsDetail()
        {
            // Pauses single-player battles while the panel is open, unless fast-forward is on. The
            // close handlers unpause in any single battle.
            if (battleProxy.IsSingle() && !battlePvpProxy.isFastForward)
            {
                battlePvpCtrl.PauseBattle(true);
            }

            List<EntityTipsDetailItem> items = null;
            // Cross PvP uses the scroll panel, whose item list is grown by instantiating the
            // template until there is one item per monster. Other modes use the four fixed slots.
            if (battleProxy.IsCrossPvp())
            {
                items = this.aryEntityTipsDetailScrollMonsterItems;
                if (this.aryEntityTipsDetailScrollMonsterItems.Count < this.aryMonsterTipsData.Count)
                {
                    // The 1-based bounds add exactly the missing number of items: 2 existing items
                    // and 5 monsters add 3.
                    for (int i = this.aryEntityTipsDetailScrollMonsterItems.Count + 1; i <= this.aryMonsterTipsData.Count; i++)
                    {
                        EntityTipsDetailItem detailItem = new EntityTipsDetailItem();
                        detailItem.obj = GameObject.Instantiate<GameObject>(entityTipsDetailScrollItemTemplate, entityTipsDetailScrollItemsNode);
                        var itemTrans = detailItem.obj.transform;
                        detailItem.transform = (RectTransform)itemTrans;
                        detailItem.lblName = itemTrans.Find("lbl_name").GetComponent<Text>();
                        detailItem.imgTag = itemTrans.Find("img_tag").GetComponent<Image>();
                        detailItem.lblDesc = itemTrans.Find("lbl_desc").GetComponent<Text>();
                        detailItem.spineNode = (RectTransform)itemTrans.Find("spine");
                        detailItem.imgNew = (RectTransform)itemTrans.Find("img_new");
                        detailItem.line = (RectTransform)itemTrans.Find("line");
                        this.aryEntityTipsDetailScrollMonsterItems.Add(detailItem);
                    }
                }
                entityTipsDetailScrollNode.SetSmartActive(true);
            }
            else
            {
                items = this.aryEntityTipsDetailMonsterItems;
                // The speed-up node mirrors the flag set by ShowMonsterSpeedupNode and
                // HideMonsterSpeedupNode. The score area is hidden in both cases.
                entityTipsDetailMonsterSpeedUpNode.SetSmartActive(this.isMonsterSpeedUp);
                if (this.isMonsterSpeedUp)
                {
                    entityTipsDetailScoreArea.SetSmartActive(false);
                }
                else
                {
                    entityTipsDetailScoreArea.SetSmartActive(false);
                }

                entityTipsDetailNode.SetSmartActive(true);
            }

            // Slots beyond the monster count are hidden.
            for (int i = 0; i < items.Count; i++)
            {
                var detailItem = items[i];
                if (aryMonsterTipsData.Count > i)
                {
                    var itemConfig = aryMonsterTipsData[i];
                    var id = itemConfig.id;
                    var unitConfig = DT.UnitData.data_unit_data[id];

                    detailItem.lblName.text = unitConfig.unit_name;
                    string label = null;
                    // The tag image is a career tag for cross PvP entries that have a career,
                    // otherwise the unit character tag if one is mapped; with neither, the tag is
                    // hidden. A nonzero career must have an entry in
                    // dicCareerKillUnitTagImageName.
                    if (itemConfig.career != 0)
                    {
                        label = KvData.dicCareerKillUnitTagImageName[itemConfig.career];
                    }
                    else
                    {
                        KvData.UnitCharacterTagImageName.TryGetValue(unitConfig.unit_character, out label);
                    }

                    if (label != null)
                    {
                        detailItem.imgTag.SetSpriteSameAtlas(label);
                        detailItem.imgTag.SetSmartActive(true);
                    }
                    else
                    {
                        detailItem.imgTag.SetSmartActive(false);
                    }

                    string desc = mainUICtrl.GetMonsterDetailLightDescLua(id);
                    detailItem.lblDesc.text = desc;
                    detailItem.imgNew.SetSmartActive(itemConfig.isNew > 0);

                    // The slot's previous spine is deleted before the current monster's spine
                    // loads, so reopening the panel does not stack spines.
                    if (detailItem.spineLoader != null)
                    {
                        detailItem.spineLoader.DeleteMe();
                        detailItem.spineLoader = null;
                    }
                    detailItem.spineLoader = UpdateDetailSpine(detailItem.spineNode, unitConfig.model_id, OptResult.False);
                    detailItem.transform.SetSmartActive(true);
                }
                else
                {
                    detailItem.transform.SetSmartActive(false);
                }

                detailItem.line.SetSmartActive(i < aryMonsterTipsData.Count);
            }
        }

        /// <summary>
        /// Creates a spine loader for a detail slot, or returns null when the model is not in
        /// data_get_spine. Its callback freezes the animation and applies the monster-book layout
        /// scaled by 0.9, so a per-mille scale of 800 gives 0.72. Mirror 1 rotates the node 180
        /// degrees around y.
        /// </summary>
        private SpineTposeGraphicLoader UpdateDetailSpine(Transform parent, int modelId, OptResult isSilhouette)
        {
            Action<SpineTposeGraphicLoader> callback = (spineLoader) =>
            {
                spineLoader.SetTimeScale(0);
                var infoData = this.GetMonsterbookviewHeroDrawPos(spineLoader.spineId);
                if (infoData != null)
                {
                    var t_spine = parent;
                    var multiply = 0.9f;

                    t_spine.SetLocalScale((float)(infoData["scale"] * 0.001f * multiply), (float)(infoData["scale"] * 0.001f * multiply), 1);
                    var yRot = infoData["mirror"] == 1 ? 180 : 0;
                    t_spine.SetLocalEulerAngles(0, yRot, 0);
                }
            };
            SpineData.SpineInfo spineInfo;
            if (DT.SpineData.data_get_spine.TryGetValue(modelId, out spineInfo))
            {
                var scale = spineInfo.scale * 0.1f;
                return new SpineTposeGraphicLoader(new SpineTposeGraphicLoaderArgs()
                {
                    parent = parent,
                    spineId = modelId,
                    anchoredPos = new Vector2(5, -37),
                    scale = new Vector3(scale, scale, 1),
                    name = "Spine" + modelId,
                    isSilhouette = isSilhouette,
                    useSilhouette = true,
                    slihouetteColor = TerritoryEnum.MaskColor,
                    defaultActionName = "stand_down",
                    callback = callback
                });
            }

            return null;
        }

        /// <summary>
        /// Closes the fixed detail panel, unpauses single battles and deletes the slot spines. The
        /// scroll panel has its own handler below.
        /// </summary>
        private void OnCloseEntityTipsDetailClicked()
        {
            entityTipsDetailNode.SetSmartActive(false);
            if (battleProxy.IsSingle())
            {
                battlePvpCtrl.PauseBattle(false);
            }
            foreach (var detailItem in this.aryEntityTipsDetailMonsterItems)
            {
                if (detailItem.spineLoader != null)
                {
                    detailItem.spineLoader.DeleteMe();
                    detailItem.spineLoader = null;
                }
            }
        }

        private void OnCloseEntityTipsDetailScrollClicked()
        {
            this.entityTipsDetailScrollNode.SetSmartActive(false);
            if (battleProxy.IsSingle())
            {
                battlePvpCtrl.PauseBattle(false);
            }
            foreach (var detailItem in this.aryEntityTipsDetailScrollMonsterItems)
            {
                if (detailItem.spineLoader != null)
                {
                    detailItem.spineLoader.DeleteMe();
                    detailItem.spineLoader = null;
                }
            }
        }

        /// <summary>
        /// Hides the close button and slides the card back over 0.2. Unlike
        /// HideEntityTipsShortNode, it leaves the node itself active.
        /// </summary>
        private void OnCloseEntityTipsShortClicked()
        {
            this.btnCloseEntityTipsShort.SetSmartActive(false);
            this.RemoveEntityTipsShortAnim();
            entityTipsShortAnim = new CSMoveAnchorXTween(this.entityTipsShortContentNode, this.entityTipsShortContentNode.sizeDelta.x, 0.2f);
            entityTipsShortAnim.Play();
        }



        /** 检测是否有新怪可显示 */
        private void ShowNewMonsterTips()
        {
            // Removes the entity-tips timer only when tips are enabled for this battle.
            if (this.isShowMonsterTips)
            {
                this.RemoveUpdateEntityTipsTimer(); //删除实体叹号更新计时器
            }
        }

        /** 检测下一个实体叹号的动画显示 */
        private void CheckNextNewMonsterTips(object obj = null)
        {
            if (this.isShowMonsterTips)
            {
                this.RemoveUpdateEntityTipsTimer();
            }
        }
        #endregion

        #region 怪物Wiki相关

        /// <summary>
        /// Loads seen unit ids from a per-player preference string of comma-separated integers.
        /// Tokens that do not parse are skipped, and an empty string leaves the dictionary
        /// unchanged.
        /// </summary>
        private void InitUnitTipsId()
        {
            string Prefskey = BaseUtils.GetSelfId() + "_unitTipsKey";
            var strValue = WxGameHelper.GetPrefString(Prefskey, "");
            if (!string.IsNullOrEmpty(strValue))
            {
                foreach (var strId in strValue.Split(","))
                {
                    int id;
                    if (int.TryParse(strId, out id))
                    {
                        this.dicUnitTipsId[id] = true;
                    }
                }
            }
        }


        /// <summary>
        /// Writes dicUnitTipsId back under the same per-player key as a comma-separated list, with
        /// commas only between entries. The string is empty when no ids are held. Nothing is saved
        /// when tips were not enabled for this battle.
        /// </summary>
        private void SaveUnitTipsId()
        {
            if (!this.isShowMonsterTips)
            {
                return;
            }

            var Prefskey = BaseUtils.GetSelfId() + "_unitTipsKey";

            var content = new StringBuilder();

            List<int> aryIds = new List<int>();
            foreach (var item in this.dicUnitTipsId)
            {
                aryIds.Add(item.Key);
            }

            for (int i = 0; i < aryIds.Count; i++)
            {
                content.AppendValue(aryIds[i], 10);
                if (i < aryIds.Count - 1)
                {
                    content.Append(",");
                }
            }

            var saveStr = content.ToString();
            WxGameHelper.SetPrefsString(Prefskey, saveStr);
        }
        #endregion

        #region  倍速改变怪物信息

        /** 显示倍速节点 */
        private void ShowMonsterSpeedupNode()
        {
            // Only the flag changes here; ShowEntityTipsDetail reads it the next time the panel
            // opens.
            PrintUtils.LogColor("ShowMonsterSpeedupNode");
            this.isMonsterSpeedUp = true;
        }

        /** 关闭倍速节点 */
        private void HideMonsterSpeedupNode()
        {
            PrintUtils.LogColor("HideMonsterSpeedupNode");
            this.isMonsterSpeedUp = false;
        }

        #endregion
        #region  辅助常规方法
        /// <summary>
        /// Values UpdateEntityTipsNode collects for the short card. String fields default to empty
        /// and modelId defaults to 0.
        /// </summary>
        private class EntityTipsInfo
        {
            public bool isBoss = false;
            public bool isElite = false;
            public int icon = 0;
            public int modelId = 0;
            // 名称
            public string name = "";
            // / 类型
            public string type = "";
            // 介绍
            public string unitDesc = "";
            // tag标签
            public string tagDesc = "";
        }

        #endregion

        #region 通用表现
        /// <summary>
        /// Creates and starts a UIEffectLoader under the given parent and returns it at once. Setup
        /// happens in a callback that receives the loaded object and does nothing when it is null.
        /// That callback can move the object to a custom layer, calls
        /// SetParticleSystemUseUnscaledTime(true), and positions it either by anchored x and y on a
        /// centred RectTransform or by local x, y and z. It then adds the sorting order unless that
        /// order is -1.
        /// </summary>
        private UIEffectLoader CreateEffectLoader(CreateUIEffectLoaderArgs param)
        {
            int effectId = param.effectId, sortingOrder = param.sortingOrder;
            RectTransform parent = param.parent;
            Vector3 pos = param.pos;
            var active = param.active;
            var addRectTransform = param.addRectTransform;
            var customLayer = param.customLayer;

            // parent is required; the assertion message includes the effect id.
            AssertExUtils.IsTrue(parent != null, "CreateEffectLoader时parent不存在effectId.{0}", effectId);

            Action<GameObject> callback = obj =>
            {
                if (!BaseUtils.IsUnityNull(obj))
                {
                    if (customLayer)
                    {
                        BaseUtils.ChangeLayers(obj, KvData.Layer.customLayer3);
                    }
                    obj.SetParticleSystemUseUnscaledTime(true);
                    if (addRectTransform)
                    {
                        var curRectTransform = obj.transform.GetComponent<RectTransform>();
                        // A RectTransform is added when missing so the centred anchored position
                        // can be applied. In this branch the z of pos is ignored.
                        if (curRectTransform == null)
                        {
                            curRectTransform = obj.AddComponent<RectTransform>();
                        }
                        UIUtils.SetCenter(curRectTransform);
                        obj.transform.GetComponent<RectTransform>().SetAnchoredPosition(pos.x, pos.y);
                    }
                    else
                    {
                        obj.transform.SetLocalPosition(pos.x, pos.y, pos.z);
                    }
                    // -1 skips the sorting-order change; arguments that leave the field unset pass
                    // 0, which is still applied.
                    if (sortingOrder != -1)
                    {
                        UIUtils.AddEffectSortingOrder(obj, sortingOrder);
                    }
                }
            };

            var t = new UIEffectLoader(new UIEffectLoaderSetting()
            {
                effectId = effectId,
                callback = callback,
                active = active,
                parent = parent
            });
            t.Load();
            return t;
        }

        /// <summary>
        /// Asks the Lua side for monster-book draw settings. It gets the MainuiCtrl controller
        /// through Facade.GetCtrl, calls GetMonsterbookPos with that controller and the spine id,
        /// and converts x, y, z, mirror and scale to int. The returned dictionary is never null, so
        /// the callers' null checks always pass.
        /// </summary>
        private Dictionary<string, int> GetMonsterbookviewHeroDrawPos(int spineId)
        {
            Dictionary<string, int> t = new Dictionary<string, int>();
            var Facade = ctx.LuaState.GetTable("Facade");
            var getCtrl_luaFun = Facade.GetLuaFunction("GetCtrl");
            var mainUICtrl = ctx.LuaState.GetTable("MainuiCtrl");
            var controller = getCtrl_luaFun.Invoke<LuaInterface.LuaTable, LuaInterface.LuaTable>(mainUICtrl);

            var monstorbookPosTable = mainUICtrl.GetLuaFunction("GetMonsterbookPos").Invoke<LuaInterface.LuaTable, int, LuaInterface.LuaTable>(controller, spineId);

            t.Add("x", System.Convert.ToInt32(monstorbookPosTable["x"]));
            t.Add("y", System.Convert.ToInt32(monstorbookPosTable["y"]));
            t.Add("z", System.Convert.ToInt32(monstorbookPosTable["z"]));
            t.Add("mirror", System.Convert.ToInt32(monstorbookPosTable["mirror"]));
            t.Add("scale", System.Convert.ToInt32(monstorbookPosTable["scale"]));
            return t;
        }

        #endregion

    }
}
