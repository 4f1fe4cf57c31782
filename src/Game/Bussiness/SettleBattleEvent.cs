/*
 * Ends a PVP battle once a configured condition is met. OnAwake reads 条件 and listens for a kill, a
 * hero reaching a star, or skill uses; for the currency condition it stores a target that
 * OnExecute checks. Every path goes through SettleBattle. With no 延迟结算时间 it sets the result and
 * removes the event at once; otherwise it stores the result and OnUpdate applies it when the delay
 * runs out.
 */
using Game.Logic;

namespace Game.Bussiness
{
    // 直接结束战斗 目前只设计了结束pvp的功能
    public class SettleBattleEvent : EventBase
    {
        // 条件相关数据
        private int targetStar;         //目标星级
        private int starTipsTime;
        private int starTipsIntervalTime;
        private int targetSp;           //目标召唤币
        private int targetSkillId;      //目标技能ID
        private int targetNum;          //目标数量
        private int currentNum;         //当前数量
        private BattleDefine.BattleResult battleResult;

        /// <summary>
        /// -1 means no delayed settlement is pending; any other value blocks further SettleBattle
        /// calls.
        /// </summary>
        private int delaySettleTime = -1;
        private BattleDefine.BattleResult pendingResult;

        private string condition;

        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }

        public override void OnAwake()
        {
            condition = GetString("条件");
            // 获取条件类型并处理
            if (condition == "优先击杀怪物")
            {
                BattleEventParam killUnitEventParam = new BattleEventParam()
                {
                    callParam = OnKillUnitEvent
                };
                AddEvent(BattleDefine.Event.kill_unit, killUnitEventParam);
            }
            else if (condition == "存在英雄星级")
            {
                targetStar = GetInt("数值", 0);
                // Only this condition makes starTipsTime non-zero, which enables the idle timer in
                // OnUpdate.
                starTipsTime = 5000;
                starTipsIntervalTime = starTipsTime;
                BattleEventParam changeHeroStepEventParam = new BattleEventParam()
                {
                    callParam = OnChangeHeroStep
                };
                AddEvent(BattleDefine.Event.change_hero_step, changeHeroStepEventParam);
            }
            else if (condition == "拥有召唤币")
            {
                // Checked only when OnExecute runs; 0 disables the check.
                targetSp = GetInt("数值", 0);
            }
            else if (condition == "使用技能次数")
            {
                targetSkillId = GetInt("技能ID", 0);
                targetNum = GetInt("数值", 0);
                currentNum = 0;
                // The progress slider starts empty with （0 / target）.
                battleFacade.NotifyEvent("ShowTrainTargetSlider", 0f, $"（{currentNum} / {targetNum}）");
                BattleEventParam trainUseSkillCompleteCallParam = new BattleEventParam()
                {
                    callParam = OnUseSkillComplete,
                };
                AddEvent(BattleDefine.Event.rel_skill_complete, trainUseSkillCompleteCallParam);
            }
        }

        protected override OptResult OnExecute()
        {
            // A null 条件 settles a win on the first execute.
            if (null == condition)
            {
                battleResult = BattleDefine.BattleResult.win;
                SettleBattle();
            }
            //存在召唤币
            if (0 != targetSp && battleProxy.GetExistSp() >= targetSp)
            {
                battleResult = BattleDefine.BattleResult.win;
                SettleBattle();
                // Zeroing targetSp keeps a later execute from settling again.
                targetSp = 0;
            }

            return OptResult.True;
        }

        protected override void OnUpdate(int delta)
        {
            if (delaySettleTime != -1)
            {
                // Example: with a 1500 ms delay and 1000 ms frames, the value goes to 500, then
                // -500, and the third update applies pendingResult.
                if (delaySettleTime > 0)
                {
                    delaySettleTime -= delta;
                }
                else
                {
                    battlePvpProxy.SetBattleResult(pendingResult, false);
                    SetRemove();
                }
            }
            if (starTipsTime != 0)
            {
                long curTime = Utils.GetTimeInMillisecond();
                // Both the last placement and the last merge must be at least starTipsTime old.
                // While that holds, starTipsIntervalTime counts down by delta and refills to
                // starTipsTime after reaching 0. Any recent action sets it to 0.
                if (curTime - battleFrameActionCtrl.lastPlaceHeroTime >= starTipsTime &&
                    curTime - battleFrameActionCtrl.lastMergeHeroTime >= starTipsTime)
                {
                    if (starTipsIntervalTime <= 0)
                    {
                        starTipsIntervalTime = starTipsTime;
                    }
                    else
                    {
                        starTipsIntervalTime -= delta;
                    }
                }
                else
                {
                    starTipsIntervalTime = 0;
                }
            }
        }

        // ★监听杀死怪物
        // BattleEventKillUnitCallParam 的信息已足够
        // target group的队伍输了
        // groupIndex killer的队伍赢了
        long OnKillUnitEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventKillUnitCallParam param = (BattleEventKillUnitCallParam)_param;
            // The first kill settles: our side wins if the killer's group is our own group index,
            // and loses otherwise.
            battleResult = param.groupIndex == battlePvpProxy.groupIndex
                ? BattleDefine.BattleResult.win
                : BattleDefine.BattleResult.lose;
            SettleBattle();
            return 1;
        }

        // ★监听英雄星级改变
        long OnChangeHeroStep(BattleEventCallParam _param, int eventType)
        {
            BattleEventChangeHeroStepCallParam param = (BattleEventChangeHeroStepCallParam)_param;
            // Only an exact match with targetStar counts, from either side; a targetStar of 0
            // disables the check.
            if (targetStar != 0 && param.newStep == targetStar)
            {
                battleResult = param.groupIndex == battlePvpProxy.groupIndex
                    ? BattleDefine.BattleResult.win
                    : BattleDefine.BattleResult.lose;
                SettleBattle();
            }
            return 1;
        }

        long OnUseSkillComplete(BattleEventCallParam _param, int eventType)
        {
            BattleEventRelSkillCompleteCallParam param =
                _param as BattleEventRelSkillCompleteCallParam;
            if (param.skillId == targetSkillId)
            {
                currentNum += 1;
                // The fraction uses float division, so 2 of 5 shows 0.4 with （2 / 5）.
                battleFacade.NotifyEvent("ShowTrainTargetSlider", (float)currentNum / targetNum,
                    $"（{currentNum} / {targetNum}）");

                if (currentNum >= targetNum)
                {
                    battleResult = BattleDefine.BattleResult.win;
                    SettleBattle();
                }
            }
            return 1;
        }

        private void SettleBattle()
        {
            // Once a delayed result is pending, later settlements are ignored, so the first
            // condition met decides the result.
            if (delaySettleTime != -1)
            {
                return;
            }
            int delayTime = GetInt("延迟结算时间", 0);
            // With no delay the result applies immediately and the event removes itself.
            if (delayTime == 0)
            {
                battlePvpProxy.SetBattleResult(battleResult, false);
                SetRemove();
            }
            else
            {
                pendingResult = battleResult;
                delaySettleTime = delayTime;
            }
        }
    }
}
