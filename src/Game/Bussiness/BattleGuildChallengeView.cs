/*
 * Runs the guild challenge part of the battle HUD. It looks up its widgets once. On show it either
 * hides the whole node or resets the timer, damage, level and lifebar display and creates the boss
 * leave and rage effects. After that, battle events push updates: a countdown tick rewrites the
 * remaining time and monster count, a damage update swaps lifebar sprites and animates a trailing
 * bar, a level-up event plays a timed box sequence, and flag events show or hide the tips, leave
 * and rage nodes. Tweens, timers and effect loaders are kept in fields so that OnHide and __delete
 * can stop and release the same set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Unity.Mathematics;
using Game.BussinessData;
using Game.Logic;
namespace Game.Bussiness
{
    public class BattleGuildChallengeView : BattleBaseSingleViewExtend
    {
        /// <summary>
        /// Groups the UI references for one coin progress entry with a hasShow flag.
        /// </summary>
        private class CoinProgressItem
        {
            public RectTransform transform;
            public Animator animator;
            public UIEffectLoader effectLoader;
            public CanvasGroup iconCg;
            public CanvasGroup arrowCg;
            public bool hasShow;
        }
        public BattleGuildChallengeView(BaseView baseView) : base(baseView)
        {

        }

        private RectTransform guildChallengeNode;
        private RectTransform topNode;
        private RectTransform titleNode;
        private Text lblTitle;
        private Text lblBuff;
        private Button btnPause;
        private Text lblTime;
        private Button btnSpeedup;
        private Image imgSpeedup;
        private Text lblSpeedup;
        private RectTransform bossNode;
        private RectTransform progressNode;
        private Slider sliProgress;
        private Text lblProgress;
        private Image imgNextProgress;
        private Image imgDeltaProgress;
        private Text lblDmgCount;
        private RectTransform timeNode;
        private RectTransform remainTipsNode;
        private Text lblRemainMonster;
        private Image imgBossIcon;
        private Text lblRemainTime;
        private RectTransform coinNode;

        private bool isGuildChallenge;
        private int initialLevel;
        private int currentLevel;
        private int initialDmgProgress;
        private GuildBossRewardInfo bossLevelConfig;
        private GuildBossRewardInfo initBossLevelConfig;
        //进度条相关
        private UIEffectLoader progressLoader;
        private UIEffectLoader progressLightLoader;
        private Material progressMat1;
        private Material progressMat2;
        private Material progressMat3;
        private Material progressMat4;
        private Vector2 vecMat1;
        private Vector2 vecMat2;
        private Vector2 vecMat3;
        private Vector2 vecMat4;
        private Transform liziTrans;
        private Transform effectLightTrans;
        private Text lblBoxLevel;
        private Animator bossNodeAnimator;
        /// <summary>
        /// Serves two purposes: it is the label's starting value on show, and the base from which
        /// the countdown subtracts the accumulated lockstep time.
        /// </summary>
        private int maxTime = 300000;//五分钟
        private Image imgProgress;
        private Image imgBox;
        private Animator boxAnimator;
        private Text lblLevel;
        private CSLeanBase boxLevelUpAnimation;
        private CSLeanBase deltaProgressAnimation;
        private UIEffectLoader boxLevelUpEffectLoader;
        /// <summary>
        /// Nothing in this view adds to this list.
        /// </summary>
        private List<CoinProgressItem> aryCoinItems = new List<CoinProgressItem>();
        private UIEffectLoader remainTipsNodeShowEffectLoader;
        private UIEffectLoader remainTipsNodeHideEffectLoader;
        private UIEffectLoader bossLeaveEffectLoader;
        private UIEffectLoader bossRageEffectLoader;
        private TimerAction remainTipsNodeHideTimer;
        private Animator remainTipsNodeAnimator;
        /// <summary>
        /// The remaining lifebar count that was last drawn. UpdateGuildChallengeDmgCount compares
        /// it with the incoming count to detect when a bar has been emptied and the sprites must
        /// rotate.
        /// </summary>
        private int remainLifebarNum = 1;
        private int season;
        /// <summary>
        /// Current fill of the trailing damage image. Each new tween starts from this value, so a
        /// hit that arrives mid-tween continues from where the bar is instead of jumping.
        /// </summary>
        private float deltaProgress = 1f;
        /// <summary>
        /// Lifebar sprites used in a repeating cycle of four. The current bar shows one entry and
        /// the "next" image underneath shows the following entry, wrapping from the last back to
        /// the first.
        /// </summary>
        private string[] aryLifebarImageName = new string[] { "battle_819", "battle_817", "battle_816", "battle_818" };
        private RectTransform imgBossLeave;
        private RectTransform imgBossRage;
        /// <summary>
        /// Releases the pending hide timer, both tweens and every effect loader this view may have
        /// created, then defers to the base teardown. Each field is nulled so a second release is a
        /// no-op.
        /// </summary>
        protected override void __delete()
        {
            if (remainTipsNodeHideTimer != null)
            {
                TimerManager.Instance.RemoveTimer(remainTipsNodeHideTimer);
                remainTipsNodeHideTimer = null;
            }

            if (boxLevelUpAnimation != null)
            {
                boxLevelUpAnimation.Destroy();
                boxLevelUpAnimation = null;
            }

            if (deltaProgressAnimation != null)
            {
                deltaProgressAnimation.Destroy();
                deltaProgressAnimation = null;
            }

            if (boxLevelUpEffectLoader != null)
            {
                boxLevelUpEffectLoader.DeleteMe();
                boxLevelUpEffectLoader = null;
            }

            if (remainTipsNodeShowEffectLoader != null)
            {
                remainTipsNodeShowEffectLoader.DeleteMe();
                remainTipsNodeShowEffectLoader = null;
            }

            if (remainTipsNodeHideEffectLoader != null)
            {
                remainTipsNodeHideEffectLoader.DeleteMe();
                remainTipsNodeHideEffectLoader = null;
            }

            if (bossLeaveEffectLoader != null)
            {
                bossLeaveEffectLoader.DeleteMe();
                bossLeaveEffectLoader = null;
            }

            if (bossRageEffectLoader != null)
            {
                bossRageEffectLoader.DeleteMe();
                bossRageEffectLoader = null;
            }

            base.__delete();
        }

        /// <summary>
        /// Each field resolved here is later dereferenced without null checks. Child paths must
        /// therefore match the prefab hierarchy: a missing child makes Find return null, the cast
        /// keeps it null, and the next Find or GetComponent on it throws.
        /// </summary>
        public override void OnCacheObject()
        {
            guildChallengeNode = FindRectTransform("battle_base_node/type_node/guild_challenge_node");
            topNode = (RectTransform)(guildChallengeNode.Find("top"));
            lblDmgCount = topNode.FindTextComponent("lbl_dmg_count");
            timeNode = (RectTransform)(topNode.Find("time_node"));
            lblRemainTime = topNode.FindTextComponent("time_node/lbl_time");
            bossNode = (RectTransform)(topNode.Find("boss_node"));
            bossNodeAnimator = bossNode.GetComponent<Animator>();
            progressNode = (RectTransform)(bossNode.Find("progress_node"));
            imgNextProgress = progressNode.GetNodeImageComponent("img_next_progress");
            imgDeltaProgress = progressNode.GetNodeImageComponent("img_delta_progress");
            imgProgress = progressNode.GetNodeImageComponent("img_progress");
            lblProgress = progressNode.FindTextComponent("lbl_progress");
            imgBox = bossNode.GetNodeImageComponent("img_box");
            boxAnimator = imgBox.transform.GetComponent<Animator>();
            lblLevel = bossNode.FindTextComponent("lbl_level");
            // Resolves the same child as lblLevel, so both fields refer to one Text.
            lblBoxLevel = bossNode.FindTextComponent("lbl_level");
            remainTipsNode = (RectTransform)(topNode.Find("remain_tips_node"));
            remainTipsNodeAnimator = remainTipsNode.GetComponent<Animator>();
            lblRemainMonster = remainTipsNode.FindTextComponent("lbl_remain_monster");
            imgBossIcon = remainTipsNode.GetNodeImageComponent("img_icon");
            btnPause = topNode.GetNodeButtonComponent("btn_pause");
            btnSpeedup = topNode.GetNodeButtonComponent("btn_speedup");
            imgSpeedup = topNode.GetNodeImageComponent("btn_speedup/bg");
            lblSpeedup = topNode.FindTextComponent("btn_speedup/lbl_text");
            imgBossLeave = (RectTransform)(guildChallengeNode.Find("img_boss_leave"));
            imgBossRage = (RectTransform)(guildChallengeNode.Find("img_boss_rage"));

        }

        public override void OnCreate()
        {

        }
        public override void OnBindListener()
        {
            btnPause.SetClick(OnPauseClicked);
            btnSpeedup.SetClick(OnSpeedUpClicked);
        }

        /// <summary>
        /// The view receives its runtime updates only through these subscriptions. Their argument
        /// lists must match what the senders pass.
        /// </summary>
        public override void OnBindEvent()
        {
            BindEvent(RefreshLife);
            BindEvent<int>(RefreshRoundCountDown);
            BindEvent<bool, float, int, int>(UpdateGuildChallengeDmgCount);
            BindEvent<int>(ShowGuildChallengeBoxLevelUp);
            BindEvent<bool>(ChangeGuildChallengeRemainTipsActive);

            BindEvent<bool>(ChangeGuildChallengeBossLeaveActive);
            BindEvent<bool>(ChangeGuildChallengeBossRageActive);
        }

        /// <summary>
        /// Sets up the guild challenge node from scratch every time it is shown, so a repeated show
        /// starts from a full first lifebar, a zero damage label and the full time label.
        /// </summary>
        public override void OnShow(System.Object args)
        {
            isGuildChallenge = battleProxy.IsSingleGuildChallenge();
            // Outside a single guild challenge the node stays hidden and isGuildChallenge stays
            // false. This makes most handlers below, and OnHide, return early.
            if (!isGuildChallenge)
            {
                guildChallengeNode.SetSmartActive(false);
                return;
            }


            MultiPlayer.Instance.SetCurrentSideGroupIndex(battlePvpProxy.groupIndex);
            OnInitSpeedUp();
            SetDefualtSpeedUp();
            battleGuildChallengeCtrl.UpdateGuildChallengeDmgCount();
            lblLevel.text = $"Lv.{battleGuildChallengeCtrl.initialLevel}";
            // Together with the two sprite lines below, this matches the state that
            // UpdateGuildChallengeDmgCount produces for the first bar. For example, 10 bars with
            // 10 remaining gives index 1, so sprites 0 and 1 are shown.
            remainLifebarNum = 1;
            deltaProgress = 1f;
            imgProgress.SetSpriteSameAtlas(aryLifebarImageName[0]);
            imgNextProgress.SetSpriteSameAtlas(aryLifebarImageName[1]);
            imgProgress.fillAmount = 1;


            lblLevel.text = $"Lv.{battleGuildChallengeCtrl.currentLevel}";

            lblRemainTime.text = TimeTools.GetBattleMinuteSecondTime(maxTime);
            lblDmgCount.text = "0";





            RefreshLife();
            int input = 70001;
            var boss_unit_type_data = Game.BussinessData.DT.UnitData.data_unit_data[input];
            SetSprite(imgBossIcon, $"Textures/Icon/Single/unit_icon/{boss_unit_type_data.icon}.png");
            bossNodeAnimator.enabled = false;
            boxAnimator.enabled = false;
            imgBossLeave.SetSmartActive(false);
            imgBossRage.SetSmartActive(false);
            remainTipsNode.SetSmartActive(false);
            guildChallengeNode.SetSmartActive(true);
            btnSpeedup.SetSmartActive(Facade.GetProxy<ChargeProxy>().IsOpenSpeed2X());

            // These loaders are created on every show and deleted in OnHide. The show/hide pair
            // must stay balanced or loaders would pile up.
            bossLeaveEffectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam
            {
                effectId = 410471,
                parent = imgBossLeave,
                sortingOrder = 11
            });
            bossRageEffectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam
            {
                effectId = 410470,
                parent = imgBossRage,
                sortingOrder = 11
            });
        }
        /// <summary>
        /// Undoes OnShow: resets speed-up, then cancels and releases the timer, tweens and effect
        /// loaders. If the view was not a guild challenge, OnShow created none of them, so
        /// returning early leaves nothing behind.
        /// </summary>
        public override void OnHide()
        {
            if (!isGuildChallenge)
            {
                return;
            }

            OnResetSpeedUp();

            if (remainTipsNodeHideTimer != null)
            {
                TimerManager.Instance.RemoveTimer(remainTipsNodeHideTimer);
                remainTipsNodeHideTimer = null;
            }

            if (boxLevelUpAnimation != null)
            {
                boxLevelUpAnimation.Destroy();
                boxLevelUpAnimation = null;
            }

            if (deltaProgressAnimation != null)
            {
                deltaProgressAnimation.Destroy();
                deltaProgressAnimation = null;
            }

            if (boxLevelUpEffectLoader != null)
            {
                boxLevelUpEffectLoader.DeleteMe();
                boxLevelUpEffectLoader = null;
            }

            if (remainTipsNodeShowEffectLoader != null)
            {
                remainTipsNodeShowEffectLoader.DeleteMe();
                remainTipsNodeShowEffectLoader = null;
            }

            if (remainTipsNodeHideEffectLoader != null)
            {
                remainTipsNodeHideEffectLoader.DeleteMe();
                remainTipsNodeHideEffectLoader = null;
            }

            if (bossLeaveEffectLoader != null)
            {
                bossLeaveEffectLoader.DeleteMe();
                bossLeaveEffectLoader = null;
            }

            if (bossRageEffectLoader != null)
            {
                bossRageEffectLoader.DeleteMe();
                bossRageEffectLoader = null;
            }
        }

        private void RefreshLife()
        {
            if (!isGuildChallenge)
            {
                return;
            }

            NotifyEvent("SetMainLife");
        }

        /// <summary>
        /// Recomputes the remaining time from the lockstep accumulated time rather than from
        /// secTime. The value is integer-divided by 1000 before formatting.
        /// </summary>
        private void RefreshRoundCountDown(int secTime)
        {
            if (!isGuildChallenge)
            {
                return;
            }
            var time = battleLockStepCtrl.GetAccumulatedTime();
            var transTime = (maxTime - time) / 1000;
            lblRemainTime.text = TimeTools.GetBattleMinuteSecondTime(transTime);

            //剩余怪物数量
            var configNumber = battleLevelProxy.GetConfigMonsterNum(battlePvpProxy.groupIndex);
            var genUnitNumber = battlePvpCtrl.CountMergingGenUnit(battlePvpProxy.groupIndex);
            // The shown count is the configured monsters plus merging generated units, minus one.
            // For example, 20 configured and 3 merging gives 22.
            lblRemainMonster.text = $"{configNumber + genUnitNumber - 1}";
        }

        /// <summary>
        /// ratio is the fill of the current bar, lifebarNum is the total bar count, and
        /// currentRemainLifebarNum is how many bars are left. The sprites are only rotated when
        /// that last count changes.
        /// </summary>
        private void UpdateGuildChallengeDmgCount(bool isMaxLevel, float ratio, int lifebarNum, int currentRemainLifebarNum)
        {
            if (!isGuildChallenge)
            {
                return;
            }

            lblDmgCount.text = StringUtils.ToNumberOfBattleThousand(battleResultProxy.GetGuildChallengeDmgCount());


            if (remainLifebarNum != currentRemainLifebarNum)
            {
                // Finds which sprite slot the current bar uses, counting from 1. With 4 sprites
                // and 10 bars: 9 remaining gives index 2, so sprites 1 and 2 are shown. 7
                // remaining gives (10-7+1)%4 = 0, which becomes 4, so sprite 3 is shown and the
                // next slot wraps to 1, sprite 0.
                var index = (lifebarNum - currentRemainLifebarNum + 1) % aryLifebarImageName.Length;

                if (index == 0)
                {
                    index = aryLifebarImageName.Length;
                }

                var nextIndex = index + 1;

                if (nextIndex > aryLifebarImageName.Length)
                {
                    nextIndex = 1;
                }
                imgProgress.SetSpriteSameAtlas(aryLifebarImageName[index - 1]);
                imgNextProgress.SetSpriteSameAtlas(aryLifebarImageName[nextIndex - 1]);
                remainLifebarNum = currentRemainLifebarNum;

                if (deltaProgressAnimation != null)
                {
                    deltaProgressAnimation.Destroy();
                    deltaProgressAnimation = null;
                }

                // A new bar starts full, so the trailing image is snapped to full. Any running
                // tween is stopped first so it cannot overwrite this reset.
                deltaProgress = 1;
                imgDeltaProgress.fillAmount = 1;
            }


            if (!isMaxLevel)
            {
                // Maps ratio 0..1 onto fill 0.1..1, so the bar never looks empty below max level.
                // For example, ratio 0.5 gives fill 0.55.
                var tmpRatio = ratio * 0.9f + 0.1f;
                imgProgress.fillAmount = tmpRatio;
                lblProgress.text = $"x{currentRemainLifebarNum}";

                // With a zero ratio the trailing image is left where it is. Otherwise it tweens
                // from its current fill down to the new fill.
                if (ratio != 0)
                {
                    if (deltaProgressAnimation != null)
                    {
                        deltaProgressAnimation.Destroy();
                        deltaProgressAnimation = null;
                    }
                    // The tween length equals the fill gap, so bigger drops take longer. Going
                    // from 1 to 0.55 gives 0.45.
                    deltaProgressAnimation = new CSToFloatValueTween(deltaProgress, tmpRatio, math.abs(deltaProgress - tmpRatio), (value) =>
                    {
                        deltaProgress = value;
                        imgDeltaProgress.fillAmount = deltaProgress;
                    });
                    deltaProgressAnimation.Play();
                }
            }
            else
            {
                imgProgress.fillAmount = 1;
                // At max level the bar stays full and the count label is replaced by the localized
                // max-level text.
                lblProgress.text = T.TI18N("已满级");
            }
        }



        /// <summary>
        /// Runs a single timeline: the box animation starts at once. After 0.396 the level label
        /// updates and the boss node animation starts. Two more units later both animators are
        /// disabled and the effect is hidden. Any running sequence is destroyed first, so a quick
        /// second level-up restarts the timeline instead of overlapping it.
        /// </summary>
        private void ShowGuildChallengeBoxLevelUp(int level)
        {

            if (boxLevelUpAnimation != null)
            {
                boxLevelUpAnimation.Destroy();
                boxLevelUpAnimation = null;
            }

            //选中动画和特效
            boxAnimator.enabled = true;
            boxAnimator.Play("guild_challenge_node_box", 0, 0);
            var delay = new CSDelayTween(0.396f);
            var tween = new CSCallBackTween(() =>
            {
                lblLevel.text = string.Format($"Lv.{level}");
                bossNodeAnimator.enabled = true;
                bossNodeAnimator.Play("guild_challenge_node_Boss", 0, 0);

            });

            var tween2 = new CSSequenceTween(delay, tween);
            var delay2 = new CSDelayTween(2f);
            var tween3 = new CSCallBackTween(() =>
            {
                boxAnimator.enabled = false;
                bossNodeAnimator.enabled = false;
                if (boxLevelUpEffectLoader != null)
                {
                    boxLevelUpEffectLoader.SetActive(false);
                }
            });
            boxLevelUpAnimation = new CSSequenceTween(tween2, delay2, tween3);
            boxLevelUpAnimation.Play();
            // The loader is created on the first level-up only. Later level-ups switch it off and
            // on again to restart it.
            if (boxLevelUpEffectLoader != null)
            {
                boxLevelUpEffectLoader.SetActive(false);
                boxLevelUpEffectLoader.SetActive(true);
            }
            else
            {
                boxLevelUpEffectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam
                {
                    effectId = 410389, //宝箱升级
                    parent = bossNode,
                    sortingOrder = 11
                });
            }

            CSSoundManager.Instance.Play(1332, false);
        }

        private void OnPauseClicked()
        {
            NotifyEvent("ShowPauseView");
        }

        private void OnSpeedUpClicked()
        {
            SwitchSpeedUp(lblSpeedup, imgSpeedup);

            if (DebugUtils.IS_DEBUG)
            {
                PrintUtils.LogColorFormat("OnSpeedUpClicked,isAllowSpeedUp15x:{0},isAllowSpeedUp20x:{1},gameSpeed:{2}", isAllowSpeedUp15x, isAllowSpeedUp20x, gameSpeed);
            }
        }
        /// <summary>
        /// The base helper is given this view's speed-up label and background image to update.
        /// </summary>
        private void SetDefualtSpeedUp()
        {
            SetDefualtSpeedUpInner(true, lblSpeedup, imgSpeedup);
        }
        /// <summary>
        /// Supplies the base class with this view's own speed-up key.
        /// </summary>
        protected override string GetLocalSpeedUpKey()
        {
            return "_localGuildChallengeSpeedUpKey";
        }
        /// <summary>
        /// Any pending hide is cancelled first. Without that, a show that comes shortly after a
        /// hide would be undone when the old timer fired.
        /// </summary>
        private void ChangeGuildChallengeRemainTipsActive(bool flag)
        {
            if (remainTipsNodeHideTimer != null)
            {
                TimerManager.Instance.RemoveTimer(remainTipsNodeHideTimer);
                remainTipsNodeHideTimer = null;
            }

            if (flag)
            {
                // Show plays the entry animation and the entry effect, creating the effect loader
                // on first use and restarting it afterwards.
                remainTipsNodeAnimator.Play("battle_main_panel_guild_challenge_node_remain_tips_node", 0, 0);

                if (remainTipsNodeShowEffectLoader != null)
                {
                    remainTipsNodeShowEffectLoader.SetActive(false);
                    remainTipsNodeShowEffectLoader.SetActive(true);
                }
                else
                {
                    remainTipsNodeShowEffectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam
                    {
                        effectId = 410702, //混沌副本sp页签入场
                        parent = topNode,
                        sortingOrder = 11
                    });
                }

                remainTipsNode.SetSmartActive(true);
            }
            else
            {
                remainTipsNodeAnimator.Play("battle_main_panel_guild_challenge_node_remain_tips_node_1", 0, 0);

                if (remainTipsNodeHideEffectLoader != null)
                {
                    remainTipsNodeHideEffectLoader.SetActive(false);
                    remainTipsNodeHideEffectLoader.SetActive(true);
                }
                else
                {
                    remainTipsNodeHideEffectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam
                    {
                        effectId = 410703, //混沌副本sp页签出场
                        parent = topNode,
                        sortingOrder = 11
                    });
                }

                // Hiding does not deactivate the node at once: the exit animation and effect run
                // first, and the node is switched off from the timer callback. The handle is kept
                // so that a later show, OnHide or __delete can cancel it.
                remainTipsNodeHideTimer = TimerManager.Instance.AddTimer(1, 0.833f, (obj) =>
                {
                    remainTipsNode.SetSmartActive(false);
                });
            }
        }

        private void ChangeGuildChallengeBossLeaveActive(bool active)
        {
            imgBossLeave.SetSmartActive(active);
        }

        private void ChangeGuildChallengeBossRageActive(bool active)
        {
            imgBossRage.SetSmartActive(active);
        }
    }

    /// <summary>
    /// Holds the references for one monster entry and its arrow, together with their initial
    /// positions.
    /// </summary>
    public class LizardDetailMonsterItem
    {
        public int career;
        public RectTransform transform;
        public Button button;
        public RectTransform arrow;
        public Vector3 transformInitPos;
        public Vector3 arrowInitPos;
    }
}
