/*
 * Drives the gold-coin section of the single-player battle screen, and only acts when the battle
 * proxy reports a single gold dungeon. OnCacheObject looks up the nodes once, then OnShow sets the
 * floor title, buff text, speed-up button and a full boss bar, and creates the effect loaders.
 * Subscribed events then update the timer and boss health, and the boss bar drives texture
 * offsets, a light marker and two coin markers. OnHide puts the effects back to their full-health
 * state, so a later OnShow starts clean. Every handler returns early when isGoldDungeon is false.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Game.Bussiness;
using Game.BussinessData;
using static Game.BussinessData.DT;
using Game.Logic;

namespace Game.Bussiness
{
    /// <summary>
    /// 单人金币副本战斗界面 
    /// </summary>
    public class BattleGoldDungeonView : BattleBaseSingleViewExtend 
    {
        #region //node节点
        /// <summary>
        /// Root of everything this view toggles; RefreshRound and OnShow hide the whole section by
        /// switching this node off.
        /// </summary>
        private RectTransform goldNode = null;

        /// <summary>
        /// 上部节点
        /// </summary>
        private RectTransform topNode = null;
        /// <summary>
        /// 标题部分
        /// </summary>
        private RectTransform titleNode = null;
        private Text lblTitle = null;
        private Text lblBuff = null;
        private Button btnPause = null;
        private Text lblTime = null;

        private Button btnSpeedup = null;
        private Image imgSpeedup = null;
        private Text lblSpeedup = null;

        /// <summary>
        /// boss血条
        /// </summary>
        private RectTransform bossNode = null;
        private RectTransform progressNode = null;
        private Slider sliProgress = null;
        private Text lblProgress = null;
        /// <summary>
        /// Holds exactly two markers filled by OnCacheObject: index 0 is "item1" and index 1 is
        /// "item2". ShowCoinEffect reads them with a 1-based index.
        /// </summary>
        private List<CoinProgressItem> aryCoinItems = new List<CoinProgressItem>();

        /// <summary>
        /// 银币节点
        /// </summary>
        private RectTransform coinNode = null;
        #endregion

        #region 变量
        /// <summary>
        /// Set only in OnShow; every event handler and OnHide check it first, so events from other
        /// battle types do nothing here.
        /// </summary>
        private bool isGoldDungeon = false;
        #endregion

        /// <summary>
        /// Created once in OnShow and reused on later shows; RefreshBossHp reads the loaded effect
        /// object through it.
        /// </summary>
        private UIEffectLoader progressLoader = null;
        private UIEffectLoader progressLightLoader = null;
        /// <summary>
        /// Materials found lazily on the first boss health update. They are shared materials, so
        /// offsets written here stay until OnHide writes zeros back.
        /// </summary>
        private Material progressMat1 = null;
        private Material progressMat2 = null;
        private Material progressMat3 = null;
        private Material progressMat4 = null;
        /// <summary>
        /// Reused for each SetTextureOffset call; only x is ever changed, and y stays 0.
        /// </summary>
        private Vector2 vecMat1 = new Vector2();
        private Vector2 vecMat2 = new Vector2();
        private Vector2 vecMat3 = new Vector2();
        private Vector2 vecMat4 = new Vector2();
        /// <summary>
        /// Found lazily together with the materials; its position and scale follow the remaining
        /// health.
        /// </summary>
        private Transform liziTrans = null;
        /// <summary>
        /// Light marker inside the second loader; RefreshBossHp moves it along x.
        /// </summary>
        private Transform effectLightTrans = null;

        public BattleGoldDungeonView(BaseView baseView) : base(baseView)
        {

        }

        protected override void __delete()
        {
            base.__delete();
        }

        public override void OnCacheObject()
        {
            // The paths below must match the prefab hierarchy. A missing node makes the later cast
            // or lookup yield null.
            goldNode = FindRectTransform("battle_base_node/type_node/gold_node");

            topNode = goldNode.Find("top") as RectTransform;
            titleNode = topNode.Find("title") as RectTransform;
            lblTitle = titleNode.FindTextComponent("lbl_title");
            lblBuff = titleNode.FindTextComponent("lbl_buff");
            btnPause = topNode.GetNodeButtonComponent("btn_pause");
            lblTime = topNode.FindTextComponent("btn_pause/lbl_time");

            btnSpeedup = topNode.GetNodeButtonComponent("btn_speedup");
            imgSpeedup = topNode.GetNodeImageComponent("btn_speedup/bg");
            lblSpeedup = topNode.FindTextComponent("btn_speedup/lbl_text");

            coinNode = goldNode.Find("coin_node") as RectTransform;

            bossNode = topNode.Find("boss_node") as RectTransform;
            progressNode = bossNode.Find("sli_progress") as RectTransform;
            sliProgress = progressNode.GetSliderComponent();
            lblProgress = progressNode.FindTextComponent("text");
            // Builds item1 and item2 in that order, so list position equals marker number minus
            // one.
            for (int i = 1; i <= 2; ++i)
            {
                CoinProgressItem coinProgressItem = new CoinProgressItem();
                coinProgressItem.transform = progressNode.Find("items/item" + (i).ToString()) as RectTransform;
                coinProgressItem.animator = coinProgressItem.transform.GetAnimatorComponent();
                coinProgressItem.iconCg = coinProgressItem.transform.GetNodeCanvasGroupComponent("icon");
                coinProgressItem.arrowCg = coinProgressItem.transform.GetNodeCanvasGroupComponent("arrow");
                aryCoinItems.Add(coinProgressItem);
            }
        }

        public override void OnCreate()
        {
        }

        public override void OnBindListener()
        {
            btnPause.SetClick(OnPauseClicked);
            btnSpeedup.SetClick(OnSpeedUpClicked);
        }

        public override void OnBindEvent()
        {
            BindEvent<int>(RefreshRound);
            BindEvent(RefreshLife);
            BindEvent<int>(RefreshRoundCountDown);
            BindEvent<bool>(ShowBossBlood);
            BindEvent<float, float>(RefreshBossHp);
        }

        public override void OnShow(object args)
        {
            // Must run before anything else in OnShow, because OnHide and every event handler rely
            // on this flag.
            isGoldDungeon = battleProxy.IsSingleGoldDungeon();
            if(!isGoldDungeon)
            {
                goldNode.SetSmartActive(false);
                return;
            }

            // Uses the group index from the shared PVP proxy field on BaseViewExtend to set the
            // current side in MultiPlayer.
            MultiPlayer.Instance.SetCurrentSideGroupIndex(BaseViewExtend.battlePvpProxy.groupIndex);

            // Speed-up state is initialised before the default is applied with this view's label
            // and image.
            OnInitSpeedUp();
            SetDefualtSpeedUp();

            RefreshLife();

            // Starts the bar at full, matching the reset that OnHide applies to the effects.
            sliProgress.value = 1;
            lblProgress.text = "100%";
            goldNode.SetSmartActive(true);
            bossNode.SetSmartActive(false);
            // The speed-up button shows only when ChargeProxy reports that 2x speed is open.
            btnSpeedup.SetSmartActive(Facade.GetProxy<ChargeProxy>().IsOpenSpeed2X());

            // Looks up the floor row by the battle's level id; the assert reports a missing row by
            // id.
            bool flag = DT.DungeonData.data_coin_dungeon_by_level.TryGetValue(battleProxy.levelId, out var data);
            AssertExUtils.IsTrue(flag, "无法通过[{0}]找到DungeonData.data_coin_dungeon_by_level", battleProxy.levelId);
            lblTitle.text = string.Format(T.TI18N("第{0}层"), data.id);
            if (!string.IsNullOrEmpty(data.buff_desc))
            {
                // Splits on the two-character sequence backslash plus n, not on a real newline.
                // Each part without "银币" overwrites the label, so the last such part wins. If
                // every part contains "银币", the label keeps its old text.
                var arySplit = data.buff_desc.Split("\\n");
                foreach (var item in arySplit)
                {
                    if (item.IndexOf("银币") == -1)
                    {
                        lblBuff.text = T.TI18N(item);
                    }
                }
            }
            else
            {
                lblBuff.text = "";
            }

            // The null checks keep loaders from being created again when the view is shown a
            // second time.
            if (progressLoader == null)
            {
                progressLoader = this.CreateEffectLoader(new CreateUIEffectLoaderArgs()
                {
                    effectId = 410335,
                    parent = progressNode,
                    sortingOrder = 11,
                    active = OptResult.True,
                    addRectTransform = false
                });
            }

            if (progressLightLoader == null)
            {
                progressLightLoader = this.CreateEffectLoader(new CreateUIEffectLoaderArgs()
                {
                    effectId = 410336,
                    parent = progressNode,
                    sortingOrder = 11,
                    active = OptResult.True,
                    addRectTransform = false
                });
            }


            // Coin-marker effects start inactive; ShowCoinEffect switches one on the first time
            // its threshold is crossed.
            foreach (var item in aryCoinItems)
            {
                if (item.effectLoader == null)
                {
                    item.effectLoader = this.CreateEffectLoader(new CreateUIEffectLoaderArgs()
                    {
                        effectId = 410337,
                        parent = item.transform,
                        sortingOrder = 11,
                        active = OptResult.False,
                        addRectTransform = false
                    });
                }
            }
        }

        public override void OnHide()
        {
            if(!isGoldDungeon)
            {
                return;
            }
            // Cleanup runs only for gold dungeons, matching the early return in OnShow.
            bossNode.SetSmartActive(false);
            //确认退出时恢复速度改变
            OnResetSpeedUp();
            if (progressLightLoader != null)
            {
                progressLightLoader.SetActive(false);
            }
            if (progressLightLoader != null && effectLightTrans != null)
            {
                // 254 equals -259 + 1 × 513, the light position RefreshBossHp gives at full
                // health.
                effectLightTrans.SetLocalPosition(254, 0, 0);
            }
            // Zero offsets, x of -0.42 and scale 1 match what RefreshBossHp computes for newValue
            // 1. The reset is skipped if the first health update never cached these objects.
            if (progressLoader != null && progressMat1 != null && progressMat2 != null && progressMat3 != null && progressMat4 != null && liziTrans != null)
            {
                vecMat1.x = 0;
                vecMat2.x = 0;
                vecMat3.x = 0;
                vecMat4.x = 0;
                progressMat1.SetTextureOffset("_MainTex", vecMat1);
                progressMat2.SetTextureOffset("_MainTex", vecMat2);
                progressMat3.SetTextureOffset("_MaskTexture", vecMat3);
                progressMat4.SetTextureOffset("_Mask", vecMat4);

                liziTrans.SetLocalPosition(-0.42f, 0, 0);
                liziTrans.SetLocalScale(1, 1, 1);
            }
            foreach (var item in aryCoinItems)
            {
                if (item.effectLoader != null)
                {
                    item.effectLoader.SetActive(false);
                }
                // Clearing hasShow lets both coin markers fire again in the next battle.
                item.animator.enabled = false;
                item.hasShow = false;
                item.iconCg.alpha = 1;
                item.arrowCg.alpha = 1;
            }
        }

        private void RefreshRound(int round)
        {
            if (!isGoldDungeon)
            {
                return;
            }
            // Any round after the first hides the whole gold section; only OnShow turns it back
            // on.
            if (round != 1)
            {
                goldNode.SetSmartActive(false);
            }
        }

        private void RefreshLife()
        {
            if (!isGoldDungeon)
            {
                return;
            }
            // Passes the life refresh on as a SetMainLife notification instead of updating a label
            // here.
            NotifyEvent("SetMainLife");
        }

        private void RefreshRoundCountDown(int secTime)
        {
            if (!isGoldDungeon)
            {
                return;
            }
            // The secTime argument is ignored. Elapsed time comes from the lock-step controller in
            // milliseconds, with integer division dropping the rest: 75500 ms shows as 75 seconds.
            int allSeconds = battleLockStepCtrl.GetAccumulatedTime() / 1000;
            lblTime.text = TimeTools.GetBattleMinuteSecondTime(allSeconds);
        }

        private void OnPauseClicked()
        {
            NotifyEvent("ShowPauseView");
        }

        /// <summary>
        /// boss血条
        /// </summary>
        private void ShowBossBlood(bool flag)
        {
            if (!isGoldDungeon)
            {
                return;
            }
            bossNode.SetSmartActive(flag);
        }

        /// <summary>
        /// Worked example for hp 600 of maxHp 1000: newValue is 0.6 and the label reads "60.0%".
        /// Coin 2 fires, and the light x is -259 + 307.8 = 48.8. Offsets are 0.4, and 0.408 for the
        /// two mask materials. The particle x is -0.42 - 0.816 = -1.236 with x scale 0.72.
        /// </summary>
        private void RefreshBossHp(float hp, float maxHp)
        {
            if (!isGoldDungeon)
            {
                return;
            }
            float newValue = hp / maxHp;
            sliProgress.value = newValue;
            lblProgress.text = string.Format("{0:F1}%", newValue * 100);
            // Above 0.7 no coin fires. Between 0.3 and 0.7 coin 2 fires, and at 0.3 or below coin
            // 1 fires. A drop straight from above 0.7 to 0.3 or below fires only coin 1.
            if (newValue <= 0.7f && newValue > 0.3f)//第二档
            {
                ShowCoinEffect(2);
            }
            else if (newValue <= 0.3f)//第一档
            {
                ShowCoinEffect(1);
            }

            if (progressLightLoader != null)
            {
                // Cached on first use; later updates reuse the found transform.
                if (effectLightTrans == null)
                {
                    var effectObject = progressLightLoader.effectObject;
                    effectLightTrans = effectObject.transform.Find("texiao");
                }
                progressLightLoader.SetActive(true);
                // Maps 0..1 onto x from -259 to 254, so the light sits at the current fill edge.
                effectLightTrans.SetLocalPosition(-259 + (newValue * 513), 0, 0);
            }

            if (progressLoader != null)
            {
                // Looks up all five objects again if any of them is still unset. This can happen
                // when the first update arrives before they were found.
                if (progressMat1 == null || progressMat2 == null || progressMat3 == null || progressMat4 == null || liziTrans == null)
                {
                    var effectObject = progressLoader.effectObject;
                    progressMat1 = effectObject.transform.Find("texiao/glow_blended").GetComponent<Renderer>().sharedMaterial;
                    progressMat2 = effectObject.transform.Find("texiao/glow_add").GetComponent<Renderer>().sharedMaterial;
                    progressMat3 = effectObject.transform.Find("texiao/liu01").GetComponent<Renderer>().sharedMaterial;
                    progressMat4 = effectObject.transform.Find("texiao/liu02").GetComponent<Renderer>().sharedMaterial;
                    liziTrans = effectObject.transform.Find("texiao/lizi");
                }
                // Offsets grow as health falls, sliding the textures to follow the shrinking fill.
                // The two mask materials use a 1.02 factor.
                vecMat1.x = 1 - newValue;
                vecMat2.x = 1 - newValue;
                vecMat3.x = 1.02f * (1 - newValue);
                vecMat4.x = 1.02f * (1 - newValue);
                progressMat1.SetTextureOffset("_MainTex", vecMat1);
                progressMat2.SetTextureOffset("_MainTex", vecMat2);
                progressMat3.SetTextureOffset("_MaskTexture", vecMat3);
                progressMat4.SetTextureOffset("_Mask", vecMat4);

                // The particle strip moves left by up to 2.04 units and narrows from scale 1 to
                // 0.3 as health goes from full to empty.
                liziTrans.SetLocalPosition(-0.42f - (2.04f * (1 - newValue)), 0, 0);
                liziTrans.SetLocalScale(0.3f + (0.7f * newValue), 1, 1);
            }
        }


        /// <summary>
        /// 顶部加速
        /// </summary>
        private void OnSpeedUpClicked()
        {
            // Uses the shared speed-up toggle from the base class, passing this view's label and
            // image for display.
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

        protected override string GetLocalSpeedUpKey()
        {
            // Gives this view its own fixed key for the inherited speed-up members, separate from
            // other battle views.
            return "_localGoldSpeedUpKey";
        }

 
        /// <summary>
        /// index is 1-based. hasShow makes each marker fire once per battle until OnHide clears it,
        /// so repeated health updates in the same band don't restart the animator.
        /// </summary>
        private void ShowCoinEffect(int index)
        {
            CoinProgressItem item = aryCoinItems[index - 1];
            if (item.hasShow)
            {
                return;
            }

            item.hasShow = true;
            item.animator.enabled = true;
            if (item.effectLoader != null)
            {
                item.effectLoader.SetActive(true);
            }
        }

        /// <summary>
        /// Per-marker references gathered in OnCacheObject, plus the fired flag that ShowCoinEffect
        /// and OnHide use.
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
    }
}
