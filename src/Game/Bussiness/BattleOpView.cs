/*
 * Drives the battle operation panel: the sp counter, the place-hero and buy-rogue buttons, the
 * open-grid counter and its pop-up dialogs, the rampart skill buttons and their show panel, and
 * the mount skill button with its release banners. OnCacheObject looks up node references once.
 * OnShow resets per-battle state and layout, and OnHide and __delete tear down tweens, effect
 * loaders and timers. A place-hero click only enqueues a request; a timer started in OnShow pulls
 * it, DoFetch picks a grid and a hero and asks battleCtrl to place it, and the sp cost is charged
 * later in OnPlaceHeroFinish. Other changes arrive as events bound in OnBindEvent, and
 * RefreshOpView repaints prices and colors from battleProxy on every Refresh.
 */
using Game.BussinessData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Game.Logic;
using static Game.Bussiness.BattleOpView;
/***
 * 货币面板OP处理
 */
namespace Game.Bussiness
{
    public class BattleOpView : BaseViewExtend
    {
        /// <summary>
        /// One pending place-hero request in aryDrawQuene. OnPullDrawQueue sets Drawing just before
        /// handing the head item to DoFetch, so a head item already being fetched is never fetched
        /// a second time.
        /// </summary>
        private class DrawOpItem
        {
            public bool Drawing;
        }

        /// <summary>
        /// Widgets of one rampart skill button. OnCacheObject clones these four times from
        /// item_template, and UpdateRampartSkillItems fills them.
        /// </summary>
        private class RampartSkillItem
        {
            public GameObject obj;
            public Transform transform;
            public Button button;
            public Image imgIcon;
            public Image imgMask;
            public Text lblCoolingTime;
        }

        /// <summary>
        /// One icon in a group's rampart show panel. Instances are stored in rampartActiveShowItems
        /// by group and slot and reused on later shows instead of being cloned again.
        /// </summary>
        private class RampartActiveItem
        {
            public GameObject obj;
            public Transform transform;
            public Image imgBg;
            public Image imgIcon;
        }

        public RectTransform opNode;
        RectTransform spNode;
        /// <summary>
        /// Anchored position of sp_node as authored. Cooperate layouts in OnShow move the node, and
        /// non-cooperate shows put it back at this position.
        /// </summary>
        private Vector3 originSpNodePosition;
        RectTransform lblSpTransform;
        Text lblSp; //智慧值（银币）
        RectTransform btnPlace;
        /// <summary>
        /// Sp value last painted by RefreshOpView. When the current value differs from it, the
        /// count tween and the highlight checks run. OnShow resets it to 0, so the first refresh of
        /// a battle always tweens up from zero.
        /// </summary>
        int lastChessSp = 0;

        Text lblPlacePrice;//上阵价格
        OutlineEx placePriceOutline; //上阵价格描边
        float placeHeroCD = 0.1f;

        private Image imgPlaceHeroMask;
        private Image imgBugRogueMask;

        private RectTransform openGridDialogNode;
        private CanvasGroup openGridDialogNodeCg;
        private Text lblOpenGridDialogText;
        private RectTransform openGridProgressDialogNode;
        private CanvasGroup openGridProgressDialogNodeCg;
        private Text lblOpenGridProgressDialogText;
        private RectTransform openGridEndDialogNode;
        private CanvasGroup openGridEndDialogNodeCg;
        private Text lblOpenGridEndDialogText;


        private RectTransform btnSwitchAutoOpen;


        private RectTransform btnBuyRogue;
        /// <summary>
        /// Cleared when a rogue purchase is sent and set again only when SelectRogueSuccess arrives
        /// for this player's group, so at most one purchase is pending at a time.
        /// </summary>
        private bool isCanBuyRogue = true; //是否可以购买
        private Text lblBuyRoguePrice;//购买肉鸽
        private OutlineEx buyRoguePriceOutline; //购买肉鸽描边
        private RectTransform imgBuyRogueBook; // 肉鸽卡图片
        private RectTransform buyRogueEffectParent;
        /// <summary>
        /// Unlock flag and unlock threshold for the buy-rogue button. OnShow sets them to off and 5
        /// placed heroes, or to on and 0 for a single-tower battle. OnPlaceHeroFinish turns the
        /// flag on once the placed count reaches the threshold.
        /// </summary>
        bool isBuyRogueOn = false;//是否解锁购买
        int buyRogueNeedPlaceCount = 5;

        private UIEffectLoader autoOpenEffectLoader;
        private UIEffectLoader openGridEffectLoader;
        private UIEffectLoader buyRogueEffect1;
        private UIEffectLoader buyRogueEffect2;
        private UIEffectLoader placeRogueEffect;

        private RectTransform imgPlaceMatch;
        public RectTransform openGridCountNode;
        private RectTransform openGridCountTextNode;
        private Text lblOpenGridTotalCount;

        /// <summary>
        /// Button sizes read once in OnCacheObject. OnShow multiplies these unscaled sizes by its
        /// layout ratio, so repeated shows never shrink the buttons twice.
        /// </summary>
        private Vector2 btnBuyRogueSize;
        private Vector2 btnPlaceSize;
        /// <summary>
        /// Becomes false once DoFetch or DoRogueFetch issues a placement, and stays false until
        /// OnPlaceHeroFinish or ResetOpView sets it back. While it is false, clicks and queue pulls
        /// are refused.
        /// </summary>
        private bool isReadyPlaceHero = true;

        /// <summary>
        /// Pending place-hero requests. OnPlaceClicked adds one only when the queue is empty, and
        /// DoFetch dequeues it at the end, so clicks keep at most one item here.
        /// </summary>
        private Queue<DrawOpItem> aryDrawQuene = new Queue<DrawOpItem>();
        private TimerAction drawQueueTimer;

        private Queue<int> obtainSpCreateList = new Queue<int>();
        private int obtainSpDelta = 0;

        private TimerAction playMountSkillAniTimer = null;

        #region 动画
        /// <summary>
        /// These mode flags are recomputed on every OnShow from the mission and dungeon config.
        /// DoFetch reads them to bias hero selection, and clears isMissionMinimumArcher and
        /// isMission3MinimumWarrior after their single check on the third draw.
        /// </summary>
        private bool isMissionMinimumArcher = false; // 次数有且仅有弓箭手
        private bool isMission1 = false; // 第一章
        private bool isMission2 = false; // 第二章
        private bool isMission3To4 = false; // 第三章至第四章的攻城关卡
        private bool isMission1To5 = false; // 第一章节的前5个攻城关卡
        private bool isGoldDungeon1 = false; // 初级金币关卡
        private bool isGoldDungeon2 = false; // 中级金币关卡
        private bool isMission3MinimumWarrior = false; // 三章且最少武僧出战
        /// <summary>
        /// Each tween field holds the running sequence of one kind. Its Remove method destroys it
        /// and nulls the field before a new sequence is built, so at most one sequence of each kind
        /// plays at a time.
        /// </summary>
        private CSLeanBase spChangeAnimation;
        private CSLeanBase openGridFullAnim;
        private CSLeanBase placeCDProgressAnim;
        private CSLeanBase openBuyRogueProgressAnim;
        private CSLeanBase openGridDialogAnim;
        private CSLeanBase openGridProgressDialogAnim;
        private CSLeanBase openGridEndDialogAnim;
        private CSLeanBase spTextAnim;
        private CSLeanBase guideGridDialogAnim;
        private Transform btnRampartSkill;
        #endregion


        #region 关隘技能
        private int lightTowerEventId = 0;
        private int lightTowerGroupIndex = 0;
        /// <summary>
        /// Authored anchored y of every direct child of btnBuyRogue and btnPlace, keyed by
        /// GameObject instance ID and filled once in OnCacheObject. OnShow scales from these stored
        /// values rather than from the current positions, which keeps the result the same across
        /// shows.
        /// </summary>
        private Dictionary<int, float> dicNodePostion = new Dictionary<int, float>();
        /// <summary>
        /// One active-show effect loader per group index. It is created the first time that group's
        /// panel is shown and deleted only in __delete.
        /// </summary>
        private Dictionary<int, UIEffectLoader> dicGroupIndexRampartActiveEffectLoader = new Dictionary<int, UIEffectLoader>();
        /// <summary>
        /// Rampart skill effect loaders, keyed by the effectId text with the group index appended
        /// when the group is non-zero. ShowRampartUIEffect creates the dictionary lazily; OnHide
        /// and __delete delete the loaders and set it back to null.
        /// </summary>
        private Dictionary<string, UIEffectLoader> rampartSkillEffectLoaderList = null;
        /// <summary>
        /// Delayed-hide timers for those effects, stored under the same keys. An effect can have at
        /// most one pending hide timer.
        /// </summary>
        private Dictionary<string, TimerAction> playHideAnimatorTimerTab = null;
        /// <summary>
        /// Maps group index to slot number (1 to 6) to show item. Slots beyond the current skill
        /// count are hidden, not destroyed, so they can be reused later.
        /// </summary>
        private Dictionary<int, Dictionary<int, RampartActiveItem>> rampartActiveShowItems = new Dictionary<int, Dictionary<int, RampartActiveItem>>();
        private RectTransform rampartSkillItemsNode, rampartNode;
        /// <summary>
        /// Authored anchored position of the skill items node. OnShow sets its y from this base
        /// plus a layout offset on every show.
        /// </summary>
        private Vector3 rampartSkillItemsNodePos;
        private List<RampartSkillItem> rampartSkillItems;
        public RectTransform rampartMoveNode, rampartBottomNode, rampartTopNode;

        //六个技能图标位置
        private List<Vector3[]> rampartSkillPos = new List<Vector3[]>()
        {
                new Vector3[6]
                {
                    new Vector3(){x = -39,y = 64.5f,z = 8},
                    new Vector3(){x = 39,y = 64.5f,z = -8},
                    new Vector3(){x = -111,y = 41,z = 25},
                    new Vector3(){x = 111,y = 41,z = -25},
                    new Vector3(){x = -172,y = -7,z = 45},
                    new Vector3(){x = 172,y = -7,z = -45},
                },
                new Vector3[6]
                {
                    new Vector3(){x = 0,y = 64,z = 0},
                    new Vector3(){x = 84.5f,y = 50,z = -25},
                    new Vector3(){x = -84.5f,y = 50,z = 25},
                    new Vector3(){x = 151,y = 10,z = -45},
                    new Vector3(){x = -151.2f,y = 10,z = 45},
                    new Vector3(){x = 151.2f,y = 10,z = 45},
                }
        };
        #endregion

        #region 天将技能


        private UIEffectLoader mountSkillEffectLoader;
        private UIEffectLoader leftMountEffectLoader;
        private UIEffectLoader rightMountEffectLoader;
        private SpineTposeGraphicLoader leftMountSpineLoader;
        private SpineTposeGraphicLoader rightMountSpineLoader;
        /// <summary>
        /// The left banner set serves group 1 and the right set serves every other group.
        /// OnUseMountSkillSuccess deletes the old loaders and tween of a side before building new
        /// ones for that side.
        /// </summary>
        private CSLeanBase leftMountAnimation;
        private CSLeanBase rightMountAnimation;
        #endregion
        private RectTransform mountNode;
        private RectTransform leftMountReleaseTips, leftMountReleaseBgNode, leftMountReleaseSpineNode;
        private Image imgLeftMountReleaseName;
        private RectTransform rightMountReleaseTips, rightMountReleaseBgNode, rightMountReleaseSpineNode;
        private Image imgRightMountReleaseName;
        private Button btnMountSkill;
        /// <summary>
        /// Authored anchored position of the mount skill button, used as the base for the y offset
        /// that OnShow applies.
        /// </summary>
        private Vector3 btnMountSkillPos;
        private Image imgMountSkill;
        #region 生命周期
        public BattleOpView(BaseView baseView) : base(baseView)
        {
        }
        /// <summary>
        /// Final teardown: stops the dialog and progress tweens, deletes every effect and spine
        /// loader, removes the timers, and destroys the instantiated rampart show items before the
        /// base class finishes. Unlike OnHide, it also deletes the buy-rogue, place-rogue,
        /// mount-skill and per-group active-show loaders, which OnHide only deactivates or keeps.
        /// </summary>
        protected override void __delete()
        {

            RemoveOpenGridEndDialogAnim();
            RemoveOpenGridProgressDialogAnim();
            RemoveOpenBuyRogueProressAnim();
            RemoveOpenGridFullAnim();

            if (openGridEffectLoader != null)
            {
                openGridEffectLoader.DeleteMe();
                openGridEffectLoader = null;
            }
            if (buyRogueEffect1 != null)
            {
                buyRogueEffect1.DeleteMe();
                buyRogueEffect1 = null;
            }
            if (buyRogueEffect2 != null)
            {
                buyRogueEffect2.DeleteMe();
                buyRogueEffect2 = null;
            }

            if (placeRogueEffect != null)
            {
                placeRogueEffect.DeleteMe();
                placeRogueEffect = null;
            }

            if (mountSkillEffectLoader != null)
            {
                mountSkillEffectLoader.DeleteMe();
                mountSkillEffectLoader = null;
            }
            if (leftMountEffectLoader != null)
            {
                leftMountEffectLoader.DeleteMe();
                leftMountEffectLoader = null;
            }
            if (leftMountSpineLoader != null)
            {
                leftMountSpineLoader.DeleteMe();
                leftMountSpineLoader = null;
            }
            if (leftMountAnimation != null)
            {
                leftMountAnimation.Destroy();
                leftMountAnimation = null;
            }
            if (rightMountEffectLoader != null)
            {
                rightMountEffectLoader.DeleteMe();
                rightMountEffectLoader = null;
            }
            if (rightMountSpineLoader != null)
            {
                rightMountSpineLoader.DeleteMe();
                rightMountSpineLoader = null;
            }
            if (rightMountAnimation != null)
            {
                rightMountAnimation.Destroy();
                rightMountAnimation = null;
            }
            if (playMountSkillAniTimer != null)
            {
                TimerManager.Instance.RemoveTimer(playMountSkillAniTimer);
                playMountSkillAniTimer = null;
            }
            // The rampart skill loaders and hide timers may already be null if OnHide ran first,
            // hence the null checks before iterating.
            if (rampartSkillEffectLoaderList != null)
            {
                foreach (var kv in rampartSkillEffectLoaderList)
                {
                    kv.Value.DeleteMe();
                }
                rampartSkillEffectLoaderList.Clear();
                rampartSkillEffectLoaderList = null;
            }
            foreach (var kv in dicGroupIndexRampartActiveEffectLoader)
            {
                kv.Value.DeleteMe();
            }
            dicGroupIndexRampartActiveEffectLoader.Clear();

            if (playHideAnimatorTimerTab != null)
            {
                foreach (var kv in playHideAnimatorTimerTab)
                {
                    var temp = kv.Value;
                    TimerManager.Instance.RemoveTimer(temp);
                }
                playHideAnimatorTimerTab.Clear();
                playHideAnimatorTimerTab = null;
            }
            rampartSkillItems.Clear();
            foreach (var kv1 in rampartActiveShowItems)
            {
                foreach (var kv2 in kv1.Value)
                {
                    var item = kv2.Value;
                    if (item.obj != null)
                    {
                        GameObject.Destroy(item.obj);
                        item.obj = null;
                    }
                }
            }
            rampartActiveShowItems.Clear();

            base.__delete();
        }

        /// <summary>
        /// Resolves every node and component once by path. Later methods read these fields without
        /// null checks, so the prefab hierarchy named here must exist.
        /// </summary>
        public override void OnCacheObject()
        {
            this.opNode = this.FindRectTransform("battle_run_node/op_node");
            spNode = opNode.Find("sp_node") as RectTransform;
            originSpNodePosition = (Vector3)spNode.anchoredPosition;
            lblSpTransform = opNode.Find("sp_node/lbl_sp") as RectTransform;
            // Exposes sp_node through the static BattleDefine.spNode so code outside this view can
            // reach it.
            BattleDefine.spNode = spNode;
            lblSp = CustomUnityUtils.FindTextComponent(this.opNode, "sp_node/lbl_sp");
            btnPlace = opNode.Find("btn_place_hero") as RectTransform;
            lblPlacePrice = CustomUnityUtils.FindTextComponent(this.opNode, "btn_place_hero/lbl_price");
            placePriceOutline = CustomUnityUtils.GetNodeOutlineExComponent(this.opNode, "btn_place_hero/lbl_price");
            imgPlaceHeroMask = CustomUnityUtils.GetNodeImageComponent(this.opNode, "place_hero_mask");
            imgBugRogueMask = CustomUnityUtils.GetNodeImageComponent(this.opNode, "bug_rogue_mask");

            openGridDialogNode = this.FindRectTransform("battle_base_node/type_node/union_node/open_grid_dialog_node");
            openGridDialogNodeCg = CustomUnityUtils.GetCanvasGroupComponent(openGridDialogNode);
            lblOpenGridDialogText = CustomUnityUtils.FindTextComponent(openGridDialogNode, "text");

            openGridProgressDialogNode = this.FindRectTransform("battle_base_node/type_node/union_node/open_grid_progress_dialog_node");
            openGridProgressDialogNodeCg = CustomUnityUtils.GetCanvasGroupComponent(openGridProgressDialogNode);
            lblOpenGridProgressDialogText = CustomUnityUtils.FindTextComponent(openGridProgressDialogNode, "text");

            openGridEndDialogNode = this.FindRectTransform("battle_base_node/type_node/union_node/open_grid_end_dialog_node");
            openGridEndDialogNodeCg = CustomUnityUtils.GetCanvasGroupComponent(openGridEndDialogNode);
            lblOpenGridEndDialogText = CustomUnityUtils.FindTextComponent(openGridEndDialogNode, "text");

            btnBuyRogue = opNode.Find("btn_buy_rogue") as RectTransform;

            lblBuyRoguePrice = CustomUnityUtils.FindTextComponent(this.opNode, "btn_buy_rogue/text");
            buyRoguePriceOutline = CustomUnityUtils.GetNodeOutlineExComponent(this.opNode, "btn_buy_rogue/text");
            imgBuyRogueBook = opNode.Find("btn_buy_rogue/img_book") as RectTransform;
            buyRogueEffectParent = opNode.Find("btn_buy_rogue/effect_node") as RectTransform;

            this.rampartNode = Find("battle_run_node/rampart_node") as RectTransform;
            rampartMoveNode = this.rampartNode.Find("rampart_move_node") as RectTransform;
            this.rampartSkillItemsNode = this.rampartNode.Find("rampart_skill_items") as RectTransform;
            rampartBottomNode = this.rampartMoveNode.Find("bottom_node") as RectTransform;
            rampartTopNode = this.rampartMoveNode.Find("top_node") as RectTransform;
            rampartSkillItemsNodePos = (Vector3)this.rampartSkillItemsNode.anchoredPosition;
            this.rampartSkillItems = new List<RampartSkillItem>();
            GameObject skillTemplate = CustomUnityUtils.FindNodeGameObject(this.rampartSkillItemsNode, "item_template");
            // Exactly four skill buttons are cloned, into slots item1 to item4. This is the most
            // rampart skills UpdateRampartSkillItems can place, since it indexes this list by a
            // running count.
            for (int i = 1; i <= 4; i++)
            {
                RampartSkillItem item = new RampartSkillItem();
                item.obj = GameObject.Instantiate(skillTemplate);
                item.transform = item.obj.transform;
                item.transform.SetParentNormalized(this.rampartSkillItemsNode.Find("item" + i));
                item.button = item.transform.GetComponent<Button>();
                item.imgIcon = CustomUnityUtils.GetNodeImageComponent(item.transform, "img_icon");
                item.imgMask = CustomUnityUtils.GetNodeImageComponent(item.transform, "img_mask");
                item.lblCoolingTime = CustomUnityUtils.FindTextComponent(item.transform, "lbl_cooling_time");
                rampartSkillItems.Add(item);
            }

            mountNode = Find("battle_run_node/mount_node") as RectTransform;
            leftMountReleaseTips = mountNode.Find("left_release_tips") as RectTransform;
            leftMountReleaseBgNode = leftMountReleaseTips.Find("bg_node") as RectTransform;
            leftMountReleaseSpineNode = leftMountReleaseTips.Find("spine_node") as RectTransform;
            imgLeftMountReleaseName = CustomUnityUtils.GetNodeImageComponent(leftMountReleaseTips, "img_name/img_name");
            rightMountReleaseTips = mountNode.Find("right_release_tips") as RectTransform;
            rightMountReleaseBgNode = rightMountReleaseTips.Find("bg_node") as RectTransform;
            rightMountReleaseSpineNode = rightMountReleaseTips.Find("spine_node") as RectTransform;
            imgRightMountReleaseName = CustomUnityUtils.GetNodeImageComponent(rightMountReleaseTips, "img_name/img_name");
            btnMountSkill = CustomUnityUtils.GetNodeButtonComponent(mountNode, "btn_skill");
            btnMountSkillPos = (Vector3)btnMountSkill.transform.GetComponent<RectTransform>().anchoredPosition;
            imgMountSkill = CustomUnityUtils.GetNodeImageComponent(mountNode, "btn_skill/img_icon");
            imgPlaceMatch = opNode.Find("btn_place_hero/img_match") as RectTransform;
            this.openGridCountNode = FindRectTransform("battle_base_node/type_node/union_node/open_grid_count_node");
            this.openGridCountTextNode = this.openGridCountNode.Find("text_node") as RectTransform;
            lblOpenGridTotalCount = CustomUnityUtils.FindTextComponent(openGridCountTextNode, "text");
            // When BaseUtils.CSVersionToNum() reports 10806 or more, the sp label is handed to
            // CSBattleOpView. The sp count and highlight tweens in RefreshOpView and OnHide then
            // go through that class instead of this view's own tween fields.
            if (BaseUtils.CSVersionToNum() >= 10806)
            {
                CSBattleOpView.SaveSpText(lblSp);
            }

            // On a narrow screen the whole op node is scaled to 0.8, and each child's x is divided
            // by 0.8 so its on-screen horizontal offset stays the same. Example: a child at x 100
            // is moved to 125, which renders at 125 × 0.8 = 100. The y values are left as they
            // are, so vertical spacing shrinks.
            if (!BaseUtils.IsWideScreen())
            {
                var scaleRatio = 0.8f;
                CustomUnityUtils.SetLocalScale(opNode, scaleRatio, scaleRatio, scaleRatio);
                for (var i = opNode.childCount; i >= 1; i--)
                {
                    var tran = opNode.GetChild(i - 1);
                    var anchPos = tran.GetComponent<RectTransform>().anchoredPosition;
                    CustomUnityUtils.SetAnchoredPosition(tran.GetComponent<RectTransform>(), anchPos.x / scaleRatio, anchPos.y);
                }
            }


            this.btnBuyRogueSize = this.btnBuyRogue.sizeDelta;
            this.btnPlaceSize = this.btnPlace.sizeDelta;


            // Cleared first because Add throws on a duplicate key. The stored values are read back
            // by instance ID in OnShow.
            dicNodePostion.Clear();
            for (int i = 0; i < btnBuyRogue.childCount; i++)
            {
                var child = btnBuyRogue.GetChild(i);
                dicNodePostion.Add(child.gameObject.GetInstanceID(), child.GetComponent<RectTransform>().anchoredPosition.y);
            }
            for (int i = 0; i < btnPlace.childCount; i++)
            {
                var child = btnPlace.GetChild(i);
                dicNodePostion.Add(child.gameObject.GetInstanceID(), child.GetComponent<RectTransform>().anchoredPosition.y);
            }
        }

        public override void OnBindListener()
        {
            // The open-grid count node is clickable and opens the same info as the
            // ShowOpenGridInfo event.
            CustomUnityUtils.GetButtonComponent(btnPlace).SetClick(OnPlaceClicked);
            CustomUnityUtils.GetButtonComponent(btnBuyRogue).SetClick(OnBuyRogueClicked);
            CustomUnityUtils.GetButtonComponent(openGridCountNode).SetClick(this.ShowOpenGridInfo);
        }

        public override void OnBindEvent()
        {
            this.BindEvent<int, int, int>(this.OnPlaceHeroFinish);
            this.BindEvent<int>(this.OnOpenGridSuccess);
            this.BindEvent<int, int, BattleDefine.UseRogueType, bool>(this.SelectRogueSuccess);
            this.BindEvent(this.ShowOpenGridInfo);
            this.BindEvent<bool>(this.SetOpViewVisible);
            this.BindEvent(this.ShowOpenGridText);
            this.BindEvent(this.ShowSpTextAnim);
            this.BindEvent<bool>(this.SetOpenGridCountNodeVisible);
            this.BindEvent<int>(this.ShowObtainSpText);
            this.BindEvent(this.ClearFlyingText);
            this.BindEvent<string>(this.ShowGuideDialogAnim);
            this.BindEvent<bool>(this.SetSpNodeVisible);
            this.BindEvent<bool>(this.SetBuyRogueNodeVisible);
            this.BindEvent<bool>(this.SetPlaceHeroNodeVisible);
            this.BindEvent(this.OnBeginRunLogic);
            this.BindEvent(this.RefreshOpView);
            this.BindEvent(this.UpdateRampartSkillItems);
            this.BindEvent(this.UpdateMountNode);
            this.BindEvent<int, int>(this.OnUseMountSkillSuccess);
            this.BindEvent(this.SetBuyRogueText);
            this.BindEvent<int, Vector3, bool, int, bool>(this.ShowRampartUIEffect);
            this.BindEvent<int, int>(HideRampartUIEffect);
            this.BindEvent<int, string, int, int>(this.PlayRampartUIEffectAction);
            this.BindEvent(this.ResetOpView);
        }

        public override void OnBindLastingEvent()
        {
            this.BindLastingEvent<bool>(SetPlaceRogueEffectVisible);
        }
        public override void OnCreate()
        {

        }
        /// <summary>
        /// Prepares the panel for a new battle: creates the effect loaders once, resets purchase
        /// and placement state, restarts the draw-queue timer, derives the mission flags used by
        /// DoFetch, and lays out the buttons for cooperate or normal mode.
        /// </summary>
        public override void OnShow(object args)
        {
            // Each loader is created only when it is absent, so later shows reuse it. These three
            // start inactive (OptResult.False); SetTipsEffect switches the two buy-rogue effects,
            // and SetPlaceRogueEffectVisible switches the place-rogue effect parented under
            // img_match.
            if (this.buyRogueEffect1 == null)
            {
                UIEffectLoaderSetting setting = new UIEffectLoaderSetting();
                setting.effectId = 400367;
                setting.callback = (obj) =>
                {
                    obj.transform.SetParentNormalizedPosition(this.buyRogueEffectParent, 0, 0);
                    UIUtils.AddEffectSortingOrder(obj, 5);
                };
                setting.active = OptResult.False;
                this.buyRogueEffect1 = new UIEffectLoader(setting);
                this.buyRogueEffect1.Load();
            }

            if (this.buyRogueEffect2 == null)
            {
                UIEffectLoaderSetting setting = new UIEffectLoaderSetting();
                setting.effectId = 400368;
                setting.callback = (obj) =>
                {
                    obj.transform.SetParentNormalizedPosition(this.buyRogueEffectParent, 0, 0);
                    UIUtils.AddEffectSortingOrder(obj, 5);
                };
                setting.active = OptResult.False;
                this.buyRogueEffect2 = new UIEffectLoader(setting);
                this.buyRogueEffect2.Load();
            }

            if (this.placeRogueEffect == null)
            {
                UIEffectLoaderSetting setting = new UIEffectLoaderSetting();
                setting.effectId = 400369;
                setting.callback = (obj) =>
                {
                    obj.transform.SetParentNormalizedPosition(this.imgPlaceMatch, 0, 0);
                    UIUtils.AddEffectSortingOrder(obj, 5);
                };
                setting.active = OptResult.False;
                this.placeRogueEffect = new UIEffectLoader(setting);
                this.placeRogueEffect.Load();
            }

            if (this.mountSkillEffectLoader == null)
            {
                mountSkillEffectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam()
                {
                    effectId = 410630,
                    parent = this.btnMountSkill.transform,
                    sortingOrder = 8,
                });
            }
            ToLuaShortcut.SetSmartActive(this.imgPlaceHeroMask, false);
            ToLuaShortcut.SetSmartActive(this.imgBugRogueMask, false);
            this.imgBugRogueMask.fillAmount = 1f;
            ToLuaShortcut.SetSmartActive(this.imgBuyRogueBook, true);
            ToLuaShortcut.SetSmartActive(this.opNode, true);
            this.lastChessSp = 0;
            this.buyRogueNeedPlaceCount = 5;
            this.isCanBuyRogue = true;
            this.isBuyRogueOn = false;
            this.isReadyPlaceHero = true;
            // A single-tower battle needs no placed heroes before buying rogues, so the button
            // starts unlocked.
            if (battleProxy.IsSingleTower())
            {
                this.buyRogueNeedPlaceCount = 0;
                this.isBuyRogueOn = true;
            }
            this.InitOpenGridData();
            this.SetPlacePriceText();
            this.SetBuyRogueText();
            this.ShowOpenGridText();
            // Any leftover request is dropped and the previous timer removed before a new one is
            // added, so only one queue timer ever calls OnPullDrawQueue.
            this.aryDrawQuene.Clear();
            this.StopDrawQueueTimer();
            this.drawQueueTimer = TimerManager.Instance.AddTimer(0, 0f, this.OnPullDrawQueue);

            var missionInfo = battleProxy.missionConfig;
            // Example: a single mission with mission_type 1 in chapter 3 sets
            // isMissionMinimumArcher, isMission3MinimumWarrior, isMission3To4 and isMission1To5,
            // and leaves isMission1 and isMission2 false. Any other battle leaves every one of
            // these flags false.
            var isMissionOnly3 = battleProxy.IsSingleMission() && missionInfo != null && missionInfo.mission_type == 1;
            var chapterId = missionInfo != null ? missionInfo.chapter_id : 0;
            this.isMissionMinimumArcher = isMissionOnly3;
            this.isMission1 = isMissionOnly3 && chapterId == 1;
            this.isMission2 = isMissionOnly3 && chapterId == 2;
            this.isMission3MinimumWarrior = isMissionOnly3 && chapterId == 3;
            this.isMission3To4 = isMissionOnly3 && chapterId >= 3 && chapterId <= 4;
            this.isMission1To5 = isMissionOnly3 && chapterId >= 1 && chapterId <= 5;

            //初级或中级金币关卡
            var isGoldDungeon = battleProxy.IsSingleGoldDungeon();
            DungeonCoinDungeonInfo dungeonCoinDungeonInfo;
            // Looks up the coin dungeon by level id, falling back to 0 when the level has no
            // entry. With id 0 neither gold-dungeon flag is set.
            int dungeonCoinId = DT.DungeonData.data_coin_dungeon_by_level.TryGetValue(battleProxy.levelId, out dungeonCoinDungeonInfo) ?
                dungeonCoinDungeonInfo.id : 0;
            this.isGoldDungeon1 = isGoldDungeon && dungeonCoinId == 1;
            this.isGoldDungeon2 = isGoldDungeon && dungeonCoinId == 2;
            var scaleRatio = 1f;
            // Cooperate mode shrinks both buttons by 0.8, moves them and the sp node, places the
            // grid count node on the side of this player's group, and hides that node.
            if (battleProxy.IsCooperate())
            {
                scaleRatio = 0.8f;
                CustomUnityUtils.SetAnchoredPosition(this.btnBuyRogue, -150.12f, 13f);
                CustomUnityUtils.SetAnchoredPosition(this.btnPlace, 148.8f, 11.2f);
                if (battlePvpProxy.groupIndex == 1)
                {
                    CustomUnityUtils.SetAnchoredPositionX(this.openGridCountNode, -207.3f);
                }
                else
                {
                    CustomUnityUtils.SetAnchoredPositionX(this.openGridCountNode, 218.9f);
                }
                ToLuaShortcut.SetSmartActive(this.openGridCountNode, false);
                var skillBtnDeltaY = 0f;
                if (BaseUtils.IsWideScreen())
                {
                    CustomUnityUtils.SetAnchoredPosition(this.spNode, -146.3f, 213.9f);
                    // On a wide screen the skill rows rise by a quarter of the gap between 1600
                    // and Define.SCREEN_HEIGHT. Example: with SCREEN_HEIGHT 1280, skillBtnDeltaY
                    // is (1600 − 1280) / 4 = 80, so both skill nodes sit 305 + 80 = 385 above
                    // their authored y.
                    skillBtnDeltaY = (1600f - Define.SCREEN_HEIGHT) / 4;
                }
                else
                {
                    var ratio = CameraUtils.GetNoWideScreenRadio(true);
                    CustomUnityUtils.SetAnchoredPosition(this.spNode, -146.3f * ratio, 213.9f * ratio);
                    skillBtnDeltaY = -100f;
                }
                CustomUnityUtils.SetAnchoredPositionY(this.rampartSkillItemsNode, rampartSkillItemsNodePos.y + 305 + skillBtnDeltaY);
                CustomUnityUtils.SetAnchoredPositionY(this.btnMountSkill.transform as RectTransform, btnMountSkillPos.y + 305 + skillBtnDeltaY);
            }
            else
            {
                scaleRatio = 1f;
                CustomUnityUtils.SetAnchoredPosition(this.btnBuyRogue, -182.0f, 13);
                CustomUnityUtils.SetAnchoredPosition(this.btnPlace, 174.0f, 11.2f);
                CustomUnityUtils.SetAnchoredPositionX(this.openGridCountNode, 0);
                ToLuaShortcut.SetSmartActive(this.openGridCountNode, true);
                CustomUnityUtils.SetAnchoredPosition(this.spNode, originSpNodePosition.x, originSpNodePosition.y);
                var skyXskillBtnDeltaY = 0f;
                if (BaseUtils.IsWideScreen())
                {
                    // Normal mode uses half the gap instead. Example: with SCREEN_HEIGHT 1280 the
                    // offset is 160, and it is 0 on narrow screens.
                    skyXskillBtnDeltaY = (1600f - Define.SCREEN_HEIGHT) / 2;
                }
                CustomUnityUtils.SetAnchoredPositionY(this.rampartSkillItemsNode, rampartSkillItemsNodePos.y + skyXskillBtnDeltaY);
                CustomUnityUtils.SetAnchoredPositionY(this.btnMountSkill.transform as RectTransform, btnMountSkillPos.y + skyXskillBtnDeltaY);
            }
            // Children are rescaled from the y values stored in dicNodePostion, so positions stay
            // proportional to the shrunken button. Example: a child authored at y 20 goes to 16 at
            // ratio 0.8, and back to 20 at ratio 1.
            for (var i = btnBuyRogue.childCount; i >= 1; i--)
            {
                var child = btnBuyRogue.GetChild(i - 1);
                CustomUnityUtils.SetLocalScale(child, scaleRatio, scaleRatio, scaleRatio);
                var instanceID = child.gameObject.GetInstanceID();
                if (dicNodePostion.TryGetValue(instanceID, out var posY))
                {
                    CustomUnityUtils.SetAnchoredPositionY(child.GetComponent<RectTransform>(), posY * scaleRatio);
                }
            }
            btnBuyRogue.sizeDelta = new Vector2(btnBuyRogueSize.x * scaleRatio, btnBuyRogueSize.y * scaleRatio);
            for (var i = btnPlace.childCount; i >= 1; i--)
            {
                var child = btnPlace.GetChild(i - 1);
                CustomUnityUtils.SetLocalScale(child, scaleRatio, scaleRatio, scaleRatio);
                var instanceID = child.gameObject.GetInstanceID();
                if (dicNodePostion.TryGetValue(instanceID, out var posY))
                {
                    CustomUnityUtils.SetAnchoredPositionY(child.GetComponent<RectTransform>(), posY * scaleRatio);
                }
            }
            btnPlace.sizeDelta = new Vector2(btnPlaceSize.x * scaleRatio, btnPlaceSize.y * scaleRatio);

            // KvData.canShowBattleGm is set to true for three specific channel and sub-channel
            // pairs. It is never set back to false in this class.
            if (GameContext.GetInstance().ChannelId.Equals("55") && GameContext.GetInstance().SubChannelId.Equals("2"))
            {
                KvData.canShowBattleGm = true;
            }
            if (GameContext.GetInstance().ChannelId.Equals("16") && GameContext.GetInstance().SubChannelId.Equals("84"))
            {
                KvData.canShowBattleGm = true;
            }
            if (GameContext.GetInstance().ChannelId.Equals("68") && GameContext.GetInstance().SubChannelId.Equals("2"))
            {
                KvData.canShowBattleGm = true;
            }
        }

        /// <summary>
        /// Stops every tween and timer started while shown, clears the draw queue, hides the
        /// dialogs, mount banners and the mount button, and resets the purchase flags. It keeps the
        /// buy-rogue and place-rogue loaders but deactivates them, and deletes the open-grid loader
        /// and the rampart skill effects.
        /// </summary>
        public override void OnHide()
        {
            if (BaseUtils.CSVersionToNum() >= 10806)
            {
                CSBattleOpView.RemoveChangeSpAnim();
                CSBattleOpView.RemoveSpTextAnim();
            }
            this.RemoveGuideDialogAnim();
            this.RemoveSpChangeAnim();
            this.obtainSpDelta = 0;
            this.RemoveSpTextAnim();
            this.aryDrawQuene.Clear();
            this.StopDrawQueueTimer();
            ToLuaShortcut.SetSmartActive(this.openGridCountTextNode, true);
            ToLuaShortcut.SetSmartActive(this.imgBugRogueMask, false);
            ToLuaShortcut.SetSmartActive(this.openGridDialogNode, false);
            ToLuaShortcut.SetSmartActive(this.openGridProgressDialogNode, false);
            ToLuaShortcut.SetSmartActive(this.openGridEndDialogNode, false);
            this.SetOpenGridCountNodeVisible(true);
            ToLuaShortcut.SetSmartActive(this.btnMountSkill, false);
            ToLuaShortcut.SetSmartActive(this.leftMountReleaseTips, false);
            ToLuaShortcut.SetSmartActive(this.rightMountReleaseTips, false);
            this.isCanBuyRogue = true;
            this.isBuyRogueOn = false;
            this.RemoveOpenGridEndDialogAnim();
            this.RemoveOpenGridProgressDialogAnim();
            this.RemoveOpenBuyRogueProressAnim();
            this.RemoveOpenGridFullAnim();
            if (this.openGridEffectLoader != null)
            {
                this.openGridEffectLoader.DeleteMe();
                this.openGridEffectLoader = null;
            }
            if (this.buyRogueEffect1 != null)
            {
                this.buyRogueEffect1.SetActive(false);
            }
            if (this.buyRogueEffect2 != null)
            {
                this.buyRogueEffect2.SetActive(false);
            }

            if (this.placeRogueEffect != null)
            {
                this.placeRogueEffect.SetActive(false);
            }

            if (rampartSkillEffectLoaderList != null)
            {
                foreach (var kv in rampartSkillEffectLoaderList)
                {
                    kv.Value.DeleteMe();
                }
                rampartSkillEffectLoaderList.Clear();
                rampartSkillEffectLoaderList = null;
            }
            if (playHideAnimatorTimerTab != null)
            {
                foreach (var kv in playHideAnimatorTimerTab)
                {
                    var temp = kv.Value;
                    TimerManager.Instance.RemoveTimer(temp);
                }
                playHideAnimatorTimerTab.Clear();
                playHideAnimatorTimerTab = null;
            }
            // Only the show panels of groups 1 and 2 are hidden here. rampartMoveNode is then
            // returned to the origin.
            for (int i = 1; i <= 2; i++)
            {
                ToLuaShortcut.SetSmartActive(this.rampartMoveNode.Find("active_show_node" + i), false);
            }
            CustomUnityUtils.SetLocalPosition(this.rampartMoveNode, 0, 0, 0);
        }
        #endregion

        /// <summary>
        /// Runs when battle logic begins. It fills the skill buttons, mount button and price from
        /// the current proxies, then lays out and shows each group's rampart skill panel.
        /// </summary>
        public void OnBeginRunLogic()
        {
            this.UpdateRampartSkillItems();
            this.UpdateMountNode();
            this.SetPlacePriceText();
            this.PlayRampartActiveItemAnimate();
        }
        /// <summary>
        /// Advances FPSManager by delta and repaints the panel, so the panel updates once per call.
        /// </summary>
        public void Refresh(float delta)
        {
            FPSManager.Instance.Update(delta);
            this.RefreshOpView();
        }

        // 刷新ui
        private void RefreshOpView()
        {
            // A changed sp value is highlighted when its hundreds digit changes, when it rises
            // while below 1000, or when it crosses from below 1000 to above 1000. Example: 950 to
            // 1020 changes the digit from 9 to 0 and highlights; 1230 to 1250 keeps digit 2 and
            // stays at 1000 or more, so no highlight; 500 to 450 changes 5 to 4 and highlights.
            bool isHighlight = false;
            int chessSp = battleProxy.GetExistSp();
            if (this.lastChessSp != chessSp)
            {
                if (Math.Floor(this.lastChessSp / 100f) % 10 != Math.Floor(chessSp / 100f) % 10)
                {
                    isHighlight = true;
                }
                if (chessSp > this.lastChessSp && chessSp < 1000)
                {
                    isHighlight = true;
                }
                if (this.lastChessSp < 1000 && chessSp > 1000)
                {
                    isHighlight = true;
                }
                // The old value is copied before lastChessSp is overwritten, so the label tween
                // runs from the old value to the new one over 0.1 s.
                var lastChessSp = this.lastChessSp;
                this.lastChessSp = chessSp;
                if (BaseUtils.CSVersionToNum() >= 10806)
                {
                    CSBattleOpView.CreateChangeSpAnim(lastChessSp, chessSp, 0.1f);
                }
                else
                {
                    this.RemoveSpChangeAnim();
                    this.spChangeAnimation = new CSToFloatValueTween(lastChessSp, chessSp, 0.1f,
                        value => { lblSp.text = StringUtils.ToNumberOfBattleThousandEnd(value); });
                    this.spChangeAnimation.Play();
                }
            }
            else
            {
                lblSp.text = StringUtils.ToNumberOfBattleThousandEnd(chessSp);
            }

            // The place price turns white when the next draw is affordable or a free draw remains,
            // and red otherwise. This is the same affordability test that gates OnPlaceClicked and
            // OnPullDrawQueue.
            if (chessSp >= battleProxy.GetNextDrawSp() || battleProxy.GetFreeDrawNum() > 0)
            {
                CustomUnityUtils.SetTextColor(this.lblPlacePrice, 1f, 1f, 1f, 1f);
                CustomUnityUtils.SetOutlineColor(this.placePriceOutline, 74f / 255f, 46f / 255f, 23f / 255f, 1f);
            }
            else
            {
                CustomUnityUtils.SetTextColor(this.lblPlacePrice, 1f, 0f, 0f, 1f);
                CustomUnityUtils.SetOutlineColor(this.placePriceOutline, 73f / 255f, 20f / 255f, 10f / 255f, 1f);
            }

            // The buy-rogue price turns white when sp covers it and red otherwise. Unlike the
            // place button, no free-purchase case is checked.
            if (chessSp >= battleProxy.GetBuyRoguePrice())
            {
                CustomUnityUtils.SetTextColor(this.lblBuyRoguePrice, 1f, 1f, 1f, 1f);
                CustomUnityUtils.SetOutlineColor(this.buyRoguePriceOutline, 74f / 255f, 46f / 255f, 23f / 255f, 1f);
            }

            else
            {
                CustomUnityUtils.SetTextColor(this.lblBuyRoguePrice, 1f, 41f / 255f, 41f / 255f, 1f);
                CustomUnityUtils.SetOutlineColor(this.buyRoguePriceOutline, 73f / 255f, 20f / 255f, 10f / 255f, 1f);
            }
            this.SetTipsEffect();
            if (isHighlight)
            {
                if (BaseUtils.CSVersionToNum() >= 10806)
                {
                    CSBattleOpView.ShowSpTextAnim();
                }
                else
                {
                    this.ShowSpTextAnim();
                }
            }
            // During the battle guide, every refresh reports this group's placed-hero count to the
            // guide event system as BattleTimeChanged.
            if (playerBattleGuideCtrl.IsInGuiding())
            {
                var placeHeroCount = MultiPlayerOp.Instance.GetPlaceHeroCount(battlePvpProxy.groupIndex);
                playerGuideEventCtrl.Trigger("BattleTimeChanged", placeHeroCount);
            }
        }

        private void RemoveSpChangeAnim()
        {
            if (this.spChangeAnimation != null)
            {
                this.spChangeAnimation.Destroy();
                this.spChangeAnimation = null;
            }
        }



        public void UpdateLogic(int delta)
        {

        }

        /**
         * 检查是否满足上阵条件
         */
        private bool CheckPlaceCondition()
        {
            // Uses the same affordability rule as OnPlaceClicked, and also requires
            // battleLevelProxy to report at least one free grid for this player's group.
            if (battleProxy.GetExistSp() < battleProxy.GetNextDrawSp() && battleProxy.GetFreeDrawNum() <= 0)
            {
                return false;
            }

            int groupIndex = battlePvpProxy.groupIndex;
            List<int> placeGridList = battleLevelProxy.GetAvailablePlaceGrid(groupIndex);

            if (placeGridList.Count <= 0)
            {
                return false;
            }

            return true;
        }


        //设置上阵银币
        private void SetPlacePriceText()
        {
            // A free draw is shown ahead of the price, matching OnPlaceHeroFinish, which spends
            // free draws before sp.
            if (battleProxy.GetFreeDrawNum() > 0)
            {
                this.lblPlacePrice.text = T.TI18N("免费");
            }
            else
            {
                this.lblPlacePrice.text = StringUtils.ToNumberOfBattleThousand(Mathf.FloorToInt(battleProxy.GetNextDrawSp()));
            }
        }
        // 点击上阵英雄
        private void OnPlaceClicked()
        {
            // The guards run in order: a zero settleGateId, too little sp with no free draw, a
            // request already queued, or a placement still waiting for OnPlaceHeroFinish. Each one
            // drops the click with a log line. Passing all of them only enqueues a request; no sp
            // is spent here.
            if (battlePvpProxy.settleGateId == 0)
            {
                PrintUtils.Log("Place failed battlePvpProxy.settleGateId == 0");
                return;
            }
            if (battleProxy.GetExistSp() < battleProxy.GetNextDrawSp() && battleProxy.GetFreeDrawNum() <= 0)
            {
                PrintUtils.Log("Place failed not enough money");
                return;
            }
            if (this.aryDrawQuene.Count(x => true) > 0)
            {
                PrintUtils.LogColorFormat("抽卡队列数量[{0}]大于0，不能抽", this.aryDrawQuene.Count(x => true));
                return;
            }
            if (!this.isReadyPlaceHero)
            {
                PrintUtils.Log("Place failed not isReadyPlaceHero");
                return;
            }
            this.aryDrawQuene.Enqueue(new DrawOpItem()
            {
                Drawing = false
            });
        }



        // 开启格子
        private void OnOpenGridClicked()
        {
            // When the next grid cannot open yet, shows how many more summons are needed. When it
            // can, the method returns without doing anything else.
            if (!this.IsCanOpenGrid())
            {
                int gap = MultiPlayerOp.Instance.GetOpenGridGap(battlePvpProxy.groupIndex);
                NoticeManager.Instance.FloatTipsByString(string.Format(T.TI18N("还需要召唤{0}次英雄"), gap));
                return;
            }
        }

        /// <summary>
        /// Handles the result of a placement started by DoFetch. A non-zero heroId pays for the
        /// draw, updates the buy-rogue unlock and checks for a grid opening. Every call re-arms
        /// isReadyPlaceHero.
        /// </summary>
        private void OnPlaceHeroFinish(int heroId, int itemIndex, int grid)
        {
            if (heroId != 0)
            {
                // Debug AI modes skip all charging, so their placements cost nothing.
                if (!BattleDefine.isDebugOpenMissionAi && !BattleDefine.isDebugOpenAutoArenaAi && !BattleDefine.isDebugOpenHttpArenaAi)
                {
                    // Free draws are used first. Otherwise, for example, with GetNextDrawSp() at
                    // 300, 300 sp is removed, recorded in the report as draw spend, and
                    // AddNextDrawSp advances the price of the following draw.
                    if (battleProxy.GetFreeDrawNum() > 0)
                    {
                        battleProxy.ChangeFreeDrawNum(-1);
                    }
                    else
                    {
                        var baseSp = battleProxy.GetNextDrawSp();
                        battleProxy.ChangeExistSp(-baseSp);
                        battleReportCtrl.AddSpUseData(baseSp, 0);
                        battleProxy.AddNextDrawSp();
                    }
                }
                this.SetPlacePriceText();
                var placeHeroCount = MultiPlayerOp.Instance.GetPlaceHeroCount(battlePvpProxy.groupIndex);
                // The button unlocks once the placed count reaches buyRogueNeedPlaceCount. The
                // buy-rogue guide starts only on the exact placement that reaches it, so later
                // placements never restart the guide.
                if (placeHeroCount >= buyRogueNeedPlaceCount)
                {
                    ToLuaShortcut.SetSmartActive(this.btnBuyRogue, true);
                    this.isBuyRogueOn = true;

                    if (placeHeroCount == buyRogueNeedPlaceCount && playerBattleGuideCtrl.IsInGuiding())
                    {
                        playerBattleGuideCtrl.StartBuyRogueGuide();
                    }
                }
                // The progress tween is stopped only once the count goes strictly past the
                // threshold.
                if (MultiPlayerOp.Instance.GetPlaceHeroCount(battlePvpProxy.groupIndex) > buyRogueNeedPlaceCount)
                {
                    this.RemoveOpenBuyRogueProressAnim();
                }
                // When a grid can now open, the expansion pop-up plays, and OnOpenGridClicked
                // re-checks IsCanOpenGrid.
                if (this.IsCanOpenGrid())
                {
                    this.ShowOpenGridDialogAnim();
                    this.OnOpenGridClicked();
                }
            }
            // This runs for heroId 0 as well, so a placement that yields no hero still lets the
            // queue continue.
            this.isReadyPlaceHero = true;
        }

        private void OnOpenGridSuccess(int grid)
        {
            // Grid 0 means nothing opened and is ignored. Otherwise the counter text updates and
            // ShowOpenGridFlyItem is raised with the grid.
            if (grid != 0)
            {
                this.ShowOpenGridText();
                NotifyEvent("ShowOpenGridFlyItem", grid);
            }
        }

        /******** 开启格子 *********/
        private bool IsCanOpenGrid()
        {
            return MultiPlayerOp.Instance.IsCanOpenGrid(battlePvpProxy.groupIndex);
        }
        // 初始化开启格子管理
        private void InitOpenGridData()
        {
        }

        // 显示开启格子按钮上方指示
        private void ShowOpenGridText()
        {
            // When every grid is open, the count text node is hidden; OnHide shows it again.
            // Otherwise the two MultiPlayerOp counts are shown as "x/y", for example 2 and 5 give
            // "2/5".
            if (MultiPlayerOp.Instance.IsOpenGridFull(battlePvpProxy.groupIndex))
            {
                ToLuaShortcut.SetSmartActive(this.openGridCountTextNode, false);
            }
            else
            {
                int remianOpenCount = MultiPlayerOp.Instance.GetRemianOpenGridCount(battlePvpProxy.groupIndex);
                int need = MultiPlayerOp.Instance.GetPerNeedOpenGridCount(battlePvpProxy.groupIndex);
                lblOpenGridTotalCount.text = string.Format("{0}/{1}", remianOpenCount, need);
            }
        }

        private void RemoveOpenGridFullAnim()
        {
            if (this.openGridFullAnim != null)
            {
                this.openGridFullAnim.Destroy();
                this.openGridFullAnim = null;
            }
        }

        /// <summary>
        /// Tweens the buy-rogue mask fill from its current amount to endValue over 0.1 s, then
        /// hides the mask if endValue is 0 or less. Because endValue is an int, the target fill is
        /// a whole number such as 0 or 1.
        /// </summary>
        private void ShowBuyRogueProressAnim(int endValue)
        {
            this.RemoveOpenBuyRogueProressAnim();
            Action<float> val = (value) =>
            {
                this.imgBugRogueMask.fillAmount = value;
            };
            UnityEngine.Events.UnityAction complete = () =>
            {
                if (endValue <= 0)
                {
                    ToLuaShortcut.SetSmartActive(this.imgBugRogueMask, false);
                }
            };
            CSToFloatValueTween tweenVal = new CSToFloatValueTween(this.imgBugRogueMask.fillAmount, endValue, 0.1f, val);
            CSCallBackTween tweenCompelte = new CSCallBackTween(complete);
            this.openBuyRogueProgressAnim = new CSSequenceTween(new CSLeanBase[2] { tweenVal, tweenCompelte });
            this.openBuyRogueProgressAnim.Play();
        }

        private void RemoveOpenBuyRogueProressAnim()
        {
            if (this.openBuyRogueProgressAnim != null)
            {
                this.openBuyRogueProgressAnim.Destroy();
                this.openBuyRogueProgressAnim = null;
            }
        }
        private void ShowOpenGridDialogAnim()
        {
            // If the dialog node is already visible, the call is ignored. Otherwise any guide,
            // grid or progress dialog tween is cancelled first, because the guide dialog shares
            // this node and the progress dialog would overlap it.
            if (this.openGridDialogNode.gameObject.activeSelf) return;

            this.RemoveGuideDialogAnim();
            this.RemoveOpenGridDialogAnim();
            this.RemoveOpenGridProgressDialogAnim();

            ToLuaShortcut.SetSmartActive(this.openGridProgressDialogNode, false);

            ToLuaShortcut.SetSmartActive(this.openGridDialogNode, true);
            // The node starts at scale 0 and pops in through 1.2, 0.9 and 1 over 0.2, 0.12 and
            // 0.08 s, waits 2 s, fades its canvas group, and is then deactivated.
            CustomUnityUtils.SetLocalScale(this.openGridDialogNode, 0f, 0f, 1f);
            this.openGridDialogNodeCg.alpha = 1f;

            // Whether the next grid is the final one is read now, before the animation, and used
            // by the callback at the end.
            var isNextGridFinal = MultiPlayerOp.Instance.IsFinalGrid(battlePvpProxy.groupIndex);
            var isShowTips = true;

            lblOpenGridDialogText.text = T.TI18N("兵团壮大扩建城墙");

            // A Canvas with overrideSorting at order 12 is added the first time only, so the
            // dialog draws above sibling UI. Later calls find it already present.
            if (this.openGridDialogNodeCg.GetComponent<Canvas>() == null)
            {
                var canvas = this.openGridDialogNodeCg.gameObject.AddComponent<Canvas>();
                canvas.overrideSorting = true;
                canvas.sortingOrder = 12;
            }

            CustomUnityUtils.SetTextAlpha(this.lblOpenGridDialogText, isShowTips ? 1 : 0);

            var tweenIn1 = new CSScaleTween(this.openGridDialogNode, 1.2f, 0.2f);
            var tweenIn2 = new CSScaleTween(this.openGridDialogNode, 0.9f, 0.12f);
            var tweenIn3 = new CSScaleTween(this.openGridDialogNode, 1f, 0.08f);
            var tweenIn = new CSSequenceTween(new CSLeanBase[3] { tweenIn1, tweenIn2, tweenIn3 });

            var tweenDelay = new CSDelayTween(2f);

            var tweenOut1 = new CSToCanvasGroupAlphaTween(this.openGridDialogNodeCg, 0.5f, 0.3f);
            tweenOut1.SetEase(LeanTweenType.easeInOutCubic);
            var tweenOut3 = new CSActiveTween(this.openGridDialogNode.gameObject, false);
            var tweenOut = new CSSequenceTween(new CSLeanBase[2] { tweenOut1, tweenOut3 });

            // This runs after the node has been deactivated by the active tween, so
            // ShowOpenGridAllDoneTips passes its activeSelf guards and can show the end dialog.
            var tweenCallback = new CSCallBackTween(() =>
            {
                if (isNextGridFinal)
                {
                    this.ShowOpenGridAllDoneTips();
                }
            });

            this.openGridDialogAnim = new CSSequenceTween(new CSLeanBase[4] { tweenIn, tweenDelay, tweenOut, tweenCallback });
            this.openGridDialogAnim.Play();
        }

        private void RemoveOpenGridDialogAnim()
        {
            if (this.openGridDialogAnim != null)
            {
                this.openGridDialogAnim.Destroy();
                this.openGridDialogAnim = null;
            }
        }
        /******** 结束开启格子 *********/

        /******** 购买肉鸽*********/
        private void OnBuyRogueClicked()
        {
            // While the button is locked, a tip shows the remaining placements. For example, with
            // a threshold of 5 and 3 placed it asks for 2 more. Nothing is spent in that case.
            if (!this.isBuyRogueOn)
            {
                int count = MultiPlayerOp.Instance.GetPlaceHeroCount(battlePvpProxy.groupIndex);
                string text = string.Format(T.TI18N("再上阵{0}个英雄后开启强化"), buyRogueNeedPlaceCount - count);
                NoticeManager.Instance.FloatTipsByString(text);
                return;
            }
            if (!isCanBuyRogue)
            {
                PrintUtils.LogColor(T.TI18N("抽肉鸽开关关闭，不能抽"));
                return;
            }
            if (battleProxy.GetExistSp() < battleProxy.GetBuyRoguePrice())
            {
                PrintUtils.LogColor(T.TI18N("银币不够，不能抽肉鸽"));
                return;
            }
            // Sp is deducted and reported as rogue spend, and both buy counters advance before the
            // price label refreshes, so the label shows the price after the buy count has changed.
            battleProxy.ChangeExistSp(-battleProxy.GetBuyRoguePrice());
            battleReportCtrl.AddSpUseData(0, battleProxy.GetBuyRoguePrice());
            battleProxy.AddRogueBuyCount();
            battleReportCtrl.AddRogueBuyCount();
            SetBuyRogueText();
            // Further purchases are blocked until SelectRogueSuccess reports this group, then the
            // single-rogue action is queued on battleFrameActionCtrl for this player's group.
            this.isCanBuyRogue = false;
            battleFrameActionCtrl.AddSingleRogue(battlePvpProxy.groupIndex, 0, 0, 0);
        }

        /// <summary>
        /// Rogue selections for other groups are ignored. For this player's group, buying is
        /// re-enabled and the guide is told the purchase finished.
        /// </summary>
        private void SelectRogueSuccess(int rogueId, int groupIndex, BattleDefine.UseRogueType type, bool isFinalMultipleRogue = false)
        {
            if (!battlePvpProxy.IsMe(groupIndex))
            {
                return;
            }
            this.isCanBuyRogue = true;
            if (playerBattleGuideCtrl.IsInGuiding())
            {
                playerGuideEventCtrl.Trigger("BattleBuyRogueDone", groupIndex);
            }
        }
        private void SetBuyRogueText()
        {
            lblBuyRoguePrice.text = StringUtils.ToNumberOfBattleThousand(battleProxy.GetBuyRoguePrice());
        }

        /******** 结束购买肉鸽*********/


        #region 文字提示
        private void SetTipsEffect()
        {
            // Chooses a threshold row from chess const 109 by buy count, using row buyRogueCount −
            // 1 while the table has more rows than buyRogueCount, and the last row otherwise.
            // Example: with 3 rows, a buy count of 2 uses row 1, and a buy count of 3 or more uses
            // row 2.
            var arrayArrayArray = DT.BattleData.data_chess_const[109].GetArrayArrayArrayFloat()[0];
            List<float> progeress = null;
            if (arrayArrayArray.Count > battleProxy.buyRogueCount)
            {
                progeress = arrayArrayArray[battleProxy.buyRogueCount - 1];
            }
            if (progeress == null)
            {
                progeress = arrayArrayArray[arrayArrayArray.Count - 1];
            }
            var chessSp = battleProxy.GetExistSp();
            // The ratio of the next draw price to the rogue price picks the effect. Example: draw
            // 300 and rogue 200 give 1.5; with a row of [1.0, 2.0] the first effect shows, and a
            // ratio of 2.0 or more shows the second.
            var desire = 1f * battleProxy.GetNextDrawSp() / battleProxy.GetBuyRoguePrice();

            int placeHeroCount = MultiPlayerOp.Instance.GetPlaceHeroCount(battlePvpProxy.groupIndex);

            bool canBuyRouge = chessSp >= battleProxy.GetBuyRoguePrice();
            // The hero requirement here is a fixed 5 placed heroes, independent of
            // buyRogueNeedPlaceCount.
            bool heroEnough = placeHeroCount >= 5;
            bool enough = (canBuyRouge && heroEnough);

            // The book image shows whenever neither effect can show, so exactly one of the book,
            // effect 1 and effect 2 is visible when both effect loaders exist.
            ToLuaShortcut.SetSmartActive(this.imgBuyRogueBook, !enough || desire < progeress[0]);

            if (this.buyRogueEffect1 != null)
            {
                this.buyRogueEffect1.SetActive(enough && desire >= progeress[0] && desire < progeress[1]);
            }
            if (this.buyRogueEffect2 != null)
            {
                this.buyRogueEffect2.SetActive(enough && desire >= progeress[1]);
            }
        }

        private void ShowOpenGridProgressTips()
        {
            // The progress pop-up never interrupts the expansion dialog or itself. Debug builds
            // also open the battle debug view here.
            if (this.openGridDialogNode.gameObject.activeSelf) return;
            if (this.openGridProgressDialogNode.gameObject.activeSelf) return;
            if (DebugUtils.IS_DEBUG)
            {
                BattleDefine.mainPanel.battleDebugView.OnOpenClick();
            }
            this.RemoveOpenGridProgressDialogAnim();

            ToLuaShortcut.SetSmartActive(this.openGridProgressDialogNode, true);
            CustomUnityUtils.SetLocalScale(this.openGridProgressDialogNode, 0f, 0f, 1f);
            this.openGridProgressDialogNodeCg.alpha = 1f;
            int gap = MultiPlayerOp.Instance.GetOpenGridGap(battlePvpProxy.groupIndex);
            lblOpenGridProgressDialogText.text = string.Format(T.TI18N("再召唤<color='#398438'>{0}次</color>可扩建城墙"), gap);

            if (this.openGridProgressDialogNodeCg.GetComponent<Canvas>() == null)
            {
                var canvas = this.openGridProgressDialogNodeCg.gameObject.AddComponent<Canvas>();
                canvas.overrideSorting = true;
                canvas.sortingOrder = 12;
            }

            CustomUnityUtils.SetTextAlpha(this.lblOpenGridProgressDialogText, 1f);

            var tweenIn1 = new CSScaleTween(this.openGridProgressDialogNode, 1.2f, 0.2f);
            var tweenIn2 = new CSScaleTween(this.openGridProgressDialogNode, 0.9f, 0.12f);
            var tweenIn3 = new CSScaleTween(this.openGridProgressDialogNode, 1f, 0.08f);
            var tweenIn = new CSSequenceTween(new CSLeanBase[3] { tweenIn1, tweenIn2, tweenIn3 });

            var tweenDelay = new CSDelayTween(2f);

            var tweenOut1 = new CSToCanvasGroupAlphaTween(this.openGridProgressDialogNodeCg, 0.5f, 0.3f);
            tweenOut1.SetEase(LeanTweenType.easeInOutCubic);
            var tweenOut3 = new CSActiveTween(this.openGridProgressDialogNode.gameObject, false);
            var tweenOut = new CSSequenceTween(new CSLeanBase[2] { tweenOut1, tweenOut3 });

            var tweenCallback = new CSCallBackTween(() =>
            {

            });

            this.openGridProgressDialogAnim = new CSSequenceTween(new CSLeanBase[4] { tweenIn, tweenDelay, tweenOut, tweenCallback });
            this.openGridProgressDialogAnim.Play();
        }

        private void RemoveOpenGridProgressDialogAnim()
        {
            if (this.openGridProgressDialogAnim != null)
            {
                this.openGridProgressDialogAnim.Destroy();
                this.openGridProgressDialogAnim = null;
            }
        }

        /// <summary>
        /// The end pop-up shows only when none of the three dialogs is visible. It uses the same
        /// pop-in, 2 s hold and fade as the expansion dialog.
        /// </summary>
        private void ShowOpenGridAllDoneTips()
        {
            if (this.openGridDialogNode.gameObject.activeSelf) return;
            if (this.openGridProgressDialogNode.gameObject.activeSelf) return;
            if (this.openGridEndDialogNode.gameObject.activeSelf) return;

            this.RemoveOpenGridEndDialogAnim();

            ToLuaShortcut.SetSmartActive(this.openGridEndDialogNode, true);
            CustomUnityUtils.SetLocalScale(this.openGridEndDialogNode, 0f, 0f, 1f);
            this.openGridEndDialogNodeCg.alpha = 1f;

            if (this.openGridEndDialogNodeCg.GetComponent<Canvas>() == null)
            {
                var canvas = this.openGridEndDialogNodeCg.gameObject.AddComponent<Canvas>();
                canvas.overrideSorting = true;
                canvas.sortingOrder = 12;
            }
            CustomUnityUtils.SetTextAlpha(this.lblOpenGridEndDialogText, 1f);

            var tweenIn1 = new CSScaleTween(this.openGridEndDialogNode, 1.2f, 0.2f);
            var tweenIn2 = new CSScaleTween(this.openGridEndDialogNode, 0.9f, 0.12f);
            var tweenIn3 = new CSScaleTween(this.openGridEndDialogNode, 1f, 0.08f);
            var tweenIn = new CSSequenceTween(new CSLeanBase[3] { tweenIn1, tweenIn2, tweenIn3 });

            var tweenDelay = new CSDelayTween(2f);

            var tweenOut1 = new CSToCanvasGroupAlphaTween(this.openGridEndDialogNodeCg, 0.5f, 0.3f);
            tweenOut1.SetEase(LeanTweenType.easeInOutCubic);
            var tweenOut3 = new CSActiveTween(this.openGridEndDialogNode.gameObject, false);
            var tweenOut = new CSSequenceTween(new CSLeanBase[2] { tweenOut1, tweenOut3 });

            var tweenCallback = new CSCallBackTween(() =>
            {

            });

            this.openGridEndDialogAnim = new CSSequenceTween(new CSLeanBase[4] { tweenIn, tweenDelay, tweenOut, tweenCallback });
            this.openGridEndDialogAnim.Play();
        }

        private void RemoveOpenGridEndDialogAnim()
        {
            if (this.openGridEndDialogAnim != null)
            {
                this.openGridEndDialogAnim.Destroy();
                this.openGridEndDialogAnim = null;
            }
        }
        #endregion

        // 点击开启格子汇总按钮上方指示
        private void ShowOpenGridInfo()
        {
            // Opens the role strategy view for this group first, then shows either the all-done
            // pop-up or the remaining-summons pop-up depending on whether every grid is open.
            this.NotifyEvent("ShowRoleStrategyView", battlePvpProxy.groupIndex);
            if (MultiPlayerOp.Instance.IsOpenGridFull(battlePvpProxy.groupIndex))
            {
                this.ShowOpenGridAllDoneTips();
            }
            else
            {
                this.ShowOpenGridProgressTips();
            }
        }


        private void SetOpViewVisible(bool flag)
        {
            ToLuaShortcut.SetSmartActive(this.opNode, flag);
        }




        private void StopDrawQueueTimer()
        {
            if (this.drawQueueTimer != null)
            {
                TimerManager.Instance.RemoveTimer(this.drawQueueTimer);
                this.drawQueueTimer = null;
            }
        }
        /// <summary>
        /// Queue pump called by the timer added in OnShow. It leaves the head item queued when the
        /// queue is empty, sp is short with no free draw, a placement is still pending, or the head
        /// is already being drawn. Otherwise it marks the head and starts DoFetch.
        /// </summary>
        private void OnPullDrawQueue(object obj)
        {
            if (this.aryDrawQuene.Count(x => true) == 0)
            {
                return;
            }
            if (battleProxy.GetExistSp() < battleProxy.GetNextDrawSp() && battleProxy.GetFreeDrawNum() <= 0)
            {
                PrintUtils.LogColor("1银币不够，不能抽");
                return;
            }
            if (!this.isReadyPlaceHero)
            {
                return;
            }
            var item = this.aryDrawQuene.First();
            if (item.Drawing == true)
            {
                PrintUtils.LogColor("队列里有抽取中，不能抽");
                return;
            }
            item.Drawing = true;
            this.DoFetch();
        }

        /// <summary>
        /// Chooses the grid and hero for one queued draw, then starts the placement and removes the
        /// request. The grid comes from the guide or is random among available grids. The hero
        /// comes from the guide, an extra-draw config, a protection rule, or a filtered random
        /// pick, in that order, each only while heroId is still 0.
        /// </summary>
        private void DoFetch()
        {
            var groupIndex = battlePvpProxy.groupIndex;
            //随机位置
            List<int> placeGridList = battleLevelProxy.GetAvailablePlaceGrid(groupIndex);
            int grid = 0;
            if (playerBattleGuideCtrl.IsInGuiding())
            {
                grid = playerGuideCtrl.GetNextAppointGrid();
                if (grid != 0)
                {
                    PrintUtils.LogColorFormat("新手引导指定了格子[grid.{0}]", grid);
                }
            }
            if (grid == 0 && placeGridList.Count > 0)
            {
                // BaseUtils.MathRandom(0, Count − 1) picks an index into the available grid list.
                // It runs only when the guide gave no grid and at least one grid is available.
                var placeIndex = BaseUtils.MathRandom(0, placeGridList.Count - 1);
                grid = placeGridList[placeIndex];
            }

            if (grid != 0)
            {
                var heroId = 0;
                if (playerBattleGuideCtrl.IsInGuiding())
                {
                    heroId = playerGuideCtrl.GetNextAppointHero();
                    if (heroId == 0)
                    {
                        PrintUtils.LogColor("注意，新手上阵英雄指定队列已空，将随机上阵英雄");
                    }
                }

                // When the echo attribute data gives a positive num and heroPos, the hero is taken
                // from enterRoleList at the 1-based heroPos. This replaces any hero the guide
                // chose.
                var draw = battleHeroEchoAttributeCtrl.GetFreePlaceHeroExtraOldTresData(groupIndex);
                int extraNum = draw != null ? ConfigUtils.GetParamInt(draw, "num", 0) : 0;
                int heroPos = draw != null ? ConfigUtils.GetParamInt(draw, "heroPos", 0) : 0;
                if (extraNum > 0 && heroPos > 0)
                {
                    heroId = battleProxy.enterRoleList[heroPos - 1];
                }

                //判断是否需要保底保护策略。条件是：这个格子只有一个可以用了。下一个超过开格限制。这个格子没可上阵选择。
                bool protectEnterFlag = false;
                // Protection applies only with no hero chosen yet, exactly one grid left, and no
                // further grid able to open.
                if (heroId == 0 && placeGridList.Count == 1 && !MultiPlayerOp.Instance.IsNextCanOpenGrid(groupIndex))
                {
                    int starNumOldNum = 0;//除力量外的老兵数目
                    List<int> coOldStarList = new List<int>();//力量类的老兵位置
                    //查看已上阵兵团信息。查看这个格子是不是有老兵。
                    var heroDict = battleLiveHeroDataCtrl.GetGroupIndexHeroData(groupIndex);

                    int strongStarNum = DT.BattleData.data_chess_const[11].GetArrayInt()[0];//力量类型额外处理，所以去掉此列


                    foreach (var kv in heroDict)
                    {
                        int gridIndex = kv.Key;
                        BattleLiveHeroElement element = kv.Value;
                        // Counts non-strong stars with more than one hero as floor(n / 2) each,
                        // and collects grid keys whose star 1 count is exactly 1. Example: star
                        // counts {1:1, 2:3} with strongStarNum 3 add this grid to the list and 1
                        // to starNumOldNum.
                        for (int i = 1; i <= element.dicStarHeroNum.Count; i++)
                        {
                            int heroNum = element.dicStarHeroNum[i];
                            if (heroNum > 1 && i != strongStarNum)
                            {//非力量的老兵
                                starNumOldNum += (int)Math.Floor(heroNum * 0.5f);
                            }
                            else if (heroNum == 1 && i == 1)
                            {//老兵判断
                                coOldStarList.Add(gridIndex);
                            }
                        }
                    }
                    // With at most one such pair and at least one collected grid, heroId is set to
                    // one of the collected grid keys drawn at random (1-based), and the placement
                    // is flagged as protected.
                    if (starNumOldNum <= 1 && coOldStarList.Count > 0)
                    {
                        int rIndex = BaseUtils.MathRandom(1, coOldStarList.Count);
                        heroId = coOldStarList[rIndex - 1];
                        protectEnterFlag = true;
                    }
                }
                if (heroId == 0)
                {
                    var randomHeroList = CloneUtils.Copytab(battleProxy.enterRoleList);

                    // Count of draws already made by this group. The filters below apply only to
                    // the first three draws (count 0 to 2) or to exactly the third (count 2).
                    var count = battleFrameActionCtrl.dicGroupIndexDrawPlaceHeroNum[groupIndex];
                    if (count < 3)
                    {//开局前三次上阵。尽量不重复
                        // The list is walked backwards so RemoveAt does not shift unvisited
                        // entries. Roles already on the field are dropped, but the Count > 1 check
                        // always leaves at least one.
                        for (int i = randomHeroList.Count; i >= 1; i--)
                        {
                            var attr = battleProxy.GetRoleAttr(randomHeroList[i - 1]);
                            if (battleLiveHeroDataCtrl.GetHeroData(groupIndex, attr.baseData.base_id).heroCount > 0 && randomHeroList.Count > 1)
                            {
                                randomHeroList.RemoveAt(i - 1);
                            }
                        }
                    }

                    //打断剧情，指定式下阵
                    if (this.isMission1 || this.isGoldDungeon1)
                    {
                        var map = new HashSet<int>();
                        map.Add(20011);//军师
                        map.Add(20001);//武僧
                        int count1 = 0;
                        foreach (var kv1 in battleLiveHeroDataCtrl.GetGroupIndexHeroData(groupIndex))
                        {
                            BattleLiveHeroElement heroItem = kv1.Value;
                            if (map.Contains(heroItem.baseId))
                            {
                                count1 += heroItem.heroCount;
                            }
                        }

                        // Once four or more heroes of the two listed base ids are on the field,
                        // both base ids are removed from the pick list.
                        if (count1 >= 4)
                        {
                            var tempList = CloneUtils.Copytab(randomHeroList);
                            randomHeroList = new List<int>();

                            foreach (var item in tempList)
                            {
                                var attr = battleProxy.GetRoleAttr(item);
                                if (!map.Contains(attr.baseId))
                                {
                                    randomHeroList.Add(item);
                                }
                            }
                        }
                    }
                    else if (this.isMission2 || this.isGoldDungeon2)
                    {
                        var map = new HashSet<int>();
                        map.Add(20001);//武僧
                        // During the first three draws, the listed base id is excluded.
                        if (count < 3)
                        {
                            var tempList = CloneUtils.Copytab(randomHeroList);
                            randomHeroList = new List<int>();

                            foreach (var item in tempList)
                            {
                                var attr = battleProxy.GetRoleAttr(item);
                                if (!map.Contains(attr.baseId))
                                {
                                    randomHeroList.Add(item);
                                }
                            }
                        }
                    }

                    bool minimumCareerFlag = false;
                    // On the third draw only, if the field has warrior entries whose hero counts
                    // sum to 0, the pick is limited to warrior roles. The flag is cleared
                    // afterwards, so this check runs at most once per OnShow.
                    if (!minimumCareerFlag && this.isMission3MinimumWarrior && count == 2)
                    {
                        bool audaciousGeneralFlag = false;
                        int audaciousGeneralNum = 0;
                        foreach (var kv1 in battleLiveHeroDataCtrl.GetGroupIndexHeroData(groupIndex))
                        {
                            BattleLiveHeroElement heroItem = kv1.Value;
                            if (DT.HeroData.data_get_base[heroItem.baseId].career == (int)HeroEnum.Career.warrior)
                            {
                                audaciousGeneralFlag = true;
                                audaciousGeneralNum += heroItem.heroCount;
                            }
                        }

                        if (audaciousGeneralFlag && audaciousGeneralNum == 0)
                        {
                            var tempList = CloneUtils.Copytab(randomHeroList);
                            randomHeroList = new List<int>();

                            foreach (var item in tempList)
                            {
                                if (battleProxy.GetRoleAttr(item).config.career == (int)HeroEnum.Career.warrior)
                                {
                                    randomHeroList.Add(item);
                                }
                            }
                            minimumCareerFlag = true;
                        }
                        this.isMission3MinimumWarrior = false;
                    }

                    // The same one-time check for archers, skipped when the warrior rule already
                    // narrowed the list on this draw.
                    if (!minimumCareerFlag && this.isMissionMinimumArcher && count == 2)
                    {
                        bool archerFlag = false;
                        int archerNum = 0;
                        foreach (var kv1 in battleLiveHeroDataCtrl.GetGroupIndexHeroData(groupIndex))
                        {
                            BattleLiveHeroElement heroItem = kv1.Value;
                            if (DT.HeroData.data_get_base[heroItem.baseId].career == (int)HeroEnum.Career.archer)
                            {
                                archerFlag = true;
                                archerNum += heroItem.heroCount;
                            }
                        }

                        if (archerFlag && archerNum == 0)
                        {
                            var tempList = CloneUtils.Copytab(randomHeroList);
                            randomHeroList = new List<int>();

                            foreach (var item in tempList)
                            {
                                if (battleProxy.GetRoleAttr(item).config.career == (int)HeroEnum.Career.archer)
                                {
                                    randomHeroList.Add(item);
                                }
                            }
                            minimumCareerFlag = true;
                        }
                        this.isMissionMinimumArcher = false;
                    }


                    int index = BaseUtils.MathRandom(0, randomHeroList.Count - 1);
                    // The bounds check leaves heroId unchanged when the drawn index falls outside
                    // the list, for example when the filters emptied it.
                    if (randomHeroList.Count > index)
                    {
                        heroId = randomHeroList[index];
                    }
                }

                // isReadyPlaceHero stays false until OnPlaceHeroFinish reports the outcome.
                battleCtrl.PlaceHeroById(heroId, grid, BattleDefine.EnterDir.none, groupIndex, 0, protectEnterFlag);
                this.isReadyPlaceHero = false;
            }
            else
            {
                NoticeManager.Instance.FloatTipsByString(T.TI18N("暂无格子可上阵英雄"));
            }

            // The request is removed whether or not a grid was found, so an unplaceable click does
            // not block the queue.
            if (this.aryDrawQuene.Count(x => true) != 0)
            {
                this.aryDrawQuene.Dequeue();
            }
        }
        /// <summary>
        /// Rogue variant of DoFetch: it picks a grid only to confirm one exists, then lets
        /// battleRogueCtrl place a random rogue hero, and removes the queued request either way.
        /// </summary>
        private void DoRogueFetch()
        {
            var groupIndex = battlePvpProxy.groupIndex;
            List<int> placeGridList = battleLevelProxy.GetAvailablePlaceGrid(groupIndex);
            int grid = 0;
            if (grid == 0 && placeGridList.Count > 0)
            {
                var placeIndex = BaseUtils.MathRandom(0, placeGridList.Count - 1);
                grid = placeGridList[placeIndex];
            }

            if (grid != 0)
            {
                battleRogueCtrl.RandomPlaceHeroRogue();
                this.isReadyPlaceHero = false;
            }
            else
            {
                NoticeManager.Instance.FloatTipsByString(T.TI18N("暂无格子可上阵英雄"));
            }

            if (this.aryDrawQuene.Count(x => true) != 0)
            {
                this.aryDrawQuene.Dequeue();
            }
        }

        private void ShowObtainSpText(int value)
        {
        }
        /// <summary>
        /// Pulses the sp label to 1.5 times its size over 0.1 s and back to normal over 0.2 s, each
        /// with easeOutQuad. Any running pulse is destroyed first.
        /// </summary>
        private void ShowSpTextAnim()
        {
            this.RemoveSpTextAnim();
            var txtSpScaleUp = new CSScaleTween(this.lblSpTransform, 1.5f, 0.1f);
            txtSpScaleUp.SetEase(LeanTweenType.easeOutQuad);
            var txtSpScaleDown = new CSScaleTween(this.lblSpTransform, 1f, 0.2f);
            txtSpScaleDown.SetEase(LeanTweenType.easeOutQuad);
            this.spTextAnim = new CSSequenceTween(new CSLeanBase[2] { txtSpScaleUp, txtSpScaleDown });
            this.spTextAnim.Play();
        }
        private void RemoveSpTextAnim()
        {
            if (this.spTextAnim != null)
            {
                this.spTextAnim.Destroy();
                this.spTextAnim = null;
            }
        }
        private void ClearFlyingText()
        {
            this.obtainSpCreateList.Clear();
        }

        private void SetOpenGridCountNodeVisible(bool flag)
        {
            ToLuaShortcut.SetSmartActive(this.openGridCountNode, flag);
        }

        private void SetPlaceRogueEffectVisible(bool flag)
        {
            if (this.placeRogueEffect != null)
            {
                this.placeRogueEffect.SetActive(flag);
            }
        }

        /// <summary>
        /// Reuses the expansion dialog node with caller-supplied text and the same pop-in, hold and
        /// fade, without the final-grid callback. It is skipped while that node is visible, and is
        /// tracked separately in guideGridDialogAnim.
        /// </summary>
        private void ShowGuideDialogAnim(string text)
        {
            if (this.openGridDialogNode.gameObject.activeSelf) return;

            this.RemoveGuideDialogAnim();
            this.RemoveOpenGridDialogAnim();
            this.RemoveOpenGridProgressDialogAnim();

            ToLuaShortcut.SetSmartActive(this.openGridProgressDialogNode, false);

            ToLuaShortcut.SetSmartActive(this.openGridDialogNode, true);
            CustomUnityUtils.SetLocalScale(this.openGridDialogNode, 0f, 0f, 1f);
            this.openGridDialogNodeCg.alpha = 1f;

            this.lblOpenGridDialogText.text = text;
            CustomUnityUtils.SetTextAlpha(this.lblOpenGridDialogText, 1f);

            var tweenIn1 = new CSScaleTween(this.openGridDialogNode, 1.2f, 0.2f);
            var tweenIn2 = new CSScaleTween(this.openGridDialogNode, 0.9f, 0.12f);
            var tweenIn3 = new CSScaleTween(this.openGridDialogNode, 1f, 0.08f);
            var tweenIn = new CSSequenceTween(new CSLeanBase[3] { tweenIn1, tweenIn2, tweenIn3 });

            var tweenDelay = new CSDelayTween(2f);

            var tweenOut1 = new CSToCanvasGroupAlphaTween(this.openGridDialogNodeCg, 0.5f, 0.3f);
            tweenOut1.SetEase(LeanTweenType.easeInOutCubic);
            var tweenOut3 = new CSActiveTween(this.openGridDialogNode.gameObject, false);
            var tweenOut = new CSSequenceTween(new CSLeanBase[2] { tweenOut1, tweenOut3 });

            this.guideGridDialogAnim = new CSSequenceTween(new CSLeanBase[3] { tweenIn, tweenDelay, tweenOut });
            this.guideGridDialogAnim.Play();
        }

        private void RemoveGuideDialogAnim()
        {
            if (this.guideGridDialogAnim != null)
            {
                this.guideGridDialogAnim.Destroy();
                this.guideGridDialogAnim = null;
            }
        }


        private void SetSpNodeVisible(bool flag)
        {
            ToLuaShortcut.SetSmartActive(this.spNode, flag);
        }
        private void SetBuyRogueNodeVisible(bool flag)
        {
            ToLuaShortcut.SetSmartActive(this.btnBuyRogue, flag);
        }

        private void SetPlaceHeroNodeVisible(bool flag)
        {
            // The grid count node is shown and hidden together with the place button.
            ToLuaShortcut.SetSmartActive(this.btnPlace, flag);
            ToLuaShortcut.SetSmartActive(this.openGridCountNode, flag);
        }

        private void ResetOpView()
        {
            // Re-arms placement without going through OnPlaceHeroFinish, so no sp or free draw is
            // charged.
            this.isReadyPlaceHero = true;
        }

        #region 关隘



        /// <summary>
        /// Hides all four skill buttons, then fills them in order with this group's skills whose
        /// num is above 0, leaving any unused buttons hidden.
        /// </summary>
        private void UpdateRampartSkillItems()
        {
            var groupIndex = battlePvpProxy.groupIndex;
            foreach (var item in this.rampartSkillItems)
            {
                ToLuaShortcut.SetSmartActive(item.obj, false);
            }
            int index = 0;
            foreach (var temp in battlePvpProxy.dicGroupIndexRampartSkillDatas[groupIndex])
            {
                if (temp.num > 0)
                {
                    RampartSkillItem item = this.rampartSkillItems[index];
                    var defenseInfo = DT.DefenseData.data_get_defense_base[temp.defenseId];
                    ToLuaShortcut.SetClick(item.button, this.OnRampartSkillItemClicked, temp);
                    this.SetSprite(item.imgIcon, string.Format("Textures/Icon/Single/battle_prop_icon/{0}.png", defenseInfo.defense_skill_icon));
                    if (temp.coolingTime > 0)
                    {
                        // The mask fill is the remaining share of the cooldown, and the label
                        // shows whole seconds rounded up. Example: coolingTime 4500 of
                        // needCoolingTime 10000 gives a fill of 0.45 and a label of 5. The label
                        // shows only at 60 s or less, and during cooldown the button shows only if
                        // num is below 999.
                        item.imgMask.fillAmount = temp.coolingTime * 1f / temp.needCoolingTime;
                        ToLuaShortcut.SetSmartActive(item.imgMask, true);
                        var timeSecondCeil = (int)Math.Ceiling(temp.coolingTime / 1000f);
                        item.lblCoolingTime.text = timeSecondCeil.ToString();
                        ToLuaShortcut.SetSmartActive(item.lblCoolingTime, timeSecondCeil <= 60);
                        ToLuaShortcut.SetSmartActive(item.obj, temp.num < 999);
                    }
                    else
                    {
                        ToLuaShortcut.SetSmartActive(item.imgMask, false);
                        ToLuaShortcut.SetSmartActive(item.lblCoolingTime, false);
                        ToLuaShortcut.SetSmartActive(item.obj, true);
                    }
                    index++;
                }
            }

        }

        /// <summary>
        /// Sorts a group's skills by quality, then places up to six icons on an arc whose layout
        /// depends on whether the count is odd or even. It then positions the panel above the
        /// group's strategy entity on screen and shows it. Icons are cloned on first use and reused
        /// afterwards.
        /// </summary>
        private void PlayoneRampartActiveItemAnimate(int groupIndex, List<RampartAllSkill> rampartSkillData, int count = 0)
        {
            // 根据品质排序
            int Sorter(RampartAllSkill w, RampartAllSkill x)
            {
                var info1 = DT.DefenseData.data_get_defense_base[w.defenseId];
                var info2 = DT.DefenseData.data_get_defense_base[x.defenseId];
                return AlgoUtils.SortLessThan(info1.quality, info2.quality);
            }
            // List.Sort reorders the caller's list in place, so the proxy's stored list keeps the
            // sorted order.
            rampartSkillData.Sort(Sorter);
            var node = this.rampartMoveNode.Find("active_show_node" + groupIndex);
            ToLuaShortcut.SetSmartActive(node, false);

            var nodeItem = node.Find("item_node");

            if (!this.dicGroupIndexRampartActiveEffectLoader.ContainsKey(groupIndex))
            {
                this.dicGroupIndexRampartActiveEffectLoader[groupIndex] = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam()
                {
                    effectId = 410541,
                    parent = node.Find("effect_node"),
                    position = new Vector3(0, -36, 0),
                    sortingOrder = 12,
                });
            }

            if (!this.rampartActiveShowItems.ContainsKey(groupIndex))
            {
                this.rampartActiveShowItems[groupIndex] = new Dictionary<int, RampartActiveItem>();
            }
            GameObject templateObj = node.Find("item_template").gameObject;
            int count1 = rampartSkillData.Count;
            // Even counts use layout 0 and odd counts layout 1. Each Vector3 holds the x and y of
            // a slot and its z rotation in degrees. In cooperate mode the rotation is offset by
            // +90 for group 1 and −90 otherwise.
            var row = rampartSkillData.Count % 2;
            var leftIndex = 1;
            var rightIndex = count1;
            bool isCooperate = battleProxy.IsCooperate();

            int deltaRotate = 0;
            if (isCooperate)
            {
                deltaRotate = groupIndex == 1 ? 90 : -90;
            }


            for (int i = count1; i >= 1; i--)
            {
                RampartActiveItem item;
                if (!this.rampartActiveShowItems[groupIndex].TryGetValue(i, out item))
                {
                    item = new RampartActiveItem();
                    item.obj = GameObject.Instantiate(templateObj);
                }
                item.transform = item.obj.transform;
                RectTransform rect = nodeItem.Find("items/item" + i) as RectTransform;
                var pos = rampartSkillPos[row][i - 1];
                CustomUnityUtils.SetAnchoredPosition(rect, pos[0], pos[1]);
                var rotate = pos[2] + deltaRotate;
                CustomUnityUtils.SetLocalEulerAngles(rect, 0, 0, rotate);
                item.transform.SetParentNormalized(rect);
                CustomUnityUtils.SetLocalScale(item.transform, 0.56f, 0.56f, 1f);
                item.imgBg = CustomUnityUtils.GetNodeImageComponent(item.transform, "imgBg");
                item.imgIcon = CustomUnityUtils.GetNodeImageComponent(item.transform, "imgIcon");
                RampartAllSkill weaponData = null;
                // Slots with x of 0 or more take skills from the high end of the sorted list, and
                // slots with negative x take from the low end. Example with 3 skills: slot 3 (x
                // −84.5) gets the first skill, slot 2 (x 84.5) the third, and the centre slot 1 (x
                // 0) the second.
                if (pos[0] >= 0)
                {
                    weaponData = rampartSkillData[rightIndex - 1];
                    rightIndex--;
                }
                else
                {
                    weaponData = rampartSkillData[leftIndex - 1];
                    leftIndex++;
                }
                if (weaponData != null)
                {
                    ToLuaShortcut.SetSmartActive(item.obj, true);
                    var info = DT.DefenseData.data_get_defense_base[weaponData.defenseId];
                    ToLuaShortcut.SetSpriteSameAtlas(item.imgBg, "defense_quality_" + info.quality, true);
                    this.SetSprite(item.imgIcon, string.Format("Textures/Icon/Single/defense_icon/{0}.png", info.skill_icon), null);
                    this.rampartActiveShowItems[groupIndex][i] = item;
                }
            }
            // Slots past the current count, up to 6, are hidden but kept for reuse.
            for (int i = count1 + 1; i <= 6; i++)
            {
                RampartActiveItem item;
                if (this.rampartActiveShowItems[groupIndex].TryGetValue(i, out item))
                {
                    ToLuaShortcut.SetSmartActive(item.obj, false);
                }
            }

            // Converts the strategy entity's world position to a local point in rampartNode
            // through the entity and UI cameras. In normal mode, group 1 sits 80 above it, and
            // other groups sit 2380 above it with the items turned 180°. In cooperate mode, the
            // panel is shifted 30 sideways and the items are turned ±90°.
            var entity = battleChessProxy.GetRoleStrategyEntity(groupIndex);
            var screenSpace = BattleDefine.entityCamera.WorldToScreenPoint(entity.GetRenderPos());
            RectTransformUtility.ScreenPointToLocalPointInRectangle(this.rampartNode, screenSpace, CameraUtils.GetUICamera(), out var pos1);
            if (!battleProxy.IsCooperate())
            {
                if (groupIndex == 1)
                {
                    CustomUnityUtils.SetLocalPosition(node, pos1.x, pos1.y + 80, 0);
                    CustomUnityUtils.SetLocalEulerAngles(nodeItem, 0, 0, 0);
                }
                else
                {
                    CustomUnityUtils.SetLocalPosition(node, pos1.x, pos1.y + 2380, 0);
                    CustomUnityUtils.SetLocalEulerAngles(nodeItem, 0, 0, 180);
                }
            }
            else
            {
                if (groupIndex == 1)
                {
                    CustomUnityUtils.SetLocalPosition(node, pos1.x + 30, pos1.y + 80, 0);
                    CustomUnityUtils.SetLocalEulerAngles(nodeItem, 0, 0, -90);
                }
                else
                {
                    CustomUnityUtils.SetLocalPosition(node, pos1.x - 30, pos1.y + 80, 0);
                    CustomUnityUtils.SetLocalEulerAngles(nodeItem, 0, 0, 90);
                }
            }

            ToLuaShortcut.SetSmartActive(node, true);
        }
        /// <summary>
        /// Counts the groups that have rampart skills and then lays out a panel for each of them.
        /// Groups with an empty list get no panel.
        /// </summary>
        private void PlayRampartActiveItemAnimate()
        {
            var count = 0;
            foreach (var kv in battlePvpProxy.dicGroupIndexRampartAllSkillDatas)
            {
                if (kv.Value.Count > 0)
                {
                    count++;
                }
            }
            foreach (var kv in battlePvpProxy.dicGroupIndexRampartAllSkillDatas)
            {
                var groupIndex = kv.Key;
                var rampartSkillData = kv.Value;
                if (rampartSkillData.Count > 0)
                {
                    this.PlayoneRampartActiveItemAnimate(groupIndex, rampartSkillData, count);
                }
            }
        }
        /// <summary>
        /// Rejects use when no charges remain or the skill is cooling down. Otherwise it sends a
        /// use-strategy frame action for this player's group and records the action for the report.
        /// </summary>
        private void OnRampartSkillItemClicked(RampartSkillInfo rampartSkillData)
        {
            if (rampartSkillData.num <= 0)
            {
                NoticeManager.Instance.FloatTipsByString(T.TI18N("使用次数不足"));
                return;
            }
            if (rampartSkillData.coolingTime > 0)
            {
                NoticeManager.Instance.FloatTipsByString(T.TI18N("技能冷却中"));
                return;
            }

            var frameActionData = BattleFrameActionData.GetUseStrategy(rampartSkillData.defenseId, battlePvpProxy.groupIndex);
            battlePvpProxy.SendMyHeroOp(frameActionData);
            battleReportCtrl.BuildReportRobotData(BattleDefine.RobotReportActionType.defense
            , rampartSkillData.defenseId, BattleDefine.RobotReportDataType[1]);
        }

        /// <summary>
        /// The dictionary is created before the fast-forward check, so PlayRampartUIEffectAction
        /// and HideRampartUIEffect still find it after an effect is skipped.
        /// </summary>
        private void ShowRampartUIEffect(int effectId, Vector3 position, bool isMiddle, int groupIndex, bool isTop)
        {
            if (this.rampartSkillEffectLoaderList == null)
            {
                this.rampartSkillEffectLoaderList = new Dictionary<string, UIEffectLoader>();
            }
            if (battlePvpProxy.isFastForward)
            {
                //极速模式下不显示特效
                return;
            }
            // Keys join the effect id and group index as text. Example: effect 12 in group 3 gives
            // "123"; group 0 keeps just "12".
            string effectLoaderKey = effectId.ToString();
            if (groupIndex != 0)
            {
                effectLoaderKey = effectId.ToString() + groupIndex.ToString();
            }

            if (!this.rampartSkillEffectLoaderList.ContainsKey(effectLoaderKey))
            {
                // isTop overrides isMiddle: top node first, then the move node for middle,
                // otherwise the bottom node.
                Transform parent = isMiddle ? this.rampartMoveNode : this.rampartBottomNode;
                if (isTop)
                {
                    parent = this.rampartTopNode;
                }
                this.rampartSkillEffectLoaderList[effectLoaderKey] = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam()
                {
                    effectId = effectId,
                    parent = parent,
                    position = position,
                    sortingOrder = 12,
                });
            }
            else
            {
                // An existing loader is switched off and on, which reactivates the same effect
                // instead of building a second one.
                this.rampartSkillEffectLoaderList[effectLoaderKey].SetActive(false);
                this.rampartSkillEffectLoaderList[effectLoaderKey].SetActive(true);
            }
        }

        /// <summary>
        /// Plays the named animation, or "hide" when none is given, on the effect's texiao
        /// animator, then schedules HideRampartUIEffect. A key with a hide already pending gets no
        /// second timer. A loader missing or not yet loaded still gets the timer.
        /// </summary>
        private void PlayRampartUIEffectAction(int effectId, string animName, int delayHideTime, int groupIndex)
        {
            string effectLoaderKey = effectId.ToString();
            if (groupIndex != 0)
            {
                effectLoaderKey = effectId.ToString() + groupIndex.ToString();
            }

            if (this.rampartSkillEffectLoaderList.TryGetValue(effectLoaderKey, out var loader)
                && !BaseUtils.IsUnityNull(loader.effectObject))
            {
                var animator = CustomUnityUtils.GetNodeAnimatorComponent(loader.effectObject.transform, "texiao");

                if (animator != null)
                {
                    animName = string.IsNullOrEmpty(animName) ? "hide" : animName;
                    delayHideTime = delayHideTime == 0 ? 1 : delayHideTime;
                    animator.Play(animName);
                }


                if (this.playHideAnimatorTimerTab == null)
                {
                    this.playHideAnimatorTimerTab = new Dictionary<string, TimerAction>();
                }

                if (!this.playHideAnimatorTimerTab.ContainsKey(effectLoaderKey))
                {
                    this.playHideAnimatorTimerTab[effectLoaderKey] = TimerManager.Instance.AddTimer(1, delayHideTime, (obj) =>
                    {
                        this.HideRampartUIEffect(effectId, groupIndex);
                    });
                }
            }
            else
            {
                if (this.playHideAnimatorTimerTab == null)
                {
                    this.playHideAnimatorTimerTab = new Dictionary<string, TimerAction>();
                }

                if (!this.playHideAnimatorTimerTab.ContainsKey(effectLoaderKey))
                {
                    delayHideTime = delayHideTime == 0 ? 1 : delayHideTime;
                    this.playHideAnimatorTimerTab[effectLoaderKey] = TimerManager.Instance.AddTimer(1, delayHideTime, (obj) =>
                    {
                        this.HideRampartUIEffect(effectId, groupIndex);
                    });
                }
            }
        }
        /// <summary>
        /// Deletes the loader for the key and cancels its hide timer, so a manual hide and the
        /// timer's own call leave the same state, and a repeated call does nothing.
        /// </summary>
        private void HideRampartUIEffect(int effectId, int groupIndex)
        {
            string effectLoaderKey = effectId.ToString();
            if (groupIndex != 0)
            {
                effectLoaderKey = effectId.ToString() + groupIndex.ToString();
            }

            if (this.rampartSkillEffectLoaderList != null && this.rampartSkillEffectLoaderList.ContainsKey(effectLoaderKey))
            {
                this.rampartSkillEffectLoaderList[effectLoaderKey].DeleteMe();
                this.rampartSkillEffectLoaderList.Remove(effectLoaderKey);
            }

            if (this.playHideAnimatorTimerTab != null && this.playHideAnimatorTimerTab.ContainsKey(effectLoaderKey))
            {
                TimerManager.Instance.RemoveTimer(this.playHideAnimatorTimerTab[effectLoaderKey]);
                this.playHideAnimatorTimerTab.Remove(effectLoaderKey);
            }
        }
        #endregion
        #region 天将技能

        /// <summary>
        /// Shows the mount button for the first mount skill with charges in this player's group,
        /// wiring the click to that entry. The button is hidden when none has charges.
        /// </summary>
        private void UpdateMountNode()
        {
            var skillDatas = battlePvpProxy.dicGroupIndexMountSkillDatas[battlePvpProxy.groupIndex];
            GroupIndexMountSkillInfo mountSkillInfo = null;
            foreach (var temp in skillDatas)
            {
                if (temp.num > 0)
                {
                    mountSkillInfo = temp;
                    break;
                }
            }
            if (mountSkillInfo != null)
            {
                var mountConfig = DT.SkinData.data_get_mount[mountSkillInfo.id];
                this.SetSprite(imgMountSkill, string.Format("Textures/Icon/Single/battle_mount_icon/{0}.png", mountConfig.skill_icon));
                ToLuaShortcut.SetClick(btnMountSkill, this.OnMountSkillClicked, mountSkillInfo);
                ToLuaShortcut.SetSmartActive(this.btnMountSkill, true);
            }
            else
            {
                ToLuaShortcut.SetSmartActive(this.btnMountSkill, false);
            }
        }

        private void OnMountSkillClicked(GroupIndexMountSkillInfo data)
        {
            // Only the charge count is checked here; the use-mount frame action is then sent and
            // recorded for the report.
            if (data.num <= 0)
            {
                NoticeManager.Instance.FloatTipsByString(T.TI18N("使用次数不足"));
                return;
            }
            var mountId = data.id;
            var frameActionData = BattleFrameActionData.GetUseMount(battlePvpProxy.groupIndex, mountId);
            battlePvpProxy.SendMyHeroOp(frameActionData);
            battleReportCtrl.BuildReportRobotData(BattleDefine.RobotReportActionType.mount
            , mountId, BattleDefine.RobotReportDataType[1]);
        }
        private void OnUseMountSkillSuccess(int mountId, int groupIndex)
        {
            // For this player's own use, the button hides at once and a timer calls
            // UpdateMountNode later to restore it from the updated charges. Any earlier such timer
            // is removed first.
            if (battlePvpProxy.IsMe(groupIndex))
            {
                if (this.playMountSkillAniTimer != null)
                {
                    TimerManager.Instance.RemoveTimer(this.playMountSkillAniTimer);
                    this.playMountSkillAniTimer = null;
                }
                ToLuaShortcut.SetSmartActive(this.btnMountSkill, false);
                this.playMountSkillAniTimer = TimerManager.Instance.AddTimer(1, 1, (obj) =>
                 {
                     this.UpdateMountNode();
                 });
            }
            var mountConfig = DT.SkinData.data_get_mount[mountId];

            // Each use tears down the previous effect, spine and tween for that side, then builds
            // a new banner that a 1 s delay tween hides again.
            if (groupIndex == 1)
            {
                if (this.leftMountEffectLoader != null)
                {
                    leftMountEffectLoader.DeleteMe();
                    leftMountEffectLoader = null;
                }
                if (this.leftMountSpineLoader != null)
                {
                    this.leftMountSpineLoader.DeleteMe();
                    this.leftMountSpineLoader = null;
                }
                if (this.leftMountAnimation != null)
                {
                    this.leftMountAnimation.Destroy();
                    this.leftMountAnimation = null;
                }
                this.leftMountEffectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam()
                {
                    effectId = mountConfig.shout_effect_id,
                    parent = this.leftMountReleaseBgNode,
                    sortingOrder = 10,
                });
                this.leftMountSpineLoader = UIUtils.CreateSpineTposeLoader(new CreateSpineTposeLoaderParam()
                {
                    spineId = mountConfig.ui_skin_id,
                    parent = this.leftMountReleaseSpineNode,
                    defaultActionName = "stand_loop",
                    isFlip = true,
                });
                this.SetSprite(imgLeftMountReleaseName, string.Format("Textures/Icon/Single/battle_mount_icon/{0}.png", mountId), null, true);
                ToLuaShortcut.SetSmartActive(this.leftMountReleaseTips, true);
                CSDelayTween tween1 = new CSDelayTween(1f);
                CSCallBackTween tween2 = new CSCallBackTween(() =>
                {
                    ToLuaShortcut.SetSmartActive(this.leftMountReleaseTips, false);
                });
                this.leftMountAnimation = new CSSequenceTween(new CSLeanBase[]
                {
                         tween1,tween2
                });
                this.leftMountAnimation.Play();
            }
            else
            {
                if (this.rightMountEffectLoader != null)
                {
                    rightMountEffectLoader.DeleteMe();
                    rightMountEffectLoader = null;
                }
                if (this.rightMountSpineLoader != null)
                {
                    this.rightMountSpineLoader.DeleteMe();
                    this.rightMountSpineLoader = null;
                }
                if (this.rightMountAnimation != null)
                {
                    this.rightMountAnimation.Destroy();
                    this.rightMountAnimation = null;
                }
                this.rightMountEffectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam()
                {
                    effectId = mountConfig.shout_effect_id,
                    parent = this.rightMountReleaseBgNode,
                    sortingOrder = 10,
                });
                this.rightMountSpineLoader = UIUtils.CreateSpineTposeLoader(new CreateSpineTposeLoaderParam()
                {
                    spineId = mountConfig.ui_skin_id,
                    parent = this.rightMountReleaseSpineNode,
                    defaultActionName = "stand_loop",
                    isFlip = true,
                });
                this.SetSprite(imgRightMountReleaseName, string.Format("Textures/Icon/Single/battle_mount_icon/{0}.png", mountId), null, true);
                ToLuaShortcut.SetSmartActive(this.rightMountReleaseTips, true);
                CSDelayTween tween1 = new CSDelayTween(1f);
                CSCallBackTween tween2 = new CSCallBackTween(() =>
                {
                    ToLuaShortcut.SetSmartActive(this.rightMountReleaseTips, false);
                });
                this.rightMountAnimation = new CSSequenceTween(new CSLeanBase[]
                {
                         tween1,tween2
                });
                this.rightMountAnimation.Play();
            }
            // Sound id 0 plays nothing. Id 1436 always plays through Play. Any other id plays
            // through PlaySkill only when battlePvpProxy.IsPlaySound allows it for the group.
            if (mountConfig.shout_sound_id != 0)
            {
                if (mountConfig.shout_sound_id == 1436)
                {
                    CSSoundManager.Instance.Play(mountConfig.shout_sound_id, false);
                }
                else
                {
                    if (battlePvpProxy.IsPlaySound(groupIndex, mountConfig.shout_sound_id))
                    {
                        CSSoundManager.Instance.PlaySkill(mountConfig.shout_sound_id);
                    }
                }

            }
        }
        #endregion


    }
}
