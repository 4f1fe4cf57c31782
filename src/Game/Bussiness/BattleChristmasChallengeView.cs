/*
 * Drives the single-player challenge overlay of a battle screen: a score label, a countdown, a
 * boss life bar drawn as stacked colored bars, a level badge with a level-up animation, and pause
 * and speed-up buttons. OnCacheObject resolves the widgets and OnBindEvent subscribes the
 * handlers. OnShow then asks battleProxy whether this mode is active, and the isChristmasChallenge
 * flag it sets gates most handlers and OnHide. Score and life-bar updates arrive as event
 * arguments. The last remaining bar count and tween position are kept between calls so a lost bar
 * can be detected. Tweens and effect loaders are owned here and released in both OnHide and
 * __delete.
 */
namespace Game.Bussiness
{
    using System;
    using Game.BussinessData;
    using Unity.Mathematics;
    using UnityEngine;
    using UnityEngine.UI;

    public class BattleChristmasChallengeView : BattleBaseSingleViewExtend
    {
        private RectTransform christmasChallengeNode;
        private RectTransform topNode;
        private Text lblDmgCount;
        private RectTransform timeNode;
        private Text lblRemainTime;
        private Text buffTips;
        private RectTransform bossNode;
        private Animator bossNodeAnimator;

        private RectTransform progressNode;
        private Image imgNextProgress;
        private Image imgDeltaProgress;
        private Image imgProgress;
        private Text lblProgress;
        private Image imgBox;
        private Animator boxAnimator;
        private Text lblLevel;
        private Button btnPause;
        private Button btnSpeedup;
        private Image imgSpeedup;
        private Text lblSpeedup;

        /// <summary>
        /// Set in OnShow; while false, the gated handlers return early and OnHide releases nothing.
        /// </summary>
        private bool isChristmasChallenge = false;
        private CSLeanBase boxLevelUpAnimation;
        private CSLeanBase deltaProgressAnimation;
        private UIEffectLoader sceneEffect;
        private UIEffectLoader boxLevelUpEffectLoader;

        /// <summary>
        /// Remaining bar count from the previous update; a different incoming count means a bar was
        /// emptied and the bar sprites must rotate.
        /// </summary>
        private int remainLifebarNum = 1;
        /// <summary>
        /// Current fill of the trailing delta bar, carried between updates so each new tween starts
        /// where the last one stopped.
        /// </summary>
        private float deltaProgress = 1;
        /// <summary>
        /// Battle length fed into the countdown; the remaining time is this minus the lock-step
        /// accumulated time.
        /// </summary>
        private int maxTime;
        /// <summary>
        /// Bar sprites cycled as bars are emptied; the layer under the current bar uses the next
        /// entry, wrapping to the first after the last.
        /// </summary>
        private string[] aryLifebarImageName = new string[] {"battle_819","battle_817","battle_816","battle_818"};
        public BattleChristmasChallengeView(BaseView baseView)
            : base(baseView)
        {
            // Takes the first interval of entry 1000000 in the level event table, falling back to
            // 300000 when that entry is absent.
            var isFind = DT.LevelEventData.data_event_data.TryGetValue(1000000, out var eventInfo);
            maxTime = isFind ? eventInfo.exec_interval_time[0] : 300000;
        }

        /// <summary>
        /// Same teardown as OnHide but without the mode check, so tweens and loaders are released
        /// even if OnHide never ran; each is nulled so nothing is destroyed twice.
        /// </summary>
        protected override void __delete()
        {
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

            if (sceneEffect != null)
            {
                sceneEffect.DeleteMe();
                sceneEffect = null;
            }

            if (boxLevelUpEffectLoader != null)
            {
                boxLevelUpEffectLoader.DeleteMe();
                boxLevelUpEffectLoader = null;
            }
            base.__delete();
        }

        public override void OnCacheObject()
        {
            // Every lookup below is relative to a node found above it, so this order must be kept
            // when paths change.
            christmasChallengeNode = base.FindRectTransform("battle_base_node/type_node/christmas_challenge_node");

            topNode = (RectTransform)christmasChallengeNode.Find("top");
            lblDmgCount = topNode.FindTextComponent("lbl_dmg_count");
            timeNode = (RectTransform)topNode.Find("time_node");
            lblRemainTime = topNode.FindTextComponent("time_node/lbl_time");
            buffTips = topNode.FindTextComponent("buff_tips");

            bossNode = (RectTransform)topNode.Find("boss_node");
            bossNodeAnimator = bossNode.GetComponent<Animator>();

            progressNode = (RectTransform)bossNode.Find("progress_node");
            imgNextProgress = progressNode.GetNodeImageComponent("img_next_progress");
            imgDeltaProgress = progressNode.GetNodeImageComponent("img_delta_progress");
            imgProgress = progressNode.GetNodeImageComponent("img_progress");
            lblProgress = progressNode.FindTextComponent("lbl_progress");
            imgBox = bossNode.GetNodeImageComponent("img_box");
            boxAnimator = imgBox.transform.GetComponent<Animator>();
            lblLevel = bossNode.FindTextComponent("lbl_level");

            btnPause = topNode.GetNodeButtonComponent("btn_pause");
            btnSpeedup = topNode.GetNodeButtonComponent("btn_speedup");
            imgSpeedup = topNode.GetNodeImageComponent("btn_speedup/bg");
            lblSpeedup = topNode.FindTextComponent("btn_speedup/lbl_text");

            // On TikTok and WeChat builds the timer sits at y 95 instead of 65.
            if(BaseUtils.IsTikTok() || BaseUtils.IsWeChat())
            {
                timeNode.SetAnchoredPositionY(95f);
            }
            else
            {
                timeNode.SetAnchoredPositionY(65f);
            }
       
        }

        public override void OnBindListener()
        {
            btnPause.SetClick(OnPauseClicked);

            btnSpeedup.SetClick(OnSpeedUpClicked);
        }

        public override void OnBindEvent()
        {
            // Handlers are bound in every battle mode; each one except the level-up handler checks
            // isChristmasChallenge itself.
            this.BindEvent(this.RefreshLife);

            this.BindEvent<int>(this.RefreshRoundCountDown);
            this.BindEvent<bool, float, int, int, int>(this.UpdateChristmasChallengeDmgCount);
            this.BindEvent<int>(ShowChristmasChallengeBoxLevelUp);
        }

        public override void OnCreate()
        {

        }

        public override void OnShow(object args)
        {
            // The flag is set before anything else because it is what keeps the already bound
            // handlers silent in other battle modes.
            isChristmasChallenge = battleProxy.IsSingleChristmasChallenge();
            if (!isChristmasChallenge)
            {
                christmasChallengeNode.SetSmartActive(false);
                return;
            }

            // Selects this player's side group on MultiPlayer before the speed-up controls and
            // score are initialized.
            MultiPlayer.Instance.SetCurrentSideGroupIndex(battlePvpProxy.groupIndex);

            OnInitSpeedUp();
            SetDefualtSpeedUp();

            battleChristmasChallengeCtrl.UpdateChristmasChallengeDmgCount();

            // Resets the bar to its first state: a full current bar with sprite 0 over sprite 1,
            // the same pair UpdateChristmasChallengeDmgCount picks when no bar has been lost.
            remainLifebarNum = 1;
            deltaProgress = 1;
            imgProgress.SetSpriteSameAtlas(aryLifebarImageName[0]);
            imgNextProgress.SetSpriteSameAtlas(aryLifebarImageName[1]);
            imgProgress.fillAmount = 1;
            lblLevel.text = "Lv." + battleGuildChallengeCtrl.currentLevel.ToString();
            lblRemainTime.text = TimeTools.GetBattleMinuteSecondTime(maxTime,true,30);
            lblDmgCount.text = "0";

            String buffTipsStr = DT.GetCampPveBuffDesc(battleChristmasChallengeCtrl.curActivityDay);
            // Both a missing description and the two-character literal '' clear the tip.
            if(!String.IsNullOrEmpty(buffTipsStr) && buffTipsStr != "''")
            {
                buffTips.text = buffTipsStr;
            }
            else
            {
                buffTips.text = "";
            }
          
            RefreshLife();
            // Both animators stay off until a level-up turns them on, so nothing plays on show.
            bossNodeAnimator.enabled = false;
            boxAnimator.enabled = false;
            christmasChallengeNode.SetSmartActive(true);
            btnSpeedup.SetSmartActive(true);

            // The scene effect is created on every show and deleted in OnHide, so each show is
            // expected to be followed by a hide before the next show.
            sceneEffect = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam
            {
                effectId = 400602,
                parent = christmasChallengeNode,
                sortingOrder = 10,
            });
        }

        // 如果不是单人战斗，请务必判定你要释放的资源是否正初始化
        public override void OnHide()
        {
            if (!isChristmasChallenge)
            {
                return;
            }

            // Speed-up is reset only in this mode, matching OnShow, which initializes it only in
            // this mode.
            OnResetSpeedUp();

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

            if (sceneEffect != null)
            {
                sceneEffect.DeleteMe();
                sceneEffect = null;
            }

            if (boxLevelUpEffectLoader != null)
            {
                boxLevelUpEffectLoader.DeleteMe();
                boxLevelUpEffectLoader = null;
            }
        }

        private void RefreshLife()
        {
            if (!isChristmasChallenge)
            {
                return;
            }

            // The life display is left to whatever listens for SetMainLife.
            NotifyEvent("SetMainLife");
        }

        private void RefreshRoundCountDown(int secTime)
        {
            if (!isChristmasChallenge)
            {
                return;
            }

            // Remaining time is maxTime minus the lock-step accumulated time, divided by 1000
            // before formatting.
            long secondedTime = battleLockStepCtrl.GetAccumulatedTime();
            long time = (maxTime - secondedTime) / 1000;
            lblRemainTime.text = TimeTools.GetBattleMinuteSecondTime(time,true,30);
        }

        /// <summary>
        /// ratio is the fill of the current bar, lifebarNum the total bar count, and
        /// currentRemainLifebarNum how many bars are left; score goes straight to the label.
        /// </summary>
        private void UpdateChristmasChallengeDmgCount(bool isMaxLevel, float ratio, int lifebarNum, int currentRemainLifebarNum, int score)
        {
            if (!isChristmasChallenge)
            {
                return;
            }

            lblDmgCount.text = score.ToString();
            if (remainLifebarNum != currentRemainLifebarNum)
            {
                // Maps bars already emptied onto the four sprites, 1-based: with 10 bars and 10
                // left, (10-10+1)%4 = 1 picks sprite 0 over sprite 1; with 7 left, (10-7+1)%4 = 0
                // becomes 4, picking sprite 3 over the wrapped next index 1, sprite 0.
                int remainIndex = (lifebarNum - currentRemainLifebarNum + 1) % aryLifebarImageName.Length;
                if (remainIndex == 0)
                {
                    remainIndex = aryLifebarImageName.Length;
                }

                int nextIndex = remainIndex + 1;
                if (nextIndex > aryLifebarImageName.Length)
                {
                    nextIndex = 1;
                }

                imgProgress.SetSpriteSameAtlas(aryLifebarImageName[remainIndex - 1]);
                imgNextProgress.SetSpriteSameAtlas(aryLifebarImageName[nextIndex - 1]);
                remainLifebarNum = currentRemainLifebarNum;

                // On a bar change the running delta tween is dropped and the delta bar snaps to
                // full, so the next tween drains it from the top of the new bar.
                if (deltaProgressAnimation != null)
                {
                    deltaProgressAnimation.Destroy();
                    deltaProgressAnimation = null;
                }
                deltaProgress = 1;
                imgDeltaProgress.fillAmount = 1;
            }

            if (!isMaxLevel)
            {
                // Maps ratio into 0.1 to 1 so a bar never looks empty before it changes: ratio 0.5
                // gives 0.55, ratio 0 gives 0.1.
                float progress = ratio * 0.9f + 0.1f;
                imgProgress.fillAmount = progress;
                lblProgress.text = "x" + currentRemainLifebarNum.ToString();
                // A zero ratio leaves the delta bar where it is instead of starting a tween.
                if (ratio != 0)
                {
                    if (deltaProgressAnimation != null)
                    {
                        deltaProgressAnimation.Destroy();
                        deltaProgressAnimation = null;
                    }
                    // Tweens the delta bar from its last value to the new fill, with a duration
                    // equal to the distance: from 1 to 0.55 that is 0.45. Each step is stored in
                    // deltaProgress, so an interrupted tween resumes from the value on screen.
                    deltaProgressAnimation = new CSToFloatValueTween(deltaProgress, progress, math.abs(deltaProgress - progress), (value) =>
                    {
                        deltaProgress = value;
                        imgDeltaProgress.fillAmount = deltaProgress;
                    });
                    deltaProgressAnimation.Play();
                }
            }
            else
            {
                // At max level the bar stays full and the count label is replaced by fixed text.
                imgProgress.fillAmount = 1;
                lblProgress.text = "无尽模式";
            }
        }

        /// <summary>
        /// The box animation plays at once; after 0.396 the level label changes and the boss
        /// animation plays; 2 later both animators are disabled and the effect hidden. Any running
        /// sequence is destroyed first, so a new level-up restarts this timing.
        /// </summary>
        private void ShowChristmasChallengeBoxLevelUp(int level)
        {
            if (boxLevelUpAnimation != null)
            {
                boxLevelUpAnimation.Destroy();
                boxLevelUpAnimation = null;
            }

            boxAnimator.enabled = true;
            boxAnimator.Play("guild_challenge_node_box", 0, 0f);
            CSDelayTween delay1 = new CSDelayTween(0.396f);
            CSCallBackTween cb1 = new CSCallBackTween(()=>
            {
                lblLevel.text = String.Format("Lv." + level.ToString());
                bossNodeAnimator.enabled = true;
                bossNodeAnimator.Play("guild_challenge_node_Boss", 0, 0f);
            });
            CSSequenceTween seq1 = new CSSequenceTween(delay1,cb1);

            CSDelayTween delay2 = new CSDelayTween(2f);
            CSCallBackTween cb2 = new CSCallBackTween(()=>
            {
                boxAnimator.enabled = false;
                bossNodeAnimator.enabled = false;
                if(boxLevelUpEffectLoader != null)
                {
                    boxLevelUpEffectLoader.SetActive(false);
                }
            });

            boxLevelUpAnimation = new CSSequenceTween(seq1,delay2,cb2);
            boxLevelUpAnimation.Play();

            // The loader is created on the first level-up and reused afterwards, and turning it
            // off then on replays the effect.
            if(boxLevelUpEffectLoader != null)
            {
                boxLevelUpEffectLoader.SetActive(false);
                boxLevelUpEffectLoader.SetActive(true);
            }
            else
            {
                boxLevelUpEffectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam
                {
                    effectId = 411060,
                    parent = bossNode,
                    sortingOrder = 11,
                });
            }

            CSSoundManager.Instance.Play(1332);
        }

        private void OnPauseClicked()
        {
            NotifyEvent("ShowPauseView");
        }

        private void OnSpeedUpClicked()
        {
            // Speed-up is refused, with a tip, unless isAllowSpeedUp20x is set or battleProxy
            // reports the player's own PVP battle.
            if (!isAllowSpeedUp20x && !battleProxy.IsMinePvp())
            {
                NoticeManager.Instance.FloatTipsByString("激活月卡可解锁2倍速");
                return;
            }

            SwitchSpeedUp(lblSpeedup, imgSpeedup);
            if (Game.Logic.DebugUtils.IS_DEBUG)
            {
                PrintUtils.LogColorFormat("OnSpeedUpClicked,isAllowSpeedUp15x:{0},isAllowSpeedUp20x:{1},gameSpeed:{2}", isAllowSpeedUp15x, isAllowSpeedUp20x, gameSpeed);
            }
        }

        private void SetDefualtSpeedUp()
        {
            base.SetDefualtSpeedUpInner(true, lblSpeedup, imgSpeedup);
        }

        protected override string GetLocalSpeedUpKey()
        {
            // Gives the base class a key specific to this view for its speed-up setting.
            return "_localChristmasChallengeSpeedUpKey";
        }
    }
}
