/*
 * Adds existSp to the local side, or SP to the AI opponent, when executed, with variants picked in
 * OnAwake from "条件". "合成" executes on each merge of the group. "英雄参与合成" instead pays a fixed
 * amount whenever a configured hero takes part in a merge and shows a floating number there.
 * "合作波数" holds execution until that wave starts. A "时间段" table replaces 数值 by a time-dependent
 * amount and removes the event once the running total reaches "最大值". The running flag decides
 * whether OnExecute does anything.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// add/reduce existSp
    /// </summary>
    public class ChangeSpEvent : EventBase
    {
        /// <summary>
        /// When false, OnExecute returns False. It is cleared by "英雄参与合成" and by a wave gate, set
        /// again by OnGateStartEvent, and cleared when the time-table total reaches its cap.
        /// </summary>
        private bool running;
        private int heroBaseId;
        private int valueSp;
        private int mergerCount;
        private List<List<int>> fixValueCond;
        /// <summary>
        /// Cap and running total for the "时间段" amounts, reset at awake.
        /// </summary>
        private int addSpMax;
        private int curAddSp;
        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }

        public override void OnAwake()
        {
            running = true;

            string cond = GetString("条件");
            if (cond == "合成" || cond == "不合成")
            {
                BattleEventParam param = new BattleEventParam();
                param.groupIndex = groupIndex;
                param.callParam = OnHeroMergeEvent;
                AddEvent(BattleDefine.Event.hero_merge, param);
                mergerCount = 0;
            }
            else if (cond == "英雄参与合成")
            {
                running = false;
                heroBaseId = GetInt("英雄ID");
                valueSp = GetInt("数值");
                BattleEventParam param = new BattleEventParam();
                param.groupIndex = groupIndex;
                param.callParam = OnHeroJoinMergeEvent;
                AddEvent(BattleDefine.Event.hero_merge, param);
            }

            if (GetInt("合作波数") != 0)
            {
                BattleEventParam param = new BattleEventParam();
                param.groupIndex = groupIndex;
                param.callParam = OnGateStartEvent;
                AddEvent(BattleDefine.Event.gate_start, param);
                running = false;
            }

            fixValueCond = GetInt2DList("时间段");
            if (fixValueCond != null)
            {
                addSpMax = GetInt("最大值");
                curAddSp = 0;
            }
        }

        protected override OptResult OnExecute()
        {
            if (!running)
            {
                return OptResult.False;
            }

            int value = GetInt("数值");
            // Each row is [start, end, amount] compared against the lock-step accumulated time.
            // The first row whose inclusive range holds the time gives the amount; if none does,
            // the largest amount seen is used. For rows [0,60000,5] and [60001,120000,10], time
            // 90000 gives 10, and time 200000 matches nothing, so 10 is used.
            if (fixValueCond != null)
            {
                int time = battleLockStepCtrl.GetAccumulatedTime();
                int normalValue = 0;
                int tempValue = 0;
                foreach (List<int> item in fixValueCond)
                {
                    if (item[2] > normalValue)
                    {
                        normalValue = item[2];
                    }
                    if (time >= item[0] && time <= item[1])
                    {
                        tempValue = item[2];
                        break;
                    }
                }
                if (tempValue == 0)
                {
                    tempValue = normalValue;
                }
                value = tempValue;
                curAddSp += value;
                PrintUtils.LogColorFormat("闹钟加钱 {0} 当初总加钱 {1}", value, curAddSp);

                // The last payment is not trimmed, so the total can pass 最大值 before the event
                // stops and flags itself for removal.
                if (curAddSp >= addSpMax)
                {
                    running = false;
                    SetRemove(true);
                }
            }
            // 额外数值 adds a bonus for each copy of the most numerous live hero: 额外数值 = 2 with counts
            // {A:3, B:1} adds 6.
            if (GetInt("额外数值") != 0)
            {
                Dictionary<int, BattleLiveHeroElement> liveHeros = battleLiveHeroDataCtrl.GetGroupIndexHeroData(groupIndex);
                int maxHeroCount = 0;
                foreach (var item in liveHeros)
                {
                    BattleLiveHeroElement element = item.Value;
                    if (element.heroCount > maxHeroCount)
                    {
                        maxHeroCount = element.heroCount;
                    }
                }
                
                value += GetInt("额外数值") * maxHeroCount;
            }
            
            // 分组 is relative to this event's group. If that is the local group, 己方 pays existSp
            // and 对方 pays the AI at pkGroupIndex; otherwise the two swap. Any other 分组 value pays
            // nobody but still returns True.
            if (GetString("分组") == "己方")
            {
                if (groupIndex == battlePvpProxy.groupIndex)
                {
                    battleProxy.ChangeExistSp(value);
                    if (GetString("显示特效") == "是")
                    {
                        battleFacade.NotifyEvent("PlayFlySpBoss", new Vector3(0, 0, 0), value, 0.2f, true);
                    }
                }
                else
                {
                    battleAiCtrl.ChangeSp(battlePvpProxy.pkGroupIndex, value);
                }
            }
            else if (GetString("分组") == "对方")
            {
                if (groupIndex == battlePvpProxy.groupIndex)
                {
                    battleAiCtrl.ChangeSp(battlePvpProxy.pkGroupIndex, value);
                }
                else
                {
                    battleProxy.ChangeExistSp(value);
                    if (GetString("显示特效") == "是")
                    {
                        battleFacade.NotifyEvent("PlayFlySpBoss", new Vector3(0, 0, 0), value, 0.2f, true);
                    }
                }
            }

            return OptResult.True;
        }

        private long OnGateStartEvent(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventGateStartCallParam)_param;
            int gateId = GetInt("合作波数");
            // Only acts while running is false: the first gate at or beyond 合作波数 turns running on,
            // executes immediately and records the execution through AddExecNum.
            if (param.gateId >= gateId && !running)
            {
                running = true;
                OnExecute();
                AddExecNum();
            }
            return 1;
        }

        private long OnHeroMergeEvent(BattleEventCallParam _param, int eventType)
        {
            _ = (BattleEventHeroMergeCallParam)_param;
            mergerCount++;

            // 不合成 only sets the base-class intervalTime back to 0 on each merge and never executes
            // from here.
            if (GetString("条件") == "不合成")
            {
                intervalTime = 0;
            }

            // 合成 executes on every merge of the group and records it through AddExecNum.
            if (GetString("条件") == "合成")
            {
                OnExecute();
                AddExecNum();
            }
            return 1;
        }

        private long OnHeroJoinMergeEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventHeroMergeCallParam param = (BattleEventHeroMergeCallParam)_param;
            PrintUtils.LogColorFormat("OnHeroJoinMergeEvent {0} {1}", param.lastBaseId, param.selectBaseId);
            // Pays valueSp when the configured hero is either merge participant. If the selected
            // entity can no longer be found, nothing is paid or shown.
            if (param.lastBaseId == heroBaseId || param.selectBaseId == heroBaseId)
            {
                int entityId = param.selectEntityId;
                BattleBaseEntity entity = battleEntityProxy.GetEntity(entityId);
                if (entity != null)
                {
                    int gridId = entity.curGrid;
                    // The entity's own group is used for the scene effect, while the event's group
                    // decides who is paid.
                    int groupIndex = entity.entityData.groupIndex;

                    TinyPos tinyPos = battleLevelProxy.GetGridPos(gridId);
                    int posX = tinyPos.x;
                    int posZ = tinyPos.z;

                    if (this.groupIndex == battlePvpProxy.groupIndex)
                    {
                        battleProxy.ChangeExistSp(valueSp);
                    }
                    else
                    {
                        battleAiCtrl.ChangeSp(battlePvpProxy.pkGroupIndex, valueSp);
                    }
                    SceneEffect sceneEffect = new SceneEffect(groupIndex);
                    sceneEffect.SetLoadedCallback((GameObject effect, object obj) => {
                        string changeNum = "+" + valueSp;
                        CustomUnityUtils.SetTextMesh(effect.transform, "texiao/TextMesh", changeNum);
                    }, null);
                    // Grid positions are in thousandths, so they are scaled by 0.001 to world
                    // units for the floating text.
                    sceneEffect.Play(new Vector3(posX * 0.001f, BattleDefine.offsetY * 0.001f, posZ * 0.001f), 910123, 0);
                    EffectManager.Instance.AddHostingEffect(sceneEffect);
                }
            }

            return 1;
        }
    }
}
