/*
 * Plays a slot-machine style lottery reveal during battle. The bound event delivers lottery info,
 * per-hero perk data and a pool of result categories. ShowBigLottery then picks a result image for
 * each of five reels, fills the decoy images, schedules staggered tweens for the reels, perk cards
 * and reward effects, and starts the sound. Every tween it starts is kept in aryAnims so
 * RemoveAnims can stop them as a group. A click on the mask skips to the end state while still
 * inside currentAnimTime, and otherwise plays the exit animation; a timer then runs
 * CloseLotteryView, which resets every node and hands the lottery data to battleRogueCtrl.
 * OnCacheObject has to run first because it builds the three perk cards and five reels that all
 * other methods index.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Rendering.Universal;
using UnityEngine.Events;
using Game.Logic;
using Game.BussinessData;
using static Game.BussinessData.DT;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    /// <summary>
    /// View extension that owns the big lottery node: its reels, perk cards, reward effects and
    /// sounds, from the moment the event is received until the data is handed back to the rogue
    /// controller.
    /// </summary>
    public class BattleLotteryBigView : BaseViewExtend
    {
        /// <summary>
        /// Root node shown by ShowBigLottery and hidden by HideLotteryView. sorterOrder is read
        /// from its canvas so that effects can be layered above it at +1, reel borders at +4 and
        /// final reward effects at +5.
        /// </summary>
        private RectTransform lotteryNode;
        private int sorterOrder;

        /// <summary>
        /// Animator on the root node; it plays the in, feedback and out clips.
        /// </summary>
        private Animator animator;
        /// <summary>
        /// Every tween sequence started by ShowBigLottery, ShowRogue and
        /// ShowFinalRewardEffectInner. RemoveAnims destroys them, so a skip or a hide stops
        /// callbacks that are still pending.
        /// </summary>
        private List<CSLeanBase> aryAnims = new List<CSLeanBase>();

        /// <summary>
        /// Full-screen mask whose button is the only input; see OnMaskClicked.
        /// </summary>
        private RectTransform maskPanel;
        private CanvasGroup maskCg;

        // rogue
        private RectTransform rogueNode;
        /// <summary>
        /// The three perk cards, item1 to item3. Their list position is also their slot, which sets
        /// each card's reveal delay in ShowRogue.
        /// </summary>
        private List<RogueItem> aryRogueItem = new List<RogueItem>();

        // bg
        private CanvasGroup bgCg;

        // 转轮
        private GameObject rollingItemClone;
        private RectTransform rollingNode;
        private CanvasGroup rollingCg;
        /// <summary>
        /// The five reels, in the same order as the rolling_node children item1 to item5.
        /// </summary>
        private List<RollingItem> aryRollingItem = new List<RollingItem>();
        /// <summary>
        /// X anchored positions for the reel parents, indexed by reel index, so this array must
        /// hold at least as many entries as aryRollingItem (five).
        /// </summary>
        private float[] aryBossPos = new float[]{-262, -131, 0, 131, 262 };

        // 最终奖励
        private UIEffectLoader finalRewardEffect;
        private UIEffectLoader finalRewardWordEffect;
        /// <summary>
        /// Final reward effect loaders keyed by effect id. A second ShowFinalRewardEffect call in
        /// the same run (the skip path) reuses a loader instead of creating another. Emptied in
        /// HideLotteryView.
        /// </summary>
        private Dictionary<int, UIEffectLoader> dicFinalEffect = new Dictionary<int, UIEffectLoader>();

        /// <summary>
        /// Length of the reveal in milliseconds. A mask click within this time after startTime
        /// skips the reveal instead of closing. StopImmediate replaces currentAnimTime with a
        /// configured value.
        /// </summary>
        private const int fullAnimTime = 3400;
        private int currentAnimTime;
        private long startTime;
        /// <summary>
        /// Guards the exit animation so that repeated clicks start only one close timer. Both this
        /// and isClosing are reset in HideLotteryView.
        /// </summary>
        private bool isInClosing;

        /// <summary>
        /// Sprite names in the reel background atlas. The match sprite is set on matched reels at
        /// the reveal, and the normal sprite is restored on hide.
        /// </summary>
        private const string normalBgImage = "battle_75";
        private const string matchBgImage = "battle_72";
        /// <summary>
        /// Set by StopImmediate and cleared in HideLotteryView.
        /// </summary>
        private bool isClosing;

        /// <summary>
        /// Timer that calls CloseLotteryView after the exit animation. It is held so OnHide and
        /// CloseLotteryView can cancel it.
        /// </summary>
        private TimerAction closeTimer;

        // sound
        private long finalRewardSoundPlayer = CSSoundManager.NULL_PLAYER;
        private int finalSoundId = 0;
        private long lotterySoundPlayer = CSSoundManager.NULL_PLAYER;

        // data
        private BattleLotteryInfo lotteryData;
        private List<BigLotteryRogueElement> rogueDataList;

        public BattleLotteryBigView(BaseView baseView) : base(baseView)
        {
        }

        #region 初始化
        /// <summary>
        /// Releases the effect loaders created in OnCacheObject and any final reward loaders still
        /// held in dicFinalEffect, then lets the base class finish teardown.
        /// </summary>
        protected override void __delete()
        {
            foreach (var item in aryRollingItem)
            {
                if (item.effectLoader != null)
                {
                    item.effectLoader.DeleteMe();
                }
            }
            foreach (var item in aryRogueItem)
            {
                if (item.effectLoader != null)
                {
                    item.effectLoader.DeleteMe();
                }
            }
            foreach (var pair in dicFinalEffect)
            {
                pair.Value.DeleteMe();
            }
            base.__delete();
        }

        /// <summary>
        /// Finds all nodes under lotteryNode and builds the reel and card item objects plus their
        /// effect loaders. Every later method indexes the lists filled here.
        /// </summary>
        public override void OnCacheObject()
        {
            lotteryNode = FindRectTransform("battle_base_node/type_node/union_node/lottery_big_node");
            var parentCanvas = lotteryNode.GetCanvasComponent();
            // Overlay effects and the reel border canvases use offsets from this order so that
            // they draw above the lottery panel.
            sorterOrder = parentCanvas.sortingOrder;
            animator = lotteryNode.GetAnimatorComponent();

            maskPanel = (RectTransform)lotteryNode.Find("mask");
            maskCg = maskPanel.GetCanvasGroupComponent();

            rogueNode = (RectTransform)lotteryNode.Find("rogue_node");
            bgCg = lotteryNode.GetNodeCanvasGroupComponent("bg");


            // 初始化rogue
            for (int i = 1; i <= 3; i++)
            {
                // Builds perk cards item1 to item3. Each card starts hidden and unmatched, and
                // ShowRogue or StopImmediate makes it visible.
                var item = new RogueItem();
                item.transform = (RectTransform)rogueNode.Find("item" + i);
                item.bg = (RectTransform)item.transform.Find("bg");
                item.verticalLayout = item.bg.Find("ver_layout").GetComponent<VerticalLayoutGroup>();
                item.lblName = item.bg.FindTextComponent("ver_layout/lbl_name");
                item.lblDesc = item.bg.FindTextComponent("ver_layout/lbl_desc");
                item.imgIcon = item.bg.GetNodeImageComponent("img_icon");
                item.animator = item.transform.GetAnimatorComponent();
                item.cg = item.transform.GetCanvasGroupComponent();
                item.bgCg = item.bg.GetCanvasGroupComponent();
                item.transform.SetSmartActive(false);
                item.matched = false;

                UIEffectLoaderSetting setting = new UIEffectLoaderSetting();
                setting.effectId = 410015;
                setting.parent = item.bg;
                setting.sorterOrder = sorterOrder + 1;
                setting.active = OptResult.False;
                setting.callback = EffectCb;
                // The effect is loaded now but stays inactive until ShowRogue's tween activates
                // it.
                item.effectLoader = new UIEffectLoader(setting);
                item.effectLoader.Load();

                aryRogueItem.Add(item);
            }

            // 初始化转轮
            rollingItemClone = lotteryNode.Find("rolling_item_clone").gameObject;
            // The template is hidden so that only the five instances made below are visible.
            rollingItemClone.SetSmartActive(false);
            rollingNode = (RectTransform)lotteryNode.Find("rolling_node");
            rollingCg = rollingNode.GetCanvasGroupComponent();
            for (int i = 1; i <= 5; i++)
            {
                var parent = (RectTransform)rollingNode.Find("item" + i);
                // Each reel instance is re-parented under its slot, centred by pivot and anchored
                // position, and then activated.
                var clone = GameObject.Instantiate(rollingItemClone);
                clone.name = "item";
                var transform = (RectTransform)clone.transform;
                UIUtils.AddPanelEx(parent, transform);
                transform.pivot = new Vector2(0.5f, 0.5f);
                transform.SetAnchoredPosition(0, 0);
                clone.SetSmartActive(true);

                var item = new RollingItem();
                item.parent = parent;
                item.transform = transform;
                item.animator = transform.GetAnimatorComponent();
                item.borderCanvas = transform.GetNodeCanvasComponent("border");
                // The reel border draws at +4, above the reel effects at +1 but below the final
                // reward effects at +5.
                item.borderCanvas.sortingOrder = sorterOrder + 4;
                item.bgImage1 = item.transform.GetNodeImageComponent("bg/bg_1");
                item.bgImage2 = item.transform.GetNodeImageComponent("bg/bg_2");
                item.bgMask = (RectTransform)transform.Find("bg_mask");
                // The dimming mask is shown only on reels that did not match.
                item.bgMask.SetSmartActive(false);

                item.rollNode = (RectTransform)transform.Find("roll_node");
                item.rollAnimator = item.rollNode.GetAnimatorComponent();
                item.rollItems = new List<Image>();
                // The three strip images of the roll node. Index 1 (item2) holds the result picked
                // in ShowBigLottery; indices 0 and 2 get random decoys.
                for (int j = 1; j <= 3; j++)
                {
                    var image = item.rollNode.GetNodeImageComponent("item" + j);
                    item.rollItems.Add(image);
                }

                UIEffectLoaderSetting setting = new UIEffectLoaderSetting();
                setting.effectId = 410013;
                setting.parent = parent;
                setting.sorterOrder = sorterOrder + 1;
                setting.active = OptResult.False;
                setting.scale = new Vector3(1, 0.9f, 0);
                setting.position = new Vector3(-7, 7, 0);
                // The spinning-reel effect uses EffectSpCb, which also binds render textures to
                // two of its particle renderers.
                setting.callback = EffectSpCb;
                item.effectLoader = new UIEffectLoader(setting);
                item.effectLoader.Load();

                // The match item is the same item2 node as rollItems[1], so the match animation
                // and effect play on the result image.
                var matchItemTrans = item.rollNode.transform.Find("item" + 2);
                item.matchItem = new MatchItem();
                item.matchItem.animator = matchItemTrans.GetAnimatorComponent();
                item.matchItem.transform = (RectTransform)matchItemTrans;
                setting = new UIEffectLoaderSetting();
                setting.effectId = 410014;
                setting.parent = matchItemTrans;
                setting.sorterOrder = sorterOrder + 1;
                setting.active = OptResult.False;
                setting.callback = EffectCb;
                item.matchItem.effectLoader = new UIEffectLoader(setting);
                item.matchItem.effectLoader.Load();

                aryRollingItem.Add(item);
            }
        }

        public override void OnBindListener()
        {
            maskPanel.GetButtonComponent().SetClick(OnMaskClicked);
        }

        public override void OnBindEvent()
        {
            // Subscribes ShowBigLottery to the event carrying lottery info, per-hero perk data and
            // the category pool.
            BindEvent<BattleLotteryInfo, List<BigLotteryRogueElement>, List<BigLotteryCategroyElement>>(ShowBigLottery);
        }

        public override void OnCreate()
        {
        }

        public override void OnShow(object args)
        {
        }

        /// <summary>
        /// The close timer is cancelled before hiding so that CloseLotteryView cannot fire after
        /// the view is gone.
        /// </summary>
        public override void OnHide()
        {
            RemoveCloseTimer();
            HideLotteryView();
        }
        #endregion

        #region method
        /// <summary>
        /// Starts one lottery run. The category pool is consumed in place: counts are decremented
        /// and empty entries are removed from the caller's list. Each reel's result image and
        /// matched flag are chosen here, and the tween timing that follows depends on them.
        /// </summary>
        private void ShowBigLottery(BattleLotteryInfo lotteryData, List<BigLotteryRogueElement> rogueDataList, List<BigLotteryCategroyElement> aryCategory)
        {
            // Any missing input or an empty pool logs and returns before anything is shown or
            // timed.
            if (lotteryData == null)
            {
                PrintUtils.LogError("ShowBigLottery: lotteryData is null");
                return;
            }
            if (rogueDataList == null)
            {
                PrintUtils.LogError("ShowBigLottery: rogueDataList is null");
                return;
            }
            if (aryCategory == null || aryCategory.Count == 0)
            {
                PrintUtils.LogError("ShowBigLottery: aryCategory is null or empty");
                return;
            }

            if (DebugUtils.IS_DEBUG)
            {
                PrintUtils.LogColorFormat("BattleLotteryBigView.ShowLottery([lotteryId.{0}])", lotteryData.id);
                PrintUtils.LogColorFormat("老虎机摇出[英雄1词条数量.{0}][英雄2词条数量.{1}][银币.{2}]", lotteryData.hero_rogue_sum1, lotteryData.hero_rogue_sum2, lotteryData.coin_count);
            }

            // OnMaskClicked measures elapsed time from this stamp against currentAnimTime.
            startTime = Utils.GetTimeInMillisecond();
            currentAnimTime = fullAnimTime;
            lotteryNode.SetSmartActive(true);
            animator.Play("lottery_node_in");

            this.lotteryData = lotteryData;
            this.rogueDataList = rogueDataList;

            // Hero ids that already own perk data. random_hero picks skip these, and each pick is
            // added here, so two random_hero reels do not show the same hero.
            Dictionary<int, bool> dic = new Dictionary<int, bool>();
            foreach (var rogueData in rogueDataList)
            {
                if (rogueData != null)
                {
                    dic[rogueData.heroId] = true;
                }
            }
            for (int i = 0; i < aryRollingItem.Count; ++i)
            {
                RollingItem item = aryRollingItem[i];
                if (item == null || item.parent == null || item.rollItems == null || item.rollItems.Count <= 1)
                {
                    PrintUtils.LogErrorFormat("ShowBigLottery: item[{0}] or its components is null", i);
                    continue;
                }
                // Reel i is placed at aryBossPos[i], for example reel 0 at x = -262.
                item.parent.SetAnchoredPositionX(aryBossPos[i]);
                if (aryCategory.Count == 0)
                {
                    PrintUtils.LogError("ShowBigLottery: aryCategory is empty during loop");
                    break;
                }
                //将随机范围改为随机类型，决定英雄和银币的图片
                int index = BaseUtils.MathRandom(0, aryCategory.Count - 1);
                if (index < 0 || index >= aryCategory.Count)
                {
                    PrintUtils.LogErrorFormat("ShowBigLottery: index[{0}] is out of range, aryCategory.Count[{1}]", index, aryCategory.Count);
                    break;
                }
                var item2 = aryCategory[index];
                Image bossImage = item.rollItems[1];
                if (bossImage == null)
                {
                    PrintUtils.LogErrorFormat("ShowBigLottery: item[{0}].rollItems[1] is null", i);
                    continue;
                }
                // The roll node stays hidden until the third tween sequence of this reel shows it.
                item.rollNode.SetSmartActive(false);
                item.matched = false;
                // hero1 and hero2 show the hero of the first or second perk entry and count as a
                // match. If that entry is missing, the reel is left unmatched with its old image.
                if (item2.type == LotteryCategory.hero1)
                {
                    if (rogueDataList.Count > 0 && rogueDataList[0] != null)
                    {
                        var data = rogueDataList[0];
                        SetHeroIcon(bossImage, data.heroId);
                        item.matched = true;
                    }
                    else
                    {
                        PrintUtils.LogError("ShowBigLottery: rogueDataList[0] is null or empty");
                    }
                }
                else if (item2.type == LotteryCategory.hero2)
                {
                    if (rogueDataList.Count > 1 && rogueDataList[1] != null)
                    {
                        var data = rogueDataList[1];
                        SetHeroIcon(bossImage, data.heroId);
                        item.matched = true;
                    }
                    else
                    {
                        PrintUtils.LogError("ShowBigLottery: rogueDataList[1] is null or not exists");
                    }
                }
                else if (item2.type == LotteryCategory.coin)
                {
                    SetCoinIcon(bossImage);
                    item.matched = true;
                }
                else if (item2.type == LotteryCategory.random_coin)
                {
                    SetCoinIcon(bossImage);
                }
                else if (item2.type == LotteryCategory.random_hero)
                {
                    List<int> list = new List<int>();
                    if (battleProxy.dicEnterRoleBaseId != null)
                    {
                        foreach (var pair in battleProxy.dicEnterRoleBaseId)
                        {
                            if (!dic.ContainsKey(pair.Key))
                            {
                                list.Add(pair.Key);
                            }
                        }
                    }
                    if (list.Count > 0)
                    {
                        int idx = BaseUtils.MathRandom(0, list.Count - 1);
                        var heroBaseId = list[idx];
                        SetHeroIcon(bossImage, heroBaseId);
                        dic[heroBaseId] = true;
                    }
                    else
                    {
                        //估计是扩大了lotteryCount，是只上了1个英雄，新出来的英雄不含有词条
                        PrintUtils.LogError("估计只上了一个英雄，特殊处理吧");
                    }
                }
                // A category with count n fills exactly n reels before it leaves the pool.
                item2.count -= 1;
                if (item2.count == 0)
                {
                    if (index >= 0 && index < aryCategory.Count)
                    {
                        aryCategory.RemoveAt(index);
                    }
                    else
                    {
                        PrintUtils.LogErrorFormat("ShowBigLottery: cannot RemoveAt index[{0}], aryCategory.Count[{1}]", index, aryCategory.Count);
                    }
                }
            }

            // 转轮图随机
            var rollList = new List<RandomRollItem>();
            foreach (var pair in battleProxy.dicEnterRoleBaseId)
            {
                rollList.Add(new RandomRollItem() { type = BattleDefine.LotteryCategory.random_hero, id = pair.Key });
            }
            rollList.Add(new RandomRollItem() { type = BattleDefine.LotteryCategory.coin, id = 89999 });
            foreach (var item in aryRollingItem)
            {
                // i takes the values 1 and 3, so only rollItems[0] and rollItems[2] get decoys,
                // and the result image at index 1 is left alone.
                for (int i = 1; i <= 3; i += 2)
                {
                    int index = BaseUtils.MathRandom(0, rollList.Count - 1);
                    RandomRollItem item2 = rollList[index];
                    if (item2.type == BattleDefine.LotteryCategory.random_hero)
                    {
                        SetHeroIcon(item.rollItems[i - 1], item2.id);
                    }
                    else if (item2.type == BattleDefine.LotteryCategory.coin)
                    {
                        SetCoinIcon(item.rollItems[i - 1]);
                    }
                }
            }

            // 动画播放
            float[][] times = new float[][] {
                new float[] { 0.50f, 1.16f },
                new float[] { 0.56f, 1.37f },
                new float[] { 0.60f, 1.47f },
                new float[] { 0.66f, 1.71f },
                new float[] { 0.70f, 1.96f }
            };

            // Clears tweens left over from a previous run before new ones are added.
            RemoveAnims();

            for (int i = 0; i < aryRollingItem.Count; ++i)
            {
                var item = aryRollingItem[i];
                float[] timeArr = times[i];
                var t1 = new CSDelayTween(timeArr[0]);
                var t2 = new CSEnableAnimatorTween(item.animator, true);
                var t3 = new CSPlayAnimatorTween(item.animator, "lottery_node_rolling_item_clone_" + (i + 1));
                var t4 = new CSUIEffectLoaderActiveTween(item.effectLoader, true);
                // Start: after the delay, enable the reel animator, play this reel's numbered spin
                // clip and show the spin effect.
                var seq1 = new CSSequenceTween(t1, t2, t3, t4);

                var t5 = new CSDelayTween(timeArr[1] + 0.1f);
                var t6 = new CSEnableAnimatorTween(item.animator, false);
                var t7 = new CSUIEffectLoaderActiveTween(item.effectLoader, false);
                var t8 = new CSScaleImmediateTween(item.transform, 1);
                // Stop, 0.1s after the roll node appears: disable the animator, hide the effect
                // and restore scale 1.
                var seq2 = new CSSequenceTween(t5, t6, t7, t8);

                var t9 = new CSDelayTween(timeArr[1]);
                var t10 = new CSActiveTween(item.rollNode, true);
                var t11 = new CSPlayAnimatorTween(item.rollAnimator, "lottery_node_roll_node");
                // Reveal: show the strip and play its roll clip at the stop time.
                var seq3 = new CSSequenceTween(t9, t10, t11);

                List<CSLeanBase> list = new List<CSLeanBase>();
                list.Add(seq1);
                list.Add(seq2);
                list.Add(seq3);

                // At 2.14s a matched reel plays its match animation and effect and switches both
                // background images to the match sprite; an unmatched reel shows its dimming mask
                // instead.
                if (item.matched)
                {
                    var delayTween = new CSDelayTween(2.14f);
                    var tween1 = new CSEnableAnimatorTween(item.matchItem.animator, true);
                    var tween2 = new CSUIEffectLoaderActiveTween(item.matchItem.effectLoader, true);
                    var tween3 = new CSSetSpriteSameAtlasTween(item.bgImage1, matchBgImage);
                    var tween4 = new CSSetSpriteSameAtlasTween(item.bgImage2, matchBgImage);
                    var tween5 = new CSSequenceTween(delayTween, tween1, tween2, tween3, tween4);
                    list.Add(tween5);
                }
                else
                {
                    var delayTween = new CSDelayTween(2.14f);
                    var tween1 = new CSActiveTween(item.bgMask, true);
                    var tween2 = new CSSequenceTween(delayTween, tween1);
                    list.Add(tween2);
                }

                var seq = new CSParallelTween(list.ToArray());
                seq.Play();
                aryAnims.Add(seq);
            }

            // 英雄词条副动画
            if (HasHeroRogue())
            {
                var delayTween = new CSDelayTween(2.4f);
                var playAnimTween = new CSPlayAnimatorTween(animator, "lottery_node_feedback");
                var seq3 = new CSSequenceTween(delayTween, playAnimTween);
                seq3.Play();
                aryAnims.Add(seq3);
            }

            // The spin sound starts after 0.2s. Its handle is kept so that the final reward step
            // can stop it.
            var lotteryDelay = new CSDelayTween(0.2f);
            var lotteryCallback = new CSCallBackTween(() =>
            {
                lotterySoundPlayer = CSSoundManager.Instance.Play(1050, false);
            }
            );
            var lotterySeq = new CSSequenceTween(lotteryDelay, lotteryCallback);
            lotterySeq.Play();
            aryAnims.Add(lotterySeq);
            // Cleared so that the final reward sound plays once, when its effects finish
            // activating.
            finalRewardSoundPlayer = CSSoundManager.NULL_PLAYER;

            ShowRogue();
            //显示特效
            ShowFinalRewardEffect(false);
            //告诉老虎机隐藏冲击TIPS
            NotifyEvent("SetShowRampartTips", false);
            if (BattleDefine.isDebugOpenMissionAi)
            {
                CloseLotteryView();
            }
        }

        /// <summary>
        /// Destroys every running or pending tween from aryAnims, then empties the list.
        /// </summary>
        private void RemoveAnims()
        {
            foreach (var anim in aryAnims)
            {
                anim.Destroy();
            }
            aryAnims.Clear();
        }

        /// <summary>
        /// Loads the hero's half-body portrait by its base config icon. A null image or an unknown
        /// hero id logs and leaves the sprite unchanged.
        /// </summary>
        private void SetHeroIcon(Image image, int heroBaseId)
        {
            if (image == null)
            {
                PrintUtils.LogErrorFormat("SetHeroIcon: image is null for heroBaseId[{0}]", heroBaseId);
                return;
            }
            if (DT.HeroData.data_get_base.TryGetValue(heroBaseId, out var heroConfig))
            {
                SetSprite(image, string.Format("Textures/Icon/Single/hero_half_draw/{0}.png", heroConfig.icon));
            }
            else
            {
                PrintUtils.LogErrorFormat("SetHeroIcon: heroConfig not found for heroBaseId[{0}]", heroBaseId);
            }
        }

        /// <summary>
        /// Loads the coin icon; 89999 is the same id used for the coin card and the decoy pool.
        /// </summary>
        private void SetCoinIcon(Image image)
        {
            SetSprite(image, string.Format("Textures/Icon/Single/mixed/{0}.png", 89999));
        }

        /// <summary>
        /// Load callback for most effects. It makes sure the root has a RectTransform for UI layout
        /// and sets the particles to unscaled time, so they do not depend on the game time scale.
        /// </summary>
        private void EffectCb(GameObject obj)
        {
            if (!BaseUtils.IsUnityNull(obj))
            {
                if (obj.transform.GetRectTransformComponent() == null)
                {
                    obj.AddRectTransformComponent();
                }
                obj.SetParticleSystemUseUnscaledTime(true);
            }
        }

        /// <summary>
        /// Load callback for the reel spin effect. Besides the setup in EffectCb, it points two
        /// named particle renderers at temporary render textures 0 and 1. The texture goes on
        /// sharedMaterial, so every renderer using that material sees it.
        /// </summary>
        private void EffectSpCb(GameObject obj)
        {
            if (!BaseUtils.IsUnityNull(obj))
            {
                if (obj.transform.GetRectTransformComponent() == false)
                {
                    obj.AddRectTransformComponent();
                }
                obj.SetParticleSystemUseUnscaledTime(true);
                var rt1 = WLRendererUtils.GetTempRt(0);
                var rt2 = WLRendererUtils.GetTempRt(1);
                var arySprs = obj.transform.Find("texiao/trailui004_Blend").gameObject.GetComponentsInChildren<ParticleSystemRenderer>();
                for (int i = 0; i <= arySprs.Length - 1; i++)
                {
                    var renderer = arySprs[i];
                    if (renderer.name == "ui003lottery_Blend")
                    {
                        renderer.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", rt2);
                    }
                    else if (renderer.name == "ui002lottery_Blend")
                    {
                        renderer.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", rt1);
                    }
                }
            }
        }

        /// <summary>
        /// Reveals the perk cards with delays. Slot k starts at 2.4 + 0.1k seconds, so with three
        /// cards they appear at 2.4s, 2.5s and 2.6s, and each switches to its loop clip 0.43s after
        /// its in clip.
        /// </summary>
        private void ShowRogue()
        {
            float startTime = 2.4f;
            System.Action<RogueItem, int> showRogueAni = delegate (RogueItem rogueItem, int index)
            {
                var delayTween = new CSDelayTween(startTime + index * 0.1f);
                var callbackTween = new CSCallBackTween(delegate ()
                {
                    if (rogueItem != null && rogueItem.transform != null)
                    {
                        rogueItem.transform.SetSmartActive(true);
                        // The canvases are updated so that preferredHeight reflects the new
                        // description before spacing is chosen. A height of 20 keeps spacing 10,
                        // 30 gives 5, and 50 gives 0, which lets longer text fit the card.
                        Canvas.ForceUpdateCanvases();
                        float spacing = 10f;
                        if (rogueItem.lblDesc.preferredHeight > 46)
                        {
                            spacing = 0f;
                        }
                        else if (rogueItem.lblDesc.preferredHeight > 24)
                        {
                            spacing = 5f;
                        }
                        rogueItem.verticalLayout.spacing = spacing;
                    }
                });
                var playAnimTween = new CSPlayAnimatorTween(rogueItem.animator, "lottery_node_rogue_node_item_in");
                var effectTween = new CSUIEffectLoaderActiveTween(rogueItem.effectLoader, true);
                var delayTween2 = new CSDelayTween(0.43f);
                var playAnimTween2 = new CSPlayAnimatorTween(rogueItem.animator, "lottery_node_rogue_node_item_loop");
                var seq = new CSSequenceTween(delayTween, callbackTween, playAnimTween, effectTween, delayTween2, playAnimTween2);
                seq.Play();
                aryAnims.Add(seq);
            };

            // The coin card, when there is one, takes slot 0, and each perk takes the next slot.
            // With three items, a coin reward leaves room for two perk cards. Perks past the last
            // slot are skipped but still advance startIdx.
            int startIdx = 0;
            // A positive coin count takes slot 0 with the coin icon and a localized description
            // formatted with coin_count.
            if (lotteryData.coin_count > 0)
            {
                RogueItem item = null;
                if (aryRogueItem.Count > startIdx)
                {
                    item = aryRogueItem[startIdx];
                }
                AssertExUtils.IsNotNull(item, "无法通过索引[{0}]获取到rogueItem");
                SetSprite(item.imgIcon, string.Format("Textures/Icon/Single/mixed/{0}.png", 89999));
                item.lblName.text = lotteryData.coin_title;
                item.lblDesc.text = string.Format(T.TI18N("立即获得{0}枚银币"), lotteryData.coin_count);
                item.matched = true;
                showRogueAni(item, startIdx);
                startIdx++;
            }
            foreach (var rogueData in rogueDataList)
            {
                foreach (var rogueUse in rogueData.rogue)
                {
                    var rogueInfo = battleRogueCtrl.GetRogueConfig(rogueUse.rogueId);
                    RogueItem item = null;
                    if (aryRogueItem.Count > startIdx)
                    {
                        item = aryRogueItem[startIdx];
                    }
                    if (item != null)
                    {
                        AssertExUtils.IsNotNull(item, "无法通过索引[{0}]获取到rogueItem");
                        // Perks with a hero id or tag 2 show the hero portrait; all others show
                        // the perk's own icon.
                        var dispose = rogueInfo.tag == 2;
                        if(rogueInfo.hero_id != 0 || dispose)
                        {
                            HeroInfo info;
                            DT.HeroData.data_get_base.TryGetValue(rogueInfo.hero_id, out info);
                            SetSprite(item.imgIcon, string.Format("Textures/Icon/Single/hero_half_draw/{0}.png", info.icon));
                        }
                        else
                        {
                            SetSprite(item.imgIcon, string.Format("Textures/Icon/Single/battle_rogue_icon/{0}.png", rogueInfo.icon));
                        }
                        item.lblName.text = rogueInfo.name;
                        var desc = battleRogueCtrl.GetDisposeRogueBattleInfoDesc(rogueInfo);
                        // Line breaks are removed so the description wraps inside the card.
                        item.lblDesc.text = desc.Replace("\n", "");
                        item.matched = true;
                        showRogueAni(item, startIdx);
                    }
                    startIdx++;
                }
            }
        }

        /// <summary>
        /// One final reward effect: its id, its activation delay in seconds (time) and, once
        /// ShowFinalRewardEffectInner has run, its loader.
        /// </summary>
        private class RogueEffectItem
        {
            public int id;
            public bool loop;
            public float time;
            public UIEffectLoader effect;
        }

        /// <summary>
        /// Maps the lottery reward type to a list of effects and a sound id. common uses one
        /// effect, middle three, and big and super two each; big and super share sound 1053.
        /// isImmediate decides whether the effects appear at once or after their delays.
        /// </summary>
        private void ShowFinalRewardEffect(bool isImmediate)
        {
            LotteryRewardType lotteryType = (LotteryRewardType)lotteryData.lottery_reward_type;
            List<RogueEffectItem> aryEffectId = null;
            int soundId = 0;
            if (lotteryType == LotteryRewardType.common)
            {
                aryEffectId = new List<RogueEffectItem>()
                {
                    new RogueEffectItem { id = 410235, loop = false, time = 2.3f},
                };
                soundId = 1051;
            }
            else if (lotteryType == LotteryRewardType.middle)
            {
                aryEffectId = new List<RogueEffectItem>()
                {
                    new RogueEffectItem { id = 410234, loop = true, time = 2.3f },
                    new RogueEffectItem { id = 410214, loop = false, time = 2.3f },
                    new RogueEffectItem { id = 410233, loop = false, time = 2.3f },
                };
                soundId = 1052;
            }
            else if (lotteryType == LotteryRewardType.big)
            {
                aryEffectId = new List<RogueEffectItem>()
                {
                    new RogueEffectItem { id = 410232, loop = false, time = 2.3f },
                    new RogueEffectItem { id = 410213, loop = true, time = 2.54f }
                };
                soundId = 1053;
            }
            else if (lotteryType == LotteryRewardType.super)
            {
                aryEffectId = new List<RogueEffectItem>()
                {
                    new RogueEffectItem { id = 410212, loop = false, time = 2.3f },
                    new RogueEffectItem { id = 410211, loop = true, time = 2.54f }
                };
                soundId = 1053;
            }
            ShowFinalRewardEffectInner(aryEffectId, soundId, isImmediate);
        }

        /// <summary>
        /// Creates each effect's loader or reuses it from dicFinalEffect. On the normal path each
        /// effect is activated after its own delay, for example at 2.3s and 2.54s for big; when all
        /// have fired, the spin sound stops and the reward sound starts. On the skip path, the
        /// loaders made earlier are found by id and switched on at once.
        /// </summary>
        private void ShowFinalRewardEffectInner(List<RogueEffectItem> aryEffectId, int soundId, bool isImmediate)
        {
            foreach (var item in aryEffectId)
            {
                var id = item.id;
                if (!dicFinalEffect.ContainsKey(id))
                {
                    var effectLoader = new UIEffectLoader(new UIEffectLoaderSetting()
                    {
                        effectId = id,
                        parent = lotteryNode,
                        sorterOrder = sorterOrder + 5,
                        active = isImmediate ? OptResult.True : OptResult.False,
                        callback = EffectCb
                    });
                    effectLoader.Load();
                    item.effect = effectLoader;
                    dicFinalEffect[id] = effectLoader;
                }
                else
                {
                    item.effect = dicFinalEffect[id];
                }
            }

            List<CSLeanBase> arySeqs = new List<CSLeanBase>();
            if (!isImmediate)
            {
                foreach (var item in aryEffectId)
                {
                    var delayTween = new CSDelayTween(item.time);
                    var seq = new CSUIEffectLoaderActiveTween(item.effect, true);
                    var tween = new CSSequenceTween(delayTween, seq);
                    arySeqs.Add(tween);
                }
                var para = new CSParallelTween(arySeqs.ToArray());
                para.SetComplete(delegate (object obj) {
                    StopLotterySoundPlayer();
                    // The null check makes the reward sound start once per run, even if both the
                    // delayed and the immediate paths reach this point.
                    if (finalRewardSoundPlayer == CSSoundManager.NULL_PLAYER)
                    {
                        finalRewardSoundPlayer = CSSoundManager.Instance.Play(soundId, false);
                        finalSoundId = soundId;
                    }
                });
                para.Play();
                aryAnims.Add(para);
            }
            else
            {
                StopLotterySoundPlayer();
                foreach (var item in aryEffectId)
                {
                    item.effect.SetActive(true);
                }
                if (finalRewardSoundPlayer == CSSoundManager.NULL_PLAYER)
                {
                    finalRewardSoundPlayer = CSSoundManager.Instance.Play(soundId, false);
                    finalSoundId = soundId;
                }
            }
        }

        /// <summary>
        /// Skips to the end state of the reveal. The tweens are destroyed first so that none of
        /// them can change nodes after this. Every reel then shows its strip with a match or a
        /// mask, matched cards appear in their loop clip, and the final reward effects are switched
        /// on at once.
        /// </summary>
        private void StopImmediate()
        {
            if (!isClosing)
            {
                isClosing = true;
            }
            RemoveAnims();

            foreach (var item in aryRollingItem)
            {
                item.rollNode.SetSmartActive(true);
                item.effectLoader.SetActive(false);
                if (item.matched)
                {
                    item.matchItem.animator.enabled = true;
                    item.bgImage1.SetSpriteSameAtlas(matchBgImage);
                    item.bgImage2.SetSpriteSameAtlas(matchBgImage);
                }
                else
                {
                    item.bgMask.SetSmartActive(true);
                }
            }

            // Only cards marked matched by ShowRogue are shown, with the same spacing rule
            // ShowRogue applies.
            foreach (var item in aryRogueItem)
            {
                if (item.matched)
                {
                    item.transform.SetSmartActive(true);
                    Canvas.ForceUpdateCanvases();
                    float spacing = 10f;
                    if (item.lblDesc.preferredHeight > 46)
                    {
                        spacing = 0f;
                    }
                    else if (item.lblDesc.preferredHeight > 24)
                    {
                        spacing = 5f;
                    }
                    item.verticalLayout.spacing = spacing;
                    item.animator.Play("lottery_node_rogue_node_item_loop");
                }
            }

            ShowFinalRewardEffect(true);
            // Replaces the reveal length with a configured value, so a later click compares
            // elapsed time from the original startTime against that value.
            currentAnimTime = DT.BattleData.data_chess_const[112].GetArrayInt()[0];
        }

        /// <summary>
        /// Plays the root and card exit clips once, then starts a timer that runs CloseLotteryView.
        /// isInClosing stops later clicks from adding a second timer until HideLotteryView clears
        /// it.
        /// </summary>
        private void ShowCloseLotteryViewAnim()
        {
            if (isInClosing)
            {
                return;
            }
            isInClosing = true;

            // 播放结束动画
            animator.Play("lottery_node_out");
            foreach (var item in aryRogueItem)
            {
                // Only cards that are currently active get the out clip.
                if (item.transform.gameObject.activeSelf)
                {
                    item.animator.Play("lottery_node_rogue_node_item_out");
                }
            }

            // 延时隐藏
            closeTimer = TimerManager.Instance.AddTimer(1, 0.17f, CloseLotteryView);
        }

        private void RemoveCloseTimer()
        {
            if (closeTimer != null)
            {
                TimerManager.Instance.RemoveTimer(closeTimer);
                closeTimer = null;
            }
        }

        /// <summary>
        /// Ends the run in this order: cancel the timer, reset the view, resume a single-player
        /// battle, then pass the kept lottery and perk data to battleRogueCtrl. The
        /// isDebugOpenMissionAi path reaches it straight from ShowBigLottery.
        /// </summary>
        private void CloseLotteryView(object obj = null)
        {
            PrintUtils.LogColor("老虎机界面关闭");
            RemoveCloseTimer();
            HideLotteryView();
            if (battleProxy.IsSingle())
            {
                battlePvpCtrl.PauseBattle(false);
            }
            battleRogueCtrl.DoLotteryRogueAction(lotteryData, rogueDataList, null, false);
        }

        /// <summary>
        /// Stops the spin sound if it is playing and clears its handle, so a second call does
        /// nothing.
        /// </summary>
        private void StopLotterySoundPlayer()
        {
            if (lotterySoundPlayer != CSSoundManager.NULL_PLAYER)
            {
                CSSoundManager.Instance.Stop(lotterySoundPlayer, 1050);
                lotterySoundPlayer = CSSoundManager.NULL_PLAYER;
            }
        }

        /// <summary>
        /// Stops the reward sound using the id it was started with and clears both fields.
        /// </summary>
        private void StopFinalRewardSoundPlayer()
        {
            if (finalRewardSoundPlayer != CSSoundManager.NULL_PLAYER)
            {
                CSSoundManager.Instance.Stop(finalRewardSoundPlayer, finalSoundId);
                finalRewardSoundPlayer = CSSoundManager.NULL_PLAYER;
                finalSoundId = 0;
            }
        }

        /// <summary>
        /// Returns every node to its pre-run state so the next ShowBigLottery starts clean: tweens
        /// and sounds stop, reels and cards are reset, and reward effects are released. Both
        /// closing flags are cleared at the end.
        /// </summary>
        private void HideLotteryView()
        {
            RemoveAnims();

            StopLotterySoundPlayer();
            StopFinalRewardSoundPlayer();

            foreach (var item in aryRollingItem)
            {
                // Each reel and its match item are switched off and on before their animators are
                // disabled. The rest of the loop undoes what the tweens and StopImmediate set,
                // including the normal background sprite.
                item.transform.SetActive(false);
                item.transform.SetActive(true);
                item.animator.enabled = false;
                item.effectLoader.SetActive(false);
                item.bgMask.SetSmartActive(false);
                item.matchItem.transform.SetActive(false);
                item.matchItem.transform.SetActive(true);
                item.matchItem.animator.enabled = false;
                item.matchItem.effectLoader.SetActive(false);
                item.bgImage1.SetSpriteSameAtlas(normalBgImage);
                item.bgImage2.SetSpriteSameAtlas(normalBgImage);
            }

            foreach (var item in aryRogueItem)
            {
                // Cards are hidden, made fully opaque and unmarked, so ShowRogue and StopImmediate
                // start from unmatched cards.
                item.transform.SetSmartActive(false);
                item.effectLoader.SetActive(false);
                item.cg.alpha = 1;
                item.bgCg.alpha = 1;
                item.matched = false;
            }

            if (finalRewardEffect != null)
            {
                finalRewardEffect.DeleteMe();
                finalRewardEffect = null;
            }

            if (finalRewardWordEffect != null)
            {
                finalRewardWordEffect.DeleteMe();
                finalRewardWordEffect = null;
            }

            // The loaders are released and the dictionary is emptied, so the next run creates
            // fresh reward effects.
            foreach (var pair in dicFinalEffect)
            {
                pair.Value.DeleteMe();
            }
            dicFinalEffect.Clear();

            rollingCg.alpha = 1;
            bgCg.alpha = 1;
            maskCg.alpha = 1;
            lotteryNode.SetSmartActive(false);

            isInClosing = false;
            isClosing = false;

            battleRogueCtrl.CheckKeepLotteryData();
            //告诉老虎机显示冲击TIPS
            NotifyEvent("SetShowRampartTips", true);
        }

        /// <summary>
        /// While still inside the reveal, a click skips it; after the reveal, a click closes. With
        /// startTime t and currentAnimTime 3400, a click at t+1000 runs StopImmediate and a click
        /// at t+3500 runs ShowCloseLotteryViewAnim.
        /// </summary>
        private void OnMaskClicked()
        {
            long curTime = Utils.GetTimeInMillisecond();
            if (curTime - startTime > currentAnimTime)
            {
                ShowCloseLotteryViewAnim();
            }
            else
            {
                StopImmediate();
            }
        }

        /// <summary>
        /// True only for lottery types 8 through 12, which decides whether the root feedback clip
        /// is scheduled.
        /// </summary>
        private bool HasHeroRogue()
        {
            if(lotteryData.lottery_type == 8 || lotteryData.lottery_type == 9 || lotteryData.lottery_type == 10 || lotteryData.lottery_type == 11 || lotteryData.lottery_type == 12)
            {
                return true;
            }
            return false;
        }
        #endregion
        #region item
        /// <summary>
        /// Widgets of one perk card. matched marks a card that has been filled for this run, so
        /// StopImmediate shows it.
        /// </summary>
        private class RogueItem
        {
            public RectTransform transform;
            public RectTransform bg;
            public Text lblName;
            public Text lblDesc;
            public Image imgIcon;
            public Animator animator;
            public CanvasGroup cg;
            public CanvasGroup bgCg;
            public bool matched;
            public UIEffectLoader effectLoader;

            public VerticalLayoutGroup verticalLayout;
        }

        /// <summary>
        /// Widgets of one reel. parent is the positioned slot, transform is the instance cloned
        /// into it, and rollItems[1] is the result image. matched decides between the match visuals
        /// and the dimming mask.
        /// </summary>
        private class RollingItem
        {
            public RectTransform parent;
            public RectTransform transform;
            public Animator animator;
            public Canvas borderCanvas;
            public Image bgImage1;
            public Image bgImage2;
            public RectTransform bgMask;
            public RectTransform rollNode;
            public Animator rollAnimator;
            public List<Image> rollItems;
            public UIEffectLoader effectLoader;
            public MatchItem matchItem;
            public bool matched;
        }

        /// <summary>
        /// Animator, node and effect played on a reel's result image when the reel matches.
        /// </summary>
        private class MatchItem
        {
            public Animator animator;
            public RectTransform transform;
            public UIEffectLoader effectLoader;
        }

        /// <summary>
        /// A decoy pool entry: a hero base id for random_hero, or the coin icon id for coin.
        /// </summary>
        private class RandomRollItem
        {
            public BattleDefine.LotteryCategory type;
            public int id;
        }
        #endregion
    }
}
