/*
 * Runs the battle HUD for single-player week challenge battles. OnCacheObject must run first,
 * because every other method uses the node references and baseline positions it stores. OnShow
 * then fills the buff and totem panels. After that, bound battle events and repeated UpdateLogic
 * calls keep the boss bars, timer, score and damage current. When OnShow finds that the battle is
 * not a week challenge, it hides the root node and leaves isWeekChallenge false, and most handlers
 * then return at once. The boss entity, shown score and bar count persist across calls and are
 * reset by OnShow and OnHide.
 */
using System;
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.UI;
using Game.Logic;
using static Game.BussinessData.DT;
using Game.BussinessData;

namespace Game.Bussiness
{
    /// <summary>
    /// Holds the material list, the two effect loaders, the animator, the animation and the two
    /// step nodes for one step effect.
    /// </summary>
    public class StepEffectItem
    {
        public List<Material> sharedMaterials;
        public UIEffectLoader effectLoader;
        public UIEffectLoader explodeEffectLoader;
        public Animator animator;
        public CSLeanBase anim;
        public Transform greyStepNode;
        public Transform stepNode;
    }

    /// <summary>
    /// Holds the widgets of one of the three buff icons and the level event it shows. eventDesc is
    /// the text ShowBuffItemTips puts in the tips panel. effectLoader is created the first time
    /// ShowBuffItemsAnim reveals the item and reused after that.
    /// </summary>
    public class GuildChallengeBuffItem
    {
        public RectTransform transform;
        public GameObject obj;
        public CanvasGroup canvasGroup;
        public Image imgIcon;
        public Button button;
        public UIEffectLoader effectLoader;
        public LevelEventInfo eventConfig;
        public string eventDesc;
    }

    /// <summary>
    /// Holds the widgets of one of the two totem slots filled by UpdateTotemItems. imgRepeat is
    /// shown when the slot's extra argument has val 1.
    /// </summary>
    public class GuildChallengeTotemItem
    {
        public RectTransform transform;
        public GameObject obj;
        public Image imgIcon;
        public Text lblName;
        public Text lblDesc;
        public Transform imgRepeat;
    }

    public class BattleWeekChallengeView : BattleBaseSingleViewExtend
    {
        private Button btnSpeedup;
        private Image imgSpeedup;
        private Text lblSpeedup;
        private RectTransform weekChallengeNode;
        private RectTransform topNode;
        private RectTransform bossNode;
        private RectTransform scoreNode;
        private RectTransform scoreEffectNode;

        private bool isWeekChallenge = false;

        private Button btnPause;
        private Text lblTime;
        private Text lblProgress;
        private Text lblScore;

        /// <summary>
        /// Round length in milliseconds: RefreshRoundCountDown subtracts the elapsed time from it
        /// and divides by 1000 to get seconds.
        /// </summary>
        private int maxTime = 340000;

        private Slider sliProgress1;
        private Slider sliProgress2;
        /// <summary>
        /// Bar count from the previous UpdateLogic pass. A change in this value is what triggers
        /// the slider sibling reorder.
        /// </summary>
        private int lifebarNum = 0;

        private UIEffectLoader speedUpLoader = null;

        private RectTransform gateNode;
        private Text lblGate;

        private RectTransform buffNode;
        private RectTransform totemNode;
        private RectTransform monsterSpeedUpTipsNode;

        private RectTransform imgScore;

        private RectTransform lblRepalceTips;

        /// <summary>
        /// Anchored positions read once in OnCacheObject. UpdateTopNodesPos always offsets from
        /// these, so repeated calls never add up their shifts.
        /// </summary>
        private Vector2 gateNodePos;
        private Vector2 buffNodePos;
        private Vector2 monsterSpeedUpTipsNodePos;
        
        private Int32[] dicStepEffectId = { 410448, 410447, 410446, 410445, 410444, 410424 };
        private Int32[] dicStepExplodeEffectId = { 0, 410425, 410426, 410427, 410428, 410429 };

        private Button btnTotem;

        private RectTransform buffTipsNode;
        private Text lblBuffTipsText;
        private Button btnCloseBuffTips;

        private RectTransform countNode;
        private Text lblCount;
        private Text lblCountText;
        private Text lblDmg;


        private List<GuildChallengeBuffItem> aryBuffItems;
        private List<GuildChallengeTotemItem> totemItems;

        /// <summary>
        /// Score shown in lblScore; only UpdateWeekChallengeScore changes it after OnShow resets it
        /// to 0.
        /// </summary>
        private int showScore;
        private int step;
        private int score;

        private CSLeanBase scoreChangeAnimation;
        private CSLeanBase buffItemAnimation;
        private CSLeanBase changeScoreAnimation;

        /// <summary>
        /// Set by OnCreateWeekChallengeBoss and cleared in OnHide. UpdateLogic skips the health
        /// bars while it is null or no longer valid.
        /// </summary>
        private BattleNpcEntity bossEntity;
        private float[][] dicBuffNumItemPosData;

        public BattleWeekChallengeView(BaseView baseView) : base(baseView)
        {
            // X positions for the buff icons, indexed by how many icons are shown. Row 2 places
            // two icons at -30.5 and 30.5, row 3 places three at -61, 0 and 61, and rows 0 and 1
            // put everything at 0.
            dicBuffNumItemPosData = new float[][]
            {
                new float[]{0, 0, 0},
                new float[]{0, 0, 0},
                new float[]{-30.5f, 30.5f, 0},
                new float[]{-61, 0, 61}
            };
        }

        protected override void __delete()
        {
            // Releases the tweens and effect loaders this view created. The buff items themselves
            // remain; only their loaders are deleted and set to null, so a later reveal builds new
            // ones.
            base.__delete();
            //删除buffItem上的动画，因为buffItem是公用的，所以可能会直接切掉，会导致删除旧的动画
            if (buffItemAnimation != null)
            {
                buffItemAnimation.Destroy();
                buffItemAnimation = null;
            }
            //Buff图标动画在外边移动，但进度条会改变transform，导致动画移动的不是同一个，所以得额外删除
            for (int i = 0; i < aryBuffItems.Count; i++)
            {
                GuildChallengeBuffItem eachItem = aryBuffItems[i];
                if (eachItem.effectLoader != null)
                {
                    eachItem.effectLoader.DeleteMe();
                    eachItem.effectLoader = null;
                }
            }

            if (scoreChangeAnimation!= null)
            {
                scoreChangeAnimation.Destroy();
                scoreChangeAnimation = null;
            }

            if(changeScoreAnimation != null)
            {
                changeScoreAnimation.Destroy();
                changeScoreAnimation = null;
            }
        }

        /// <summary>
        /// Finds every node once by path under the week challenge root and keeps the references.
        /// Buff items come from children item1 to item3 and totem items from item1 to item2, added
        /// to their lists in that order.
        /// </summary>
        public override void OnCacheObject()
        {
            //相关节点
            weekChallengeNode = this.FindRectTransform("battle_base_node/type_node/week_challenge_node");
            topNode = (RectTransform)weekChallengeNode.Find("top");

            bossNode = this.FindRectTransform(topNode, "boss_node");
            this.sliProgress1 = CustomUnityUtils.GetNodeSliderComponent(bossNode, "sli_progress1");
            this.sliProgress2 = CustomUnityUtils.GetNodeSliderComponent(bossNode, "sli_progress2");
            this.lblProgress = CustomUnityUtils.FindTextComponent(bossNode, "lbl_progress");

            gateNode = (RectTransform)topNode.Find("gate_node");
            lblGate = CustomUnityUtils.FindTextComponent(gateNode, "lbl_gate");

            buffNode = (RectTransform)topNode.Find("buff_node");
            aryBuffItems = new List<GuildChallengeBuffItem>();
            for(int i = 1; i <= 3; i++)
            {
                GuildChallengeBuffItem newItem = new GuildChallengeBuffItem();
                newItem.transform = (RectTransform)buffNode.Find("item" + i);
                newItem.obj = newItem.transform.gameObject;
                newItem.canvasGroup = newItem.transform.GetComponent<CanvasGroup>();
                newItem.imgIcon = CustomUnityUtils.GetNodeImageComponent(newItem.transform, "img_icon");
                newItem.button = CustomUnityUtils.GetButtonComponent(newItem.transform);
                // The index is read before Add, so the buttons get 0, 1 and 2. These match the
                // positions in aryBuffItems that ShowBuffItemTips reads.
                int index = aryBuffItems.Count; 
                newItem.button.SetClick(this.ShowBuffItemTips, index);
                aryBuffItems.Add(newItem);
            }

            monsterSpeedUpTipsNode = (RectTransform)topNode.Find("monster_speed_up_tips_node");

            btnPause = CustomUnityUtils.GetNodeButtonComponent(topNode, "btn_pause");
            lblTime = CustomUnityUtils.FindTextComponent(topNode, "btn_pause/lbl_time");
            btnSpeedup = CustomUnityUtils.GetNodeButtonComponent(topNode, "btn_speedup");
            imgSpeedup = CustomUnityUtils.GetNodeImageComponent(this.topNode, "btn_speedup/bg");
            lblSpeedup = CustomUnityUtils.FindTextComponent(topNode, "btn_speedup/lbl_text");
            scoreNode = this.FindRectTransform(topNode, "score_node");
            btnTotem = CustomUnityUtils.GetNodeButtonComponent(topNode, "btn_totem");

            buffTipsNode = (RectTransform)weekChallengeNode.transform.Find("buff_tips_node");
            lblBuffTipsText = CustomUnityUtils.FindTextComponent(buffTipsNode, "content/text");
            btnCloseBuffTips = CustomUnityUtils.GetNodeButtonComponent(buffTipsNode, "btn_close");

            countNode = (RectTransform)weekChallengeNode.transform.Find("count_node");
            lblDmg = CustomUnityUtils.FindTextComponent(countNode, "lbl_dmg");
            lblScore = CustomUnityUtils.FindTextComponent(countNode, "lbl_score");
            imgScore = (RectTransform)countNode.Find("lbl_score/img_fire");

            totemNode = (RectTransform)weekChallengeNode.transform.Find("totem_node");
            totemItems = new List<GuildChallengeTotemItem>();
            for(int i = 1; i <= 2; i ++)
            {
                GuildChallengeTotemItem newItem = new GuildChallengeTotemItem();
                newItem.transform = (RectTransform)totemNode.Find("item" + i);
                newItem.obj = newItem.transform.gameObject;
                newItem.imgIcon = CustomUnityUtils.GetNodeImageComponent(newItem.transform, "img_icon");
                newItem.lblName = CustomUnityUtils.FindTextComponent(newItem.transform, "lbl_name");
                newItem.lblDesc = CustomUnityUtils.FindTextComponent(newItem.transform, "lbl_desc");
                newItem.imgRepeat = newItem.transform.Find("img_repeat");
                totemItems.Add(newItem);
            }

            lblRepalceTips = (RectTransform)totemNode.Find("lbl_replace_tips");

            // Baselines for UpdateTopNodesPos, captured after the nodes are found and before any
            // offset is applied.
            gateNodePos = this.gateNode.anchoredPosition;
            buffNodePos = this.buffNode.anchoredPosition;
            monsterSpeedUpTipsNodePos = this.monsterSpeedUpTipsNode.anchoredPosition;
        }
 
        public override void OnCreate()
        {
        }

        public override void OnBindListener()
        {
            btnCloseBuffTips.SetClick(this.OnCloseBuffTipsClicked);
            btnPause.SetClick(this.OnPauseClicked);
            btnSpeedup.SetClick(this.OnSpeedUpClicked);
            btnTotem.SetClick(this.OnTotemClicked);
            totemNode.GetComponent<Button>().SetClick(this.CloseTotemNode);
        }

        public override void OnBindEvent()//需要绑定Lua和BaseView的监听事件，需要自己处理绑定的问题
        {
            this.BindEvent<Int32, Int32>(this.RefreshGate);
            this.BindEvent(this.RefreshLife);
            this.BindEvent<Int32>(this.RefreshRoundCountDown);
            this.BindEvent<BattleNpcEntity>(this.OnCreateWeekChallengeBoss);
            this.BindEvent<Boolean, Int64>(this.UpdateMonsterSpeedUpTipsNode);
            this.BindEvent<Vector3, Int32>(this.UpdateWeekChallengeTotem);
            this.BindEvent<Int32, Int32>(this.UpdateWeekChallengeScore);
        }

        public override void OnShow(System.Object args)
        {
            // For a battle that is not a week challenge, the root stays hidden and isWeekChallenge
            // stays false, so the gated handlers and UpdateLogic do nothing.
            isWeekChallenge = BaseViewExtend.battleProxy.IsSingleWeekChallenge();
            if (!isWeekChallenge)
            {
                weekChallengeNode.transform.SetSmartActive(false);
                return;
            }
            MultiPlayer.Instance.SetCurrentSideGroupIndex(BaseViewExtend.battlePvpProxy.groupIndex);
            //初始化
            lifebarNum = 0;
            showScore = 0;
            lblDmg.text = "0";
            lblScore.text = "0";
            UpdateBuffItems();
            UpdateTotemItems();
            btnSpeedup.SetSmartActive(false);

            score = 0;
            step = 0;
            lifebarNum = 0;

            // Puts the two health sliders in a known sibling order; UpdateLogic swaps them later
            // as bars run out.
            sliProgress2.transform.SetSiblingIndex(1);

            // The boss bar and buff row stay hidden until OnCreateWeekChallengeBoss and the first
            // gate show them. UpdateTopNodesPos runs after both are hidden, so the other nodes are
            // offset for that state.
            bossNode.SetSmartActive(false);
            buffNode.SetSmartActive(false);

            UpdateTopNodesPos();
            weekChallengeNode.SetSmartActive(true);

        }

        public override void OnHide()
        {
            if (!isWeekChallenge)
                return;
            // Resets speed-up and drops the boss reference, so UpdateLogic stops reading a boss
            // from a finished battle.
            OnResetSpeedUp();
            this.isWeekChallenge = false;
            this.bossEntity = null;
        }

        private void RefreshGate(Int32 gateId, Int32 settleGateId)
        {
            if (!isWeekChallenge)
                return;
            // Only gate 1 with settle gate 1 passes this check. The buff row is therefore revealed
            // and animated once, when the first wave starts, and later gates leave it alone.
            if(gateId == 1 && settleGateId == 1)
            {
                this.ShowBuffItemsAnim();
                this.buffNode.SetSmartActive(true);
                UpdateTopNodesPos();
            }
        }

        private void RefreshLife()
        {
            if (!isWeekChallenge)
                return;
            NotifyEvent("SetMainLife");
        }

        private void RefreshRoundCountDown(Int32 secTime)
        {
            if (!isWeekChallenge)
                return;
            // secTime is not read; the countdown comes from the lock-step clock. With maxTime
            // 340000 and 100000 accumulated, 240000 remain, shown as 240 seconds.
            var accumulatedTime = BaseViewExtend.battleLockStepCtrl.GetAccumulatedTime();
            var countDown = maxTime - accumulatedTime;
            var secondTime = countDown / 1000;
            lblTime.text = TimeTools.GetBattleMinuteSecondTime(secondTime);
            // Shows the current settle gate over the level's maximum settle gate.
            lblGate.text = string.Format(T.TI18N("波次：{0}/{1}"), BaseViewExtend.battlePvpProxy.settleGateId, BaseViewExtend.battleLevelProxy.maxSettleGateId);
        }

        /// <summary>
        /// Refreshes the boss health bars and the damage label. The boss HP is split into 100 bars
        /// of maxHp / 100 each. The two sliders alternate: one holds the partial front bar and the
        /// other a full bar behind it.
        /// </summary>
        public void UpdateLogic(Int32 delta)
        {
            if (!isWeekChallenge)
                return;
            //计算最大生命条
            if (bossEntity != null && bossEntity.isValid)
            {
                var currentHp = bossEntity.GetTotalAttr(BattleDefine.Attr.hp);
                var maxHp = bossEntity.GetTotalAttr(BattleDefine.Attr.max_hp);
                var oneHpBarValue = maxHp / 100f;

                // Example: with maxHp 10000 and hp 2550, one bar is 100, currentGroupNum is
                // ceil(25.5) = 26 and progress is 50 / 100 = 0.5. At full hp, progress is forced
                // to 1 because the remainder would be 0.
                var currentGroupNum = math.ceil(currentHp / oneHpBarValue);
                var isMaxHp = currentHp == maxHp;
                var progress = isMaxHp ? 1 : (currentHp % oneHpBarValue) / oneHpBarValue;
                // Odd counts put the partial bar on sliProgress2 and even counts on sliProgress1.
                // The other slider is full, or empty when the partial bar is the last one (count 1
                // or 0).
                if (currentGroupNum % 2 == 1)
                {
                    sliProgress1.value = currentGroupNum == 1 ? 0 : 1;
                    sliProgress2.value = progress;
                    // Sibling order changes only when the bar count changes, not on every call.
                    if (lifebarNum != currentGroupNum)
                        sliProgress1.transform.SetSiblingIndex(1);

                }
                else
                {
                    sliProgress1.value = progress;
                    sliProgress2.value = currentGroupNum == 0 ? 0 : 1;
                    if (lifebarNum != currentGroupNum)
                        sliProgress2.transform.SetSiblingIndex(1);
                }
                // Stored count is what the next call compares against; the label shows it as x26,
                // for example.
                lifebarNum = (int)currentGroupNum;
                lblProgress.text = "x" + currentGroupNum;
            }

            lblDmg.text = StringUtils.ToNumberOfBattleThousand(BaseViewExtend.battleResultProxy.totalDmg);
        }

        /// <summary>
        /// Does nothing unless the PvP result is already a win. A nonzero changeValue is added to
        /// showScore, then a nonzero setValue replaces it, so passing both ends at setValue. A 0
        /// for either argument means no change from that argument.
        /// </summary>
        public void UpdateWeekChallengeScore(int changeValue, int setValue = 0)
        {
            if (BaseViewExtend.battlePvpProxy.result != BattleDefine.BattleResult.win)
                return;
            if(changeValue != 0)
                showScore += changeValue;
            if(setValue != 0)
                showScore = setValue;
            lblScore.text = showScore.ToString();
            // Any running pulse is destroyed and the scale reset to 1 first, so rapid updates
            // never compound the scale. The pulse then goes to 1.3 over 0.1, to 0.8 over 0.1333,
            // and back to 1 over 0.1.
            if (changeScoreAnimation != null)
            {
                changeScoreAnimation.Destroy();
                changeScoreAnimation = null;
            }
            //动效
            var scoreTransform = lblScore.transform;
            CustomUnityUtils.SetLocalScaleSingle(scoreTransform, 1f);
            CSScaleTween c1 = new CSScaleTween(scoreTransform, 1.3f, 0.1f);
            CSScaleTween c2 = new CSScaleTween(scoreTransform, 0.8f, 0.1333f);
            CSScaleTween c3 = new CSScaleTween(scoreTransform, 1f, 0.1f);
            changeScoreAnimation = new CSSequenceTween(c1, c2, c3);
            changeScoreAnimation.Play();
        }

        

        public void OnCreateWeekChallengeBoss(BattleNpcEntity entity)
        {
            // Stores the boss for UpdateLogic, shows the health bars, then lays out the nodes
            // again now that the boss node is active.
            this.bossEntity = entity;
            this.bossNode.SetSmartActive(true);
            UpdateTopNodesPos();
        }


        public void UpdateTopNodesPos()
        {
            // Offsets Y from the cached baselines. A hidden boss node adds 40 to the gate and buff
            // rows. A hidden buff row adds another 70, to the speed-up tips only. With both hidden
            // the tips get +110; with both shown every node sits at its baseline.
            int downMove = 0;
            if(!bossNode.gameObject.activeSelf)
            {
                downMove += 40;
            }
            CustomUnityUtils.SetAnchoredPositionY(gateNode, gateNodePos.y + downMove);
            CustomUnityUtils.SetAnchoredPositionY(buffNode, buffNodePos.y + downMove);

            if(!buffNode.gameObject.activeSelf)
            {
                downMove += 70;
            }
            CustomUnityUtils.SetAnchoredPositionY(monsterSpeedUpTipsNode, monsterSpeedUpTipsNodePos.y + downMove);
        }

        private void UpdateBuffItems()
        {
            // Collects the level's events of the two place-hero types (add buff, change attribute)
            // whose 条件 parameter is 英雄职业, in event_list order. That count chooses both how many
            // buff items show and which row of positions they use. With no level config the list
            // is empty and every item is hidden.
            List<int> buffConditionalIds = new List<int>();
            var levelInfo = BaseViewExtend.battleProxy.config;
            if(levelInfo != null)
            {
                foreach (var eventId in levelInfo.event_list)
                {
                    var eventInfo = DT.LevelEventData.data_event_data[eventId];
                    var condition = ConfigUtils.GetParamString(eventInfo.param, "条件");
                    if (eventInfo.event_type == "放置英雄-添加Buff" || eventInfo.event_type == "放置英雄-修改属性")
                    {
                        if (condition == "英雄职业")
                        {
                            buffConditionalIds.Add(eventId);
                        }
                    }
                }
            }
            var posData = dicBuffNumItemPosData[buffConditionalIds.Count];
            for (int i = 0; i < aryBuffItems.Count; i++)
            {
                GuildChallengeBuffItem eachItem = aryBuffItems[i];
                if (buffConditionalIds.Count > i)
                {
                    int eventId = buffConditionalIds[i];
                    LevelEventInfo eventInfo = DT.LevelEventData.data_event_data[eventId];
                    // Each shown item keeps its event config and description for the tips panel,
                    // then moves to its x slot.
                    SetSprite(eachItem.imgIcon, string.Format("Textures/Icon/Single/coop_buff_icon/{0}.png", eventInfo.icon));
                    eachItem.eventConfig = eventInfo;
                    eachItem.eventDesc = BaseViewExtend.dungeonProxy.GetLevelEventDesc(eventId);
                    CustomUnityUtils.SetAnchoredPositionX(eachItem.transform, posData[i]);
                    eachItem.obj.SetSmartActive(true);
                }
                else
                {
                    eachItem.obj.SetSmartActive(false);
                }
            }
        }

        private void UpdateTotemItems()
        {

            ScBaseExtraAttr attr1 = null;
            ScBaseExtraAttr attr2 = null;
            // The first two extra_args entries of the enter data fill the two totem slots in
            // order, and a missing entry hides its slot.
            if (BaseViewExtend.battleProxy.enterData.extra_args.Count > 0)
                attr1 = BaseViewExtend.battleProxy.enterData.extra_args[0];
            if (BaseViewExtend.battleProxy.enterData.extra_args.Count > 1)
                attr2 = BaseViewExtend.battleProxy.enterData.extra_args[1];
            bool haveRogue = false;

            for (int i = 0; i < totemItems.Count; i++)
            {
                GuildChallengeTotemItem eachItem = totemItems[i];
                ScBaseExtraAttr attr = null;
                if (i == 0)
                {
                    attr = attr1;
                }
                else if (i == 1)
                {
                    attr = attr2;
                }
                if (attr != null)
                {
                    // The entry's key is the item id used for the icon, name and description text.
                    // val 1 shows imgRepeat on this slot.
                    var itemId = attr.key;
                    if (attr.val == 1)
                    {
                        haveRogue = true;
                        eachItem.imgRepeat.SetSmartActive(true);
                    }
                    else
                    {
                        eachItem.imgRepeat.SetSmartActive(false);
                    }

                    var gemstoneDesc = BaseViewExtend.mainUICtrl.GetTotemItemGemstoneDesc(itemId);
                    var collectionDesc = BaseViewExtend.mainUICtrl.GetTotemItemCollectionDetailDesc(itemId);
                    var icon = BaseViewExtend.mainUICtrl.GetTotemItemIcon(itemId);
                    SetSprite(eachItem.imgIcon, UtilsPath.GetItemPath(icon));
                    eachItem.lblName.text = gemstoneDesc;
                    eachItem.lblDesc.text = collectionDesc;
                    eachItem.obj.SetSmartActive(true);
                }
                else
                {
                    eachItem.obj.SetSmartActive(false);
                }
            }
            // The replace tip below the slots is shown if any slot had val 1.
            lblRepalceTips.SetSmartActive(haveRogue);
        }

        //进度条翻牌子动画
        private void ShowBuffItemsAnim()
        {
            // Reveals every buff item that is currently active and skips hidden ones. Any earlier
            // reveal is destroyed first, so two never drive the same items.
            if (buffItemAnimation != null)
            {
                buffItemAnimation.Destroy();
                buffItemAnimation = null;
            }
            List<CSLeanBase> parallelTween = new List<CSLeanBase>();

            for (int i = 0; i < aryBuffItems.Count; i++)
            {
                GuildChallengeBuffItem eachItem = aryBuffItems[i];

                // Each item is hidden, made transparent, given scale 1 and has its effect turned
                // off before its tweens are built, so it stays invisible until its delay ends.
                if (eachItem.obj.activeSelf)
                {
                    CustomUnityUtils.SetLocalScaleSingle(eachItem.transform, 1f);
                    eachItem.obj.SetSmartActive(false);
                    eachItem.canvasGroup.alpha = 0;
                    if (eachItem.effectLoader != null)
                    {
                        eachItem.effectLoader.SetActive(false);
                    }

                    // Staggers the items by 0.2: index 0 waits 0.3, index 1 waits 0.5 and index 2
                    // waits 0.7.
                    float revealDelay = (i - 1) * 0.2f + 0.5f;

                    CSDelayTween delayTween = new CSDelayTween(revealDelay);
                    // eachItem is declared inside the loop, so each callback acts on its own item.
                    // After the delay the item appears at scale 3.5, then settles through 0.85,
                    // 1.1 and 0.95 to 1.
                    CSCallBackTween callbackTween = new CSCallBackTween(delegate {
                        eachItem.obj.SetSmartActive(true);
                        CustomUnityUtils.SetLocalScaleSingle(eachItem.transform, 3.5f);
                    });
                    CSScaleTween scaleTween1 = new CSScaleTween(eachItem.transform, 0.85f, 0.1667f);
                    CSScaleTween scaleTween2 = new CSScaleTween(eachItem.transform, 1.1f, 0.1f);
                    CSScaleTween scaleTween3 = new CSScaleTween(eachItem.transform, 0.95f, 0.1f);
                    CSScaleTween scaleTween4 = new CSScaleTween(eachItem.transform, 1f, 0.1f);
                    CSSequenceTween scaleTween = new CSSequenceTween(delayTween, callbackTween, scaleTween1, 
                        scaleTween2, scaleTween3, scaleTween4);

                    CSDelayTween delayTween2 = new CSDelayTween(revealDelay);
                    // Fades alpha to 1 over 0.1333, running alongside the scaling.
                    CSToCanvasGroupAlphaTween alophTween = new CSToCanvasGroupAlphaTween(eachItem.canvasGroup, 1, 0.1333f);
                    CSSequenceTween showObjTween = new CSSequenceTween(delayTween2, alophTween);
                    
                    // The glow effect starts 0.17 after the item appears. The loader is created on
                    // the first reveal and only reactivated on later ones.
                    CSDelayTween delayTween3 = new CSDelayTween(revealDelay + 0.17f);
                    CSCallBackTween effectCallbackTween = new CSCallBackTween(delegate {
                        if (eachItem.effectLoader != null)
                        {
                            eachItem.effectLoader.SetActive(true);
                        }
                        else
                        {
                            var parma = new CreateUIEffectLoaderParam()
                            {
                                effectId = 410472,
                                parent = eachItem.transform,
                                sortingOrder = 11
                            };
                            eachItem.effectLoader = UIUtils.CreateEffectLoader(parma);
                        }
                    });
                    CSSequenceTween delayCallbackTween = new CSSequenceTween(delayTween3, effectCallbackTween);

                    CSParallelTween mutiTween = new CSParallelTween(scaleTween, showObjTween, delayCallbackTween);
                    parallelTween.Add(mutiTween);
                }
            }

            // All items run in one parallel tween kept in buffItemAnimation, so __delete or the
            // next reveal can stop it.
            buffItemAnimation = new CSParallelTween(parallelTween.ToArray());
            buffItemAnimation.Play();
        }

        private void ShowBuffItemTips(int index)
        {
            // Fills the shared tips panel with the stored description of the clicked item; index
            // comes from the click binding in OnCacheObject.
            GuildChallengeBuffItem eachItem = aryBuffItems[index];
            if(eachItem == null)
                return;
            lblBuffTipsText.text = eachItem.eventDesc;
            buffTipsNode.SetSmartActive(true);
        }

        private void OnCloseBuffTipsClicked()
        {
            buffTipsNode.SetSmartActive(false);
        }

        private void OnPauseClicked()
        {
            this.NotifyEvent("ShowPauseView");
        }

        private void OnSpeedUpClicked()
        {
            // The base view switches the speed using this view's label and image; the resulting
            // state is logged only in debug builds.
            this.SwitchSpeedUp(this.lblSpeedup, this.imgSpeedup);
            if(DebugUtils.IS_DEBUG)
                PrintUtils.LogColorFormat("OnSpeedUpClicked,isAllowSpeedUp15x:{0},isAllowSpeedUp20x:{1},gameSpeed:{2}", isAllowSpeedUp15x, isAllowSpeedUp20x,gameSpeed);
        }

        private void OnTotemClicked()
        {
            totemNode.SetSmartActive(true);
        }

        private void CloseTotemNode()
        {
            totemNode.SetSmartActive(false);
        }

        private void SetDefualtSpeedUp()
        {
            SetDefualtSpeedUpInner(true, lblSpeedup, imgSpeedup);
        }

        protected override string GetLocalSpeedUpKey()
        {
            // Key returned to the base view for this mode's local speed-up setting.
            return "_localWeekChallengeSpeedUpKey";
        }

        public void UpdateMonsterSpeedUpTipsNode(Boolean flag, Int64 time)
        {
            // Shows or hides the tips. The effect is created the first time the tips are shown and
            // kept after that; hiding the node hides the effect with it, and later shows reuse it.
            if (!isWeekChallenge)
                return;
            this.monsterSpeedUpTipsNode.SetSmartActive(flag);
            if(flag && this.speedUpLoader == null)
            {
                var param = new CreateUIEffectLoaderParam()
                {
                    effectId = 410287,
                    parent = monsterSpeedUpTipsNode.Find("bg"),
                    sortingOrder = 11, //层级11保证power_line在它上面，power_line一定要200，为了遮挡特效
                    addRectTransform = true,
                };
                this.speedUpLoader = UIUtils.CreateEffectLoader(param);
            }
        }

        public void UpdateWeekChallengeTotem(Vector3 startPos,Int32 rogueItemNum)
        {
            // Converts the world start position into topNode's local space and places the totem
            // button 71 units lower per rogue item. With 2 items, for example, it sits 142 below
            // the converted point.
            var pos = topNode.InverseTransformPoint(startPos);
            float offset = -rogueItemNum * 71;
            CustomUnityUtils.SetLocalPosition(this.btnTotem.transform, pos.x, pos.y + offset, pos.z);
        }
    }

}
