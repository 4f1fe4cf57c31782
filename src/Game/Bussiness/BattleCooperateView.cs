/*
 * Drives the cooperative-battle HUD: it shows the two players' heads, the floor and wave labels,
 * life and shield, two buff slots, the monster speed-up tip, the fly-text toggle and a chat button
 * with its red point. OnCacheObject must run before OnCreate, because OnCreate moves chatNode,
 * which OnCacheObject looks up. OnShow sets isCooperate from the battle type, and most event
 * handlers return early while it is false. When the battle is not cooperative, OnShow hides the
 * whole node and stops there. The buff slots are filled from the battle's enter events, or from
 * the template controller's coop events when an event or a slot click uses the template path.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using LuaInterface;
using Game.Logic;
using Game.BussinessData;
using static Game.BussinessData.DT;

namespace Game.Bussiness
{
    /// <summary>
    /// Builds on BaseViewExtend, which wraps the BaseView passed to the constructor; proxies and
    /// controllers such as battleProxy and battlePvpProxy come from that base.
    /// </summary>
    public class BattleCooperateView : BaseViewExtend
    {
        private RectTransform cooperateNode;
        private Text lblLeftName;
        private Text lblLeftLevel;
        private RectTransform leftBg;
        private Image imgLeftBg;
        private Text lblRightName;
        private Text lblRightLevel;
        private RectTransform rightBg;
        private Image imgRightBg;
        private Text lblRightCoin;
        private RectTransform roundNode;
        private Text lblRoundText;
        private Text lblFloor;
        private Text lblPvpTime;
        private RectTransform head1;
        private RectTransform head2;
        private RectTransform buffNode;
        private RectTransform buffTipsNode;
        private RectTransform imgServerFrameTips;
        private Button btnChat;
        private RectTransform chatRedPoint;
        private RectTransform monsterSpeedUpTipsNode;
        private Button btnHideFlyText;
        private Image imgHideFlyTextBg;
        private Text lblBuffTipsText;
        private Button btnCloseBuffTips;
        /// <summary>
        /// Slot i holds the node "item{i+1}" and shows the buff event at index i of whichever event
        /// list is in use.
        /// </summary>
        private List<CooperateBuffItem> aryBuffItems = new List<CooperateBuffItem>();

        /// <summary>
        /// Set only in OnShow; until then RefreshLife, RefreshRoundCountDown,
        /// ChangeServerFrameTipsActive, UpdateMonsterSpeedUpTipsNode and OnHide do nothing.
        /// </summary>
        private bool isCooperate;

        /// <summary>
        /// Created on the first speed-up event that has flag true, and released in OnHide so that a
        /// later show creates it again.
        /// </summary>
        private UIEffectLoader speedUpLoader;

        private RectTransform chatNode;

        public BattleCooperateView(BaseView baseView) : base(baseView)
        {

        }

        protected override void __delete()
        {
            base.__delete();
        }

        public override void OnCacheObject()
        {
            cooperateNode = FindRectTransform("battle_base_node/type_node/cooperate_node");
            lblLeftName = cooperateNode.FindTextComponent("head1/lbl_name");
            lblLeftLevel = cooperateNode.FindTextComponent("head1/lbl_level");
            leftBg = FindRectTransform(cooperateNode, "head1/bg");
            imgLeftBg = cooperateNode.GetNodeImageComponent("head1/bg");
            lblRightName = cooperateNode.FindTextComponent("head2/lbl_name");
            lblRightLevel = cooperateNode.FindTextComponent("head2/lbl_level");
            rightBg = FindRectTransform(cooperateNode, "head2/bg");
            imgRightBg = cooperateNode.GetNodeImageComponent("head2/bg");
            lblRightCoin = cooperateNode.FindTextComponent("head2/lbl_coin");
            roundNode = FindRectTransform(cooperateNode, "round_node");
            lblRoundText = roundNode.FindTextComponent("lbl_text");
            lblFloor = roundNode.FindTextComponent("lbl_floor");
            lblPvpTime = roundNode.FindTextComponent("lbl_time");
            imgServerFrameTips = FindRectTransform(roundNode, "img_server_frame_tips");
            head1 = FindRectTransform(cooperateNode, "head1");
            head2 = FindRectTransform(cooperateNode, "head2");
            buffNode = FindRectTransform(cooperateNode, "buff_node");

            // Slots are numbered from 1 in the hierarchy, but the click argument is i - 1, so
            // "item1" passes index 0 to ShowBuffItemTips.
            for (int i = 1; i <= 2; i++)
            {
                CooperateBuffItem item = new CooperateBuffItem();
                item.transform = FindRectTransform(buffNode, "item" + i);
                item.icon = item.transform.GetNodeImageComponent("icon");
                item.button = item.transform.GetButtonComponent();
                item.button.SetClick(ShowBuffItemTips, i - 1);
                aryBuffItems.Add(item);
            }
            chatRedPoint = FindRectTransform(cooperateNode, "chat_node/redPoint");

            buffTipsNode = FindRectTransform(cooperateNode, "buff_tips_node");
            lblBuffTipsText = buffTipsNode.FindTextComponent("content/text");
            btnCloseBuffTips = buffTipsNode.GetNodeButtonComponent("btn_close");
            monsterSpeedUpTipsNode = cooperateNode.Find("monster_speed_up_tips_node") as RectTransform;
            btnHideFlyText = cooperateNode.GetNodeButtonComponent("btn_hide_fly_text");
            imgHideFlyTextBg = cooperateNode.GetNodeImageComponent("btn_hide_fly_text/bg");

            chatNode = cooperateNode.Find("chat_node") as RectTransform;
            btnChat = chatNode.GetNodeButtonComponent("btnChat");
            chatRedPoint = chatNode.Find("redPoint") as RectTransform;

            // The notch offset is applied here, once per cache, rather than on each show, so the
            // heads, round and buff nodes move only once.
            OnAdaptAnomalousScreen();
        }

        public override void OnCreate()
        {
            float deltaHeight = 0.0f;
            if (BaseUtils.IsWideScreen())
            {
                // For example, if SCREEN_HEIGHT were 1280, the delta is (1600 - 1280) / 4 = 80,
                // and the chat node moves 80 units up its anchored y.
                deltaHeight = (1600 - Define.SCREEN_HEIGHT) / 4;
            }
            else
            {
                // Screens that are not wide move the chat node down by a fixed 100 units instead.
                deltaHeight = -100f;
            }
            chatNode.SetAnchoredPositionY(chatNode.anchoredPosition.y + deltaHeight);
        }

        public override void OnBindListener()
        {
            btnCloseBuffTips.SetClick(OnCloseBuffTipsClicked);
            btnHideFlyText.SetClick(OnHideFlyTextClicked);
            btnChat.SetClick(OnChatClicked);
        }

        public override void OnBindEvent()
        {
            // The life, round, countdown, frame-tip and speed-up handlers check isCooperate
            // themselves; ShowTempalteCoopBuff has no such check.
            BindEvent(RefreshLife);
            BindEvent<int>(OnRoundStart);
            BindEvent<int>(RefreshRoundCountDown);
            BindEvent<bool>(ChangeServerFrameTipsActive);
            BindEvent<bool, long>(UpdateMonsterSpeedUpTipsNode);
            BindEvent(ShowTempalteCoopBuff);
            // Both red-point callbacks write the same node, so whichever key updated last decides
            // visibility: a value below 1 scales x to 0 and hides it.
            BindRedPointEvent("MainUIChatCoopTeam", "MainUIChatBattleCoopTeam", (value) =>
            {
                float val = (value < 1 ? 0 : 1);
                chatRedPoint.SetLocalScale(val, 1, 1);
            });
            BindRedPointEvent("MainUIChat", "MainUIChatBattleCoopChat", (value) =>
            {
                float val = (value < 1 ? 0 : 1);
                chatRedPoint.SetLocalScale(val, 1, 1);
            });
        }

        public override void OnShow(object args)
        {
            // When the battle is not cooperative, isCooperate stays false, so OnHide and the gated
            // handlers skip all their work for this battle.
            isCooperate = battleProxy.battleType == BattleDefine.BattleType.cooperate;
            if (!isCooperate)
            {
                cooperateNode.SetSmartActive(false);
                return;
            }

            MultiPlayer.Instance.SetCurrentSideGroupIndex(battlePvpProxy.groupIndex);

            // The opponent's coin label is visible only in a debug build, against a robot
            // opponent, and with the editor flag set.
            lblRightCoin.SetSmartActive(DebugUtils.IS_DEBUG && battlePvpProxy.isRobot && GameContext.GetInstance().Editor);

            //设置副本关卡信息
            if (battleProxy.IsEasterEggCooperate())
            {
                // Both the egg item id and the difficulty must be positive; otherwise lblFloor
                // keeps whatever text it had before.
                if (battleProxy.battleEggItemId > 0 && battleProxy.battleEggDifficult > 0)
                {
                    var eggActiviyProxy = Facade.GetProxy<EasterEggActivityProxy>();
                    string eggName = "";
                    string levelName = "";
                    eggActiviyProxy.GetEasterNameAndDifficult(battleProxy.battleEggItemId, battleProxy.battleEggDifficult, out eggName, out levelName);
                    lblFloor.text = string.Format("{0}-{1}", eggName, levelName);
                }
            }
            else  //常规关区
            {
                int floor;
                // The level id maps to a floor number; when the level has no entry, an error is
                // logged and the floor label is left unchanged.
                if (DT.DungeonData.data_get_cooperate_level.TryGetValue(battleProxy.levelId, out floor))
                {
                    Facade.GetProxy<CooperateProxy>().SetCoopFloorText(floor, lblFloor);
                }
                else
                {
                    PrintUtils.LogErrorFormat("无法通过[{0}]获取DungeonData.data_get_cooperate_level", battleProxy.levelId);
                }
            }
            // The same sprite choice as OnHideFlyTextClicked, so the button matches the shared
            // flag even if another battle toggled it.
            imgHideFlyTextBg.SetSpriteSameAtlas(BattleDefine.isHideFlyText ? "battle_16" : "battle_15", false);

            // The initial fill runs in this order: life, round 1, role heads, then buff slots from
            // the enter events; the server-frame tip is hidden before the node is activated.
            RefreshLife();
            OnRoundStart(1);
            SetRoleInfo();
            ShowCoopBuff();
            imgServerFrameTips.SetSmartActive(false);

            cooperateNode.SetSmartActive(true);

            UpdateChatRed();
        }

        public override void OnHide()
        {
            if (!isCooperate)
                return;
            // Hides the shared life node kept on BattleDefine, which this view fills only through
            // the SetCooperateLife event.
            BattleDefine.CooperateLifeNodeTransform.SetSmartActive(false);

            // ChatWin may have been opened by OnChatClicked, so it is hidden together with the
            // HUD; InfoView is closed outright.
            ViewManager.Instance.HideView("ChatWin", false);
            ViewManager.Instance.CloseView("InfoView");
            if(speedUpLoader != null)
            {
                speedUpLoader.DeleteMe();
                speedUpLoader = null;
            }
        }

        #region 生命值

        private void RefreshLife()
        {
            if (!isCooperate)
                return;
            // Life and shield are both scaled by max life; for example, a life of 750.6, a shield
            // of 200 and a max of 1000 send "750", 0.7506, "200" and 0.2, because the int casts
            // truncate the text values.
            float accMaxTime = battlePvpProxy.GetSelfMaxLife();
            float accTime = battlePvpProxy.GetSelfLife();
            float shield = battlePvpProxy.GetSelfShield();
            float lifeScale = accTime / accMaxTime;
            float shieldScale = shield / accMaxTime;
            NotifyEvent("SetCooperateLife", ((int)accTime).ToString(), lifeScale, ((int)shield).ToString(), shieldScale);
        }
        #endregion

        #region 职责
        private void OnRoundStart(int round)
        {
            if (!isCooperate)
                return;
        }
        #endregion

        #region 设置倒计时
        private void RefreshRoundCountDown(int secTime)
        {
            if (!isCooperate)
                return;
            if(battlePvpProxy.isRobot)
            {
                // Only against a robot does the coin label refresh, and it shows
                // battleAiCtrl.GetSp(2).
                int rightCoin = battleAiCtrl.GetSp(2);
                lblRightCoin.text = rightCoin.ToString();
            }
            int remainGateId = 0;
            // Picks the first gate, in dictionary order, that still has monsters; if there is
            // none, the proxy's current gateId is used.
            foreach (var item in battleLevelProxy.aryGateRemainMonsterNum)
            {
                int gateId = item.Key;
                int num = item.Value;
                if (num > 0)
                {
                    remainGateId = gateId;
                    break;
                }
            }
            if (remainGateId == 0)
                remainGateId = battlePvpProxy.gateId;

            // Easter-egg battles always show the proxy's settleGateId; other battles show the
            // chosen gate's settleGateId, falling back to the proxy value when the gate is not
            // found.
            if (battleProxy.IsEasterEggCooperate())
            {
                lblRoundText.text = string.Format(T.TI18N("波次：{0}"), battlePvpProxy.settleGateId);
            }
            else
            {
                GateElement element = battleLevelProxy.GetGate(remainGateId);
                if (element != null)
                    lblRoundText.text = string.Format(T.TI18N("波次：{0}"), element.settleGateId);
                else
                    lblRoundText.text = string.Format(T.TI18N("波次：{0}"), battlePvpProxy.settleGateId);

            }
        }
        #endregion

        #region 刷新角色信息
        private void SetRoleInfo()
        {
            // groupIndex 1 puts the local player on the left; any other value puts them on the
            // right and mirrors both backgrounds with x scale -1. The local player's head always
            // uses "battle_57" and the opponent's "battle_53". The opponent's name comes from
            // GetOppositeName rather than from their role info.
            if (battlePvpProxy.groupIndex == 1)
            {
                //中间分割线，左边是己方
                ScArenaRoleInfo roleAttr = battlePvpProxy.GetRoleInfo(battlePvpProxy.accountId);
                lblLeftName.text = roleAttr.name;
                lblLeftLevel.text = roleAttr.lev.ToString();
                imgLeftBg.SetSpriteSameAtlas("battle_57", false);
                leftBg.SetLocalScale(1f, 1f, 1f);

                ScArenaRoleInfo pkRoleAttr = battlePvpProxy.GetRoleInfo(battlePvpProxy.pkAccountId);
                lblRightName.text = battlePvpProxy.GetOppositeName();
                lblRightLevel.text = pkRoleAttr.lev.ToString();
                imgRightBg.SetSpriteSameAtlas("battle_53", false);
                rightBg.SetLocalScale(1f, 1f, 1f);
            }
            else
            {
                //中间分割线，左边是对方
                ScArenaRoleInfo roleAttr = battlePvpProxy.GetRoleInfo(battlePvpProxy.accountId);
                lblRightName.text = roleAttr.name;
                lblRightLevel.text = roleAttr.lev.ToString();
                imgRightBg.SetSpriteSameAtlas("battle_57", false);
                rightBg.SetLocalScale(-1f, 1f, 1f);

                ScArenaRoleInfo pkRoleAttr = battlePvpProxy.GetRoleInfo(battlePvpProxy.pkAccountId);
                lblLeftName.text = battlePvpProxy.GetOppositeName();
                lblLeftLevel.text = pkRoleAttr.lev.ToString();
                imgLeftBg.SetSpriteSameAtlas("battle_53", false);
                leftBg.SetLocalScale(-1f, 1f, 1f);
            }
        }
        #endregion

        #region 羁绊守护
        private void ShowCoopBuff()
        {
            // Event ids keep their enter-data order; a slot beyond the list's end gets id 0 and is
            // hidden. For example, with one event, slot 0 shows its icon and slot 1 is hidden.
            List<int> buffList = new List<int>();
            foreach (var eventData in battleProxy.enterData.events)
            {
                buffList.Add(eventData.event_id);
            }
            for (int i = 0; i < aryBuffItems.Count; i++)
            {
                var item = aryBuffItems[i];
                int buffId = buffList.Count > i ? buffList[i] : 0;
                if (buffId != 0)
                {
                    // A non-zero id must be a key of data_event_data, because the indexer is used
                    // directly.
                    LevelEventInfo cfgData = DT.LevelEventData.data_event_data[buffId];
                    SetSprite(item.icon, string.Format("Textures/Icon/Single/coop_buff_icon/{0}.png", cfgData.icon), null, false, false, 0);
                    item.transform.SetSmartActive(true);
                }
                else
                {
                    item.transform.SetSmartActive(false);
                }
            }
        }

        /// <summary>
        /// Every slot is hidden first, so slots past the end of the template list stay hidden and
        /// slots within it show their event icon.
        /// </summary>
        private void ShowTempalteCoopBuff()
        {
            var coopEventList = battleTemplateCtrl.GetCoopEventList();
            for (int i = 0; i < aryBuffItems.Count; i++)
            {
                var item = aryBuffItems[i];
                item.transform.SetSmartActive(false);
                ScEventInfo coopEvent = coopEventList.Count > i ? coopEventList[i] : null;
                if (coopEvent != null)
                {
                    LevelEventInfo cfgData = DT.LevelEventData.data_event_data[coopEvent.event_id];
                    SetSprite(item.icon, string.Format("Textures/Icon/Single/coop_buff_icon/{0}.png", cfgData.icon), null, false, false, 0);
                    item.transform.SetSmartActive(true);
                }
            }
        }
        #endregion

        #region 天界通关逻辑
        private void ChangeServerFrameTipsActive(bool flag)
        {
            if (!isCooperate)
                return;
            imgServerFrameTips.SetSmartActive(flag);
        }
        #endregion

        #region 红buff详情
        private void ShowBuffItemTips(int index)
        {
            List<int> buffList = new List<int>();
            foreach (var eventData in battleProxy.enterData.events)
            {
                buffList.Add(eventData.event_id);
            }
            // A slot index past the end of the enter events is treated as 0.
            int id = buffList.Count > index ? buffList[index] : 0;
            // In a template battle, the template's coop event at the same index replaces the
            // enter-event id, so the tip matches what ShowTempalteCoopBuff displayed.
            if (battleTemplateCtrl.isUseTemplateBattle)
            {
                var coopEventList = battleTemplateCtrl.GetCoopEventList();
                id = coopEventList.Count > index ? coopEventList[index].event_id : 0;
            }
            if (id == 0)
                return;
            lblBuffTipsText.text = Game.BussinessData.DT.GetLevelEventName(id);
            buffTipsNode.SetSmartActive(true);
        }

        private void OnCloseBuffTipsClicked()
        {
            buffTipsNode.SetSmartActive(false);
        }
        #endregion

        #region 隐藏飘字
        private void OnHideFlyTextClicked()
        {
            // BattleDefine.isHideFlyText is static, so the toggle persists into later battles, and
            // OnShow reads it to choose the sprite.
            BattleDefine.isHideFlyText = !BattleDefine.isHideFlyText;
            imgHideFlyTextBg.SetSpriteSameAtlas(BattleDefine.isHideFlyText ? "battle_16" : "battle_15", false);
        }
        #endregion

        #region 异形屏适配
        private void OnAdaptAnomalousScreen()
        {
            float deltaHeight = 0.0f;

            // Without notch support the delta stays 0 and nothing moves; with it, each top node
            // moves down by notchHeight.
            if (KvData.supportNotch)
            {
                deltaHeight = KvData.notchHeight;
            }

            head1.SetAnchoredPositionY(head1.anchoredPosition.y - deltaHeight);
            head2.SetAnchoredPositionY(head2.anchoredPosition.y - deltaHeight);
            roundNode.SetAnchoredPositionY(roundNode.anchoredPosition.y - deltaHeight);
            buffNode.SetAnchoredPositionY(buffNode.anchoredPosition.y - deltaHeight);  
        }
        #endregion

        #region 精灵速度变化
        private void UpdateMonsterSpeedUpTipsNode(bool flag, long time)
        {
            if (!isCooperate)
                return;
            // The tip's visibility follows flag on every call, but the effect loader is made only
            // once; hiding the tip keeps the loader until OnHide.
            monsterSpeedUpTipsNode.SetSmartActive(flag);
            if (flag && speedUpLoader == null)
            {
                speedUpLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam()
                {
                    effectId = 410287,
                    parent = monsterSpeedUpTipsNode.Find("bg"),
                    sortingOrder = 11,
                    addRectTransform = true
                });
            }
        }
        #endregion

        #region 聊天相关
        private void OnChatClicked()
        {
            // ChatWin is opened with a Lua table whose "channel" is 11.
            LuaTable args = GameContext.GetInstance().LuaState.NewTable();
            args["channel"] = 11;
            ViewManager.Instance.OpenView("ChatWin", args);
        }

        private void UpdateChatRed()
        {
            // Shows the red point when either key has red, the same two keys whose events are
            // bound in OnBindEvent, so the initial state matches later updates.
            int val = (RedPointManager.Instance.HasRed("MainUIChatCoopTeam") || RedPointManager.Instance.HasRed("MainUIChat")) ? 1 : 0;
            chatRedPoint.SetLocalScale(val, 1, 1);
        }
        #endregion

        /// <summary>
        /// Holds one buff slot's node, its icon image and its click button.
        /// </summary>
        private class CooperateBuffItem
        {
            public RectTransform transform;
            public Image icon;
            public Button button;
        }

    }

}
