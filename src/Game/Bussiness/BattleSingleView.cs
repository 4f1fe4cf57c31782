/*
 * Runs the top bar of a single-mission battle screen: title and wave counter, battle clock, pause,
 * rogue and speed buttons, up to three level-event buff icons, the monster rage tips and panel,
 * and a monster-force hint. OnCacheObject must run first, because it finds every node and builds
 * the buff slots that the other members use. OnBindListener then wires the clicks, and the two
 * bind methods subscribe the handlers. OnShow reads isSingle; outside single missions it hides the
 * whole single node and returns, and several handlers also stop early on that flag. The fields
 * gate and speedUpTipsType are shared between handlers, and the tween handles are destroyed again
 * in OnHide and __delete.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game.Bussiness;

public class BattleSingleView : BattleBaseSingleViewExtend
{
    /// <summary>
    /// Settled wave id last passed to RefreshGate, reset to 0 in OnShow; at 10 or more
    /// ShowMonsterSpeedupNode shows the tips without the effect or animation.
    /// </summary>
    private int gate;

    private bool isMoveProgress;

    /// <summary>
    /// Entrance tween of the rage tips; speedupAnimR holds the pulse that replaces it once the
    /// entrance ends, and RemoveSpeedUpAnim clears both.
    /// </summary>
    private CSLeanBase speedupAnim;

    private CSLeanBase speedupAnimR;

    private CSLeanBase progressMoveAnimation;

    private CSLeanBase bossComingAnimation;

    /// <summary>
    /// Slide tween of monsterSpeedupNode; OnMonsterSpeedUpTipsClicked reads null here as panel
    /// hidden and non-null as panel shown or moving, so the handle must be cleared when each
    /// sequence ends.
    /// </summary>
    private CSLeanBase monsterSpeedupAnim;

    /// <summary>
    /// Parallel tween holding one entrance sequence per visible buff slot, built by
    /// ShowBuffItemsAnim.
    /// </summary>
    private CSLeanBase buffItemAnimation;

    /// <summary>
    /// Effect under the rage tips background, created once in OnShow as inactive; the rage handlers
    /// switch it on and off.
    /// </summary>
    private UIEffectLoader speedUpLoader;

    private RectTransform singleNode;

    private RectTransform topNode;

    private CanvasGroup battleRunNodeCanvasGroup;

    private CanvasGroup battleBaseNodeCanvasGroup;

    private RectTransform title;

    private Text lblTitleDesc;

    private RectTransform gateProgressNode;

    private RectTransform buffNode;

    private RectTransform buffTipsNode;

    private CanvasGroup gateProgressCg;

    private Text lblGateProgress;

    private Text lblBuffTipsText;

    private Button btnCloseBuffTips;

    private Button btnPause;

    private Button btnRogue;

    private Canvas btnRogueCanvas;

    private Text lblTime;

    private Button btnSpeedup;

    private Image imgSpeedup;

    private Text lblSpeedup;

    private RectTransform forcePopNode;

    private RectTransform forceDescNode;

    private Text lblForceBlood;

    private RectTransform monsterSpeedupNode;

    private RectTransform monsterSpeedUpTipsNode;

    private RectTransform speedupNodeBg;

    private CanvasGroup monsterSpeedUpTipsCg;

    private RectTransform speedUpIconNode;

    private Image speedUpIconImg;

    private Text speedUpTextTxt;

    /// <summary>
    /// 1 means normal rage text, 2 means full rage or its countdown; clicks on the tips open the
    /// panel only while this is 1.
    /// </summary>
    private int speedUpTipsType = 1;

    private bool isSingle;

    /// <summary>
    /// Three slots built from item1 to item3 in OnCacheObject; list index i is the index that
    /// slot's click passes to ShowBuffItemTips.
    /// </summary>
    private List<SingleBuffItem> aryBuffItems;

    /// <summary>
    /// Row k gives the anchored X of each slot when k level events are shown, so the event count
    /// must stay between 0 and 3; two events put slots 0 and 1 at -30.5 and 30.5, and a single
    /// event sits at 0.
    /// </summary>
    private float[][] dicBuffNumItemPosData;

    public BattleSingleView(BaseView baseView)
        : base(baseView)
    {
        gate = 0;
        isMoveProgress = false;
        // Rows 0 and 1 keep the default zeros; only the first row-length entries are read, one per
        // shown event.
        dicBuffNumItemPosData = new float[4][];
        dicBuffNumItemPosData[0] = new float[3];
        dicBuffNumItemPosData[1] = new float[3];
        dicBuffNumItemPosData[2] = new float[3] { -30.5f, 30.5f, 0f };
        dicBuffNumItemPosData[3] = new float[3] { -61f, 0f, 61f };
    }

    /// <summary>
    /// Frees the rage tweens, the rage effect and every buff slot effect before the base teardown;
    /// aryBuffItems is iterated without a null check, so OnCacheObject must already have run.
    /// </summary>
    protected override void __delete()
    {
        if (speedupAnim != null)
        {
            speedupAnim.Destroy();
            speedupAnim = null;
        }
        if (speedupAnimR != null)
        {
            speedupAnimR.Destroy();
            speedupAnimR = null;
        }
        if (speedUpLoader != null)
        {
            speedUpLoader.DeleteMe();
            speedUpLoader = null;
        }
        foreach (SingleBuffItem aryBuffItem in aryBuffItems)
        {
            if (aryBuffItem.effectLoader != null)
            {
                aryBuffItem.effectLoader.DeleteMe();
                aryBuffItem.effectLoader = null;
            }
        }
        base.__delete();
    }

    public override void OnCacheObject()
    {
        singleNode = FindRectTransform("battle_base_node/type_node/single_node");
        topNode = FindRectTransform(singleNode, "top");
        battleRunNodeCanvasGroup = CustomUnityUtils.GetCanvasGroupComponent(Find("battle_run_node"));
        battleBaseNodeCanvasGroup = CustomUnityUtils.GetCanvasGroupComponent(Find("battle_base_node"));
        title = FindRectTransform(topNode, "title");
        lblTitleDesc = CustomUnityUtils.FindTextComponent(title, "lbl_title");
        buffNode = (RectTransform)topNode.Find("buff_node");
        aryBuffItems = new List<SingleBuffItem>();
        // Slots are numbered 1 to 3 in the hierarchy but 0 to 2 in aryBuffItems, hence the i - 1
        // passed to the click.
        for (int i = 1; i <= 3; i++)
        {
            SingleBuffItem obj = new SingleBuffItem
            {
                transform = buffNode.Find("item" + i),
                obj = buffNode.Find("item" + i).gameObject,
                canvasGroup = buffNode.Find("item" + i).GetComponent<CanvasGroup>(),
                imgIcon = CustomUnityUtils.GetNodeImageComponent(buffNode.Find("item" + i), "img_icon"),
                button = CustomUnityUtils.GetButtonComponent(buffNode.Find("item" + i))
            };
            ToLuaShortcut.SetClick(obj.button, new UnityAction<int>(ShowBuffItemTips), i - 1);
            aryBuffItems.Add(obj);
        }
        buffTipsNode = (RectTransform)topNode.Find("buff_tips_node");
        lblBuffTipsText = CustomUnityUtils.FindTextComponent(buffTipsNode, "content/text");
        btnCloseBuffTips = CustomUnityUtils.GetNodeButtonComponent(buffTipsNode, "btn_close");
        gateProgressNode = FindRectTransform(title, "progress");
        gateProgressCg = CustomUnityUtils.GetCanvasGroupComponent(gateProgressNode);
        lblGateProgress = CustomUnityUtils.FindTextComponent(gateProgressNode, "text");
        btnPause = CustomUnityUtils.GetNodeButtonComponent(topNode, "btn_pause");
        btnRogue = CustomUnityUtils.GetNodeButtonComponent(topNode, "btn_rogue");
        btnRogueCanvas = CustomUnityUtils.GetCanvasComponent(btnRogue.transform);
        lblTime = CustomUnityUtils.FindTextComponent(topNode, "btn_pause/lbl_time");
        btnSpeedup = CustomUnityUtils.GetNodeButtonComponent(topNode, "btn_speedup");
        imgSpeedup = CustomUnityUtils.GetNodeImageComponent(topNode, "btn_speedup/bg");
        lblSpeedup = CustomUnityUtils.FindTextComponent(topNode, "btn_speedup/lbl_text");
        forcePopNode = FindRectTransform(title, "lbl_title/force_pop_node");
        forceDescNode = FindRectTransform(topNode, "force_desc_node");
        lblForceBlood = CustomUnityUtils.FindTextComponent(forceDescNode, "desc_node/lbl_blood");
        monsterSpeedupNode = FindRectTransform(singleNode, "monster_speedup_node");
        monsterSpeedUpTipsNode = FindRectTransform(title, "monster_speed_up_tips_node");
        speedupNodeBg = FindRectTransform(monsterSpeedUpTipsNode, "bg");
        monsterSpeedUpTipsCg = monsterSpeedUpTipsNode.GetComponent<CanvasGroup>();
        // The text and icon are read from fixed child paths; the rage tween code assumes both
        // components exist.
        speedUpTextTxt = FindRectTransform(monsterSpeedUpTipsNode, "icon_node/text").GetComponent<Text>();
        speedUpIconNode = FindRectTransform(monsterSpeedUpTipsNode, "icon_node/text/icon");
        speedUpIconImg = speedUpIconNode.GetComponent<Image>();
    }

    public override void OnBindListener()
    {
        ToLuaShortcut.SetClick(btnPause, new UnityAction(OnPauseClicked));
        ToLuaShortcut.SetClick(btnRogue, new UnityAction(OnRogueClicked));
        ToLuaShortcut.SetClick(btnSpeedup, new UnityAction(OnSpeedUpClicked));
        ToLuaShortcut.SetClick(btnCloseBuffTips, new UnityAction(OnCloseBuffTipsClicked));
        ToLuaShortcut.SetClick(CustomUnityUtils.GetButtonComponent(forcePopNode), new UnityAction(OnForcePopClicked));
        ToLuaShortcut.SetClick(CustomUnityUtils.GetNodeButtonComponent(forceDescNode, "mask"), new UnityAction(OnForceMaskClicked));
        ToLuaShortcut.SetClick(CustomUnityUtils.GetNodeButtonComponent(monsterSpeedUpTipsNode, "icon_node"), new UnityAction(OnMonsterSpeedUpTipsClicked));
    }

    public override void OnBindEvent()
    {
        // These nine handlers are bound by delegate; the three below use BindLastingEvent, so the
        // speed permissions and pause visibility go through that separate binding.
        BindEvent(new Action<int, int>(RefreshGate));
        BindEvent(new Action<int>(RefreshRoundCountDown));
        BindEvent(new Action(RefreshLife));
        BindEvent(new Action<bool>(SetSpeedUpButtonVisible));
        BindEvent(new Action(SetDefualtSpeedUp));
        BindEvent(new Action<Vector3>(AdjustMonsterSpeedupNodePosition));
        BindEvent(new Action(ShowMonsterSpeedupNode));
        BindEvent(new Action(HideMonsterSpeedupNode));
        BindEvent(new Action<bool, long>(UpdateMonsterSpeedUpTipsNode));
    }

    public override void OnBindLastingEvent()
    {
        BindLastingEvent(new Action<bool>(SetAllowSpeedUp15x));
        BindLastingEvent(new Action<bool>(SetAllowSpeedUp20x));
        BindLastingEvent(new Action<bool>(SetPauseButtonVisiable));
    }

    public override void OnCreate()
    {
    }

    /// <summary>
    /// Resets the per-battle state, fills the title and labels, hides the parts that appear later,
    /// then runs the life, force and buff setup.
    /// </summary>
    public override void OnShow(object args)
    {
        isSingle = BaseViewExtend.battleProxy.IsSingleMission();
        if (!isSingle)
        {
            ToLuaShortcut.SetSmartActive(singleNode, false);
            return;
        }
        OnInitSpeedUp();
        // Selects the multiplayer side group that battlePvpProxy reports for this view.
        MultiPlayer.Instance.SetCurrentSideGroupIndex(BaseViewExtend.battlePvpProxy.groupIndex);
        gate = 0;
        speedUpTipsType = 1;
        isAllowSpeedUp20x = Facade.GetProxy<ChargeProxy>().IsOpenSpeed2X();
        int chapter_id = BaseViewExtend.battleProxy.missionConfig.chapter_id;
        // The chapter's first mission is looked up with a key built by Define.ConfigKey from the
        // chapter id and 1; its mission_id is then used to find the level name.
        MissionInfo missionInfo = DT.MissionData.data_mission_data_by_chapter[Define.ConfigKey(chapter_id, 1).ToString()];
        LevelInfo info;
        bool flag = DT.LevelData.data_level_data.TryGetValue(missionInfo.mission_id, out info);
        AssertExUtils.IsTrue(flag, "无法通过[chapterId.{0}][missionId.{1}]找到LevelData", chapter_id, missionInfo.mission_id);
        // The title joins chapter and level name with a dot, so chapter 3 shows "3." followed by
        // the name.
        lblTitleDesc.text = $"{chapter_id}.{info.level_name}";
        lblGateProgress.text = "";
        lblTime.text = "";
        // Puts the speed button back to its x1 image and text; OnHide repeats this reset.
        ToLuaShortcut.SetSpriteSameAtlas(imgSpeedup, "battle_43", false);
        lblSpeedup.text = "x1";
        ToLuaShortcut.SetSmartActive(gateProgressNode, true);
        BaseViewExtend.playerGuideCtrl.IsInGuiding();
        ToLuaShortcut.SetSmartActive(btnPause, true);
        // The title and buff icons stay hidden until RefreshGate receives wave 1 of 1 and reveals
        // them with the buff entrance animation.
        ToLuaShortcut.SetSmartActive(title, false);
        ToLuaShortcut.SetSmartActive(buffNode, false);
        ToLuaShortcut.SetSmartActive(monsterSpeedupNode, false);
        ToLuaShortcut.SetSmartActive(singleNode, true);
        ToLuaShortcut.SetSmartActive(monsterSpeedUpTipsNode, false);
        RefreshLife();
        CheckMonsterForce();
        UpdateBuffItems();
        // Created only on the first show, so later shows reuse the same effect, which starts
        // inactive.
        if (speedUpLoader == null)
        {
            speedUpLoader = CreateEffectLoader(new CreateUIEffectLoaderArgs
            {
                effectId = 410287,
                parent = speedupNodeBg,
                sortingOrder = 11,
                active = OptResult.False,
                addRectTransform = true
            });
        }
    }

    /// <summary>
    /// Stops the rage entrance and pulse tweens and puts the icon and text alpha back to 1, so a
    /// tween cut short never leaves them faded.
    /// </summary>
    private void RemoveSpeedUpAnim()
    {
        if (speedupAnim != null)
        {
            speedupAnim.Destroy();
            speedupAnim = null;
        }
        if (speedupAnimR != null)
        {
            speedupAnimR.Destroy();
            speedupAnimR = null;
        }
        speedUpIconImg.alpha = 1f;
        speedUpTextTxt.alpha = 1f;
    }

    /// <summary>
    /// Undoes OnShow's single-mission state: game speed back to 1, popups hidden, every tween
    /// stopped and the speed button restored to x1. Non-single battles changed none of this, so
    /// they return at once.
    /// </summary>
    public override void OnHide()
    {
        if (!isSingle)
        {
            return;
        }
        gameSpeed = 1f;
        ToLuaShortcut.SetSmartActive(forceDescNode, false);
        ToLuaShortcut.SetSmartActive(monsterSpeedupNode, false);
        ToLuaShortcut.SetSmartActive(monsterSpeedUpTipsNode, false);
        RemoveSpeedUpAnim();
        OnResetSpeedUp();
        SetSpeedUpButtonVisible(true);
        if (progressMoveAnimation != null)
        {
            progressMoveAnimation.Destroy();
            progressMoveAnimation = null;
        }
        isMoveProgress = false;
        if (bossComingAnimation != null)
        {
            bossComingAnimation.Destroy();
            bossComingAnimation = null;
        }
        if (buffItemAnimation != null)
        {
            buffItemAnimation.Destroy();
            buffItemAnimation = null;
        }
        ToLuaShortcut.SetSpriteSameAtlas(imgSpeedup, "battle_43", false);
        lblSpeedup.text = "x1";
        RemoveMonsterSpeedupAnim();
    }

    public void Refresh(float delta)
    {
    }

    /// <summary>
    /// Reveals the title and buffs only for the pair (1, 1). Every call stores settleGateId in gate
    /// and shows it over battleLevelProxy.maxSettleGateId, e.g. 3 and 10 give 3/10.
    /// </summary>
    private void RefreshGate(int gateId, int settleGateId)
    {
        if (isSingle)
        {
            if (gateId == 1 && settleGateId == 1)
            {
                battleRunNodeCanvasGroup.alpha = 1f;
                battleBaseNodeCanvasGroup.alpha = 1f;
                ToLuaShortcut.SetSmartActive(title, true);
                ShowBuffItemsAnim();
                ToLuaShortcut.SetSmartActive(buffNode, true);
            }
            gate = settleGateId;
            lblGateProgress.text = string.Format(T.TI18N("波次：{0}/{1}"), settleGateId, BaseViewExtend.battleLevelProxy.maxSettleGateId);
        }
    }

    /// <summary>
    /// Animates only the slots that UpdateBuffItems left active; each slot is hidden and made
    /// transparent first, then brought back by three tracks that run side by side.
    /// </summary>
    public void ShowBuffItemsAnim()
    {
        if (buffItemAnimation != null)
        {
            buffItemAnimation.Destroy();
            buffItemAnimation = null;
        }
        List<CSLeanBase> list = new List<CSLeanBase>();
        for (int i = 0; i < aryBuffItems.Count; i++)
        {
            SingleBuffItem eachItem = aryBuffItems[i];
            // eachItem is declared inside the loop, so each callback closure holds its own slot
            // and not the last one.
            if (eachItem.obj.activeSelf)
            {
                CustomUnityUtils.SetLocalScaleSingle(eachItem.transform, 1f);
                ToLuaShortcut.SetSmartActive(eachItem.obj, false);
                eachItem.canvasGroup.alpha = 0f;
                if (eachItem.effectLoader != null)
                {
                    eachItem.effectLoader.SetActive(false);
                }
                // Slot delays step by 0.2 s after a 2.1 s wait: slot 0 starts at 2.1 s, slot 1 at
                // 2.3 s, slot 2 at 2.5 s.
                float time = i * 0.2f + 2.1f;
                CSDelayTween item = new CSDelayTween(time);
                CSCallBackTween item2 = new CSCallBackTween(delegate
                {
                    ToLuaShortcut.SetSmartActive(eachItem.obj, true);
                    // The slot appears at scale 3.5 and the next tweens shrink it to 0.85, then
                    // bounce it to 1.1 and 0.95 before it settles at 1.
                    CustomUnityUtils.SetLocalScaleSingle(eachItem.transform, 3.5f);
                });
                CSScaleTween item3 = new CSScaleTween(eachItem.transform, 0.85f, 0.1667f);
                CSScaleTween item4 = new CSScaleTween(eachItem.transform, 1.1f, 0.1f);
                CSScaleTween item5 = new CSScaleTween(eachItem.transform, 0.95f, 0.1f);
                CSScaleTween item6 = new CSScaleTween(eachItem.transform, 1f, 0.1f);
                CSSequenceTween cSSequenceTween = new CSSequenceTween(new CSLeanBase[6] { item, item2, item3, item4, item5, item6 });
                CSDelayTween item7 = new CSDelayTween(time);
                CSToCanvasGroupAlphaTween item8 = new CSToCanvasGroupAlphaTween(eachItem.canvasGroup, 1f, 0.1333f);
                CSSequenceTween cSSequenceTween2 = new CSSequenceTween(new CSLeanBase[2] { item7, item8 });
                // The effect starts 0.17 s after the slot appears; an existing loader is switched
                // back on, otherwise one is created under the slot.
                CSDelayTween item9 = new CSDelayTween(time + 0.17f);
                CSCallBackTween item10 = new CSCallBackTween(delegate
                {
                    if (eachItem.effectLoader != null)
                    {
                        eachItem.effectLoader.SetActive(true);
                    }
                    else
                    {
                        eachItem.effectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam
                        {
                            effectId = 410472,
                            parent = eachItem.transform,
                            sortingOrder = 11
                        });
                    }
                });
                CSSequenceTween cSSequenceTween3 = new CSSequenceTween(new CSLeanBase[2] { item9, item10 });
                CSParallelTween item11 = new CSParallelTween(new CSLeanBase[3] { cSSequenceTween, cSSequenceTween2, cSSequenceTween3 });
                list.Add(item11);
            }
        }
        // If no slot is active the list is empty and an empty parallel tween is played.
        buffItemAnimation = new CSParallelTween(list.ToArray());
        buffItemAnimation.Play();
    }

    /// <summary>
    /// secTime is not used; the clock comes from the lockstep controller's accumulated time, taken
    /// as milliseconds, so 65,400 becomes 65 whole seconds before TimeTools formats minutes and
    /// seconds.
    /// </summary>
    private void RefreshRoundCountDown(int secTime)
    {
        if (isSingle)
        {
            long num = Mathf.FloorToInt(BaseViewExtend.battleLockStepCtrl.GetAccumulatedTime() / 1000);
            lblTime.text = TimeTools.GetBattleMinuteSecondTime(num, false);
            if (BaseViewExtend.playerGuideCtrl.IsInGuiding())
            {
                // While a guide runs, the same second count is sent to the guide event controller
                // as "BattleReachTime".
                BaseViewExtend.playerGuideEventCtrl.Trigger("BattleReachTime", BaseUtils.Round(num));
            }
        }
    }

    /// <summary>
    /// While the base guide runs the pause view never opens: chapters below 2 only get a float tip,
    /// and later chapters reset the guide. Outside the guide the pause view is requested by event.
    /// </summary>
    private void OnPauseClicked()
    {
        int chapter_id = BaseViewExtend.battleProxy.currentMaxMissionData.chapter_id;
        if (BaseViewExtend.playerBaseGuideCtrl.IsInGuiding())
        {
            if (chapter_id < 2)
            {
                NoticeManager.Instance.FloatTipsByString(T.TI18N("请随引导继续战斗哦"));
            }
            else
            {
                Facade.GetCtrl<PlayerBaseGuideCtrl>().ResetPlayerGuiding();
            }
        }
        else
        {
            NotifyEvent("ShowPauseView");
        }
    }

    private void OnRogueClicked()
    {
        NotifyEvent("ShowRogueShowView");
    }

    private void SetPauseButtonVisiable(bool flag)
    {
        ToLuaShortcut.SetSmartActive(btnPause, flag);
    }

    private void RefreshLife()
    {
        if (isSingle)
        {
            NotifyEvent("SetMainLife");
        }
    }

    /// <summary>
    /// Speeding up needs the highest reached chapter to be above this battle's chapter and at least
    /// one of the 1.5x and 2x flags; with battle chapter 4 and highest chapter 5 the switch is
    /// allowed, while with highest chapter 4 a tip is shown. Both refusals show the same tip.
    /// </summary>
    private void OnSpeedUpClicked()
    {
        int chapter_id = BaseViewExtend.battleProxy.battleMissionData.chapter_id;
        int chapter_id2 = BaseViewExtend.battleProxy.currentMaxMissionData.chapter_id;
        bool num = chapter_id2 > chapter_id;
        if (DebugUtils.IS_DEBUG)
        {
            PrintUtils.LogColorFormat("OnSpeedUpClicked,chapterId.{0},lastChapterId.{1},isAllowSpeedUp15x.{2},isAllowSpeedUp20x.{3}", chapter_id, chapter_id2, isAllowSpeedUp15x, isAllowSpeedUp20x);
        }
        if (!num)
        {
            NoticeManager.Instance.FloatTipsByString(T.TI18N("通关后开启当前关卡加速功能"));
        }
        else if (!isAllowSpeedUp20x && !isAllowSpeedUp15x)
        {
            NoticeManager.Instance.FloatTipsByString(T.TI18N("通关后开启当前关卡加速功能"));
        }
        else
        {
            // The base class moves the speed step and updates this button's label and image.
            SwitchSpeedUp(lblSpeedup, imgSpeedup);
            if (DebugUtils.IS_DEBUG)
            {
                PrintUtils.LogColorFormat("OnSpeedUpClicked,chapterId.{0},lastChapterId.{1},isAllowSpeedUp15x.{2},isAllowSpeedUp20x.{3},gameSpeed.{4}", chapter_id, chapter_id2, isAllowSpeedUp15x, isAllowSpeedUp20x, gameSpeed);
            }
        }
    }

    /// <summary>
    /// Applies the same highest-chapter-above-battle-chapter test as the button, passing its result
    /// to the base default-speed setup.
    /// </summary>
    private void SetDefualtSpeedUp()
    {
        if (isSingle)
        {
            int chapter_id = BaseViewExtend.battleProxy.battleMissionData.chapter_id;
            int chapter_id2 = BaseViewExtend.battleProxy.currentMaxMissionData.chapter_id;
            bool num = chapter_id2 > chapter_id;
            SetDefualtSpeedUpInner(num, lblSpeedup, imgSpeedup);
            if (DebugUtils.IS_DEBUG)
            {
                PrintUtils.LogColorFormat("SetDefualtSpeedUp,chapterId.{0},lastChapterId.{1},isAllowSpeedUp15x.{2},isAllowSpeedUp20x.{3},gameSpeed.{4}", chapter_id, chapter_id2, isAllowSpeedUp15x.ToString(), isAllowSpeedUp20x.ToString(), gameSpeed);
            }
        }
    }

    private void SetSpeedUpButtonVisible(bool flag)
    {
        ToLuaShortcut.SetSmartActive(btnSpeedup, flag);
    }

    private void SetAllowSpeedUp15x(bool flag)
    {
        isAllowSpeedUp15x = flag;
    }

    private void SetAllowSpeedUp20x(bool flag)
    {
        isAllowSpeedUp20x = flag;
    }

    /// <summary>
    /// The force hint shows only when the chapter has reached the first debuff chapter and this
    /// mission's pass_count is 0. The shown percent is the second value from chapter
    /// hpDebuffChapter[1] on and the first value before it; with thresholds 5 and 10, chapter 7
    /// shows value 1 and chapter 12 shows value 2.
    /// </summary>
    private void CheckMonsterForce()
    {
        int chapter_id = BaseViewExtend.battleProxy.missionConfig.chapter_id;
        ScMissionLevel scMissionLevel = BaseViewExtend.battleProxy.battleMissionData;
        if (scMissionLevel != null)
        {
            int[] hpDebuffChapter = BaseViewExtend.dungeonProxy.GetHpDebuffChapter1();
            int hpDebuffVal = BaseViewExtend.dungeonProxy.GetHpDebuffVal1();
            BaseViewExtend.dungeonProxy.GetHpDebuffChapter2();
            int num = BaseViewExtend.dungeonProxy.GetHpDebuffVal2();
            // Index 0 is always read here and index 1 only when the hint shows, so the threshold
            // array needs two entries whenever the hint can appear.
            bool flag = chapter_id >= hpDebuffChapter[0] && scMissionLevel.pass_count == 0;
            ToLuaShortcut.SetSmartActive(forcePopNode, flag);
            if (flag)
            {
                int shownHpDebuffVal = 0;
                shownHpDebuffVal = ((chapter_id >= hpDebuffChapter[1]) ? num : hpDebuffVal);
                lblForceBlood.text = string.Format(T.TI18N("<color=#C45F08>+{0}%</color>"), shownHpDebuffVal);
            }
        }
        else
        {
            ToLuaShortcut.SetSmartActive(forcePopNode, false);
        }
    }

    private void OnForcePopClicked()
    {
        ToLuaShortcut.SetSmartActive(forceDescNode, true);
    }

    private void OnForceMaskClicked()
    {
        ToLuaShortcut.SetSmartActive(forceDescNode, false);
    }

    /// <summary>
    /// After moving the node to the given world position, its anchored X is set to its own width,
    /// the same start point ShowMonsterSpeedupAnim slides in from.
    /// </summary>
    private void AdjustMonsterSpeedupNodePosition(Vector3 position)
    {
        monsterSpeedupNode.position = position;
        CustomUnityUtils.SetAnchoredPositionX(monsterSpeedupNode, monsterSpeedupNode.sizeDelta.x);
    }

    /// <summary>
    /// Sets the normal rage text and tips type 1 and shows the tips node; from wave 10 on it
    /// returns before the effects and the entrance animation.
    /// </summary>
    private void ShowMonsterSpeedupNode()
    {
        speedUpTextTxt.text = T.TI18N("怪物进入狂暴");
        speedUpTipsType = 1;
        ToLuaShortcut.SetSmartActive(monsterSpeedUpTipsNode, true);
        if (gate >= 10)
        {
            PrintUtils.Log("第10波，不弹狂暴了");
            return;
        }
        BattleDefine.warmEffectTop.SetActive(true);
        if (speedUpLoader != null)
        {
            speedUpLoader.SetActive(true);
        }
        // Every duration below is a multiple of 0.0333 s; the 7-unit stretch, for example, lasts
        // about 0.233 s.
        float single = 0.0333f;
        CustomUnityUtils.SetLocalScale(monsterSpeedUpTipsNode, 0.3f, 1f, 1f);
        monsterSpeedUpTipsCg.alpha = 0f;
        speedUpIconImg.alpha = 0f;
        speedUpIconNode.localEulerAngles = Vector3.zero;
        speedUpIconNode.localScale = Vector3.one;
        speedUpTextTxt.alpha = 0f;
        // The tips node is stretched on X from 0.3 to 1.05, then settles at 1, while the other
        // five tracks run alongside it.
        CSScaleXTween item = new CSScaleXTween(monsterSpeedUpTipsNode, 1.05f, single * 7f);
        item.SetEase(LeanTweenType.easeInOutQuad);
        CSScaleXTween item2 = new CSScaleXTween(monsterSpeedUpTipsNode, 1f, single * 2f);
        item2.SetEase(LeanTweenType.easeOutQuad);
        CSSequenceTween cSSequenceTween = new CSSequenceTween(new CSLeanBase[2] { item, item2 });
        CSToCanvasGroupAlphaTween item3 = new CSToCanvasGroupAlphaTween(monsterSpeedUpTipsCg, 1f, single * 2f);
        CSDelayTween item4 = new CSDelayTween(single * 6f);
        CSToImageAlphaTween item5 = new CSToImageAlphaTween(speedUpIconImg, 1f, single * 6f);
        CSSequenceTween cSSequenceTween2 = new CSSequenceTween(new CSLeanBase[2] { item4, item5 });
        // The icon wobbles to 7, -6, 4 and then 0 degrees on Z, two units per step.
        CSRotationLocalZTween item6 = new CSRotationLocalZTween(speedUpIconNode, 7f, single * 2f);
        item6.SetEase(LeanTweenType.easeInOutSine);
        CSRotationLocalZTween item7 = new CSRotationLocalZTween(speedUpIconNode, -6f, single * 2f);
        item7.SetEase(LeanTweenType.easeInOutSine);
        CSRotationLocalZTween item8 = new CSRotationLocalZTween(speedUpIconNode, 4f, single * 2f);
        item8.SetEase(LeanTweenType.easeInOutSine);
        CSRotationLocalZTween item9 = new CSRotationLocalZTween(speedUpIconNode, 0f, single * 2f);
        item9.SetEase(LeanTweenType.easeInOutSine);
        CSSequenceTween cSSequenceTween3 = new CSSequenceTween(new CSLeanBase[4] { item6, item7, item8, item9 });
        CSScaleTween item10 = new CSScaleTween(speedUpIconNode, 1.5f, single * 5f);
        item10.SetEase(LeanTweenType.easeOutQuad);
        CSScaleTween item11 = new CSScaleTween(speedUpIconNode, 1f, single * 6f);
        item11.SetEase(LeanTweenType.easeInOutSine);
        // When the icon's 1.5 then 1 scale pass ends, this callback replaces the entrance with the
        // repeating pulse.
        CSCallBackTween item12 = new CSCallBackTween(RepeatMonsterSpeedupNode);
        CSSequenceTween cSSequenceTween4 = new CSSequenceTween(new CSLeanBase[3] { item10, item11, item12 });
        CSDelayTween item13 = new CSDelayTween(single * 2f);
        CSToTextAlphaTween item14 = new CSToTextAlphaTween(speedUpTextTxt, 1f, single * 6f);
        CSSequenceTween cSSequenceTween5 = new CSSequenceTween(new CSLeanBase[2] { item13, item14 });
        // RemoveSpeedUpAnim runs before the new tween is stored, so an entrance or pulse still
        // running is destroyed first.
        RemoveSpeedUpAnim();
        speedupAnim = new CSParallelTween(new CSLeanBase[6] { cSSequenceTween, item3, cSSequenceTween2, cSSequenceTween3, cSSequenceTween4, cSSequenceTween5 });
        speedupAnim.Play();
    }

    /// <summary>
    /// Destroys the entrance and starts the pulse: the icon scales to 1.22 and back over 15 units
    /// each, then waits 30 units, about 2 s for each cycle.
    /// </summary>
    private void RepeatMonsterSpeedupNode()
    {
        RemoveSpeedUpAnim();
        float single = 0.0333f;
        CSScaleTween item = new CSScaleTween(speedUpIconNode, 1.22f, single * 15f);
        item.SetEase(LeanTweenType.easeInOutSine);
        CSScaleTween item2 = new CSScaleTween(speedUpIconNode, 1f, single * 15f);
        item2.SetEase(LeanTweenType.easeInOutSine);
        CSDelayTween item3 = new CSDelayTween(single * 30f);
        CSLeanBase time = new CSSequenceTween(new CSLeanBase[3] { item, item2, item3 });
        speedupAnimR = new CSRepeatTween(time, 1);
        speedupAnimR.Play();
    }

    /// <summary>
    /// Stops the rage tweens, turns off both effects and hides the tips node; the slide panel and
    /// its tween are left as they are.
    /// </summary>
    private void HideMonsterSpeedupNode()
    {
        RemoveSpeedUpAnim();
        if (speedUpLoader != null)
        {
            speedUpLoader.SetActive(false);
        }
        ToLuaShortcut.SetSmartActive(monsterSpeedUpTipsNode, false);
        BattleDefine.warmEffectTop.SetActive(false);
    }

    /// <summary>
    /// Does nothing while a slide tween exists. Otherwise the panel is placed one width out, slides
    /// to X 0 in 0.2 s, waits for the first integer of chess const 300, slides back in 0.1 s, and
    /// then clears the handle so the next click can show it again.
    /// </summary>
    public void ShowMonsterSpeedupAnim()
    {
        if (monsterSpeedupAnim == null)
        {
            ToLuaShortcut.SetSmartActive(monsterSpeedupNode, true);
            CustomUnityUtils.SetAnchoredPosition(monsterSpeedupNode, monsterSpeedupNode.sizeDelta.x, monsterSpeedupNode.anchoredPosition.y);
            RemoveMonsterSpeedupAnim();
            CSMoveAnchorXTween item = new CSMoveAnchorXTween(monsterSpeedupNode, 0f, 0.2f);
            CSDelayTween item2 = new CSDelayTween(DT.BattleData.data_chess_const[300].GetArrayInt()[0]);
            CSMoveAnchorXTween item3 = new CSMoveAnchorXTween(monsterSpeedupNode, monsterSpeedupNode.sizeDelta.x, 0.1f);
            CSCallBackTween item4 = new CSCallBackTween(RemoveMonsterSpeedupAnim);
            monsterSpeedupAnim = new CSSequenceTween(new CSLeanBase[4] { item, item2, item3, item4 });
            monsterSpeedupAnim.Play();
        }
    }

    /// <summary>
    /// Replaces any running slide with a 0.1 s slide back out, deactivates the panel, then clears
    /// the handle.
    /// </summary>
    private void HideMonsterSpeedupAnim()
    {
        RemoveMonsterSpeedupAnim();
        CSMoveAnchorXTween item = new CSMoveAnchorXTween(monsterSpeedupNode, monsterSpeedupNode.sizeDelta.x, 0.1f);
        CSActiveTween item2 = new CSActiveTween(monsterSpeedupNode, false);
        CSCallBackTween item3 = new CSCallBackTween(RemoveMonsterSpeedupAnim);
        monsterSpeedupAnim = new CSSequenceTween(new CSLeanBase[3] { item, item2, item3 });
        monsterSpeedupAnim.Play();
    }

    private void RemoveMonsterSpeedupAnim()
    {
        if (monsterSpeedupAnim != null)
        {
            monsterSpeedupAnim.Destroy();
            monsterSpeedupAnim = null;
        }
    }

    /// <summary>
    /// Type 2 tips ignore the click; type 1 toggles the panel using the slide handle as its state.
    /// </summary>
    private void OnMonsterSpeedUpTipsClicked()
    {
        if (speedUpTipsType == 1)
        {
            if (monsterSpeedupAnim == null)
            {
                ShowMonsterSpeedupAnim();
            }
            else
            {
                HideMonsterSpeedupAnim();
            }
        }
    }

    /// <summary>
    /// Fills one slot for each level event id from the battle config, in order, and hides the rest.
    /// Slot positions come from the row for the event count, and the rage tips move to Y -159 when
    /// any event exists and to -99 otherwise.
    /// </summary>
    private void UpdateBuffItems()
    {
        List<int> levelCareerEventIds = BattleUtils.GetLevelCareerEventIds(BaseViewExtend.battleProxy.config);
        float[] array = dicBuffNumItemPosData[levelCareerEventIds.Count];
        for (int i = 0; i < aryBuffItems.Count; i++)
        {
            SingleBuffItem eachItem = aryBuffItems[i];
            if (levelCareerEventIds.Count > i)
            {
                int num = levelCareerEventIds[i];
                LevelEventInfo levelEventInfo = DT.LevelEventData.data_event_data[num];
                // The icon path is built from the event's icon field under the single coop buff
                // icon folder.
                SetSprite(eachItem.imgIcon, $"Textures/Icon/Single/coop_buff_icon/{levelEventInfo.icon}.png");
                eachItem.eventConfig = levelEventInfo;
                eachItem.eventName = BaseViewExtend.dungeonProxy.GetLevelEventName(num);
                CustomUnityUtils.SetAnchoredPositionX((RectTransform)eachItem.transform, array[i]);
                ToLuaShortcut.SetSmartActive(eachItem.obj, true);
            }
            else
            {
                ToLuaShortcut.SetSmartActive(eachItem.obj, false);
            }
        }
        if (levelCareerEventIds.Count > 0)
        {
            CustomUnityUtils.SetAnchoredPositionY(monsterSpeedUpTipsNode, -159f);
        }
        else
        {
            CustomUnityUtils.SetAnchoredPositionY(monsterSpeedUpTipsNode, -99f);
        }
    }

    /// <summary>
    /// The index comes from the slot's click binding, so it is always 0 to 2; the tip shows the
    /// event name that UpdateBuffItems stored.
    /// </summary>
    private void ShowBuffItemTips(int index)
    {
        SingleBuffItem singleBuffItem = aryBuffItems[index];
        if (singleBuffItem != null)
        {
            lblBuffTipsText.text = singleBuffItem.eventName;
            ToLuaShortcut.SetSmartActive(buffTipsNode, true);
        }
    }

    private void OnCloseBuffTipsClicked()
    {
        ToLuaShortcut.SetSmartActive(buffTipsNode, false);
    }

    /// <summary>
    /// flag true switches to full rage, tips type 2: a nonzero time is milliseconds left, rounded
    /// up to seconds (2,500 shows 3) with the effect off, and zero shows the full rage text with
    /// the effect on. flag false restores the normal text and type 1, and the node's visibility
    /// always follows flag.
    /// </summary>
    private void UpdateMonsterSpeedUpTipsNode(bool flag, long time)
    {
        if (isSingle)
        {
            if (flag)
            {
                if (time != 0L)
                {
                    speedUpTextTxt.text = math.ceil(time / 1000f) + T.TI18N("s后怪物将彻底狂暴");
                    if (speedUpLoader != null)
                    {
                        speedUpLoader.SetActive(false);
                    }
                }
                else
                {
                    speedUpTextTxt.text = T.TI18N("怪物进入彻底狂暴");
                    if (speedUpLoader != null)
                    {
                        speedUpLoader.SetActive(true);
                    }
                }
                speedUpTipsType = 2;
            }
            else
            {
                speedUpTextTxt.text = T.TI18N("怪物进入狂暴");
                speedUpTipsType = 1;
            }
            ToLuaShortcut.SetSmartActive(monsterSpeedUpTipsNode, flag);
        }
    }

    /// <summary>
    /// Supplies the key name that the base speed-up logic requests through this override.
    /// </summary>
    protected override string GetLocalSpeedUpKey()
    {
        return "_localSpeedUpKey";
    }
}
