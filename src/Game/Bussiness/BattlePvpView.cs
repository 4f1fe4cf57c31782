/*
 * Runs the PvP overlay of the battle screen. OnCacheObject looks up every node under pvp_node
 * once, and OnBindListener and OnBindEvent wire buttons and battle events to handlers. OnShow
 * decides isPvp; when it is false it hides pvp_node, and every other handler that checks the flag
 * returns early. When the battle is pvp, OnShow resets per-battle flags, lays out the lizard
 * detail panel for cross-server pvp and starts on the player's own side. From then on, events and
 * Refresh drive these parts: the enemy life and shield bars (one in the top panel and one on the
 * map, with threshold effects), side switching, the early-clear confirm popup, the rogue card
 * countdown, the tip slide-ins and the mine-pvp time limit. Timers, tweens and effect loaders are
 * held in fields: each Remove helper destroys one and nulls its field, and OnHide tears most of
 * them down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.BussinessData;
using Game.Logic;
using TimeTools = Game.Bussiness.TimeTools;
using Utils = Game.Logic.Utils;
using BaseUtils = Game.Bussiness.BaseUtils;

namespace Game.Bussiness
{
    /// <summary>
    /// Members used here but not declared here, such as battleProxy, battlePvpProxy, NotifyEvent
    /// and the speed-up fields, come from the base classes.
    /// </summary>
    public class BattlePvpView : BattleBaseSingleViewExtend
    {
#region 成员变量区
        ///是否正在显示确认节点
        private bool isShowingConfirmNode;

        ///是否已显示过确认节点
        private bool isAlreadyShowConfirmNode;

        ///本轮进度条隐藏，是不是需要检查视角焦点
        private bool needCheckHideRoundProgress;

        ///第一次pvp时，是go还是hide
        private bool isFirstPvpConfirm;

        ///是否今日不再显示确认节点
        private bool isConfirmNoShowToday;

        /// <summary>
        /// Text colours for the rogue countdown label, picked in OnCheckTimeoutTick: key 1 while
        /// four or more seconds remain, key 2 at exactly three, key 3 at two or one.
        /// </summary>
        private Dictionary<int, Color> dicTimeoutColor = new Dictionary<int, Color>()
        {
            {1, new Color(255 / 255f, 241 / 255f, 121 / 255f, 1f)},
            {2, new Color(255 / 255f, 241 / 255f, 121 / 255f, 1f)},
            {3, new Color(255 / 255f, 81 / 255f, 81 / 255f, 1f)},
        };
        /// <summary>
        /// There is no key 3 here, so during the last two seconds the outline keeps the colour it
        /// was last given, normally key 2 from the tick at three.
        /// </summary>
        private Dictionary<int, Color> dicTimeoutOutlineColor = new Dictionary<int, Color>()
        {
            {1, new Color(216 / 255f, 136 / 255f, 11 / 255f, 1f)},
            {2, new Color(216 / 255f, 88 / 255f, 11 / 255f, 1f)},
        };

        ///第一次进入界面显示技能选择界面的倒计时
        private int showConfirmNodeCountDown = DT.BattleData.data_chess_const[210].GetArrayInt()[0];

        /// <summary>
        /// Holds the two rogue cards built in OnCacheObject, in order: index 0 is item1 and index 1
        /// is item2.
        /// </summary>
        private List<RogueItem> rogueItems = new List<RogueItem>();
        /// <summary>
        /// Holds one entry per career 1 through 7, in that order; OnShow repositions or hides each
        /// entry on every cross-server show.
        /// </summary>
        private List<LizardDetailMonsterItem> lizardDetailMonsterItems = new List<LizardDetailMonsterItem>();

        private const string killedMonsterAttackTip = "击杀的怪物，将立即传送进攻敌方!";

        private const string monsterAttackingYouTip = "正在释放怪物向你攻击！";

        /// <summary>
        /// Target anchored positions for one career's monster icon and its arrow, plus the arrow's
        /// absolute Z rotation; the positions are only used as differences against the last layout
        /// entry.
        /// </summary>
        private class CareerItem
        {
            public Vector2 itemPos;
            public Vector2 arrowPos;
            public float arrowRotationZ;
        }

        /// <summary>
        /// One layout of the lizard detail panel: content height, base item position and the
        /// careers that are shown, keyed by career.
        /// </summary>
        private class LizardMonsterItem
        {
            public int contentHeight;
            public Vector2 baseItemPos;
            public Dictionary<int, CareerItem> dicCareerItemTransformData;
        }

        /// <summary>
        /// Cached references for one rogue card, plus the rogueId, round and groupIndex of the
        /// choice it currently shows; OnRogueSelect sends these three values.
        /// </summary>
        private class RogueItem
        {
            public RectTransform transform;
            public Vector3 pos;
            public Button button;
            public CanvasGroup canvasGroup;
            public GameObject obj;
            public Image imgBg;
            public Image imgMask;
            public RectTransform iconNode;
            public Image imgIcon;
            public Text lblName;
            public OutlineEx nameOutline;
            public Text lblDesc;
            public SpineGraphicLoader spineLoader;
            public int rogueId;
            public int round;
            public int groupIndex;
        }

        /// <summary>
        /// Layouts indexed by the number of cross-server career monsters minus one, so this array
        /// of seven covers counts 1 to 7. The prefab is laid out as the last entry, and OnShow
        /// moves each node by (chosen entry − last entry); with seven monsters every offset is
        /// zero.
        /// </summary>
        private LizardMonsterItem[] aryLizardMonsterItemTransformData = new LizardMonsterItem[]
        {
            new LizardMonsterItem
            {
                // The first two entries are identical and both show careers 1 and 7; from the
                // third entry on, a count of n picks an entry that lists exactly n careers.
                contentHeight = 472,
                baseItemPos = new Vector2(4f, 124.5f),
                dicCareerItemTransformData = new Dictionary<int, CareerItem>
                {
                    {1, new CareerItem{itemPos = new Vector2(121.6f, -35.3f), arrowPos = new Vector2(81.2f, 45f), arrowRotationZ = -141 } },
                    {7, new CareerItem{itemPos = new Vector2(-103f, -34.7f), arrowPos = new Vector2(-71.7f, 44.5f), arrowRotationZ = 142 } },
                }
            },
            new LizardMonsterItem
            {
                contentHeight = 472,
                baseItemPos = new Vector2(4f, 124.5f),
                dicCareerItemTransformData = new Dictionary<int, CareerItem>
                {
                    {1, new CareerItem{itemPos = new Vector2(121.6f, -35.3f), arrowPos = new Vector2(81.2f, 45f), arrowRotationZ = -141 } },
                    {7, new CareerItem{itemPos = new Vector2(-103f, -34.7f), arrowPos = new Vector2(-71.7f, 44.5f), arrowRotationZ = 142 } },
                }
            },
            new LizardMonsterItem
            {
                contentHeight = 511,
                baseItemPos = new Vector2(4f, 124.5f),
                dicCareerItemTransformData = new Dictionary<int, CareerItem>
                {
                    {1, new CareerItem{itemPos = new Vector2(163f, -24.7f), arrowPos = new Vector2(87.7f, 37.9f), arrowRotationZ = -137 } },
                    {4, new CareerItem{itemPos = new Vector2(4.8f, -84.2f), arrowPos = new Vector2(7.5f, 6.4f), arrowRotationZ = -180 } },
                    {7, new CareerItem{itemPos = new Vector2(-145.7f, -25.2f), arrowPos = new Vector2(-75.2f, 36.7f), arrowRotationZ = 138.5f } },
                }
            },
            new LizardMonsterItem
            {
                contentHeight = 552,
                baseItemPos =new Vector2(4f, 3.5f),
                dicCareerItemTransformData = new Dictionary<int, CareerItem>
                {
                    {1, new CareerItem{itemPos = new Vector2(171.3f, 114.8f), arrowPos = new Vector2(86.5f, 74.5f), arrowRotationZ = -55 } },
                    {2, new CareerItem{itemPos = new Vector2(171.6f, -96.1f), arrowPos = new Vector2(98.9f, -44.6f), arrowRotationZ = -127 } },
                    {4, new CareerItem{itemPos = new Vector2(-162.6f, -95.9f), arrowPos = new Vector2(-89.8f, -44.7f), arrowRotationZ = 127 } },
                    {7, new CareerItem{itemPos = new Vector2(-159.6f, 114.6f), arrowPos = new Vector2(-78.5f, 74.3f), arrowRotationZ = 56f } },
                }
            },
            new LizardMonsterItem
            {
                contentHeight = 642,
                baseItemPos =new Vector2(4f, 3.5f),
                dicCareerItemTransformData = new Dictionary<int, CareerItem>
                {
                    {1, new CareerItem{itemPos = new Vector2(171.3f, 114.8f), arrowPos = new Vector2(86.5f, 74.5f), arrowRotationZ = -55 } },
                    {2, new CareerItem{itemPos = new Vector2(171.6f, -96.1f), arrowPos = new Vector2(98.9f, -44.6f), arrowRotationZ = -127 } },
                    {3, new CareerItem{itemPos = new Vector2(-162.6f, -95.9f), arrowPos = new Vector2(-89.8f, -44.7f), arrowRotationZ = 127 } },
                    {4, new CareerItem{itemPos = new Vector2(8.5f, -185.4f), arrowPos = new Vector2(3.7f, -97.8f), arrowRotationZ = -180 } },
                    {7, new CareerItem{itemPos = new Vector2(-159.6f, 114.6f), arrowPos = new Vector2(-78.5f, 74.3f), arrowRotationZ = 56f } },
                }
            },
            new LizardMonsterItem
            {
                contentHeight = 642,
                baseItemPos =new Vector2(4f, -36.5f),
                dicCareerItemTransformData = new Dictionary<int, CareerItem>
                {
                    {1, new CareerItem{itemPos = new Vector2(171.3f, 74.9f), arrowPos = new Vector2(87.5f, 34.7f), arrowRotationZ = -55 } },
                    {2, new CareerItem{itemPos = new Vector2(171.6f, -136.5f), arrowPos = new Vector2(98.5f, -84.4f), arrowRotationZ = -127 } },
                    {3, new CareerItem{itemPos = new Vector2(-162.9f, -135.5f), arrowPos = new Vector2(-89.7f, -85.1f), arrowRotationZ = 127 } },
                    {4, new CareerItem{itemPos = new Vector2(3.5f, -221.4f), arrowPos = new Vector2(3.8f, -135.0f), arrowRotationZ = -180 } },
                    {6, new CareerItem{itemPos = new Vector2(3.7f, 148.7f), arrowPos = new Vector2(3.5f, 67.2f), arrowRotationZ = 0 } },
                    {7, new CareerItem{itemPos = new Vector2(-159.8f, 74.9f), arrowPos = new Vector2(-79.8f, 34.9f), arrowRotationZ = 56f } },
                }
            },
            new LizardMonsterItem
            {
                contentHeight = 642,
                baseItemPos =new Vector2(-4f, -56.5f),
                dicCareerItemTransformData = new Dictionary<int, CareerItem>
                {
                    {1, new CareerItem{itemPos = new Vector2(155.5f, 85f), arrowPos = new Vector2(80.5f, 20f), arrowRotationZ = -43 } },
                    {2, new CareerItem{itemPos = new Vector2(190.5f, -65.5f), arrowPos = new Vector2(103.5f, -60.5f), arrowRotationZ = -89 } },
                    {3, new CareerItem{itemPos = new Vector2(-110.5f, -216f), arrowPos = new Vector2(-79f, -135.5f), arrowRotationZ = 144 } },
                    {4, new CareerItem{itemPos = new Vector2(114f, -216f), arrowPos = new Vector2(73f, -136f), arrowRotationZ = -142f } },
                    {5, new CareerItem{itemPos = new Vector2(-153.5f, 85f), arrowPos = new Vector2(-83f, 20f), arrowRotationZ = 44 } },
                    {6, new CareerItem{itemPos = new Vector2(-4.5f, 136.5f), arrowPos = new Vector2(-0.5f, 51f), arrowRotationZ = 0 } },
                    {7, new CareerItem{itemPos = new Vector2(-191.5f, -65.5f), arrowPos = new Vector2(-110.5f, -60.5f), arrowRotationZ = 89f } },
                }
            },
        };

        #region ui
        #region effect
        /// <summary>
        /// Round-tips effects are created by InitEffect once; later shows reuse them because
        /// creation only happens while the field is null.
        /// </summary>
        private UIEffectLoader roundTipsProgressEffectLoader;
        private UIEffectLoader roundTipsEffectLoader;

        private UIEffectLoader backToSelfEffectLoader;

        /// <summary>
        /// Fields named with Td sit on the map health bar on a custom layer; the rest sit on the
        /// top enemy bar. All are created hidden in OnShow, switched in SetEnemyLife and only
        /// deactivated in OnHide.
        /// </summary>
        private UIEffectLoader enemyLife5TdBorderLoader;
        private UIEffectLoader enemyLife5TdLoader;
        private UIEffectLoader enemyLife15TdBorderLoader;
        private UIEffectLoader enemyLife15TdLoader;
        private UIEffectLoader enemyLife5TdBarLoader;
        private UIEffectLoader enemyLife5Loader;
        private UIEffectLoader enemyLife15Loader;
        private UIEffectLoader enemyLifeBorderLoader;
        #endregion
        private RectTransform pvpNode;
        private RectTransform topNode;
        private RectTransform effectNode;
        private RectTransform minishowNode;
        private RectTransform miniShowTrans;
        private RawImage miniShow;
        private RectTransform miniShowRect;
        private Button btnGiveUp;
        private RectTransform matchNode;
        #region roundTips
        private RectTransform roundTipsNode;
        private RectTransform roundTipsContentNode;
        private Animator roundTipsAnimator;
        private RectTransform roundTipsBg;
        /// <summary>
        /// Prefab width of the round tips background, captured before any OnUpdateRoundTipsBg
        /// resize changes it.
        /// </summary>
        private float roundTipsBgWidth;
        private RectTransform btnBackToSelf;
        private RectTransform roundTipsBgEffectNode;
        private RectTransform roundTipsTimeNode;
        private Text lblRoundTips;
        private Text lblRoundTime;
        #endregion

        private RectTransform myCompleteFirstNode;
        /// <summary>
        /// Public, unlike the other nodes; StartDragCamera hides it on a bottom drag.
        /// </summary>
        public RectTransform enemyNode;
        private RectTransform enemyCompleteFirstNode;

        private Text lblTopTips;

        private RectTransform enemyLifeNode;
        /// <summary>
        /// Prefab width of the top enemy bar; SetEnemyLife multiplies it by the missing fraction to
        /// slide the shield slider.
        /// </summary>
        private float enemyLifeNodeWidth;
        private Slider sliEnemyLife;
        private Text lblEnemyLife;
        private Slider sliEnemyShield;
        private Text lblEnemyShield;
        private Text lblEnemyRoleName;

        private RectTransform selfKillAllMonsterNode;
        private Vector3 selfKillAllMonsterNodePos;

        private RectTransform oppositeKillAllMonsterNode;
        /// <summary>
        /// Resting position of the opponent's kill-all banner; OnPvpClearMonsterEarly starts the
        /// banner 219 units to the right of it and slides it back here.
        /// </summary>
        private Vector3 oppositeKillAllMonsterNodePos;
        private Text lblMyMonsterCount;
        private Text lblEnemyMonsterCount;

        #region rogue
        private RectTransform rogueNode;
        private Text lblRogueTimeout;
        private OutlineEx lblRogueTimeoutOutline;
        #endregion
        #region confirm
        private RectTransform confirmNode;
        private Animator confirmAnimtor;
        private Button btnConfirmGo;
        private Button btnConfirmHide;
        private Button togNoShowToday;
        private RectTransform imgNoShowToday;
        private Text lblConfirmGo;
        private Text lblConfirmHide;
        #endregion
        private RectTransform pigIconNode;
        private RectTransform pigTipsNode;
        private RectTransform pigDetailNode;
        private Text lblPigDetailName;
        private Text lblPigDetailCount;
        private Text lblPigDetailAttack;
        private Text lblPigDetailDesc;

        private Text lblRound;
        #region 跨服竞技场蜥蜴相关资源
        private RectTransform lizardIconNode;
        private RectTransform lizardTipsNode;
        private RectTransform lizardDetailNode;
        private RectTransform lizardDetailContent;
        private RectTransform lizardDetailBaseMonsterItemNode;
        /// <summary>
        /// Prefab position of the base monster item; OnShow adds the layout offset to this value,
        /// not to the node's current position, so repeated shows do not accumulate offsets.
        /// </summary>
        private Vector3 lizardDetailBaseMonsterItemNodeInitPos;
        #endregion

        #region 强制下一轮
        private RectTransform forceNextRoundNode;
        private Text lblForceNextRoundTime;
        #endregion

        #region 隐藏飘字
        private Button btnHideFlyText;
        private Image imgHideFlyTextBg;
        #endregion
        #region 地图上的怪兽血条
        /// <summary>
        /// Map health bar taken from BattleDefine.enemyLifeNodeTransform on the first pvp show. A
        /// null value here also means its sliders, labels and effect loaders have not been looked
        /// up yet.
        /// </summary>
        private RectTransform tdEnemyLifeNode;
        /// <summary>
        /// Width of the map health bar, used like enemyLifeNodeWidth for the map shield slider.
        /// </summary>
        private float tdEnemyLifeNodeWidth;
        private Slider sliTdEnemyLife;
        private Text lblTdEnemyLife;
        private Slider sliTdEnemyShield;
        private Text lblTdEnemyShield;
        private RectTransform tdEnemyEffectNode;
        #endregion

        #region speedup
        private Button btnSpeedup;
        private Image imgSpeedup;
        private Text lblSpeedup;
        private RectTransform monsterSpeedUpTipsNode;
        #endregion
        #endregion

        #region animation
        /// <summary>
        /// Running tweens; each is destroyed and nulled by its Remove helper before a new one is
        /// created, so at most one of each kind plays.
        /// </summary>
        private CSLeanBase roundProgressHideAnim;
        /// <summary>
        /// Only read and cleared in this view: OnRoundTimeTick reads its args and run count, and
        /// RemoveRoundTipsTimer removes it.
        /// </summary>
        private TimerAction roundTimer;
        private CSLeanBaseTween roundProgressAnim;
        private CSLeanBase completeFirstAnim;
        private CSLeanBase selectRogueSuccessAnimation;
        private CSLeanBase showConfirmNodeAnim;
        private CSLeanBase hideConfirmNodeAnim;
        private CSLeanBase pigTipsAnim;
        private CSLeanBase showTipsAnim;
        #endregion
        /// <summary>
        /// Both timers tick once per second: checkRemainTimer drives the rogue selection countdown,
        /// and showConfirmNodeTimer drives the confirm popup countdown.
        /// </summary>
        private TimerAction checkRemainTimer;
        private TimerAction showConfirmNodeTimer;

        private BattlePvpRogueCtrl battlePvpRogueCtrl;

        /// <summary>
        /// Created lazily by UpdateMonsterSpeedUpTipsNode and deleted in OnHide, so each pvp show
        /// creates a fresh one when needed.
        /// </summary>
        private UIEffectLoader speedUpLoader;

        /// <summary>
        /// Set at the start of OnShow; the per-frame and event handlers that check it return early
        /// when it is false.
        /// </summary>
        private bool isPvp;

        #region 僵尸攻城
        /// <summary>
        /// Mine-pvp time limit in milliseconds, i.e. the configured value times 1000; Refresh
        /// divides the remaining time by 1000 again.
        /// </summary>
        private int minePvpMaxTime;
        private bool isMinePvp;
        private RectTransform timeNode;
        private Text lblRemainTime;
        #endregion
#endregion

#region Generate
        /// <summary>
        /// Resolves the rogue controller from Facade once per view instance.
        /// </summary>
        public BattlePvpView(BaseView baseView) : base(baseView)
        {
            battlePvpRogueCtrl = Facade.GetCtrl<BattlePvpRogueCtrl>();
        }

        /// <summary>
        /// Must run before OnBindListener and OnShow, which use these fields without null checks.
        /// Every path must match the prefab hierarchy, because casts and lookups here have no
        /// fallback.
        /// </summary>
        public override void OnCacheObject()
        {
            pvpNode = FindRectTransform("battle_base_node/type_node/pvp_node");
            topNode = (RectTransform)this.pvpNode.Find("top");
            this.effectNode = (RectTransform)this.pvpNode.Find("effect_node");

            this.timeNode = (RectTransform)this.topNode.Find("time_node");
            this.lblRemainTime = CustomUnityUtils.FindTextComponent(this.timeNode, "lbl_time");
            this.minishowNode = (RectTransform)this.topNode.Find("minishow_node");
            this.miniShowTrans = (RectTransform)this.minishowNode.Find("mask/mini_show");
            this.miniShow = CustomUnityUtils.GetRawImageComponent(this.miniShowTrans);
            this.miniShowRect = CustomUnityUtils.GetRectTransformComponent(this.miniShowTrans);
            this.btnGiveUp = CustomUnityUtils.GetNodeButtonComponent(this.topNode, "btn_give_up");
            this.btnSpeedup = CustomUnityUtils.GetNodeButtonComponent(this.topNode, "btn_speedup");
            this.imgSpeedup = CustomUnityUtils.GetNodeImageComponent(this.topNode, "btn_speedup/bg");
            this.lblSpeedup = CustomUnityUtils.FindTextComponent(this.topNode, "btn_speedup/lbl_text");
            this.btnHideFlyText = CustomUnityUtils.GetNodeButtonComponent(this.topNode, "btn_hide_fly_text");
            this.imgHideFlyTextBg = CustomUnityUtils.GetNodeImageComponent(this.topNode, "btn_hide_fly_text/bg");
            this.matchNode = (RectTransform)this.topNode.Find("match_node");
            this.roundTipsNode = (RectTransform)this.pvpNode.Find("round_tips_node");
            this.roundTipsContentNode = (RectTransform)this.roundTipsNode.Find("content");
            this.roundTipsAnimator = CustomUnityUtils.GetAnimatorComponent(this.roundTipsContentNode);
            this.roundTipsBg = (RectTransform)this.roundTipsContentNode.Find("bg");
            // Captured here so later code can refer to the original width after resizes.
            this.roundTipsBgWidth = roundTipsBg.sizeDelta.x;
            this.btnBackToSelf = (RectTransform)this.roundTipsNode.Find("btn_back_to_self");
            this.roundTipsBgEffectNode = (RectTransform)this.roundTipsContentNode.Find("bg_effect");
            this.roundTipsTimeNode = (RectTransform)this.roundTipsContentNode.Find("time_node");
            this.lblRoundTips = CustomUnityUtils.FindTextComponent(this.roundTipsContentNode, "text");
            this.lblRoundTime = CustomUnityUtils.FindTextComponent(this.roundTipsTimeNode, "lbl_time");

            this.myCompleteFirstNode = (RectTransform)this.pvpNode.Find("my_complete_first_node");
            this.enemyNode = (RectTransform)this.topNode.Find("enemy_node");
            this.enemyCompleteFirstNode = (RectTransform)this.enemyNode.Find("enemy_complete_first_node");

            this.lblTopTips = CustomUnityUtils.FindTextComponent(this.enemyNode, "tips_node/text");

            this.enemyLifeNode = (RectTransform)this.enemyNode.Find("enemy_life_node");
            this.enemyLifeNodeWidth = this.enemyLifeNode.sizeDelta.x;
            this.sliEnemyLife = CustomUnityUtils.GetNodeSliderComponent(this.enemyLifeNode, "sli_life");
            this.sliEnemyShield = CustomUnityUtils.GetNodeSliderComponent(this.enemyLifeNode, "sli_shield");
            this.lblEnemyLife = CustomUnityUtils.FindTextComponent(this.enemyLifeNode, "lbl_hp");
            this.lblEnemyShield = CustomUnityUtils.FindTextComponent(this.enemyLifeNode, "lbl_hp/lbl_shield");
            this.lblEnemyRoleName = CustomUnityUtils.FindTextComponent(this.enemyNode, "lbl_name");

            this.selfKillAllMonsterNode = (RectTransform)this.pvpNode.Find("self_kill_all_monster_node");
            // Stores the resting position before any animation moves the node.
            selfKillAllMonsterNodePos = selfKillAllMonsterNode.anchoredPosition;

            this.oppositeKillAllMonsterNode = (RectTransform)this.pvpNode.Find("opposite_kill_all_monster_node");
            oppositeKillAllMonsterNodePos = oppositeKillAllMonsterNode.anchoredPosition;

            this.lblMyMonsterCount = CustomUnityUtils.FindTextComponent(this.enemyNode, "monster_count_node/lbl_me");
            this.lblEnemyMonsterCount = CustomUnityUtils.FindTextComponent(this.enemyNode, "monster_count_node/lbl_enemy");
            this.monsterSpeedUpTipsNode = (RectTransform)this.enemyNode.Find("monster_speed_up_tips_node");

            this.rogueNode = (RectTransform)this.pvpNode.Find("rogue_node");
            // Builds cards item1 and item2. The click passes the 1-based i, which OnRogueSelect
            // turns back into a list index by subtracting one.
            for (int i = 1; i <= 2; i++)
            {
                RogueItem item = new RogueItem();

                item.transform = (RectTransform)this.rogueNode.Find("select_node/rogue_area/item" + i);
                item.pos = item.transform.anchoredPosition;
                item.button = CustomUnityUtils.GetButtonComponent(item.transform);
                item.button.SetClick(this.OnRogueSelect, i);
                item.canvasGroup = CustomUnityUtils.GetCanvasGroupComponent(item.transform);
                item.obj = item.transform.gameObject;
                item.imgBg = CustomUnityUtils.GetNodeImageComponent(item.transform, "img_bg");
                item.imgMask = CustomUnityUtils.GetNodeImageComponent(item.transform, "img_mask");
                item.iconNode = (RectTransform)item.transform.Find("icon_node");
                item.imgIcon = CustomUnityUtils.GetNodeImageComponent(item.iconNode, "icon");
                item.lblName = CustomUnityUtils.FindTextComponent(item.transform, "lbl_name");
                item.nameOutline = CustomUnityUtils.GetNodeOutlineExComponent(item.transform, "lbl_name");
                item.lblDesc = CustomUnityUtils.FindTextComponent(item.transform, "lbl_desc");
                rogueItems.Add(item);
            }
            // The label and its outline are the targets CheckTimeout and OnCheckTimeoutTick
            // colour.
            this.lblRogueTimeout = this.rogueNode.Find("select_node/lbl_timeout").GetComponent<Text>();
            lblRogueTimeoutOutline = CustomUnityUtils.GetNodeOutlineExComponent(this.rogueNode, "select_node/lbl_timeout");

            this.confirmNode = (RectTransform)this.pvpNode.Find("confirm_node");
            this.confirmAnimtor = CustomUnityUtils.GetAnimatorComponent(confirmNode);
            this.btnConfirmGo = CustomUnityUtils.GetNodeButtonComponent(this.confirmNode, "button_node/btn_go");
            this.btnConfirmHide = CustomUnityUtils.GetNodeButtonComponent(this.confirmNode, "button_node/btn_hide");
            this.togNoShowToday = CustomUnityUtils.GetNodeButtonComponent(this.confirmNode, "no_show_today");
            this.imgNoShowToday = (RectTransform)this.confirmNode.Find("no_show_today/Background/Checkmark");
            this.lblConfirmGo = CustomUnityUtils.FindTextComponent(this.confirmNode, "button_node/btn_go/text");
            this.lblConfirmHide = CustomUnityUtils.FindTextComponent(this.confirmNode, "button_node/btn_hide/text");

            this.pigIconNode = (RectTransform)this.pvpNode.Find("pig_icon_node");
            this.pigTipsNode = (RectTransform)this.pvpNode.Find("pig_tips_node");
            this.pigDetailNode = (RectTransform)this.pvpNode.Find("pig_detail_node");
            this.lblPigDetailName = CustomUnityUtils.FindTextComponent(this.pigDetailNode, "content/lbl_name");
            this.lblPigDetailCount = CustomUnityUtils.FindTextComponent(this.pigDetailNode, "content/lbl_count");
            this.lblPigDetailAttack = CustomUnityUtils.FindTextComponent(this.pigDetailNode, "content/lbl_attack");
            this.lblPigDetailDesc = CustomUnityUtils.FindTextComponent(this.pigDetailNode, "content/lbl_desc");

            this.lblRound = CustomUnityUtils.FindTextComponent(pigIconNode, "text");

            //锁链蜥蜴特殊资源
            //带出来的蜥蜴召唤怪
            this.lizardIconNode = (RectTransform)this.pvpNode.Find("lizard_icon_node");
            this.lizardTipsNode = (RectTransform)this.pvpNode.Find("lizard_tips_node");
            this.lizardDetailNode = (RectTransform)this.pvpNode.Find("lizard_detail_node");
            this.lizardDetailContent = (RectTransform)this.lizardDetailNode.Find("content");
            this.lizardDetailBaseMonsterItemNode = (RectTransform)this.lizardDetailContent.Find("base_monster_item");
            this.lizardDetailBaseMonsterItemNodeInitPos = lizardDetailBaseMonsterItemNode.anchoredPosition;

            // For each career 1 to 7, caches monster_item{i} and arrow{i}, binds the tip click
            // with that career's monsterId, and stores both prefab positions for OnShow's
            // re-layout.
            for (int i = 1; i <= 7; i++)
            {
                // The map's keys (1040, 1050, 1060) are not the careers 1..7 looped here: a career it lacks gets 0.
                BattleDefine.dicCrossPvpCareerMonsterId.TryGetValue(i, out int monsterId);
                LizardDetailMonsterItem lizardDetailMonsterItem = new LizardDetailMonsterItem();
                lizardDetailMonsterItem.career = i;
                lizardDetailMonsterItem.transform = (RectTransform)this.lizardDetailContent.Find($"monster_item{i}");
                lizardDetailMonsterItem.button = CustomUnityUtils.GetButtonComponent(lizardDetailMonsterItem.transform);
                lizardDetailMonsterItem.button.SetClick(OnMonsterItemClicked, lizardDetailMonsterItem, monsterId);
                lizardDetailMonsterItem.arrow = (RectTransform)this.lizardDetailContent.Find($"arrow{i}");
                // Initial positions are recorded once here; OnShow always offsets from these,
                // never from the current positions.
                lizardDetailMonsterItem.transformInitPos = lizardDetailMonsterItem.transform.anchoredPosition;
                lizardDetailMonsterItem.arrowInitPos = lizardDetailMonsterItem.arrow.anchoredPosition;
                this.lizardDetailMonsterItems.Add(lizardDetailMonsterItem);
            }

            this.forceNextRoundNode = (RectTransform)this.topNode.Find("force_next_round_node");
            this.lblForceNextRoundTime = CustomUnityUtils.FindTextComponent(this.forceNextRoundNode, "lbl_time");
        }

        /// <summary>
        /// The same ChangeLizardDetailNodeActive handler opens the panel from the lizard icon
        /// (true) and closes it when the panel itself is tapped (false).
        /// </summary>
        public override void OnBindListener()
        {
            this.btnSpeedup.SetClick(this.OnSpeedUpClicked);
            this.btnGiveUp.SetClick(this.OnGiveUpClick);
            this.btnHideFlyText.SetClick(this.OnHideFlyTextClicked);
            this.btnBackToSelf.GetButtonComponent().SetClick(this.OnBack2SelfClick);
            this.pigIconNode.GetButtonComponent().SetClick(this.OnShowPigDetailClick);
            this.lizardIconNode.GetButtonComponent().SetClick(ChangeLizardDetailNodeActive, true);

            btnConfirmGo.SetClick(OnConfirmGoClick);
            btnConfirmHide.SetClick(OnConfirmHideClick);
            togNoShowToday.SetClick(OnNoShowTodayClick);
            CustomUnityUtils.GetNodeButtonComponent(pigDetailNode, "btn_close").SetClick(OnClosePigDetailClick);
            this.lizardDetailNode.GetButtonComponent().SetClick(ChangeLizardDetailNodeActive, false);
        }

        /// <summary>
        /// Each handler receives the typed arguments of its event. GetPvpEnemyLifePos writes its
        /// result back into the Vector3Cls it is given.
        /// </summary>
        public override void OnBindEvent()
        {
            this.BindEvent<int>(this.OnRoundStart);
            this.BindEvent<int, int>(this.RefreshGate);
            this.BindEvent(this.RefreshLife);
            this.BindEvent<int>(this.OnPvpClearMonsterEarly);
            this.BindEvent<LuaDirection>(this.StartDragCamera);
            this.BindEvent<LuaDirection>(this.EndDragCamera);
            this.BindEvent<Vector3Cls>(this.GetPvpEnemyLifePos);
            this.BindEvent(this.AdjustPvpTipsNodePosition);
            this.BindEvent(this.OnPvpBeReady);
            this.BindEvent<string>(this.SetForceNextRoundText);
            this.BindEvent<bool>(this.SetForceNextRoundVisible);
            this.BindEvent<bool, long>(this.UpdateMonsterSpeedUpTipsNode);
        }
        public override void OnBindLastingEvent()
        {
            this.BindLastingEvent<int>(SwitchNodeLayer);
        }

        public override void OnCreate()
        {
        }

        /// <summary>
        /// Runs on every show. The non-pvp branch returns before any of the lazy lookups below, so
        /// tdEnemyLifeNode and its effect loaders exist only after the first pvp show.
        /// </summary>
        public override void OnShow(object args)
        {
            // Decided before anything else, because Refresh, OnHide, RefreshLife and the event
            // handlers all read it.
            isPvp = battleProxy.battleType == BattleDefine.BattleType.pvp;
            if (!isPvp)
            {
                pvpNode.SetSmartActive(false);
                return;
            }

            // In mine pvp the label starts at the full limit; Refresh then overwrites it every
            // frame with the remaining time.
            minePvpMaxTime = DT.GetDigMineCombatTime() * 1000;
            isMinePvp = battleProxy.IsMinePvp();
            this.timeNode.SetSmartActive(isMinePvp);
            if (isMinePvp)
            {
                this.lblRemainTime.text = TimeTools.GetBattleMinuteSecondTime(this.minePvpMaxTime);
            }

            OnInitSpeedUp();
            this.imgHideFlyTextBg.SetSpriteSameAtlas(BattleDefine.isHideFlyText ? "battle_16" : "battle_15");
            this.btnHideFlyText.SetSmartActive(battleProxy.IsCrossPvp());

            // Per-battle confirm state starts clean on each show.
            isAlreadyShowConfirmNode = false;
            isShowingConfirmNode = false;
            needCheckHideRoundProgress = false;
            isFirstPvpConfirm = false;
            // The prefs value is a time in seconds written by OnNoShowTodayClick. A stored value
            // counts only while TimeTools.IsCrossDay reports no day change since then; with a zero
            // value, isConfirmNoShowToday keeps its previous value.
            var key = $"{BaseUtils.GetSelfId()}_pvpConfirmNoShowToday";
            int value = WxGameHelper.GetPrefsInt(key);
            if (value > 0)
            {
                isConfirmNoShowToday = !TimeTools.IsCrossDay(value);
            }
            // The checkmark starts hidden on every show, whatever is stored; it is only turned on
            // by a click.
            imgNoShowToday.SetSmartActive(false);
            if (DebugUtils.IS_DEBUG)
            {
                PrintUtils.LogColorFormat("key.{0},value.{1}, isFirstPvpConfirm.{2}, isConfirmNoShowToday.{3}", key, value, isFirstPvpConfirm, isConfirmNoShowToday);
            }

            // Transient nodes start hidden. The pig or lizard icon appears later, at the end of
            // ShowTipsAnim.
            this.pvpNode.SetSmartActive(true);
            this.enemyNode.SetSmartActive(true);
            this.matchNode.SetSmartActive(false);
            this.roundTipsNode.SetSmartActive(false);
            this.myCompleteFirstNode.SetSmartActive(false);
            this.enemyCompleteFirstNode.SetSmartActive(false);
            this.confirmNode.SetSmartActive(false);
            this.pigIconNode.SetSmartActive(false);
            this.pigTipsNode.SetSmartActive(false);
            this.pigIconNode.SetSmartActive(false);
            this.pigDetailNode.SetSmartActive(false);
            this.lizardIconNode.SetSmartActive(false);
            this.lizardTipsNode.SetSmartActive(false);
            this.lizardDetailNode.SetSmartActive(false);
            this.forceNextRoundNode.SetSmartActive(false);
            this.btnSpeedup.SetSmartActive(true);
            this.monsterSpeedUpTipsNode.SetSmartActive(false);
            BattleDefine.enemyLifeNodeTransform.SetSmartActive(true);
            // Kept off until the last step of ShowTipsAnim sends the matching true.
            NotifyEvent("SetEntityTipsIconVisible", false);


            // Cross-server pvp shows the lizard tip text and re-lays the lizard detail panel for
            // however many career monsters are queued.
            if (battleProxy.IsCrossPvp())
            {
                this.lblTopTips.text = T.TI18N("击杀的蜥蜴，将变形并进攻敌方!!");
                //给蜥蜴详情的节点让位置
                var dicCrossPvpCareerMonsterId = GenUnitQueue.Instance.dicCrossPvpCareerMonsterId;
                // Counts the entries of GenUnitQueue's career-to-monster map; the count picks the
                // layout, so it must be between 1 and 7.
                int crossPvpCareerMonsterCount = 0;
                foreach (var monsterCareer in dicCrossPvpCareerMonsterId)
                {
                    var career = monsterCareer.Key;
                    var monsterId = monsterCareer.Value;
                    crossPvpCareerMonsterCount++;
                }
                // Example: with 3 entries, newData is index 2. Career 1's item moves by (163 −
                // 171.3, −24.7 − 74.9 ... ) against the last entry (155.5, 85), i.e. by (7.5,
                // −109.7).
                var oldData = this.aryLizardMonsterItemTransformData[this.aryLizardMonsterItemTransformData.Length - 1];
                var newData = this.aryLizardMonsterItemTransformData[crossPvpCareerMonsterCount - 1];
                CustomUnityUtils.SetSizeDeltaHeight(lizardDetailContent, newData.contentHeight);
                CustomUnityUtils.SetAnchoredPosition(lizardDetailBaseMonsterItemNode,
                    lizardDetailBaseMonsterItemNodeInitPos.x + newData.baseItemPos.x - oldData.baseItemPos.x,
                    lizardDetailBaseMonsterItemNodeInitPos.y + newData.baseItemPos.y - oldData.baseItemPos.y);
                foreach (var lizardDetailMonsterItem in lizardDetailMonsterItems)
                {
                    // A career missing from the chosen layout has both its item and its arrow
                    // hidden.
                    if (newData.dicCareerItemTransformData.TryGetValue(lizardDetailMonsterItem.career, out CareerItem newCareerData))
                    {
                        // The indexer finds every career, because the last entry lists all seven.
                        var oldCareerItemData = oldData.dicCareerItemTransformData[lizardDetailMonsterItem.career];
                        //怪物和箭头一起移动
                        CustomUnityUtils.SetAnchoredPosition(lizardDetailMonsterItem.transform, 
                            lizardDetailMonsterItem.transformInitPos.x + newCareerData.itemPos.x - oldCareerItemData.itemPos.x,
                            lizardDetailMonsterItem.transformInitPos.y + newCareerData.itemPos.y - oldCareerItemData.itemPos.y);
                        CustomUnityUtils.SetAnchoredPosition(lizardDetailMonsterItem.arrow,
                            lizardDetailMonsterItem.arrowInitPos.x + newCareerData.arrowPos.x - oldCareerItemData.arrowPos.x,
                            lizardDetailMonsterItem.arrowInitPos.y + newCareerData.arrowPos.y - oldCareerItemData.arrowPos.y);
                        // Rotation is set absolutely from the chosen entry, not as an offset like
                        // the positions.
                        CustomUnityUtils.SetLocalEulerAngles(lizardDetailMonsterItem.arrow, 0f, 0f, 
                            newCareerData.arrowRotationZ);
                        lizardDetailMonsterItem.arrow.SetSmartActive(true);
                        lizardDetailMonsterItem.transform.SetSmartActive(true);
                    }
                    else
                    {
                        lizardDetailMonsterItem.arrow.SetSmartActive(false);
                        lizardDetailMonsterItem.transform.SetSmartActive(false);
                    }
                }
            }
            else
            {
                this.lblTopTips.text = T.TI18N(killedMonsterAttackTip);
            }
            // First pvp show only: looks up the map bar's sliders, labels and effect node, and
            // creates its effect loaders.
            if (tdEnemyLifeNode == null)
            {
                tdEnemyLifeNode = BattleDefine.enemyLifeNodeTransform;
                tdEnemyLifeNodeWidth = tdEnemyLifeNode.sizeDelta.x;
                sliTdEnemyLife = CustomUnityUtils.GetNodeSliderComponent(tdEnemyLifeNode, "sli_life");
                lblTdEnemyLife = CustomUnityUtils.FindTextComponent(tdEnemyLifeNode, "sli_life/lbl_hp");
                sliTdEnemyShield = CustomUnityUtils.GetNodeSliderComponent(tdEnemyLifeNode, "sli_shield");
                lblTdEnemyShield = CustomUnityUtils.FindTextComponent(tdEnemyLifeNode, "sli_life/lbl_shield");
                this.tdEnemyEffectNode = (RectTransform)tdEnemyLifeNode.Find("sli_life/effectNode");

                // Every loader is created hidden (OptResult.False); SetEnemyLife switches them on
                // by life thresholds.
                if (this.enemyLife5TdBorderLoader == null)
                {
                    this.enemyLife5TdBorderLoader = CreateEffectLoader(new CreateUIEffectLoaderArgs
                    {
                        effectId = 400445, parent = tdEnemyLifeNode, sortingOrder = 1, active = OptResult.False, customLayer = true,
                        addRectTransform = true,
                    });
                }
                if (this.enemyLife5TdLoader == null)
                {
                    // This loader is placed once at x −270.6; SetEnemyLife only rescales it and
                    // never moves it.
                    this.enemyLife5TdLoader = CreateEffectLoader(new CreateUIEffectLoaderArgs
                    {
                        effectId = 400443, parent = tdEnemyLifeNode, sortingOrder = 1, active = OptResult.False, customLayer = true,
                        addRectTransform = true, pos = { x = - 270.6f, y = 0, z = 0}
                    });
                }
                if (this.enemyLife15TdBorderLoader == null)
                {
                    this.enemyLife15TdBorderLoader = CreateEffectLoader(new CreateUIEffectLoaderArgs
                    {
                        effectId = 400444, parent = tdEnemyLifeNode, sortingOrder = 1, active = OptResult.False, customLayer = true,
                        addRectTransform = true,
                    });
                }
                if (this.enemyLife15TdLoader == null)
                {
                    this.enemyLife15TdLoader = CreateEffectLoader(new CreateUIEffectLoaderArgs
                    {
                        effectId = 400442, parent = tdEnemyLifeNode, sortingOrder = 1, active = OptResult.False, customLayer = true,
                        addRectTransform = true,
                    });
                }
                if (this.enemyLife5TdBarLoader == null)
                {
                    this.enemyLife5TdBarLoader = CreateEffectLoader(new CreateUIEffectLoaderArgs
                    {
                        effectId = 400446, parent = tdEnemyEffectNode, sortingOrder = 1, active = OptResult.False, customLayer = true,
                        addRectTransform = true,
                    });
                }
                if (this.enemyLife5Loader == null)
                {
                    // The top-bar loaders skip customLayer and use sorting order 11. Unlike the
                    // map-bar loaders, they are not moved to customLayer3.
                    this.enemyLife5Loader = CreateEffectLoader(new CreateUIEffectLoaderArgs
                    {
                        effectId = 400438, parent = enemyLifeNode, sortingOrder = 11, active = OptResult.False,
                        addRectTransform = true,
                    });
                }
                if (this.enemyLife15Loader == null)
                {
                    this.enemyLife15Loader = CreateEffectLoader(new CreateUIEffectLoaderArgs
                    {
                        effectId = 400437, parent = enemyLifeNode, sortingOrder = 11, active = OptResult.False,
                        addRectTransform = true,
                    });
                }
                if (this.enemyLifeBorderLoader == null)
                {
                    this.enemyLifeBorderLoader = CreateEffectLoader(new CreateUIEffectLoaderArgs
                    {
                        effectId = 400439, parent = enemyLifeNode, sortingOrder = 11, active = OptResult.False,
                        addRectTransform = true,
                    });
                }
            }

            // Shield labels are shown only while the enemy shield is positive; SetEnemyLife
            // reapplies the same rule on each update.
            bool show = BaseViewExtend.battlePvpProxy.GetEnemyShield() > 0;
            this.lblEnemyShield.SetSmartActive(show);
            this.lblTdEnemyShield.SetSmartActive(show);

            // The view starts on the player's own group. SwitchNode then applies that side's
            // camera mask, life bar and grid-count visibility.
            MultiPlayer.Instance.SetCurrentSideGroupIndex(battlePvpProxy.groupIndex);
            this.SwitchNode(MultiPlayer.Instance.CurrentSideGroupIndex());
            // The round start handler is called directly for round 1.
            this.OnRoundStart(1);
            this.InitEffect();
            this.SetRoleInfo();
        }

        /// <summary>
        /// Slides in the pig or lizard tip, then applies the stored default speed through
        /// SetDefualtSpeedUpInner.
        /// </summary>
        private void OnPvpBeReady()
        {
            this.ShowTipsAnim();

            SetDefualtSpeedUp();
        }

        /// <summary>
        /// Clears the per-show state and stops every timer and tween this view owns, so none fires
        /// after the view is hidden. Returns at once for non-pvp battles, whose show never started
        /// them.
        /// </summary>
        public override void OnHide()
        {
            if (!isPvp)
            {
                return;
            }

            isShowingConfirmNode = false;
            needCheckHideRoundProgress = false;
            isFirstPvpConfirm = false;
            this.confirmNode.SetSmartActive(false);
            this.pigIconNode.SetSmartActive(false);
            this.pigTipsNode.SetSmartActive(false);
            this.pigDetailNode.SetSmartActive(false);
            this.lizardIconNode.SetSmartActive(false);
            this.lizardTipsNode.SetSmartActive(false);
            this.lizardDetailNode.SetSmartActive(false);
            this.timeNode.SetSmartActive(false);

            // Resets the speed-up state through the base helper before the timers are removed.
            this.OnResetSpeedUp();

            this.RemoveShowConfirmNodeTimer();
            this.RemoveRoundProgressHideAnim();
            this.RemoveCompleteFirstAnim();
            RemoveRoundTipsTimer();
            this.RemoveCheckTimeoutTimer();
            this.RemoveHideConfirmNodeAnim();
            this.RemoveShowConfirmNodeAnim();
            if (showTipsAnim != null)
            {
                showTipsAnim.Destroy();
                showTipsAnim = null;
            }

            BattleDefine.enemyLifeNodeTransform.SetSmartActive(false);
            this.selfKillAllMonsterNode.SetSmartActive(false);
            this.oppositeKillAllMonsterNode.SetSmartActive(false);
            // Spine loaders on the rogue cards are deleted and nulled here.
            foreach (var rogueItem in rogueItems)
            {
                if (rogueItem.spineLoader != null)
                {
                    rogueItem.spineLoader.DeleteMe();
                    rogueItem.spineLoader = null;
                }
            }

            // The enemy life effects are only deactivated, not deleted, because OnShow creates
            // them only when the fields are null, so the same loaders serve the next show.
            if (enemyLife5TdBorderLoader != null)
            {
                enemyLife5TdBorderLoader.SetActive(false);
            }

            if (enemyLife5TdLoader != null)
            {
                enemyLife5TdLoader.SetActive(false);
            }

            if (enemyLife15TdBorderLoader != null)
            {
                enemyLife15TdBorderLoader.SetActive(false);
            }

            if (enemyLife15TdLoader != null)
            {
                enemyLife15TdLoader.SetActive(false);
            }

            if (enemyLife5Loader != null)
            {
                enemyLife5Loader.SetActive(false);
            }

            if (enemyLife15Loader != null)
            {
                enemyLife15Loader.SetActive(false);
            }

            if (enemyLifeBorderLoader != null)
            {
                enemyLifeBorderLoader.SetActive(false);
            }

            if (enemyLife5TdBarLoader != null)
            {
                enemyLife5TdBarLoader.SetActive(false);
            }

            // Deleted rather than deactivated; the next UpdateMonsterSpeedUpTipsNode(true) creates
            // a new one because the field is null again.
            if (speedUpLoader != null)
            {
                speedUpLoader.DeleteMe();
                speedUpLoader = null;
            }
        }

        /// <summary>
        /// Creates the three round-tips effects on first use, all hidden; later calls find the
        /// fields set and do nothing.
        /// </summary>
        private void InitEffect()
        {
            if (this.roundTipsEffectLoader == null)
            {
                this.roundTipsEffectLoader = CreateEffectLoader(new CreateUIEffectLoaderArgs{effectId = 410184, parent = roundTipsContentNode, sortingOrder = 10, active = OptResult.False });
            }
            if (this.roundTipsProgressEffectLoader == null)
            {
                this.roundTipsProgressEffectLoader = CreateEffectLoader(new CreateUIEffectLoaderArgs { effectId = 410185, parent = roundTipsBgEffectNode, sortingOrder = 10, active = OptResult.False });
            }
            if (this.backToSelfEffectLoader == null)
            {
                this.backToSelfEffectLoader = CreateEffectLoader(new CreateUIEffectLoaderArgs { effectId = 410248, parent = btnBackToSelf, sortingOrder = 10, active = OptResult.False });
            }
        }

        /// <summary>
        /// Creates an effect loader and starts loading it; the returned loader is what callers
        /// keep. Placement, layer and sorting order are applied in the callback once the object
        /// exists.
        /// </summary>
        private UIEffectLoader CreateEffectLoader(CreateUIEffectLoaderArgs param)
        {
            int effectId = param.effectId;
            RectTransform parent = param.parent;
            int sortingOrder = param.sortingOrder;
            Vector3 pos = param.pos;
            OptResult active = param.active;
            bool addRectTransform = param.addRectTransform;
            bool customLayer = param.customLayer;
            // A null parent is reported here, with the effect id in the message.
            AssertExUtils.IsNotNull(parent, "CreateEffectLoader时parent不存在effectId.{0}", effectId);

            // Runs when the effect object has been loaded; a Unity-null object is skipped
            // entirely.
            System.Action<GameObject> callback = obj =>
            {
                if (!BaseUtils.IsUnityNull(obj))
                {
                    if (customLayer)
                    {
                        // customLayer moves the whole effect hierarchy onto customLayer3, the same
                        // layer SwitchNodeLayer gives the battle canvas for group 1.
                        BaseUtils.ChangeLayers(obj, KvData.Layer.customLayer3);
                    }

                    obj.SetParticleSystemUseUnscaledTime(true);
                    if (addRectTransform)
                    {
                        //补齐rectTransform
                        var rectTransform = obj.transform.GetComponent<RectTransform>();
                        // Unity's bool conversion treats a missing component as false, so a
                        // RectTransform is added only when the object has none.
                        if (!rectTransform)
                        {
                            rectTransform = obj.AddComponent<RectTransform>();
                        }
                        UIUtils.SetCenter(rectTransform);
                        // Only x and y of pos are used on this path; z applies only when no
                        // RectTransform is wanted.
                        CustomUnityUtils.SetAnchoredPosition((RectTransform)obj.transform, pos.x, pos.y);
                    }
                    else
                    {
                        obj.transform.SetLocalPosition(pos.x, pos.y, pos.z);
                    }

                    // A sorting order of 0 leaves the effect's own order unchanged.
                    if (sortingOrder != 0)
                    {
                        UIUtils.AddEffectSortingOrder(obj, sortingOrder);
                    }
                }
            };

            UIEffectLoader uiEffectLoader = new UIEffectLoader(new UIEffectLoaderSetting
            {
                effectId = effectId,
                callback = callback,
                active = active,
                parent = parent,
            });
            uiEffectLoader.Load();
            return uiEffectLoader;
        }

        /// <summary>
        /// Does nothing outside pvp. Otherwise it syncs the confirm popup and round tips with the
        /// camera, refreshes both monster counts and enforces the mine-pvp time limit.
        /// </summary>
        public void Refresh(float delta)
        {
            if (!isPvp)
            {
                return;
            }

            // Once the popup is closed this way, isShowingConfirmNode is false and this path does
            // not reopen it.
            if (isShowingConfirmNode && !MapClick.Instance.IsInMyViewRange())
            {
                isShowingConfirmNode = false;
                this.confirmNode.SetSmartActive(false);
            }

            // Closes the round tips only when no hide tween is held, so HideRoundProgress is not
            // restarted while one exists.
            if (needCheckHideRoundProgress && MapClick.Instance.IsInMyViewRange())
            {
                if (roundProgressHideAnim == null)
                {
                    HideRoundProgress();
                    needCheckHideRoundProgress = false;
                }
            }

            // Counts are re-read on each call: the own group is on one label and the opposing
            // group on the other.
            lblMyMonsterCount.text = battleEntityProxy.GetMonsterCountByGroupIndex(battlePvpProxy.groupIndex).ToString();
            lblEnemyMonsterCount.text = battleEntityProxy.GetMonsterCountByGroupIndex(battlePvpProxy.pkGroupIndex).ToString();
            
            if (isMinePvp)
            {
                // Example: with a limit of 180000 ms and 60000 ms accumulated, remainTime is 120.
                // At 180000 or more it reaches 0 and the battle is set to lose.
                var now = battleLockStepCtrl.GetAccumulatedTime();
                var remainTime = (minePvpMaxTime - now) / 1000;
                lblRemainTime.text = TimeTools.GetBattleMinuteSecondTime(remainTime);
                if (remainTime <= 0)
                {
                    battlePvpProxy.SetBattleResult(BattleDefine.BattleResult.lose, true);
                }
            }
        }
#endregion
        /// <summary>
        /// Recomputes the enemy fractions, scaled by max life, and pushes them to both bars.
        /// Example: life 300, shield 100, max 1000 gives 0.3 and 0.1.
        /// </summary>
        private void RefreshLife()
        {
            if (!isPvp)
            {
                return;
            }

            // The main life display is asked to refresh first, through the SetMainLife event.
            NotifyEvent("SetMainLife");
            long maxLife = battlePvpProxy.GetEnemyMaxLife();
            long life = battlePvpProxy.GetEnemyLife();
            long shield = battlePvpProxy.GetEnemyShield();
            float lifePercentage = 1f * life / maxLife;
            float shieldPercentage = 1f * shield / maxLife;
            SetEnemyLife(life, lifePercentage, shieldPercentage);
        }

        private void OnBackClicked()
        {
            this.OnSwitchOtherSideClicked();
        }

        /// <summary>
        /// Flips the watched side between groups 1 and 2. Any other index is left as is, but the
        /// current index is still reapplied through SwitchNode.
        /// </summary>
        private void OnSwitchOtherSideClicked()
        {
            int currentGroupIndex = MultiPlayer.Instance.CurrentSideGroupIndex();
            if (currentGroupIndex == 1)
            {
                MultiPlayer.Instance.SetCurrentSideGroupIndex(2);
            }
            else if (currentGroupIndex == 2)
            {
                MultiPlayer.Instance.SetCurrentSideGroupIndex(1);
            }
            currentGroupIndex = MultiPlayer.Instance.CurrentSideGroupIndex();
            this.SwitchNode(currentGroupIndex);
        }

        /// <summary>
        /// Reapplies everything that depends on the watched side: camera mask, enemy life, pk info,
        /// rogue display, and the open-grid counter, which is shown only when the group is the
        /// player's own.
        /// </summary>
        private void SwitchNode(int groupIndex)
        {
            CameraUtils.SwitchCameraMask(groupIndex);
            RefreshLife();
            SetPkInfo();
            NotifyEvent("RefreshRogueShow", groupIndex);
            NotifyEvent("SetOpenGridCountNodeVisible", battlePvpProxy.IsMe(groupIndex));
        }

        /// <summary>
        /// Group 1 puts the battle canvas and both placement marks on customLayer3 and group 2 puts
        /// them on customLayer11; any other index changes nothing.
        /// </summary>
        private void SwitchNodeLayer(int groupIndex)
        {
            if (groupIndex == 1)
            {
                BaseUtils.ChangeLayers(BattleDefine.battleCanvas.gameObject, KvData.Layer.customLayer3);
                BaseUtils.ChangeLayers(BattleDefine.originMark.gameObject, KvData.Layer.customLayer3);
                BaseUtils.ChangeLayers(BattleDefine.canPlaceMark.gameObject, KvData.Layer.customLayer3);
                return;
            }
            if (groupIndex == 2)
            {
                BaseUtils.ChangeLayers(BattleDefine.battleCanvas.gameObject, KvData.Layer.customLayer11);
                BaseUtils.ChangeLayers(BattleDefine.originMark.gameObject, KvData.Layer.customLayer11);
                BaseUtils.ChangeLayers(BattleDefine.canPlaceMark.gameObject, KvData.Layer.customLayer11);
            }
        }

        private void OnRoundStart(int round)
        {
            if (!isPvp)
            {
                return;
            }
        }

        /// <summary>
        /// The gate change only updates the pig details; settleGateId keeps its default of 0 there.
        /// </summary>
        private void RefreshGate(int gateId, int settleGateId)
        {
            SetPigInfo(gateId);
        }

        #region RoundTips
        /// <summary>
        /// Resizes the round tips background to value and keeps the effect 5 units inside its right
        /// end. Example: value 300 puts the effect at x 295. The back-to-self button shows while
        /// the camera is off the player's own side.
        /// </summary>
        private void OnUpdateRoundTipsBg(float value)
        {
            CustomUnityUtils.SetSizeDelta(roundTipsBg, value, roundTipsBg.sizeDelta.y);
            float posX = value - 5;
            CustomUnityUtils.SetAnchoredPositionX(roundTipsBgEffectNode, posX);
            btnBackToSelf.SetSmartActive(!MapClick.Instance.IsInMyViewRange());
        }

        /// <summary>
        /// The timer's args hold the total tick count. Example: with 10, the tick where runCount is
        /// 9 hides the time node and starts closing the tips, and the label reads 0秒.
        /// </summary>
        private void OnRoundTimeTick(object obj)
        {
            var timer = this.roundTimer;
            if ((int)timer.GetArgs() - timer.runCount == 1)
            {
                this.roundTipsTimeNode.SetSmartActive(false);
                this.roundTipsBgEffectNode.SetSmartActive(false);
                // Closing is deferred to Refresh while the camera is elsewhere.
                if (!MapClick.Instance.IsInMyViewRange())
                {
                    this.needCheckHideRoundProgress = true;
                }
                else
                {
                    HideRoundProgress();
                    needCheckHideRoundProgress = false;
                }
            }

            int remain = (int)timer.GetArgs() - timer.runCount - 1;
            this.lblRoundTime.text = remain.ToString() + "秒";
        }

        /// <summary>
        /// Plays round_tips_out, then after 0.24 s deactivates the tips node, the background effect
        /// and the tips effect in one sequence. Any earlier hide sequence is destroyed first.
        /// </summary>
        private void HideRoundProgress()
        {
            this.RemoveRoundProgressHideAnim();
            this.roundTipsAnimator.Play("round_tips_out");
            CSDelayTween delayTween = new CSDelayTween(0.24f);
            CSActiveTween roundTipsNodeActiveTween = new CSActiveTween(this.roundTipsNode, false);
            CSActiveTween roundTipsBgEffectNodeActiveTween = new CSActiveTween(this.roundTipsBgEffectNode, false);
            var roundTipsEffectActiveTween = new CSUIEffectLoaderActiveTween(this.roundTipsEffectLoader, false);
            this.roundProgressHideAnim = new CSSequenceTween(new CSLeanBase[] { delayTween, roundTipsNodeActiveTween, roundTipsBgEffectNodeActiveTween, roundTipsEffectActiveTween });
            this.roundProgressHideAnim.Play();
        }

        /// <summary>
        /// Clears both the round timer and the progress tween; each is optional and nulled after
        /// removal.
        /// </summary>
        private void RemoveRoundTipsTimer()
        {
            if (this.roundTimer != null)
            {
                TimerManager.Instance.RemoveTimer(this.roundTimer);
                this.roundTimer = null;
            }
            if (this.roundProgressAnim != null)
            {
                this.roundProgressAnim.Destroy();
                this.roundProgressAnim = null;
            }
        }

        private void RemoveRoundProgressHideAnim()
        {
            if (this.roundProgressHideAnim != null)
            {
                this.roundProgressHideAnim.Destroy();
                this.roundProgressHideAnim = null;
            }
        }
        #endregion

        private void OnGiveUpClick()
        {
            battlePvpCtrl.ShowBattleGiveUpView();
        }

        /// <summary>
        /// Flips the global fly-text flag and shows battle_16 while text is hidden or battle_15
        /// otherwise, the same mapping OnShow uses.
        /// </summary>
        private void OnHideFlyTextClicked()
        {
            BattleDefine.isHideFlyText = !BattleDefine.isHideFlyText;
            this.imgHideFlyTextBg.SetSpriteSameAtlas(BattleDefine.isHideFlyText ? "battle_16" : "battle_15");
        }

        /// <summary>
        /// Handles a group clearing its monsters early. If that group is the player's own and is
        /// being watched, it offers the confirm popup; for any other case it slides in the
        /// opponent's kill-all banner.
        /// </summary>
        private void OnPvpClearMonsterEarly(int groupIndex)
        {
            this.RemoveCompleteFirstAnim();
            if (MultiPlayer.Instance.CurrentSideGroupIndex() == groupIndex && battlePvpProxy.IsMe(groupIndex))
            {
                myCompleteFirstNode.SetSmartActive(false);
                if (!isAlreadyShowConfirmNode)
                {
                    isAlreadyShowConfirmNode = true;
                    if (!isConfirmNoShowToday)
                    {
                        var isInView = MapClick.Instance.IsInMyViewRange();
                        // The popup opens only if the camera is on the player's own side right
                        // now; if not, the single chance per show is still used up.
                        isShowingConfirmNode = isInView;
                        this.confirmNode.SetSmartActive(isInView);
                        if (isInView)
                        {
                            ShowConfirmNode();
                        }
                    }
                }
            }
            else
            {
                myCompleteFirstNode.SetSmartActive(false);
                var transform = oppositeKillAllMonsterNode;
                var end = oppositeKillAllMonsterNodePos;
                // The banner starts 219 units right of its resting x.
                var parentWidth = 219;
                CustomUnityUtils.SetAnchoredPosition(transform, end.x + parentWidth, end.y);
                transform.SetSmartActive(true);
                CSDelayTween delayTween1 = new CSDelayTween(0.8f);
                CSCallBackTween callBackTween = new CSCallBackTween(() =>
                {
                    CSSoundManager.Instance.Play(340);
                });
                CSDelayTween delayTween2 = new CSDelayTween(0.2f);
                CSMoveAnchorXTween moveAnchorXTween = new CSMoveAnchorXTween(transform, end.x, 0.4f);
                moveAnchorXTween.SetEase(LeanTweenType.easeOutQuart);
                // Sequence: wait 0.8 s, play sound 340, wait 0.2 s, then ease back to the resting
                // x over 0.4 s with easeOutQuart.
                completeFirstAnim = new CSSequenceTween(new CSLeanBase[] { delayTween1, callBackTween, delayTween2, moveAnchorXTween });
                completeFirstAnim.Play();
            }
        }

        private void RemoveCompleteFirstAnim()
        {
            if (completeFirstAnim != null)
            {
                completeFirstAnim.Destroy();
                completeFirstAnim = null;
            }
        }

        private void SetPkInfo()
        {
        }

        /// <summary>
        /// Only the opponent's name, looked up by pkAccountId, is shown.
        /// </summary>
        private void SetRoleInfo()
        {
            var selfInfo = battlePvpProxy.GetRoleInfo(battlePvpProxy.accountId);
            var info = battlePvpProxy.GetRoleInfo(battlePvpProxy.pkAccountId);
            lblEnemyRoleName.text = info.name;
        }

        /// <summary>
        /// Updates both the top bar and the map bar from the same fractions, then switches the
        /// low-life effects by thresholds.
        /// </summary>
        private void SetEnemyLife(long lifeText, float lifePercentage, float shieldPercentage)
        {
            this.sliEnemyLife.value = lifePercentage;
            this.lblEnemyLife.text = lifeText.ToString();
            this.sliEnemyShield.value = shieldPercentage;

            sliTdEnemyLife.value = lifePercentage;
            lblTdEnemyLife.text = lifeText.ToString();
            sliTdEnemyShield.value = shieldPercentage;

            // When the opponent group's special attribute 1034 has a positive level, that level is
            // appended in orange brackets. Example: life 300 with level 2 becomes "300" followed
            // by "(2)".
            string referText = null;
            int spectAttr1034Lv = battleHeroEchoAttributeCtrl.GetSpecAttr(1034, battlePvpProxy.pkGroupIndex);
            if (spectAttr1034Lv > 0)
            {
                referText = $"{lifeText}<color=#ffab34>({spectAttr1034Lv})</color>";
            }
            else
            {
                referText = lifeText.ToString();
            }
            this.lblEnemyLife.text = referText;
            lblTdEnemyLife.text = referText;

            // Slides each shield slider left so its fill starts where life ends. Example: life 0.6
            // plus shield 0.2 is 0.8, so a 400-wide bar shifts its shield by −80. A total of 1 or
            // more leaves it at 0.
            float allLifePercentage = lifePercentage + shieldPercentage;
            if (allLifePercentage >= 1)
            {
                ((RectTransform)this.sliEnemyShield.transform).SetAnchoredPosition(0, 0);
                ((RectTransform)this.sliTdEnemyShield.transform).SetAnchoredPosition(0, 0);
            }
            else
            {
                ((RectTransform)this.sliEnemyShield.transform).SetAnchoredPosition(-enemyLifeNodeWidth * (1 - allLifePercentage), 0);
                ((RectTransform)this.sliTdEnemyShield.transform).SetAnchoredPosition(-tdEnemyLifeNodeWidth * (1 - allLifePercentage), 0);
            }

            long shield = battlePvpProxy.GetEnemyShield();
            bool show = shield > 0;
            this.lblEnemyShield.text = shield.ToString();
            this.lblTdEnemyShield.text = shield.ToString();
            this.lblEnemyShield.SetSmartActive(show);
            this.lblTdEnemyShield.SetSmartActive(show);

            // The map-bar effect node is scaled horizontally to the life fraction.
            UnityEngine.Vector3 localScale = this.tdEnemyEffectNode.localScale;
            localScale.x = lifePercentage;
            this.tdEnemyEffectNode.localScale = localScale;

            // Three bands: the bar effect is on at or below 30 %, the 15 set runs above 5 % up to
            // 30 %, and the 5 set runs at or below 5 %.
            this.enemyLife5TdBarLoader.SetActive(lifePercentage <= 0.3f);
            if (lifePercentage <= 0.3f && lifePercentage > 0.05f)
            {
                this.enemyLife15TdLoader.SetActive(true);
                this.enemyLife15TdBorderLoader.SetActive(true);
                this.enemyLifeBorderLoader.SetActive(true);
                this.enemyLife15Loader.SetActive(true);
                // Places the effect proportionally on a span centred at 0. Example: life 0.2 gives
                // 547 × 0.2 − 273.5 = −164.1, and 434 × 0.2 − 217 = −130.2 for the top bar.
                float halfLen = 547 / 2f;
                float posX = 547 * lifePercentage - halfLen;
                this.enemyLife15TdLoader.ChangeAnchoredPos(new Vector3(posX, 0, 0));
                halfLen = 434 / 2f;
                posX = 434 * lifePercentage - halfLen;
                this.enemyLife15Loader.ChangeAnchoredPos(new Vector3(posX, 0,  0));
            }
            else if (lifePercentage <= 0.05f)
            {
                if (enemyLife15TdLoader != null)
                {
                    enemyLife15TdLoader.SetActive(false);
                }
                if (enemyLife15TdBorderLoader != null)
                {
                    enemyLife15TdBorderLoader.SetActive(false);
                }
                if (enemyLife15Loader != null)
                {
                    enemyLife15Loader.SetActive(false);
                }
                this.enemyLife5TdLoader.SetActive(true);
                this.enemyLife5TdBorderLoader.SetActive(true);
                this.enemyLife5Loader.SetActive(true);
                //变炸弹的表现
                float scale = lifePercentage / 0.05f;
                this.enemyLife5TdLoader.ChangeScale(new Vector3(scale, 1, 1));
                // Example: life 0.05 gives −218, and 0.025 gives −218 − 2.5 / 5 × 20 = −228; a
                // value below −238 is clamped to −238.
                float posX = -218 - (5 - (lifePercentage * 100)) / 5 * 20;
                if (posX < -238)
                {
                    posX = -238;
                }
                this.enemyLife5Loader.ChangeAnchoredPos(new Vector3(posX, 0,  0));
            }
        }

        /// <summary>
        /// A top drag hides the map bar and a bottom drag hides the top enemy panel; EndDragCamera
        /// restores only the map bar, and only on bottom.
        /// </summary>
        private void StartDragCamera(LuaDirection direction)
        {
            if (direction == LuaDirection.Top)
            {
                BattleDefine.enemyLifeNodeTransform.SetSmartActive(false);
            }
            else if (direction == LuaDirection.Bottom)
            {
                this.enemyNode.SetSmartActive(false);
            }
        }

        private void EndDragCamera(LuaDirection direction)
        {
            if (direction == LuaDirection.Bottom)
            {
                BattleDefine.enemyLifeNodeTransform.SetSmartActive(true);
            }
        }

        /// <summary>
        /// Writes the top enemy bar's world position into the caller's Vector3Cls instead of
        /// returning it.
        /// </summary>
        public void GetPvpEnemyLifePos(Vector3Cls pos)
        {
            var v = this.enemyLifeNode.position;
            pos.x = v.x;
            pos.y = v.y;
            pos.z = v.z;
        }

        /// <summary>
        /// Fills the two cards and starts the selection countdown. aryRogue needs at least as many
        /// entries as there are cards, because it is indexed in step with rogueItems.
        /// </summary>
        private void ShowSelectRogueView(int groupIndex, List<RogueInfo> aryRogue, int round)
        {
            this.rogueNode.SetSmartActive(true);
            NotifyEvent("HideEntityTipsImmediate");
            CSSoundManager.Instance.Play(313);
            if (this.selectRogueSuccessAnimation != null)
            {
                this.selectRogueSuccessAnimation.Destroy();
                this.selectRogueSuccessAnimation = null;
            }
            for (int i = 0; i < rogueItems.Count; i++)
            {
                var rogueItem = rogueItems[i];

                var aryRogueData = aryRogue[i];

                rogueItem.rogueId = aryRogueData.rogue_id;
                rogueItem.round = round;
                rogueItem.groupIndex = groupIndex;

                // An icon of 0 is logged and the card keeps whatever sprite it had.
                if (aryRogueData.icon == 0)
                {
                    PrintUtils.LogErrorFormat("rogue icon不能为0[rogueId.{0}]", aryRogueData.rogue_id);
                }
                else
                {
                    this.SetSprite(rogueItem.imgIcon, string.Format("Textures/Icon/Single/battle_rogue_icon/{0}.png", aryRogueData.icon));
                }
				
				rogueItem.lblName.text = aryRogueData.name;
				
				var battleInfoDesc = battleRogueCtrl.GetDisposeRogueBattleInfoDesc(aryRogueData);
				rogueItem.lblDesc.text = battleInfoDesc;

                // Each card is reset to full scale and opacity before it is shown.
                rogueItem.transform.localScale = Vector3.one;
                rogueItem.canvasGroup.alpha = 1f;
                rogueItem.obj.SetSmartActive(true);
            }
            NotifyEvent("ChangeRogueDescActive", false);
            NotifyEvent("HideHeroView");
            this.CheckTimeout();
        }

        /// <summary>
        /// Restarts the selection countdown from data_chess_const entry 209. The label starts at
        /// the full count in colour key 1 and then ticks once per second.
        /// </summary>
        private void CheckTimeout()
        {
            this.RemoveCheckTimeoutTimer();

            var maxSeconds = DT.BattleData.data_chess_const[209].GetArrayInt()[0];
            this.lblRogueTimeout.text = maxSeconds.ToString();
            lblRogueTimeout.color = dicTimeoutColor[1];
            lblRogueTimeoutOutline.OutlineColor = dicTimeoutOutlineColor[1];
            this.checkRemainTimer = TimerManager.Instance.AddTimer(maxSeconds, 1, this.OnCheckTimeoutTick);
        }

        private void OnCheckTimeoutTick(object obj)
        {
            // Example: with 10 configured seconds, runCount 0 shows 9 and runCount 9 gives 0,
            // which triggers an automatic pick.
            int remain = DT.BattleData.data_chess_const[209].GetArrayInt()[0] - checkRemainTimer.runCount - 1;
            if (remain <= 0)
            {
                this.RemoveCheckTimeoutTimer();
                // A timed-out pick uses MathRandom(1, 2); its result must be 1 or 2 to index the
                // two cards.
                int rogueIndex = BaseUtils.MathRandom(1, 2);
                this.OnRogueSelect(rogueIndex);
                return;
            }
            this.lblRogueTimeout.text = remain.ToString();

            if (remain >= 4)
            {
                this.lblRogueTimeout.color = dicTimeoutColor[1];
                lblRogueTimeoutOutline.OutlineColor = dicTimeoutOutlineColor[1];
                return;
            }
            if (remain == 3)
            {
                this.lblRogueTimeout.color = dicTimeoutColor[2];
                lblRogueTimeoutOutline.OutlineColor = dicTimeoutOutlineColor[2];
                return;
            }
            this.lblRogueTimeout.color = dicTimeoutColor[3];
            if (dicTimeoutOutlineColor.TryGetValue(3, out Color outlineColor))
            {
                lblRogueTimeoutOutline.OutlineColor = outlineColor;
            }
        }

        private void RemoveCheckTimeoutTimer()
        {
            if (this.checkRemainTimer != null)
            {
                TimerManager.Instance.RemoveTimer(this.checkRemainTimer);
                this.checkRemainTimer = null;
            }
        }

        /// <summary>
        /// Stops the countdown, hides the cards, resumes the battle and sends the chosen card's
        /// group, round and rogue id as a frame operation. The index is 1-based.
        /// </summary>
        private void OnRogueSelect(int index)
        {
            this.RemoveCheckTimeoutTimer();
            this.rogueNode.SetSmartActive(false);
            var rogueItem = this.rogueItems[index - 1];

            PrintUtils.LogColorFormat("BattlePvpView.OnRogueSelect[index.{0}][groupIndex.{1}][rogueId.{2}][round.{3}]", index, rogueItem.groupIndex, rogueItem.round, rogueItem.rogueId);

            battlePvpCtrl.PauseBattle(false);

            var gameFrame = BattleFrameActionData.GetUsePvpRogue(rogueItem.groupIndex, rogueItem.round, rogueItem.rogueId);
            battlePvpProxy.SendMyHeroOp(gameFrame);
        }

        /// <summary>
        /// 回到自己的战场视角
        /// </summary>
        private void OnBack2SelfClick()
        {
            MapClick.Instance.ForceMoveCameraBottom();
            this.btnBackToSelf.SetSmartActive(false);
        }

        /// <summary>
        /// Stopping the timer first keeps a later tick from auto-clicking again. Go moves the
        /// camera up before the popup animates out.
        /// </summary>
        private void OnConfirmGoClick()
        {
            RemoveShowConfirmNodeTimer();
            isShowingConfirmNode = false;
            MapClick.Instance.ForceMoveCameraUp();
            HideConfirmNode();
        }

        private void OnConfirmHideClick()
        {
            RemoveShowConfirmNodeTimer();
            isShowingConfirmNode = false;
            HideConfirmNode();
        }

        /// <summary>
        /// Toggles the stored value: writes the current time in seconds when none is stored, or 0
        /// to clear it. The checkmark and isConfirmNoShowToday follow.
        /// </summary>
        private void OnNoShowTodayClick()
        {
            var key = $"{BaseUtils.GetSelfId()}_pvpConfirmNoShowToday";
            int value = WxGameHelper.GetPrefsInt(key);
            if (value == 0)
            {
                WxGameHelper.SetPrefsInt(key, (int)Utils.GetTimeInSecond());
                imgNoShowToday.SetSmartActive(true);
                isConfirmNoShowToday = true;
            }
            else
            {
                WxGameHelper.SetPrefsInt(key, 0);
                imgNoShowToday.SetSmartActive(false);
                isConfirmNoShowToday = false;
            }
        }

        /// <summary>
        /// Timer args that tell OnShowConfirmTimeTick which label to count down on and which button
        /// to press when the count ends.
        /// </summary>
        private class TimerActionArgs
        {
            public bool isFirst;
            public Text text;
        }

        /// <summary>
        /// 显示确认节点
        /// </summary>
        private void ShowConfirmNode()
        {
            if (isFirstPvpConfirm)
            {
                btnConfirmHide.SetSmartActive(false);
                togNoShowToday.SetSmartActive(false);
            }
            else
            {
                btnConfirmHide.SetSmartActive(true);
                togNoShowToday.SetSmartActive(true);
            }
            RemoveShowConfirmNodeTimer();
            this.showConfirmNodeTimer = TimerManager.Instance.AddTimer(showConfirmNodeCountDown, 1, OnShowConfirmTimeTick);
            if (isFirstPvpConfirm)
            {
                isFirstPvpConfirm = false;
                this.showConfirmNodeTimer.SetArgs(new TimerActionArgs { isFirst = true, text = lblConfirmGo });
                // Records under the player's id that a first-mode popup has been shown.
                WxGameHelper.SetPrefsInt(BaseUtils.GetSelfId() + "_firstPvpConfirm", 1);
                SetShowConfirmText(lblConfirmGo, true, showConfirmNodeCountDown);
            }
            else
            {
                lblConfirmGo.text = T.TI18N("前往围观");
                this.showConfirmNodeTimer.SetArgs(new TimerActionArgs { isFirst = false, text = lblConfirmHide });
                SetShowConfirmText(lblConfirmHide, false, showConfirmNodeCountDown);
            }
            RemoveShowConfirmNodeAnim();
            // Plays the in animation, waits 0.733 s, then switches to the loop animation.
            CSPlayAnimatorTween inTween = new CSPlayAnimatorTween(this.confirmAnimtor, "battle_main_panel_confirm_in");
            CSDelayTween delayTween = new CSDelayTween(0.733f);
            CSPlayAnimatorTween loopTween = new CSPlayAnimatorTween(this.confirmAnimtor, "battle_main_panel_confirm_loop");
            this.showConfirmNodeAnim = new CSSequenceTween(new CSLeanBase[] { inTween, delayTween, loopTween });
            this.showConfirmNodeAnim.Play();
        }

        /// <summary>
        /// Example: a countdown of 5 gives remain 1 when runCount is 4; that tick presses the
        /// mapped button, and the label then shows 0.
        /// </summary>
        private void OnShowConfirmTimeTick(object obj)
        {
            var args = (TimerActionArgs)this.showConfirmNodeTimer.GetArgs();
            var text = args.text;
            var isFirst = args.isFirst;
            int remain = showConfirmNodeCountDown - showConfirmNodeTimer.runCount;
            if (remain == 1)
            {
                if (isFirst)
                {
                    OnConfirmGoClick();
                }
                else
                {
                    OnConfirmHideClick();
                }
            }
            int newRemain = remain - 1;
            SetShowConfirmText(text, isFirst, newRemain);
        }

        /// <summary>
        /// The parameter shadows the field of the same name; only the argument decides which text
        /// is used.
        /// </summary>
        private void SetShowConfirmText(Text lblText, bool isFirstPvpConfirm, int remain)
        {
            if (isFirstPvpConfirm)
            {
                lblText.text = string.Format(T.TI18N("前往围观<size=20>({0})</size>"), remain);
            }
            else
            {
                lblText.text = string.Format(T.TI18N("知道了<size=20>({0})</size>"), remain);
            }
        }

        private void RemoveShowConfirmNodeTimer()
        {
            if (this.showConfirmNodeTimer != null)
            {
                TimerManager.Instance.RemoveTimer(this.showConfirmNodeTimer);
                this.showConfirmNodeTimer = null;
            }
        }

        private void RemoveShowConfirmNodeAnim()
        {
            if (showConfirmNodeAnim != null)
            {
                this.showConfirmNodeAnim.Destroy();
                this.showConfirmNodeAnim = null;
            }
        }

        /// <summary>
        /// Plays the out animation and deactivates the popup 0.2 s later. Destroying the previous
        /// hide sequence first keeps two from racing.
        /// </summary>
        private void HideConfirmNode()
        {
            this.RemoveHideConfirmNodeAnim();
            CSPlayAnimatorTween base_inTween = new CSPlayAnimatorTween(this.confirmAnimtor, "battle_main_panel_confirm_out");
            CSDelayTween delayTween = new CSDelayTween(0.2f);
            CSActiveTween activeTween = new CSActiveTween(this.confirmNode, false);
            this.hideConfirmNodeAnim = new CSSequenceTween(new CSLeanBase[] { base_inTween, delayTween, activeTween });
            this.hideConfirmNodeAnim.Play();
        }

        private void RemoveHideConfirmNodeAnim()
        {
            if (this.hideConfirmNodeAnim != null)
            {
                this.hideConfirmNodeAnim.Destroy();
                this.hideConfirmNodeAnim = null;
            }
        }

        /// <summary>
        /// Pins each tips node to its icon's world position, then sets its anchored x to its own
        /// width and moves it 71 units down, so ShowTipsAnim can slide it in from there.
        /// </summary>
        private void AdjustPvpTipsNodePosition()
        {
            pigTipsNode.position = pigIconNode.position;
            pigTipsNode.SetAnchoredPosition(pigTipsNode.sizeDelta.x, pigTipsNode.anchoredPosition.y - 71);
            lizardTipsNode.position = lizardIconNode.position;
            lizardTipsNode.SetAnchoredPosition(lizardTipsNode.sizeDelta.x, lizardTipsNode.anchoredPosition.y - 71);
        }

        /// <summary>
        /// Chooses the lizard nodes for cross-server pvp and the pig nodes otherwise. The sequence
        /// slides in over 0.2 s, waits for data_chess_const entry 104, slides out over 0.2 s, hides
        /// the tips, shows the icon and re-enables entity tip icons.
        /// </summary>
        private void ShowTipsAnim()
        {
            var tipsNode = battleProxy.IsCrossPvp() ? lizardTipsNode : pigTipsNode;
            var iconNode = battleProxy.IsCrossPvp() ? lizardIconNode : pigIconNode;
            tipsNode.SetAnchoredPosition(tipsNode.sizeDelta.x, tipsNode.anchoredPosition.y);
            tipsNode.SetSmartActive(true);
            var cSMoveAnchorXTween = new CSMoveAnchorXTween(tipsNode, 0, 0.2f);
            if (showTipsAnim != null)
            {
                showTipsAnim.Destroy();
                showTipsAnim = null;
            }
            var cSDelayTween = new CSDelayTween(DT.BattleData.data_chess_const[104].GetArrayInt()[0]);
            var cSMoveAnchorXTween2 = new CSMoveAnchorXTween(tipsNode, tipsNode.sizeDelta.x, 0.2f);
            var cSActiveTween = new CSActiveTween(tipsNode, false);
            var cSActiveTween2 = new CSActiveTween(iconNode, true);
            var cSCallBackTween = new CSCallBackTween(() =>
            {
                NotifyEvent("SetEntityTipsIconVisible", true);
            });
            showTipsAnim = new CSSequenceTween(new CSLeanBase[]
            {
                cSMoveAnchorXTween, cSDelayTween, cSMoveAnchorXTween2, cSActiveTween, cSActiveTween2,
                cSCallBackTween
            });
            showTipsAnim.Play();
        }

        private void OnShowPigDetailClick()
        {
            this.pigDetailNode.SetSmartActive(true);
        }

        private void OnClosePigDetailClick()
        {
            this.pigDetailNode.SetSmartActive(false);
        }

        /// <summary>
        /// Also bound to the panel itself with false, so tapping anywhere on it closes it.
        /// </summary>
        private void ChangeLizardDetailNodeActive(bool flag)
        {
            this.lizardDetailNode.SetSmartActive(flag);
        }

        private void SetForceNextRoundText(string text)
        {
            lblForceNextRoundTime.text = text;
        }

        private void SetForceNextRoundVisible(bool flag)
        {
            forceNextRoundNode.SetSmartActive(flag);
        }

        #region speedup
        /// <summary>
        /// Without isAllowSpeedUp20x only mine pvp may change speed; any other pvp shows the
        /// month-card tip instead.
        /// </summary>
        private void OnSpeedUpClicked()
        {
            if (!isAllowSpeedUp20x && !battleProxy.IsMinePvp())
            {
                NoticeManager.Instance.FloatTipsByString(T.TI18N("激活月卡可解锁2倍速"));
                return;
            }
            SwitchSpeedUp(lblSpeedup, imgSpeedup);

            if (DebugUtils.IS_DEBUG)
            {
                PrintUtils.LogColorFormat("OnSpeedUpClicked,isAllowSpeedUp15x:{0},isAllowSpeedUp20x:{1},gameSpeed:{2}", isAllowSpeedUp15x, isAllowSpeedUp20x, gameSpeed);
            }
        }

        private void SetDefualtSpeedUp()
        {
            SetDefualtSpeedUpInner(true, lblSpeedup, imgSpeedup);
        }

        /// <summary>
        /// Mine pvp and other pvp battles use different keys.
        /// </summary>
        protected override string GetLocalSpeedUpKey()
        {
            if (!battleProxy.IsMinePvp())
            {
                return "_localPvpSpeedUpKey";
            }
            else
            {
                return "_localMinePvpSpeedUpKey";
            }
        }
        #endregion

        /// <summary>
        /// Attack is the unit's phy_atk times the gate's phyFactor, truncated, plus the ratio in
        /// thousandths. Example: 100 × 1.5 = 150, and a ratio of 200 adds 150 × 200 / 1000 = 30,
        /// for 180.
        /// </summary>
        private void SetPigInfo(int gateId, int settleGateId = 0)
        {
            if (DT.LevelEventData.data_event_data.TryGetValue(10108, out LevelEventInfo levevEventInfo))
            {
                int attack = 0;
                var monsterId = ConfigUtils.GetParamInt(levevEventInfo.param, "单位ID");
                if (DT.UnitData.data_unit_data.TryGetValue(monsterId, out var unitInfo))
                {
                    attack += unitInfo.phy_atk;
                    var gate = battleLevelProxy.GetGate(gateId);
                    attack = (int)(attack * gate.phyFactor);
                    //增加怪物属性加成buff
                    var monsterAtkAdd = battlePvpProxy.dicGroupIndexMonsterAtkRatio[battlePvpProxy.groupIndex];
                    if (monsterAtkAdd != 0)
                    {
                        attack += IntMath.Divide(attack * monsterAtkAdd, 1000);
                    }
                    this.lblPigDetailAttack.text = T.TI18N("攻击力：") + attack;
                }
                else
                {
                    PrintUtils.LogErrorFormat("无法通过[{0}]从UnitData.data_unit_data里读取", monsterId);
                }
            }
            else
            {
                // Without event 10108 the attack text is a fixed 50.
                this.lblPigDetailAttack.text = T.TI18N("攻击力：50");
            }
            
            this.lblPigDetailCount.text = T.TI18N("数量：1");
        }

        /// <summary>
        /// Shows or hides the speed-up tip. The effect is created under its bg child the first time
        /// the tip is shown after a show, and stays until OnHide deletes it.
        /// </summary>
        private void UpdateMonsterSpeedUpTipsNode(bool flag, long time)
        {
            if (!isPvp)
            {
                return;
            }

            monsterSpeedUpTipsNode.SetSmartActive(flag);

            if (flag && speedUpLoader == null)
            {
                this.speedUpLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam
                {
                    effectId = 410287, parent = monsterSpeedUpTipsNode.Find("bg"), sortingOrder = 11, addRectTransform = true,
                });
            }
        }

        /// <summary>
        /// Opens the MonsterTips view with a Lua table holding the monster id bound in
        /// OnCacheObject and the item's world position.
        /// </summary>
        private void OnMonsterItemClicked(LizardDetailMonsterItem item, int monsterId)
        {
            var table = GameContext.GetInstance().LuaState.NewTable();
            table["monsterId"] = monsterId;
            table["pos"] = item.transform.position;
            ViewManager.Instance.OpenView("MonsterTips", table);
        }
    }
}
