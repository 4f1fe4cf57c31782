/*
 * Runs the battle screen parts common to every mode: a debug panel of frame rate, latency, Lua
 * memory and entity counts, heartbeat timing, shared top-layer effects, and the network error
 * node. OnShow records the battle type and shows the debug panel only in debug builds of single
 * and cooperate battles. Latency is timed from OnSendHeartBeat to ReturnHeartBeat with a stopwatch
 * and shown by RefreshDelayTime, which also samples the frame rate. Refresh takes a time delta and
 * paces the resend check. Top effects are kept per effect id and shown while either side has them
 * active.
 */
namespace Game.Bussiness
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Game.Logic;
    using LuaInterface;
    using UnityEngine;
    using UnityEngine.UI;

    public class BattleCommonView : BaseViewExtend
    {
        private Text lblMonsterInfo;

        private Transform networkErrorNode;
        private Text lblNetworkErrorNode;

        private Transform battleBaseNode;
        private Transform topEffectNode;

        public RectTransform fpsNode;
        private Text lblDelayTime;
        private Text lblFps;
        private Text lblMonsterCount;
        private Text lblGateProgress;
        private Text lblBuffCount;
        private Text lblEntityCount;
        private Text lblEventCount;
        private Text lblPassiveCount;
        private Text lblSkillCount;
        private Text lblAiCount;
        private Text lblElapseTime;
        private Text lblLua;
        private Text lblRampartMonsterCount;

        private Color whiteColor = new Color(1, 1, 1);
        private Color greenColor = new Color(0, 1, 0);
        private Color blueColor = new Color(0, 0, 1);
        private Color yellowColor = new Color(0.874f, 0.898f, 0.2f);
        private Color redColor = new Color(1, 0, 0);

        /// <summary>
        /// Real time and frame count at the previous frame-rate sample; ShowFPS measures from these
        /// and then moves them forward.
        /// </summary>
        private float timeStamp;
        private int frameStamp;
        private Game.Logic.TimerAction heroTipsDescTimer;

        private bool isShowTimeout = false;
        /// <summary>
        /// Delta accumulated in Refresh; each change in its whole part triggers a resend check.
        /// </summary>
        private float heartBeatLastingTime = 0;
        /// <summary>
        /// Advances in Refresh only while non-zero; past 3 the latency label is forced to 999 in
        /// red.
        /// </summary>
        private float heartBeatWaitTime = 0;
        /// <summary>
        /// Times one heartbeat round trip: restarted on send, stopped on return.
        /// </summary>
        private Stopwatch heartBeatStopwatch = new Stopwatch();

        private bool isPvp;
        private bool isSingle;
        private bool isDouble;
        private bool isCooperate;
        private bool isDayChallenge;

        private bool hasClickBossIcon = false;
        private float countDownTime = 0;

        private bool isShowPkRoleRobotSp = false;

        /// <summary>
        /// Per group index, the requested active state of each top effect id.
        /// </summary>
        private Dictionary<int, Dictionary<int, bool>> dicGroupIndexTopEffectActive = new Dictionary<int, Dictionary<int, bool>>();
        /// <summary>
        /// One loader per top effect id, shared by both groups and destroyed in OnHide.
        /// </summary>
        private Dictionary<int, UIEffectLoader> dicTopEffectLoader = new Dictionary<int, UIEffectLoader>();

        /// <summary>
        /// Set only in debug builds; RefreshDelayTime skips the Lua readout while it is null.
        /// </summary>
        private LuaState luaState;
        /// <summary>
        /// Lua chunk returning the memory Lua has in use, in kilobytes, as collectgarbage('count')
        /// reports it.
        /// </summary>
        private const string LUA_COLLECT_COUNT_STRING = "return collectgarbage('count')";


        public BattleCommonView(BaseView baseView)
        : base(baseView)
        {

        }

        protected override void __delete()
        {
            base.__delete();
        }

        public override void OnCacheObject()
        {
            lblMonsterInfo = baseView.transform.FindTextComponent("battle_run_node/fps_node/lbl_monster_info");

            networkErrorNode = Find("network/error");
            lblNetworkErrorNode = baseView.transform.FindTextComponent("network/error/text");

            battleBaseNode = Find("battle_base_node");
            topEffectNode = battleBaseNode.Find("top_effect_node");

            fpsNode = FindRectTransform("battle_run_node/fps_node");
            lblDelayTime = baseView.transform.FindTextComponent("battle_run_node/fps_node/delay_time");
            lblElapseTime = baseView.transform.FindTextComponent("battle_run_node/fps_node/elapse_time");
            lblFps = baseView.transform.FindTextComponent("battle_run_node/fps_node/fps");
            lblLua = baseView.transform.FindTextComponent("battle_run_node/fps_node/lua");
            lblMonsterCount = baseView.transform.FindTextComponent("battle_run_node/fps_node/monster");
            lblRampartMonsterCount = baseView.transform.FindTextComponent("battle_run_node/fps_node/rampart_monster");
            lblGateProgress = baseView.transform.FindTextComponent("battle_run_node/fps_node/gate");
            lblBuffCount = baseView.transform.FindTextComponent("battle_run_node/fps_node/buff");
            lblEntityCount = baseView.transform.FindTextComponent("battle_run_node/fps_node/entity");
            lblEventCount = baseView.transform.FindTextComponent("battle_run_node/fps_node/event");
            lblPassiveCount = baseView.transform.FindTextComponent("battle_run_node/fps_node/passive");
            lblSkillCount = baseView.transform.FindTextComponent("battle_run_node/fps_node/skill");
            lblAiCount = baseView.transform.FindTextComponent("battle_run_node/fps_node/ai");
        }

        public override void OnCreate()
        {
            // Seeds the frame-rate stamps so the first ShowFPS covers the time since creation; the
            // detailed counters are shown only on PC.
            this.timeStamp = Time.realtimeSinceStartup;
            this.frameStamp = Time.frameCount;
            bool isPc = BaseUtils.IsPc();
            this.lblBuffCount.SetSmartActive(isPc);
            this.lblEntityCount.SetSmartActive(isPc);
            this.lblEventCount.SetSmartActive(isPc);
            this.lblPassiveCount.SetSmartActive(isPc);
            this.lblSkillCount.SetSmartActive(isPc);
            this.lblAiCount.SetSmartActive(isPc);
        }

        public override void OnBindListener()
        {

        }

        public override void OnBindEvent()
        {
            this.BindEvent(this.PVPBeginBattle);

            this.BindEvent(this.OnSendHeartBeat);
            this.BindEvent(this.ReturnHeartBeat);

            this.BindEvent(this.ShowPkRoleRobotSp);

            this.BindEvent<int>(RefreshRound);
            this.BindEvent<int,int>(RefreshGate);
            this.BindEvent<int>(RefreshRoundCountDown);
            this.BindEvent<int, int, bool>(ChangeTopEffectActive);
        }

        public override void OnHide()
        {
            // Releases what a show may have created: the tips timer, all top effect loaders and
            // their states, open tips and the network error banner.
            if(heroTipsDescTimer != null)
            {
                TimerManager.Instance.RemoveTimer(heroTipsDescTimer);
                heroTipsDescTimer = null;
            }

            dicGroupIndexTopEffectActive.Clear();
            foreach (var pair in dicTopEffectLoader)
            {
                pair.Value.DeleteMe();
            }
            dicTopEffectLoader.Clear();

            // 关闭通用tips
            TipsManager.Instance.CloseTips();

            // 断连接界面
            networkErrorNode.SetSmartActive(false);
        }

        public override void OnShow(object args)
        {
            // Heartbeat timing starts over on each show.
            BattleHelper.Reset();
            isShowTimeout = false;
            heartBeatLastingTime = 0;

            // The base node stays hidden until PVPBeginBattle shows it.
            battleBaseNode.SetSmartActive(false);

            isPvp = battleProxy.battleType == BattleDefine.BattleType.pvp;
            isSingle = battleProxy.battleType == BattleDefine.BattleType.single;
            isCooperate = battleProxy.battleType == BattleDefine.BattleType.cooperate;

            // The debug panel needs a debug build and a single or cooperate battle; elapsed time
            // shows only for cooperate.
            fpsNode.SetSmartActive(DebugUtils.IS_DEBUG && (isSingle || isCooperate));
            lblElapseTime.SetSmartActive(DebugUtils.IS_DEBUG && isCooperate);

            if (isSingle)
            {
                CustomUnityUtils.SetAnchoredPosition(fpsNode, 0f, 0f);
                CustomUnityUtils.SetAnchoredPosition((RectTransform)lblLua.transform, -190f, 0f);
            }
            else if (isCooperate)
            {
                CustomUnityUtils.SetAnchoredPosition(fpsNode, -563.8f, -283.3f);
                CustomUnityUtils.SetAnchoredPosition((RectTransform)lblLua.transform, -45f, 140f);
            }

            if (DebugUtils.IS_DEBUG)
                luaState = GameContext.GetInstance().LuaState;

            // Forces a canvas update so layout reflects the positions set above right away.
            Canvas.ForceUpdateCanvases();

            // The flag is stored per player id and counts as set only when the stored value is
            // exactly 1.
            var key = BaseUtils.GetSelfId() + "_has_click_boss";
            this.hasClickBossIcon = WxGameHelper.GetPrefsInt(key, 0) == 1;
        }

        /// <summary>
        /// Does nothing outside debug builds. Latency colors: under 50 green, under 100 blue, under
        /// 150 yellow, otherwise red; 120 shows yellow.
        /// </summary>
        private void RefreshDelayTime(float time)
        {
            if (!DebugUtils.IS_DEBUG)
            {
                return;
            }

            var fps = ShowFPS();
            lblDelayTime.text = time.ToString() + "ms";
            if (luaState != null)
            {
                float luaCount = luaState.DoString<float>(LUA_COLLECT_COUNT_STRING, "LuaState.cs");
                // Kilobytes over 1024 with one decimal: 2560 becomes 2.5M.
                lblLua.text = string.Format("{0:F1}M", luaCount / 1024);
            }
            lblFps.text = fps.ToString();
            if (time < 50)
            {
                this.lblDelayTime.color = greenColor;
            }
            else if (time < 100)
            {
                this.lblDelayTime.color = blueColor;
            }
            else if (time < 150)
            {
                this.lblDelayTime.color = yellowColor;
            }
            else
            {
                this.lblDelayTime.color = redColor;
            }
            lblMonsterCount.text = battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, battlePvpProxy.groupIndex).Count.ToString();
            var rampartMonsterCount = 0;
            var lastRampartMonsterCount = 0;
            // Borrows a pooled list, fills it with the monsters of this group and of the opposing
            // pk group, and returns it to the pool once counted.
            var monsterList = FindNpcEntityPool.Get();
            battleEntityProxy.GetMonsterListByGroupIndex(battlePvpProxy.groupIndex, monsterList);
            battleEntityProxy.GetMonsterListByGroupIndex(battlePvpProxy.pkGroupIndex, monsterList);
            foreach (var monster in monsterList)
            {
                // rampartLength 0 or 1 counts toward the first figure, 2 toward the second, other
                // values toward neither.
                if (monster.rampartLength == 1 || monster.rampartLength == 0)
                {
                    rampartMonsterCount++;
                }
                else if (monster.rampartLength == 2)
                {
                    lastRampartMonsterCount++;
                }
            }
            FindNpcEntityPool.Release(monsterList);
            lblRampartMonsterCount.text = string.Format("{0},{1}", rampartMonsterCount, lastRampartMonsterCount);
            lblBuffCount.text = battleEntityProxy.buffList.Count.ToString();
            lblEntityCount.text = battleEntityProxy.entityList.Count.ToString();
        }

        private int ShowFPS()
        {
            // Frames since the last sample over real seconds since then, rounded up: 120 frames in
            // 2 seconds gives 60. The stamps then move forward so the next call measures a fresh
            // interval.
            var fps = (Time.frameCount - frameStamp) / (Time.realtimeSinceStartup - timeStamp);
            timeStamp = Time.realtimeSinceStartup;
            frameStamp = Time.frameCount;
            return Mathf.CeilToInt(fps);
        }

        private void PVPBeginBattle()
        {
            // The base node shows only for non-PVP battles that are not being watched.
            if (!battleProxy.IsPvp() && !BattleDefine.isWatchBattle)
                battleBaseNode.SetSmartActive(true);

            StartHeartBeat();
        }

        private void StartHeartBeat()
        {
            // Ends the enter-battle check and shows an initial latency of 0.
            battleEnterCtrl.StopCheckEnterBattle();
            RefreshDelayTime(0);
        }

        private void OnSendHeartBeat()
        {
            if (DebugUtils.IS_DEBUG)
            {
                this.lblFps.color = greenColor;
            }
            this.heartBeatStopwatch.Restart();
            this.heartBeatWaitTime = 0;
        }

        private void ReturnHeartBeat()
        {
            this.heartBeatWaitTime = 0f;
            this.heartBeatStopwatch.Stop();
            System.TimeSpan timespan = this.heartBeatStopwatch.Elapsed;
            // Half the round trip stands in for one-way delay, rounded up and capped at 999: a
            // 130.2 ms round trip shows 66.
            int delayTime = Mathf.CeilToInt((float)timespan.TotalMilliseconds * 0.5f);
            if(delayTime > 999)
            {
                delayTime = 999;
            }
            RefreshDelayTime(delayTime);
        }

        public void Refresh(float delta)
        {
            // Heartbeat bookkeeping is skipped in simulated and watched battles.
            if (!BattleDefine.isSimulateBattle && !BattleDefine.isWatchBattle)
            {
                // Comparing whole parts before and after adding delta runs the resend check once
                // per whole unit crossed: 0.9 plus 0.3 gives 1.2 and triggers it.
                var pre = Mathf.FloorToInt(heartBeatLastingTime);
                heartBeatLastingTime += delta;
                var next = Mathf.FloorToInt(heartBeatLastingTime);
                if (next != pre)
                {
                    battlePvpProxy.CheckReSendOp();
                }

                if (heartBeatWaitTime != 0)
                {
                    heartBeatWaitTime += delta;
                    if (heartBeatWaitTime > 3)
                    {
                        this.lblDelayTime.color = redColor;
                        this.lblDelayTime.text = "999";
                    }
                }
            }

            // These counters update on every call, on PC only, matching OnCreate, which shows
            // their labels only there.
            if (BaseUtils.IsPc())
            {
                this.lblEventCount.text = battleEntityProxy.eventList.Count.ToString();
                this.lblPassiveCount.text = battleEntityProxy.passiveList.Count.ToString();
                this.lblSkillCount.text = battleEntityProxy.skillList.Count.ToString();
                this.lblAiCount.text = AIManager.Instance.aiList.Count.ToString();
            }
        }

        private void ShowPkRoleRobotSp()
        {
            isShowPkRoleRobotSp = !isShowPkRoleRobotSp;
        }

        private void RefreshRound(int round)
        {

        }

        private string GetSkillDesc(string str)
        {
            return str;
        }

        /// <summary>
        /// Records the request for this group, then shows the effect if this group wants it or the
        /// opposite group still has it on: turning effect 5 off for one group keeps it visible
        /// while the other group's flag for 5 is true.
        /// </summary>
        private void ChangeTopEffectActive(int effectId, int groupIndex, bool active)
        {
            Vector3 pos = Vector3.zero;

            int oppositGroupIndex = battleEntityProxy.GetOppositeGroupIndex(groupIndex);

            if (!dicGroupIndexTopEffectActive.TryGetValue(groupIndex, out var dicActive))
            {
                dicActive = new Dictionary<int, bool>();
                dicGroupIndexTopEffectActive.Add(groupIndex, dicActive);
            }

            dicActive[effectId] = active;
            bool antiActive = false;
            if (dicGroupIndexTopEffectActive.TryGetValue(oppositGroupIndex, out dicActive))
            {
                bool value;
                antiActive = dicActive.TryGetValue(effectId, out value) ? value : false;
            }

            bool effectActive = active ? true : antiActive;

            // The first request for an effect id creates and loads its loader; later requests only
            // toggle it.
            if (!dicTopEffectLoader.TryGetValue(effectId, out var loader))
            {
                loader = new UIEffectLoader(new UIEffectLoaderSetting
                {
                    effectId = effectId,
                    callback = (obj) =>
                    {
                        // On load the effect is parented under the top effect node at the origin,
                        // drawn 30 sorting orders lower, and given the active state computed for
                        // the request that created the loader.
                        if (!BaseUtils.IsUnityNull(obj))
                        {
                            obj.transform.SetParentNormalizedPosition(topEffectNode, pos.x, pos.y, pos.z);
                            UIUtils.AddEffectSortingOrder(obj, -30);
                            obj.SetActive(effectActive);
                        }
                    },
                });
                loader.Load();
                dicTopEffectLoader[effectId] = loader;
            }
            else
            {
                loader.SetActive(effectActive);
            }
        }

        private void RefreshGate(int gateId,int settleGateId)
        {
            // Gate updates matter only in single and cooperate battles; a single battle reaching
            // gate 1 raises the new-monster tip.
            if (!isSingle && !isCooperate)
            {
                return;
            }
            if (isSingle && gateId == 1)
            {
                NotifyEvent("ShowNewMonsterTips");
            }
            if (DebugUtils.IS_DEBUG)
            {
                lblGateProgress.text = settleGateId.ToString();
            }
                
        }

        private void RefreshRoundCountDown(int secTime)
        {
            // Elapsed time is shown only in debug builds of cooperate battles, as the lock-step
            // time divided by 1000 with integer division.
            if (!isCooperate)
            {
                return;
            }
            if (!DebugUtils.IS_DEBUG)
            {
                return;
            }
            int secondedTime = battleLockStepCtrl.GetAccumulatedTime() / 1000;

            this.lblElapseTime.text = TimeTools.GetBattleMinuteSecondTime(secondedTime);
        }
    }
}
