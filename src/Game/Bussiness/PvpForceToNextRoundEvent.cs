/*
 * Forces the configured round to end after a countdown in PVP. OnAwake sets the wait in
 * milliseconds, either from 等待时间 or as leftSummonNum × 500. OnUpdate first lets one second pass,
 * then shows the UI and ticks a whole-second countdown. Once the wait has elapsed, it marks the
 * round as over in battleLevelProxy and calls AddExecNum.
 */
using System.Collections.Generic;
using Game.Bussiness;
using Game.BussinessData;
using Game.Logic;
using HybridCLR;


namespace Game.Bussiness
{
    //强行进入下一回合 真无尽模式逻辑
    public class PvpForceToNextRoundEvent : EventBase
    {
        private int waitEndRoundTime;
        private int totalNeedWaitTime;
        private int elapseTime;
        private int currentRemainTime;
        private int remainElapseTime;
        private int round;
        private bool isStartCountdown;
        private int delaySendTime;  //延迟发送得时间
        private int summonNum; //自动计算召唤数量
        public override void OnAwake()
        {
            waitEndRoundTime = GetInt("等待时间", 0);
            var leftSummonNum = ConfigUtils.GetParamInt(param, "leftSummonNum", 0);
            if (leftSummonNum > 0)
            {
                // Example: leftSummonNum 6 gives 3000 ms, which shows as a 3 second countdown.
                waitEndRoundTime = leftSummonNum * 500;
            }
            totalNeedWaitTime = waitEndRoundTime;
            // Integer division drops the remainder, so 2500 ms shows as 2.
            currentRemainTime = waitEndRoundTime / 1000;
            round = ConfigUtils.GetParamInt(param, "round", 0);
            summonNum = ConfigUtils.GetParamInt(param, "summonNum", 0);
            PrintUtils.LogColorFormat("PvpForceToNextRoundEvent:OnAwake[groupIndex:{0}][round:{1}][waitEndRoundTime:{2}]", groupIndex, round, waitEndRoundTime);
        }

        protected override void OnUpdate(int delta)
        {
            delaySendTime += delta;
            // The first second after start only accumulates here. The frame that crosses 1000 ms
            // already counts toward elapseTime, so the round ends about one second plus the wait
            // after start.
            if (delaySendTime < 1000)
            {
                return;
            }
            elapseTime += delta;
            //显示出界面
            battleFacade.NotifyEvent("SetForceNextRoundVisible", true);
            SetRemainTime();

            //显示倒计时

            isStartCountdown = true;
            if (isStartCountdown)
            {
                remainElapseTime += delta;
                if (remainElapseTime >= 1000)
                {
                    // Resetting to 0 rather than subtracting 1000 discards the overshoot of each
                    // second.
                    currentRemainTime--;
                    remainElapseTime = 0; // 重置计时
                    SetRemainTime();
                }
            }

            if (elapseTime >= totalNeedWaitTime)
            {
                RoundElement roundInfo;
                if (battleLevelProxy.rounds.TryGetValue(round, out roundInfo))
                {
                    roundInfo.isOver = true;
                    PrintUtils.LogColorFormat("强行结束回合[round:{0}]", round);
                }
                else
                {
                    PrintUtils.LogErrorFormat("无法通过[round:{0}]找到roundInfo", round);
                }
                AddExecNum();
            }
        }

        // ★★★★★ 警告: 逻辑层不要调用ui接口
        // 设置倒计时的时间
        private void SetRemainTime(int time=0)
        {
            int remainTime = currentRemainTime;
            battleFacade.NotifyEvent("SetForceNextRoundText", remainTime);
        }

        /// <summary>
        /// Hides the force-next-round UI that OnUpdate showed.
        /// </summary>
        protected override void OnDestroy()
        {
            PrintUtils.LogColor("PvpForceToNextRoundEvent:OnDestroy");
            battleFacade.NotifyEvent("SetForceNextRoundVisible", false);
        }
        // ★ 处理召唤物死亡时数量减少逻辑
        long OnKillUnitEvent(BattleEventCallParam _param, int eventType)
        {
            // Decrements summonNum for each killed entity whose base id is 80001; other kills
            // leave it unchanged.
            BattleEventKillUnitCallParam param = (BattleEventKillUnitCallParam)_param;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(param.targetId.GetValueOrDefault());
            if (null != entity && entity.entityData.baseId == 80001)
            {
                summonNum -= 1;
            }
            return 1;
        }
    }
}
