/*
 * Plays the short intro that runs before a battle starts, in one of three forms. The PvP form is a
 * face-off with both players' hero rows and VS effects. The cooperative form is a split screen
 * with both players' role spines. The PvE form is a camera zoom with a spine and fading battle UI.
 * OnCacheObject looks up the nodes once, and OnShow lazily creates the reusable effect and spine
 * loaders. The bound PrepareBeginBattle event picks the form, keeps its tween sequence in
 * battlePrepareAnimation and starts a countdown timer; the sequence's end and the countdown both
 * reach StartBattleNet, where the isSend flag, cleared at each PrepareBeginBattle, lets only the
 * first send the start message. The PVPBeginBattle event hides the intro, stops the countdown and
 * frees the cooperative spines and effects, and __delete releases every loader.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Game.BussinessData;
using Game.Logic;
using UnityEngine;
using UnityEngine.UI;
using static Game.BussinessData.DT;
using UnityEngine.Events;


namespace Game.Bussiness 
{
    /// <summary>
    /// Relies on OnCacheObject having filled the node fields before OnCreate, OnShow or any bound
    /// event runs, since those methods use the cached nodes without null checks.
    /// </summary>
    public class BattlePrepareView : BaseViewExtend
    {
        private UIEffectLoader pveBattleRoleBackLoader;
        private UIEffectLoader pveBattleFontDownLoader;
        private UIEffectLoader coopBlueLoader;
        private UIEffectLoader coopRightLoader;
        /// <summary>
        /// PvE intro spine, built once in OnShow and only toggled afterwards; its model is picked
        /// by Define.IS_ICEWORLD at creation time only.
        /// </summary>
        private SpineGraphicLoader spineLoader = null;


        // 战斗准备
        private RectTransform battleRunNode;
        private RectTransform battleBaseNode;
        /// <summary>
        /// The PvE intro sets these to 0 and fades them back in, and PreparePveEndCallBack forces
        /// them to 1 so the battle UI ends visible even when the fade is cut short.
        /// </summary>
        private CanvasGroup battleRunNodeCanvasGroup;
        private CanvasGroup battleBaseNodeCanvasGroup;

        private RectTransform prepareNode;
        private CanvasGroup prepareNodeCanvasGroup;
        private RectTransform pvpNode;
        private CanvasGroup pvpNodeCanvasGroup;
        private RectTransform pvpInfoNode;
        private Animator pvpAnimator;
        private RectTransform imgPvpEnemyArrow;
        private Image imgPvpEnemyPlayer;
        private Text lblPvpEnemyName;
        private RectTransform pvpEnemyHeroItemsNode;
        private RectTransform imgPvpSelfArrow;
        private Image imgPvpSelfPlayer;
        private Text lblPvpSelfName;
        private RectTransform pvpSelfHeroItemsNode;
        /// <summary>
        /// Hero icons rebuilt for each PvP intro; ShowPvpPrepareBattle and __delete destroy every
        /// item before clearing the lists.
        /// </summary>
        private List<HeroItem> pvpSelfHeroItems = new List<HeroItem>();
        private List<HeroItem> pvpEnemyHeroItems = new List<HeroItem>();
        private Image imgPvpBattle;
        private Image imgPointBg;
        private Image imgPvpBattle1;
        private RectTransform transPvpBattle;
        private RectTransform transPvpBattle1;
        private Image imgPvpWhiteMask;

        /// <summary>
        /// Created once by LoadPvpEffect, hidden, and switched on by the PvP intro sequence; the
        /// man and woman variants share a parent on each side, and the sequence only turns on the
        /// man variants.
        /// </summary>
        private UIEffectLoader effectSelfRoleMan;
        private UIEffectLoader effectEnemyRoleMan;
        private UIEffectLoader effectSelfRoleWoman;
        private UIEffectLoader effectEnemyRoleWoman;
        private UIEffectLoader effectVHighLight;
        private UIEffectLoader effectSHighLight;
        private UIEffectLoader effectVS;
        /// <summary>
        /// Created inside LoadPvpEffect, so it exists only after a PvP OnShow; its visibility
        /// follows Define.IS_ICEWORLD.
        /// </summary>
        private UIEffectLoader effectPveSnow;

        private RectTransform pveNode;
        private RectTransform pveSpineNode;
        /// <summary>
        /// OnCreate sets these canvases' sorting orders around battleSortingOrder, placing the mask
        /// below and the character layer above the battle layer.
        /// </summary>
        private Canvas maskPveNode;
        private Canvas characterNode;
        private Text lblChapter;
        private RectTransform cooperateNode;
        private CanvasGroup cooperateCanvasGroup;
        private RectTransform cooperateLeftNode;
        private RectTransform cooperateRightNode;
        private RectTransform cooperateBlueNode;
        private RectTransform cooperateBlueSpineNode;
        private RectTransform cooperateBlueName;
        private RectTransform cooperateBluePlaceText;
        private Text lblCooperateBlueName;
        private RectTransform cooperateRedNode;
        private RectTransform cooperateRedSpineNode;
        private RectTransform cooperateRedName;
        private Text lblCooperateRedName;
        /// <summary>
        /// Points at one of two prefab paths depending on BattleDefine.isNewMiniShow;
        /// PVPBeginBattle sets its canvas group alpha back to 1.
        /// </summary>
        private RectTransform minishowNode;
        private CanvasGroup minishowCg;
        RectTransform pveSnowBg;
        /// <summary>
        /// Anchored positions of the two PvP arrows, captured from the prefab layout at the end of
        /// OnCacheObject.
        /// </summary>
        private Vector3 pvpEnemyArrowPos;
        private Vector3 pvpSelfArrowPos;
        /// <summary>
        /// Holds the single running intro sequence; every intro method calls RemovePrepareAnimation
        /// first, so starting a new intro destroys the old one instead of running both.
        /// </summary>
        private CSLeanBase battlePrepareAnimation;
        /// <summary>
        /// Spine action name used as the PvE spine's default at creation and again when
        /// ShowPvePrepareBattle replays it.
        /// </summary>
        private string PreparePveAction_s = "action1";

        public BattlePrepareView(BaseView baseView) : base(baseView)
        {
        }

        /// <summary>
        /// Frees every loader and hero item this view owns, nulling each loader field so a repeated
        /// call finds nothing left to delete.
        /// </summary>
        protected override void __delete()
        {
            if (pveBattleRoleBackLoader != null)
            {
                pveBattleRoleBackLoader.DeleteMe();
                pveBattleRoleBackLoader = null;
            }

            if (pveBattleFontDownLoader != null)
            {
                pveBattleFontDownLoader.DeleteMe();
                pveBattleFontDownLoader = null;
            }

            if (coopBlueLoader != null)
            {
                coopBlueLoader.DeleteMe();
                coopBlueLoader = null;
            }

            if (coopRightLoader != null)
            {
                coopRightLoader.DeleteMe();
                coopRightLoader = null;
            }

            if (spineLoader != null)
            {
                spineLoader.DeleteMe();
                spineLoader = null;
            }

            for (int i = 0; i < pvpSelfHeroItems.Count; i++)
            {
                pvpSelfHeroItems[i].Destroy();
            }

            for (int i = 0; i < pvpEnemyHeroItems.Count; i++)
            {
                pvpEnemyHeroItems[i].Destroy();
            }

            pvpSelfHeroItems.Clear();
            pvpEnemyHeroItems.Clear();
            if (effectSelfRoleMan != null)
            {
                effectSelfRoleMan.DeleteMe();
                effectSelfRoleMan = null;
            }

            if (effectEnemyRoleMan != null)
            {
                effectEnemyRoleMan.DeleteMe();
                effectEnemyRoleMan = null;
            }

            if (effectSelfRoleWoman != null)
            {
                effectSelfRoleWoman.DeleteMe();
                effectSelfRoleWoman = null;
            }

            if (effectEnemyRoleWoman != null)
            {
                effectEnemyRoleWoman.DeleteMe();
                effectEnemyRoleWoman = null;
            }

            if (effectVHighLight != null)
            {
                effectVHighLight.DeleteMe();
                effectVHighLight = null;
            }

            if (effectSHighLight != null)
            {
                effectSHighLight.DeleteMe();
                effectSHighLight = null;
            }

            if (effectVS != null)
            {
                effectVS.DeleteMe();
                effectVS = null;
            }
            if (effectPveSnow != null)
            {
                effectPveSnow.DeleteMe();
                effectPveSnow = null;
            }

            base.__delete();
        }

        /// <summary>
        /// Caches every node the intros use, by path under the view and under prepare_node; a
        /// missing prefab child makes a later Find or GetComponent call in this chain throw.
        /// </summary>
        public override void OnCacheObject()
        {
            battleRunNode = FindRectTransform("battle_run_node");
            battleBaseNode = FindRectTransform("battle_base_node");
            battleRunNodeCanvasGroup = Find("battle_run_node").GetComponent<CanvasGroup>();
            battleBaseNodeCanvasGroup = Find("battle_base_node").GetComponent<CanvasGroup>();

            prepareNode = FindRectTransform("prepare_node");
            prepareNodeCanvasGroup = prepareNode.GetComponent<CanvasGroup>();
            pvpNode = prepareNode.Find("pvp_node") as RectTransform;
            pvpNodeCanvasGroup = pvpNode.GetComponent<CanvasGroup>();
            pvpInfoNode = pvpNode.Find("info_node") as RectTransform;
            pvpAnimator = pvpInfoNode.GetComponent<Animator>();
            imgPvpEnemyArrow = pvpInfoNode.Find("img_enemy_arrow") as RectTransform;
            imgPvpEnemyPlayer = CustomUnityUtils.GetNodeImageComponent(pvpInfoNode, "img_enemy_arrow/img_player");
            lblPvpEnemyName = CustomUnityUtils.FindTextComponent(pvpInfoNode, "img_enemy_arrow/lbl_name");
            pvpEnemyHeroItemsNode = pvpInfoNode.Find("img_enemy_arrow/hero_items") as RectTransform;
            // Only the list is emptied here; the hero item objects are built later by
            // ShowPvpPrepareBattle.
            pvpEnemyHeroItems.Clear();

            imgPvpSelfArrow = pvpInfoNode.Find("img_self_arrow") as RectTransform;
            imgPvpSelfPlayer = CustomUnityUtils.GetNodeImageComponent(pvpInfoNode, "img_self_arrow/img_player");
            lblPvpSelfName = CustomUnityUtils.FindTextComponent(pvpInfoNode, "img_self_arrow/lbl_name");
            pvpSelfHeroItemsNode = pvpInfoNode.Find("img_self_arrow/hero_items") as RectTransform;
            pvpSelfHeroItems.Clear();

            imgPvpBattle = CustomUnityUtils.GetNodeImageComponent(pvpInfoNode, "img_battle");
            imgPointBg = CustomUnityUtils.GetNodeImageComponent(pvpInfoNode, "PointBg");
            imgPvpBattle1 = CustomUnityUtils.GetNodeImageComponent(pvpInfoNode, "img_battle1");
            transPvpBattle = imgPvpBattle.transform as RectTransform;
            transPvpBattle1 = imgPvpBattle1.transform as RectTransform;

            imgPvpWhiteMask = CustomUnityUtils.GetNodeImageComponent(pvpInfoNode, "img_white_mask");
            // Moving the mask to first sibling makes it render behind the other children of
            // info_node, because Unity UI draws siblings in order.
            imgPvpWhiteMask.transform.SetAsFirstSibling();

            // The flag chooses which of two mini show nodes to use; either one needs a CanvasGroup
            // for PVPBeginBattle to set its alpha.
            if (BattleDefine.isNewMiniShow == true)
            {
                minishowNode = FindRectTransform("battle_base_node/type_node/pvp_node/top/mini_show");
                minishowCg = minishowNode.GetComponent<CanvasGroup>();
            }
            else
            {
                minishowNode = FindRectTransform("battle_base_node/type_node/pvp_node/top/minishow_node");
                minishowCg = minishowNode.GetComponent<CanvasGroup>();
            }

            pveNode = prepareNode.Find("pve_node") as RectTransform;
            pveSpineNode = pveNode.Find("spine") as RectTransform;
            maskPveNode = pveNode.Find("mask").GetComponent<Canvas>();
            characterNode = pveNode.Find("character").GetComponent<Canvas>();
            lblChapter = pveNode.Find("character/lbl_chapter").GetComponent<Text>();
            pveSnowBg = pveNode.Find("snowBg") as RectTransform;


            // 合作
            cooperateNode = prepareNode.Find("cooperate_node") as RectTransform;
            cooperateCanvasGroup = cooperateNode.GetComponent<CanvasGroup>();
            cooperateLeftNode = cooperateNode.Find("info_node/left_node") as RectTransform;
            cooperateRightNode = cooperateNode.Find("info_node/right_node") as RectTransform;
            cooperateBlueNode = cooperateLeftNode.Find("blue_node") as RectTransform;
            cooperateBlueSpineNode = cooperateBlueNode.Find("spine") as RectTransform;
            cooperateBlueName = cooperateBlueNode.Find("lbl_name") as RectTransform;
            cooperateBluePlaceText = cooperateBlueNode.Find("place/text") as RectTransform;
            lblCooperateBlueName = cooperateBlueNode.Find("lbl_name").GetComponent<Text>();
            cooperateRedNode = cooperateRightNode.Find("red_node") as RectTransform;
            cooperateRedSpineNode = cooperateRedNode.Find("spine") as RectTransform;
            cooperateRedName = cooperateRedNode.Find("lbl_name") as RectTransform;
            lblCooperateRedName = cooperateRedNode.Find("lbl_name").GetComponent<Text>();

            pvpEnemyArrowPos = imgPvpEnemyArrow.anchoredPosition;
            pvpSelfArrowPos = imgPvpSelfArrow.anchoredPosition;
        }

        public override void OnBindListener()
        {

        }

        /// <summary>
        /// PrepareBeginBattle starts an intro, PVPBeginBattle ends it, and OnBeginRunLogic only
        /// acts in cooperative battles.
        /// </summary>
        public override void OnBindEvent()
        {
            BindEvent(PrepareBeginBattle);
            BindEvent(PVPBeginBattle);
            BindEvent(OnBeginRunLogic);
        }

        public override void OnCreate()
        {
            // Worked orders: battleSortingOrder 10 gives the view 20, the PvE mask 7 and the
            // character canvas 16; PvP and cooperative effects are created at 20, the PvE
            // font-down effect at 10.
            battleSortingOrder = 10;
            sortingOrder = battleSortingOrder + 10;

            maskPveNode.sortingOrder = battleSortingOrder - 3;
            characterNode.sortingOrder = battleSortingOrder + 6;
            // The snow background is shown only in the ice world.
            pveSnowBg.SetSmartActive(Define.IS_ICEWORLD);
        }

        /// <summary>
        /// Creates each PvP effect loader at most once, all hidden and sorted at sortingOrder;
        /// later calls only refresh the snow effect's visibility.
        /// </summary>
        public void LoadPvpEffect()
        {
            if (effectSelfRoleMan == null)
            {
                effectSelfRoleMan = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam() { effectId = 410179, parent = imgPvpSelfArrow, sortingOrder = sortingOrder, active = false, });
            }
            if (effectEnemyRoleMan == null)
            {
                effectEnemyRoleMan = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam() { effectId = 410179, parent = imgPvpEnemyArrow, sortingOrder = sortingOrder, active = false, });
            }
            if (effectSelfRoleWoman == null)
            {
                effectSelfRoleWoman = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam() { effectId = 410966, parent = imgPvpSelfArrow, sortingOrder = sortingOrder, active = false, });
            }
            if (effectEnemyRoleWoman == null)
            {
                effectEnemyRoleWoman = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam() { effectId = 410966, parent = imgPvpEnemyArrow, sortingOrder = sortingOrder, active = false, });
            }
            if (effectVHighLight == null)
            {
                effectVHighLight = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam() { effectId = 410181, parent = transPvpBattle, sortingOrder = sortingOrder, active = false, });
            }
            if (effectSHighLight == null)
            {
                effectSHighLight = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam() { effectId = 410182, parent = transPvpBattle1, sortingOrder = sortingOrder, active = false, });
            }
            if (effectVS == null)
            {
                effectVS = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam() { effectId = 410183, parent = pvpInfoNode, sortingOrder = sortingOrder, active = false, });
            }
            if (effectPveSnow == null)
            {
                effectPveSnow = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam() { effectId = 410352, parent = pveNode, sortingOrder = sortingOrder, active = false, });
            }
            if (effectPveSnow != null)
            {
                effectPveSnow.SetActive(Define.IS_ICEWORLD);
            }
        }


        // 记录１P初始化信息
        private bool isSingle;
        /// <summary>
        /// Prepares what the upcoming intro needs and fills the labels; PvP effects are built only
        /// for PvP battles, while the PvE font effect and spine are built for every battle.
        /// </summary>
        public override void OnShow(object arg)
        {
            if (battleProxy.IsPvp())
            {
                LoadPvpEffect();
            }
            // The font effect sits under pve_node at the lower battleSortingOrder and stays hidden
            // until ShowPvePrepareBattle turns it on.
            if (pveBattleFontDownLoader == null)
            {
                pveBattleFontDownLoader =
                    UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam()
                        {effectId = 410010, parent = pveNode, sortingOrder = battleSortingOrder, active = false});
            }

            if (spineLoader == null)
            {
                // The model id switches for the ice world; the spine is created inactive with a
                // non-looping default action, so ShowPvePrepareBattle can show it and replay that
                // action.
                int modelId = 420002;
                if (Define.IS_ICEWORLD)
                {
                    modelId = 430505;
                }
                SpineGraphicLoaderArgs spineLoaderArgs = new SpineGraphicLoaderArgs();
                spineLoaderArgs.parent = pveSpineNode;
                spineLoaderArgs.path = "Spine/Prefabs/" + modelId + ".prefab";
                spineLoaderArgs.anchoredPos = new Vector2(-16, 35);
                spineLoaderArgs.scale = new Vector3(32, 32, 1f);
                spineLoaderArgs.name = "Spine" + modelId;
                spineLoaderArgs.defaultActionName = PreparePveAction_s;
                spineLoaderArgs.defaultMix = 0;
                spineLoaderArgs.isLoop = false;
                spineLoaderArgs.highLight = true;
                spineLoader = new SpineGraphicLoader(spineLoaderArgs);
                spineLoader.SetActive(false);
            }

            // Both PvP name labels are filled on every show, whatever the battle mode.
            string oppositeName = battlePvpProxy.GetOppositeName();
            lblPvpEnemyName.text = oppositeName;
            lblPvpSelfName.text = RoleManager.Instance.RoleData.name;
            isSingle = battleProxy.IsSingleMission();
            // Only single missions get a chapter label, formatted from the localized template with
            // the mission's chapter id; other modes set it to empty so an earlier chapter is not
            // left showing.
            if (isSingle)
            {
                int chapterId = battleProxy.missionConfig.chapter_id;
                lblChapter.text = string.Format(T.TI18N("第{0}关"), chapterId);
            }
            else
            {
                lblChapter.text = "";
            }
        }

        /// <summary>
        /// Hides both cooperative sides and drops any running intro sequence along with the view.
        /// </summary>
        public override void OnHide()
        {
            cooperateLeftNode.SetSmartActive(false);
            cooperateRightNode.SetSmartActive(false);
            RemovePrepareAnimation();
        }



        /// <summary>
        /// In guide mode there is no intro: PreparePveEndCallBack restores the battle UI and sends
        /// the start at once, and the operate state is cancelled. Otherwise it picks the PvP,
        /// cooperative or PvE intro and starts a countdown of 2.5, or 3.5 for PvP.
        /// </summary>
        private void PrepareBeginBattle()
        {
            CommonBgManager.Instance.HideCommonBg();
            playerGuideCtrl.CloseStartingBg();
            // Reset for each prepare so this battle's start message can be sent once, by whichever
            // of the intro end or the countdown arrives first.
            isSend = false;
            if (playerGuideCtrl.IsInGuiding())
            {
                PreparePveEndCallBack();
                PrepareBeginBattleOver();
            }
            else
            {
                countDownTime = 2.5f;
                if (battleProxy.IsPvp())
                {
                    countDownTime = 3.5f;
                    ShowPvpPrepareBattle();
                }
                else if (battleProxy.IsCooperate())
                {
                    ShowCooperatePrepareBattle();
                }
                else
                {
                    ShowPvePrepareBattle();
                }

                // The countdown runs beside the intro tween: when it runs out it cancels operate
                // and calls StartBattleNet, which does nothing if the intro already sent the start
                // message.
                prepareBeginBattleTimer = TimerManager.Instance.AddTimer(1, countDownTime, PrepareBeginBattleTimer);
            }
            // Runs in both branches, so the arena result exit animation and the cooperation invite
            // popup are closed whatever kind of battle starts.
            Facade.GetCtrl<ArenaCtrl>().PlayResultExitAnim();
            ViewManager.Instance.CloseView("CoopInvitePopView");
        }

        /// <summary>
        /// Destroys and forgets the current intro sequence, and does nothing when none exists.
        /// </summary>
        private void RemovePrepareAnimation()
        {
            if (battlePrepareAnimation != null)
            {
                battlePrepareAnimation.Destroy();
                battlePrepareAnimation = null;
            }
        }

        /// <summary>
        /// Enlarges the camera, swaps to the cooperative life bar, shows the prepare node and
        /// places the local player's spine and the partner's spine, then after a 2 second hold
        /// hides the prepare node and starts the battle.
        /// </summary>
        private void ShowCooperatePrepareBattle()
        {
            RemovePrepareAnimation();

            // The new size is the screen size plus 3.36, so a size of 5 becomes 8.36.
            CameraUtils.SetAllOrthographicSize(CameraUtils.GetScreenOrthographicSize() + 3.36f);//增加镜头大小
            BattleDefine.CooperateLifeNodeTransform.SetSmartActive(true);
            BattleDefine.LifeNodeTransform.SetSmartActive(false);
            NotifyEvent("RefreshLife");
            pvpNode.SetSmartActive(false);
            pveNode.SetSmartActive(false);
            cooperateNode.SetSmartActive(true);
            prepareNode.SetSmartActive(true);
            cooperateCanvasGroup.alpha = 1;
            cooperateLeftNode.SetSmartActive(true);
            cooperateRightNode.SetSmartActive(true);
            // Both cooperative effect loaders are created active on every cooperative intro, and
            // are freed in PVPBeginBattle or __delete.
            coopBlueLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam() { effectId = 410314, parent = cooperateBlueNode, sortingOrder = sortingOrder, active = true, });
            coopRightLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam() { effectId = 410315, parent = cooperateRedNode, sortingOrder = sortingOrder, active = true, });
            // The local player is always on the blue node. With groupIndex 1, blue sits on the
            // left and red on the right at normal scale; in any other group the nodes swap sides
            // and are mirrored with x scale -1.
            if (battlePvpProxy.groupIndex == 1)
            {
                cooperateBlueNode.SetParent(cooperateLeftNode, false);
                cooperateBlueNode.SetLocalScale(1f, 1f, 1f);
                cooperateBlueName.SetLocalScale(1f, 1f, 1f);
                cooperateBluePlaceText.SetLocalScale(1f, 1f, 1f);
                // Self info comes from accountId and partner info from pkAccountId, while the red
                // label takes its text from GetOppositeName rather than the partner info.
                ScArenaRoleInfo selfRoleInfo = battlePvpProxy.GetRoleInfo(battlePvpProxy.accountId);
                lblCooperateBlueName.text = selfRoleInfo.name;

                // The local function captures the role info so that, once the spine has loaded,
                // the loader can dress it with that player's equipment skin on the weapon slot.
                void spineCallBack(SpineTposeGraphicLoader spineLoader)
                {
                    var eqmSkinId = selfRoleInfo.station.eqm_skin_id;
                    spineLoader.SetBattleRoleEquip(eqmSkinId, "weapon", "bp_weapon");
                }
                // The small spine id is looked up in the role skin table for the player's sex, by
                // their role skin id.
                int cooperateBlueSpineId = BaseUtils.GetRoleSkinConfig(selfRoleInfo.sex)[selfRoleInfo.station.role_skin_id].small_spine_id;//载入Spine2
                // Keys math_role_1 with x scale -1 and math_role_2 with 1 give each spine a fixed
                // facing inside its node, and AddRoleSpine skips any key that already has a spine.
                AddRoleSpine(cooperateBlueSpineNode, cooperateBlueSpineId, "math_role_1", -1, 0, -69.39f, null, spineCallBack);
                cooperateRedNode.SetParent(cooperateRightNode, false);
                cooperateRedNode.SetLocalScale(1f, 1f, 1f);
                cooperateRedName.SetLocalScale(1f, 1f, 1f);

                ScArenaRoleInfo enemyRoleInfo = battlePvpProxy.GetRoleInfo(battlePvpProxy.pkAccountId);
                lblCooperateRedName.text = battlePvpProxy.GetOppositeName();

                void redSpineCallBack(SpineTposeGraphicLoader spineLoader)
                {
                    var eqmSkinId = enemyRoleInfo.station.eqm_skin_id;
                    spineLoader.SetBattleRoleEquip(eqmSkinId, "weapon", "bp_weapon");
                }
                int cooperatePkBlueSpineId = BaseUtils.GetRoleSkinConfig(enemyRoleInfo.sex)[enemyRoleInfo.station.role_skin_id].small_spine_id;//载入Spine2
                AddRoleSpine(cooperateRedSpineNode, cooperatePkBlueSpineId, "math_role_2", 1, 0, -69.39f,null, redSpineCallBack);
            }
            else
            {
                cooperateBlueNode.SetParent(cooperateRightNode, false);
                // The blue node is mirrored to sit on the right; its name and place text also get
                // -1, so their combined scale is back to 1 and the text reads normally.
                cooperateBlueNode.SetLocalScale(-1f, 1f, 1f);
                cooperateBlueName.SetLocalScale(-1f, 1f, 1f);
                cooperateBluePlaceText.SetLocalScale(-1f, 1f, 1f);
                ScArenaRoleInfo selfRoleInfo = battlePvpProxy.GetRoleInfo(battlePvpProxy.accountId);
                lblCooperateBlueName.text = selfRoleInfo.name;

                void spineCallBack(SpineTposeGraphicLoader spineLoader)
                {
                    var eqmSkinId = selfRoleInfo.station.eqm_skin_id;
                    spineLoader.SetBattleRoleEquip(eqmSkinId, "weapon", "bp_weapon");
                }
                int cooperateBlueSpineId = BaseUtils.GetRoleSkinConfig(selfRoleInfo.sex)[selfRoleInfo.station.role_skin_id].small_spine_id;//载入Spine2
                AddRoleSpine(cooperateBlueSpineNode, cooperateBlueSpineId, "math_role_1", -1, 0, -69.39f, null, spineCallBack);
                cooperateRedNode.SetParent(cooperateLeftNode, false);
                // The red node is mirrored on the left, and its name is flipped back in the same
                // way.
                cooperateRedNode.SetLocalScale(-1f, 1f, 1f);
                cooperateRedName.SetLocalScale(-1f, 1f, 1f);
                ScArenaRoleInfo enemyRoleInfo = battlePvpProxy.GetRoleInfo(battlePvpProxy.pkAccountId);
                lblCooperateRedName.text = battlePvpProxy.GetOppositeName();

                void redSpineCallBack(SpineTposeGraphicLoader spineLoader)
                {
                    var eqmSkinId = enemyRoleInfo.station.eqm_skin_id;
                    spineLoader.SetBattleRoleEquip(eqmSkinId, "weapon", "bp_weapon");
                }
                int cooperatePkBlueSpineId = BaseUtils.GetRoleSkinConfig(enemyRoleInfo.sex)[enemyRoleInfo.station.role_skin_id].small_spine_id;//载入Spine2
                AddRoleSpine(cooperateRedSpineNode, cooperatePkBlueSpineId, "math_role_2", 1, 0, -69.39f, null, redSpineCallBack);
            }

            // After a fixed 2 second hold the prepare node hides and the start is sent;
            // StartBattleNet ignores a second call, so the parallel 2.5 countdown cannot send it
            // twice.
            CSLeanBase delayTween = new CSDelayTween(2.0f);
            CSLeanBase callbackTween = new CSCallBackTween(() =>
            {
                prepareNode.SetSmartActive(false);
                StartBattleNet();
            });

            battlePrepareAnimation = new CSSequenceTween(delayTween, callbackTween);
            battlePrepareAnimation.Play();
        }

        /// <summary>
        /// Sorting orders set in OnCreate and read by the effect loaders when they are created.
        /// </summary>
        int battleSortingOrder;
        int sortingOrder;

        // 记录对战信息
        private void ShowPvpPrepareBattle()
        {
            // Rebuilds both hero rows and shows the PvP panel, then plays the highlights, a 1.05
            // second pause, the role and VS effects, and a 2 second hold before starting the
            // battle.
            if (BattleDefine.battleInEffect != null)
            {
                BattleDefine.battleInEffect.SetActive(false);
            }

            RemovePrepareAnimation();
            {
                // Hero items from an earlier intro are destroyed first, so the rows do not grow
                // with every prepare.
                foreach (var heroItem in pvpSelfHeroItems)
                {
                    heroItem.Destroy();
                }
                foreach (var heroItem in pvpEnemyHeroItems)
                {
                    heroItem.Destroy();
                }
                pvpSelfHeroItems.Clear();
                pvpEnemyHeroItems.Clear();
                // Builds a display-only hero icon with its button off, level text size 35, and
                // visible.
                Func<BattleHeroAttr, HeroItem> createItem = (heroAttr) =>
                {
                    HeroItem item = HeroItem.Create();
                    item.UpdateData(heroAttr.baseData);
                    item.ChangeButtonActive(false);
                    item.SetLevelSize(35);
                    item.SetActive(true);
                    return item;
                };

                // groupIndex and pkGroupIndex are 1-based, so group 1 reads role_infos[0] and
                // group 2 reads role_infos[1].
                ScArenaRoleInfo selfRoleInfo = battleProxy.enterData.role_infos[battlePvpProxy.groupIndex - 1];
                ScArenaRoleInfo enemyRoleInfo = battleProxy.enterData.role_infos[battlePvpProxy.pkGroupIndex - 1];
                imgPvpSelfPlayer.SetSpriteSameAtlas("battle_prepare_22", false);
                imgPvpEnemyPlayer.SetSpriteSameAtlas("battle_prepare_22", false);
                // The self row comes from battleProxy's entered heroes and the enemy row from
                // battlePvpProxy's pk list, each icon parented at 0.52 scale.
                for (int i = 0; i < battleProxy.enterRoleList.Count; i++)
                {
                    int heroId = battleProxy.enterRoleList[i];
                    BattleHeroAttr heroAttr = battleProxy.GetRoleAttr(heroId);
                    HeroItem heroItem = createItem(heroAttr);
                    heroItem.transform.SetParentNormalizedScale(pvpSelfHeroItemsNode, 0.52f, 0.52f, 1f);
                    pvpSelfHeroItems.Add(heroItem);
                }
                for (int i = 0; i < battlePvpProxy.pkRoleList.Count; i++)
                {
                    int heroId = battlePvpProxy.pkRoleList[i];
                    BattleHeroAttr heroAttr = battlePvpProxy.GetRoleAttr(heroId);
                    HeroItem heroItem = createItem(heroAttr);
                    heroItem.transform.SetParentNormalizedScale(pvpEnemyHeroItemsNode, 0.52f, 0.52f, 1f);
                    pvpEnemyHeroItems.Add(heroItem);
                }
                // PvP shows the regular life bar at full alpha and hides the cooperative one.
                BattleDefine.LifeNodeTransform.SetSmartActive(true);
                BattleDefine.CooperateLifeNodeTransform.SetSmartActive(false);
                BattleDefine.LifeNodeCg.alpha = 1;
                imgPvpEnemyArrow.SetSmartActive(true);
                imgPvpSelfArrow.SetSmartActive(true);
                imgPvpBattle.SetSmartActive(true);
                pvpNode.SetSmartActive(true);
                pveNode.SetSmartActive(false);
                cooperateNode.SetSmartActive(false);
                prepareNode.SetSmartActive(true);
                battleBaseNode.SetSmartActive(true);
                // All role and VS effects start hidden so the sequence below turns them on; these
                // calls depend on LoadPvpEffect having created them, which OnShow does for PvP.
                effectSelfRoleMan.SetActive(false);
                effectSelfRoleWoman.SetActive(false);
                effectEnemyRoleMan.SetActive(false);
                effectEnemyRoleWoman.SetActive(false);
                effectVS.SetActive(false);

                // Timeline: both highlight effects on together, wait 1.05 s, then the self, enemy
                // and VS effects on together, then hold 2 s; the woman variants stay hidden.
                var effectVHighLightActiveTween = new CSUIEffectLoaderActiveTween(effectVHighLight, true);
                var effectSHighLightActiveTween = new CSUIEffectLoaderActiveTween(effectSHighLight, true);
                var parallelTween = new CSParallelTween(effectVHighLightActiveTween, effectSHighLightActiveTween);

                var delayTween1 = new CSDelayTween(1.05f);

                var effectSelfRoleActiveTween = new CSUIEffectLoaderActiveTween(effectSelfRoleMan, true);
                var effectEnemyRoleActiveTween = new CSUIEffectLoaderActiveTween(effectEnemyRoleMan, true);
                var effectVSActiveTween = new CSUIEffectLoaderActiveTween(effectVS, true);
                var parallelTween1 = new CSParallelTween(effectSelfRoleActiveTween, effectEnemyRoleActiveTween, effectVSActiveTween);

                var delayTween2 = new CSDelayTween(2f);

                battlePrepareAnimation = new CSSequenceTween(parallelTween, delayTween1, parallelTween1, delayTween2);
                // On completion the arrows and prepare node hide, OnPvpBeReady is broadcast, and
                // the start is sent unless the 3.5 countdown already sent it.
                battlePrepareAnimation.SetComplete((obj) =>
                {
                    imgPvpEnemyArrow.SetSmartActive(false);
                    imgPvpSelfArrow.SetSmartActive(false);
                    prepareNode.SetSmartActive(false);

                    NotifyEvent("OnPvpBeReady");
                    StartBattleNet();
                });
                battlePrepareAnimation.Play();

                CSSoundManager.Instance.Play(1110, false);
            }
        }

        /// <summary>
        /// Zooms the camera out and back, plays the spine and font effects, fades the battle UI
        /// from 0 to 1 and plays the enter voice, all as one parallel tween.
        /// </summary>
        private void ShowPvePrepareBattle()
        {
            RemovePrepareAnimation();

            pvpNode.SetSmartActive(false);
            pveNode.SetSmartActive(true);
            cooperateNode.SetSmartActive(false);
            prepareNode.SetSmartActive(true);
            BattleDefine.LifeNodeTransform.SetSmartActive(true);
            BattleDefine.CooperateLifeNodeTransform.SetSmartActive(false);
            pveBattleFontDownLoader.SetActive(true);
            battleRunNode.SetSmartActive(true);
            battleBaseNode.SetSmartActive(true);
            // The battle UI starts fully transparent so the fade later in the sequence can bring
            // it in.
            battleRunNodeCanvasGroup.alpha = 0;
            battleBaseNodeCanvasGroup.alpha = 0;

            BattleDefine.LifeNodeCg.alpha = 0;
            spineLoader.SetActive(true);

            spineLoader.SetAnimation(PreparePveAction_s);
            float originalOrthographic = CameraUtils.GetScreenOrthographicSize();
            // Worked numbers for a screen size of 5: large is 5 / 0.8 = 6.25 and small is 5 /
            // 0.88732 ≈ 5.635, so the camera jumps to 6.25, eases to 5.635 over about 0.3 s, then
            // to 5 over about 0.7 s.
            float orthographicLarge = originalOrthographic / 0.8f;
            float orthographicSmall = originalOrthographic / 0.88732f;

            // On screens that are not wide, both values equal the original size, so the zoom
            // tweens run but leave the camera unchanged.
            if (!BaseUtils.IsWideScreen())
            {
                orthographicLarge = originalOrthographic;
                orthographicSmall = originalOrthographic;
            }
            CameraUtils.SetAllOrthographicSize(orthographicLarge);
            CameraUtils.ShowEffectSceneOut();
            // Toggled off and then on, so the out effect is re-enabled even when it was already
            // active.
            if (BattleDefine.battleOutEffect != null)
            {
                BattleDefine.battleOutEffect.SetActive(false);
                BattleDefine.battleOutEffect.SetActive(true);
            }

            // Main branch: close the in effect at once, wait 1.47 s, fade the run, base and life
            // UI toward 1 together over 0.3, then call PreparePveEndCallBack.
            CSLeanBase callbackTween = new CSCallBackTween(PreparePveCloseInEffect);
            CSLeanBase delayTween1 = new CSDelayTween(1.47f);

            CSLeanBase toAlphaTween = new CSToCanvasGroupAlphaTween(battleRunNodeCanvasGroup, 1f, 0.3f);
            CSLeanBase toAlphaTween1 = new CSToCanvasGroupAlphaTween(battleBaseNodeCanvasGroup, 1f, 0.3f);

            CSLeanBase toAlphaTween2 = new CSToCanvasGroupAlphaTween(BattleDefine.LifeNodeCg, 1f, 0.3f);

            CSLeanBase parallelTween = new CSParallelTween(toAlphaTween, toAlphaTween1, toAlphaTween2);

            CSLeanBase callbackTween1 = new CSCallBackTween(PreparePveEndCallBack);
            CSToFloatValueTween tween1 = new CSToFloatValueTween(orthographicLarge, orthographicSmall, 0.30006f, PreparePveResetOrthographicSize);
            tween1.SetEase(LeanTweenType.easeInSine);
            CSToFloatValueTween tween2 = new CSToFloatValueTween(orthographicSmall, originalOrthographic, 0.70014f, PreparePveResetOrthographicSize);
            tween2.SetEase(LeanTweenType.easeOutSine);
            CSLeanBase sequenceTween1 = new CSSequenceTween(tween1, tween2);
            CSLeanBase sequenceTween = new CSSequenceTween(callbackTween, delayTween1, parallelTween, callbackTween1);
            CSLeanBase delayTween = new CSDelayTween(1.5f);
            CSLeanBase tween3 = null;
            // Single guild challenges get a zero delay in place of the enter-battle voice; other
            // battles play the role's voice 1.5 s after the start.
            if (battleProxy.IsSingleGuildChallenge())
            {
                tween3 = new CSDelayTween(0f);
            }
            else
            {
                tween3 = new CSSoundPlayTween(BattleUtils.GetRoleSoundId(BattleUtils.RoleSoundType.enterBattle), AudioSourceType.VOICE);
            }
            CSLeanBase playVoice = new CSSequenceTween(delayTween, tween3);

            // The three branches run side by side: the zoom ends near 1.0 s and the voice starts
            // at 1.5 s, both before the main branch reaches PreparePveEndCallBack at about 1.77 s,
            // which destroys this whole tween.
            battlePrepareAnimation = new CSParallelTween(sequenceTween1, sequenceTween, playVoice);
            battlePrepareAnimation.Play();
            CSSoundManager.Instance.Play(304, false);
        }

        /// <summary>
        /// First step of the main PvE branch; hides BattleDefine.battleInEffect when it exists.
        /// </summary>
        private void PreparePveCloseInEffect()
        {
            if (BattleDefine.battleInEffect != null)
            {
                BattleDefine.battleInEffect.SetActive(false);
            }
        }

        /// <summary>
        /// Receives each interpolated size from the two zoom tweens and applies it to the cameras.
        /// </summary>
        private void PreparePveResetOrthographicSize(float value)
        {
            CameraUtils.SetAllOrthographicSize(value);
        }

        /// <summary>
        /// Ends the PvE intro, and guide mode also calls it directly with no intro. It hides the
        /// in, out and font effects and the spine, forces the battle UI to full alpha, hides the
        /// prepare node and resets the camera, then enables rogue placement effects, applies the
        /// default speed-up and sends the start. The null checks cover loaders that were never
        /// created.
        /// </summary>
        private void PreparePveEndCallBack()
        {
            RemovePrepareAnimation();
            if (BattleDefine.battleInEffect != null)
            {
                BattleDefine.battleInEffect.SetActive(false);
            }
            if (BattleDefine.battleOutEffect != null)
            {
                BattleDefine.battleOutEffect.SetActive(false);
            }

            if (pveBattleFontDownLoader != null)
            {
                pveBattleFontDownLoader.SetActive(false);
            }

            if (spineLoader != null)
            {
                spineLoader.SetActive(false);
            }

            if (battleRunNodeCanvasGroup != null)
                battleRunNodeCanvasGroup.alpha = 1;
            if (battleBaseNodeCanvasGroup != null)
                battleBaseNodeCanvasGroup.alpha = 1;
            prepareNode.SetSmartActive(false);
            // Sets the camera straight to screen size, so a zoom that was cut short leaves no
            // leftover size.
            CameraUtils.SetAllOrthographicSize(CameraUtils.GetScreenOrthographicSize());
            BattleDefine.LifeNodeCg.alpha = 1;
            BattleDefine.LifeNodeTransform.SetSmartActive(true);

            NotifyEvent("SetPlaceRogueEffectVisible", true);
            NotifyEvent("SetDefualtSpeedUp");

            StartBattleNet();
        }





        bool isSend = false;
        //	开始战斗
        private void StartBattleNet()
        {
            // ResetBattleReinInfo and SendMsg16503 run once per prepare; isSend blocks every later
            // caller until PrepareBeginBattle clears it.
            if (!isSend)
            {
                Facade.GetProxy<LoginProxy>().ResetBattleReinInfo();
                battlePvpProxy.SendMsg16503();
                isSend = true;
            }
        }

        /// <summary>
        /// Remaining countdown, set to 2.5 or 3.5 by PrepareBeginBattle and lowered by one on each
        /// timer callback.
        /// </summary>
        float countDownTime = 0f;
        //战斗开始倒计时()
        TimerAction prepareBeginBattleTimer = null;
        //开始战斗 GO
        private void PrepareBeginBattleTimer(object obj = null)
        {
            // Worked: 2.5 becomes 1.5, 0.5 and then -0.5, so the third callback ends the
            // countdown, while 3.5 ends on the fourth; the timer is removed first so it cannot
            // fire again.
            countDownTime -= 1f;
            if (countDownTime <= 0)
            {
                RemovePrepareBeginBattleTimer();
                PrepareBeginBattleOver();
                StartBattleNet();
            }
        }
        private void RemovePrepareBeginBattleTimer()
        {
            // Does nothing when no countdown is running, so PVPBeginBattle can call it
            // unconditionally.
            if (prepareBeginBattleTimer == null)
                return;

            TimerManager.Instance.RemoveTimer(prepareBeginBattleTimer);
            prepareBeginBattleTimer = null;
        }
        /// <summary>
        /// Cancels the pending operate state in battleCtrl, at the end of the countdown or at once
        /// in guide mode.
        /// </summary>
        private void PrepareBeginBattleOver()
        {
            battleCtrl.CancelOperate();
        }


        //战斗开始
        private void PVPBeginBattle()
        {
            // Restores the mini show to full alpha, makes the white mask transparent, hides the
            // intro, and frees the cooperative spines and effects.
            minishowCg.alpha = 1;
            imgPvpWhiteMask.color = new Color(0, 0, 0, 0);
            imgPvpBattle.SetSmartActive(false);
            prepareNode.SetSmartActive(false);
            // Disposing the spines and clearing the map lets the next cooperative intro create
            // fresh ones, because AddRoleSpine skips any key still present.
            foreach (var kv in dicSpineLoaders)
            {
                kv.Value.DeleteMe();
            }
            dicSpineLoaders.Clear();
            // Stopping the countdown here keeps it from calling PrepareBeginBattleOver after the
            // battle has begun.
            RemovePrepareBeginBattleTimer();

            if (coopBlueLoader != null)
            {
                coopBlueLoader.DeleteMe();
                coopBlueLoader = null;
            }

            if (coopRightLoader != null)
            {
                coopRightLoader.DeleteMe();
                coopRightLoader = null;
            }
            ViewManager.Instance.CloseView("CoopInvitePopView");
        }

        private void OnBeginRunLogic()
        {
            // In cooperative battles the prepare node is hidden again when run logic begins, even
            // if the cooperative tween has not reached its callback yet.
            if (battleProxy.IsCooperate())
            {
                prepareNode.SetSmartActive(false);
            }
        }


        /// <summary>
        /// Cooperative role spines keyed by slot name (math_role_1, math_role_2); AddRoleSpine
        /// fills it and PVPBeginBattle empties it.
        /// </summary>
        Dictionary<string, SpineTposeGraphicLoader> dicSpineLoaders = new Dictionary<string, SpineTposeGraphicLoader>();


        /// <summary>
        /// Creates a looping role spine under parent, keyed by keyNum. It does nothing when modelId
        /// has no entry in the spine table or keyNum already has a loader, so a repeated call
        /// neither moves nor replaces the spine.
        /// </summary>
        void AddRoleSpine(Transform parent, int modelId, string keyNum, int scaleX, float posX, float posY, string defaultAction, Action<SpineTposeGraphicLoader> cb)
        {
            Game.BussinessData.SpineData.SpineInfo spine = null;
            bool state = Game.BussinessData.DT.SpineData.data_get_spine.TryGetValue(modelId, out spine);
            float offsetX = posX;
            float offsetY = posY;

            if (state == true)
            {
                // Scale is the table scale times 0.11, so a table scale of 10 gives 1.1; scaleX -1
                // mirrors the x axis so the spine faces the other way.
                float scale = spine.scale * 0.1f * 1.1f;
                if (!dicSpineLoaders.TryGetValue(keyNum, out SpineTposeGraphicLoader spineLoader))
                {
                    SpineTposeGraphicLoaderArgs spineLoaderArgs = new SpineTposeGraphicLoaderArgs();
                    spineLoaderArgs.parent = parent;
                    spineLoaderArgs.spineId = modelId;
                    spineLoaderArgs.anchoredPos = new Vector2(offsetX, offsetY);
                    spineLoaderArgs.scale = new Vector3(scale * scaleX, scale, 1f);
                    spineLoaderArgs.name = "Spine" + modelId;
                    // A null or empty action falls back to stand_loop, which is what the
                    // cooperative intro gets, since it always passes null.
                    if (!string.IsNullOrEmpty(defaultAction))
                    {
                        spineLoaderArgs.defaultActionName = defaultAction;
                    }
                    else
                    {
                        spineLoaderArgs.defaultActionName = "stand_loop";
                    }
                    if (cb != null)
                    {
                        spineLoaderArgs.callback = cb;
                    }
                    spineLoaderArgs.isSingleAnim = true;

                    spineLoader = new SpineTposeGraphicLoader(spineLoaderArgs);
                    dicSpineLoaders[keyNum] = spineLoader;
                    // The default action is registered as the only loop entry and the loop is
                    // restarted, so the spine keeps repeating that one action.
                    dicSpineLoaders[keyNum].SetSpineLoopAnimation(new List<string>() { spineLoaderArgs.defaultActionName });
                    dicSpineLoaders[keyNum].ResetSpineLoopAnimation();
                }
            }
        }
    }
}
