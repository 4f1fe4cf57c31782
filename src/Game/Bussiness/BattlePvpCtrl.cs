using System;
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;

namespace Game.Bussiness
{
    public class BattlePvpCtrl : Controller
    {
        public bool isHalfLiftEvent = false;

        public bool isStopGenUnit = false;

        private HashSet<int> dicShowLine = new HashSet<int>();
        public Dictionary<int, long> dicGatePauseTime = new Dictionary<int, long>();
        private long startTime;
        private PvpManualGenUnit pvpManualGenUnit;
        private MainUiManualGenUnit mainUiManualGenUnit;
        private BattleNetworkFailureView battleNetworkFailureView;
        private TimerAction networkFailureTimer;
        private int pvpForceToNextRoundEventId = 0;
        private BattleLevelProxy battleLevelProxy;
        private BattlePvpProxy battlePvpProxy;
        private BattleProxy battleProxy;
        private BattleEntityProxy battleEntityProxy;

        public BattlePvpCtrl(Facade facade) : base(facade)
        {

        }

        public override void OnLuaReload()
        {
            battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();
            battleProxy = Facade.GetProxy<BattleProxy>();
            battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            if (battleEntityProxy == null)
            {
                battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
            }
        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }

        public override void ResetData()
        {
            pvpManualGenUnit = null;
            this.mainUiManualGenUnit = null;
            this.isHalfLiftEvent = false;
            this.dicShowLine.Clear();
            if(BattleDefine.isUseMultiGenUnit){
                MultiGenUnitQueue.Create();
                MultiGenUnitQueue.Instance.ResetData();
            }else{
                GenUnitQueue.Instance.ResetData();
            }
            
            //暂停战斗
            this.lastPauseTime = null;
            this.pauseAllTime = 0;
            this.dicGatePauseTime.Clear();
            this.pauseAllNum = 0;
            this.dicGatePauseNum.Clear();
        }
        public bool IsShowLine(int groupIndex)
        {
            return dicShowLine.Contains(groupIndex);
        }

        public void CheckInBattle()
        {
            battlePvpProxy.SendMsg16500();
        }

        public void SetShowLine(int groupIndex)
        {
            dicShowLine.Add(groupIndex);
        }

        public void CreatePvpGenUnit()
        {
            if (this.pvpManualGenUnit == null)
            {
                this.pvpManualGenUnit = new PvpManualGenUnit(null, null);
                this.pvpManualGenUnit.OnAwake();
                var world = Facade.GetProxy<BattleLevelProxy>().extraGenUnitList;
                world.PushBack(this.pvpManualGenUnit);
            }

            if (this.mainUiManualGenUnit == null)
            {
                this.mainUiManualGenUnit = new MainUiManualGenUnit(null, null);
                this.mainUiManualGenUnit.OnAwake();
                var world = Facade.GetProxy<BattleLevelProxy>().extraGenUnitList;
                world.PushBack(this.mainUiManualGenUnit);
            }
        }

        public void ShowGuideLine(int groupIndex, int startRound)
        {
            GenUnitBase unit = battleLevelProxy.GetFixedGenUnit(startRound);
            AssertExUtils.IsNotNull(unit, "无法找到GenUnit[groupIndex.{0}][round.{1}]", groupIndex, startRound);
            unit.ShowGuideLine(groupIndex);
        }

        public void SetAllowShowLine(int startRound, int gateId, bool flag)
        {
            GenUnitBase unit = battleLevelProxy.GetFixedGenUnit(startRound, gateId);
            if (unit != null)
            {
                unit.SetAllowShowLine(flag);
            }
            else
            {
                PrintUtils.LogErrorFormat("无法找到GenUnit[startRound:{0}][gateId:{1}]", startRound, gateId);
            }
        }

        public void UpdateRounds(int delta)
        {
            if (battleProxy.IsBattleState(BattleDefine.BattleState.pauseGenMonster))
            {
                return;
            }
#if !NO_BATTLE_CORE || UNITY_EDITOR
            if (isStopGenUnit)
            {
                return;
            }
            if (battleProxy.IsPvp() == false && BattleDefine.logicFrame < battlePvpProxy.battleStopFrame[1])
            {
                return;
            }
#endif
            bool addUnit = false;
            int curRound = battleProxy.curRound;
            for (int round = curRound - 1; round <= curRound + 1; round++)
            {
                if (round >= 1 && battleLevelProxy.rounds.Count > round)
                {
                    RoundElement nextRoundInfo = battleLevelProxy.rounds[round];
                    //下一轮已经开了一般是当前轮战斗结束，但还在倒计时，不处理
                    if (nextRoundInfo.isOver)
                        continue;
                    //预留给下一轮的时间在增加
                    if (nextRoundInfo.isBegin)
                    {
                        nextRoundInfo.realTime += delta;
                        continue;
                    }

                    RoundElement curRoundInfo = battleLevelProxy.rounds[nextRoundInfo.preRound];

                    if (curRoundInfo.isOver)
                    {
                        nextRoundInfo.isBegin = true;
                    }
                    else if (curRoundInfo.realTime > curRoundInfo.maxTime)
                    {
                        nextRoundInfo.isBegin = true;
                        
                    }

                    if (nextRoundInfo.isBegin)
                    {
                        battleProxy.curRound = round;
                        battlePvpProxy.RoundStart(nextRoundInfo.round);
                        addUnit = true;
                    }
                }
            }

            if(BattleDefine.isUseMultiGenUnit){
                if(MultiGenUnitQueue.Instance != null)
                    MultiGenUnitQueue.Instance.UpdateLogic(delta, addUnit);
            }else{
                if(GenUnitQueue.Instance != null)
                    GenUnitQueue.Instance.UpdateLogic(delta, addUnit);

            }

            bool isGenning = false;
            if(BattleDefine.isUseMultiGenUnit){
                if(MultiGenUnitQueue.Instance != null)
                    isGenning = MultiGenUnitQueue.Instance.IsGenning();
            }else{
                if(GenUnitQueue.Instance != null)
                    isGenning = GenUnitQueue.Instance.IsGenning();
            }
            if (!isGenning)
            {
                List<GenUnitBase> list;
                if (battleLevelProxy.fixedGenUnitList.TryGetValue(battleProxy.curRound, out list))
                {
                    foreach (var unit in list)
                    {
                        unit.UpdateLogic(delta);
                    }
                }

                foreach (var unit in battleLevelProxy.extraGenUnitList.Items())
                {
                    unit.UpdateLogic(delta);
                }
            }
        }

        public void RemoveWaitEnterUnits(bool removeAll = false)
        {
            //只去掉当前波次的
            int round = battlePvpProxy.round;
            if (round != 0)
            {
                List<GenUnitBase> list;
                if (battleLevelProxy.fixedGenUnitList.TryGetValue(round, out list))
                {
                    foreach (var unit in list)
                    {
                        unit.RemoveWaitEnterUnits(removeAll);
                    }
                }
            }
            else
            {
                foreach (var kvp in this.battleLevelProxy.fixedGenUnitList)
                {
                    foreach (var unit in kvp.Value)
                    {
                        unit.RemoveWaitEnterUnits(removeAll);
                    }
                }
            }

            foreach (var unit in this.battleLevelProxy.extraGenUnitList.Items())
            {
                unit.RemoveWaitEnterUnits(removeAll);
            }
            if(BattleDefine.isUseMultiGenUnit){
                if(MultiGenUnitQueue.Instance != null)
                    MultiGenUnitQueue.Instance.RemoveWaitEnterUnits();
            }else{
                if(GenUnitQueue.Instance != null)
                    GenUnitQueue.Instance.RemoveWaitEnterUnits();
            }
        }

        public int CountMergingGenUnit(int groupIndex)
        {
            int count = 0;
            if(BattleDefine.isUseMultiGenUnit){
                count = MultiGenUnitQueue.Instance.CountMergingGenUnit(groupIndex);
            }else{
                count = GenUnitQueue.Instance.CountMergingGenUnit(groupIndex);
            }
            
            return count;
        }

        public int GetFinalGroupAndLine(int groupIndex)
        {
            int finalLineId;
            return GetFinalGroupAndLine(groupIndex, out finalLineId);
        }

        public int GetFinalGroupAndLine(int groupIndex, out int finalLineId)
        {
            //最终刷兵的阵营
            //pve 需要刷在对面， pvp需要刷在自己这边
            // 敌人刷在自己这里， 自己刷在敌人那里
            int finalGroupIndex = 0;
            finalLineId = 0;
            if (battleProxy.IsPve() || battleProxy.IsSingleMode())
            {
                if (groupIndex == 1)
                {
                    finalGroupIndex = 1;
                    finalLineId = 2;
                }
                else if (groupIndex == 2)
                {
                    finalGroupIndex = 2;
                    finalLineId = 1;
                }
            }
            else
            {
                if (groupIndex == 1)
                {
                    finalGroupIndex = 2;
                    finalLineId = 1;
                }
                else if (groupIndex == 2)
                {
                    finalGroupIndex = 1;
                    finalLineId = 2;
                }
            }

            if (BattleDefine.canMonsterAttack)
            {
                if (groupIndex == 1)
                {
                    finalGroupIndex = 2;
                    finalLineId = 3;
                }
                else if (groupIndex == 2)
                {
                    finalGroupIndex = 1;
                    finalLineId = 8;
                }
            }

            return finalGroupIndex;
        }

        //获得刷兵的阵营
        public int GetMonsterLineId(int relGroupIndex, int targetGroupIndex)
        {
            if (targetGroupIndex == relGroupIndex)
            {
                if (relGroupIndex == 1)
                {
                    return 2;
                }
                else
                {
                    return 1;
                }
            }

            if (relGroupIndex == 1)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }

        public void CreateGuideOppositeUnit(CreateOppositeUnitFrameAction data)
        {
            this.CreatePvpGenUnit();
            this.pvpManualGenUnit.CreateGuideUnit(data);
        }

        public void CreateOppositeUnit(CreateOppositeUnitFrameAction data)
        {
            pvpManualGenUnit.CreateUnit(data);
            //生成后，才把正在召唤的生物数量-1
            battlePvpProxy.ReduceCreatingSummonNum(data.groupIndex, data.baseId);
        }

        public void CreateMainUIManualUnit(int order, int baseId, int initPosX, int initPosZ, int endPosX, int endPosZ)
        {
            this.CreatePvpGenUnit();
            this.mainUiManualGenUnit.CreateSpecUnit(order, baseId, initPosX, initPosZ, endPosX, endPosZ);
        }

        public void StartMainUIUnitMove()
        {
            this.mainUiManualGenUnit.StartMove();
        }

        //血量变化
        public void ChangeLife(int groupIndex, long value)
        {
            if (battleProxy.battleType == BattleDefine.BattleType.cooperate)
            {
                battlePvpProxy.CopChangeRampartLife(value);
                NotifyEvent("RefreshLife");
            }
            else
            {
                if (battlePvpProxy.IsMe(groupIndex))
                {
                    battlePvpProxy.ChangeSelfLife(value);
                }
                else
                {
                    battlePvpProxy.ChangeEnemyLife(value);
                }
                NotifyEvent("RefreshLife");
            }
        }

        //全局血量变化 用于影响波次全局血量
        public void ChangeMaxLife(int groupIndex, long value)
        {
            if (battleProxy.IsPvp() || battleProxy.IsSingleMode() || battleProxy.IsCooperate())
            {
                if (battlePvpProxy.IsMe(groupIndex))
                {
                    var selfMaxLife = battlePvpProxy.GetSelfMaxLife();
                    battlePvpProxy.SetSelfMaxLife(selfMaxLife + value);
                }
                else
                {
                    var enemyMaxLife = battlePvpProxy.GetEnemyMaxLife();
                    battlePvpProxy.SetEnemyMaxLife(enemyMaxLife + value);
                }
            }
        }

        //设置全局血量
        public void SetMaxLife(int groupIndex, int value)
        {
            if (battleProxy.IsPvp() || battleProxy.IsSingleMode() || battleProxy.IsCooperate())
            {
                if (battlePvpProxy.IsMe(groupIndex))
                {
                    battlePvpProxy.SetSelfMaxLife(value);
                }
                else
                {
                    battlePvpProxy.SetEnemyMaxLife(value);
                }
            }
        }
        #region 逻辑

        //PVP 时转换方向
        public BattleDefine.EnterDir PvpTransDir(BattleDefine.EnterDir dir)
        {
            if (dir == BattleDefine.EnterDir.up)
            {
                return BattleDefine.EnterDir.down;
            }
            else if (dir == BattleDefine.EnterDir.down)
            {
                return BattleDefine.EnterDir.up;
            }
            else if (dir == BattleDefine.EnterDir.left)
            {
                return BattleDefine.EnterDir.right;
            }
            else if (dir == BattleDefine.EnterDir.right)
            {
                return BattleDefine.EnterDir.left;
            }
            throw new Exception(string.Format("无法解析传入的Dir[{0}]", dir));
        }

        public BattleDefine.Dir PvpTransDir(BattleDefine.Dir dir)
        {
            if (dir == BattleDefine.Dir.up)
            {
                return BattleDefine.Dir.down;
            }
            else if (dir == BattleDefine.Dir.down)
            {
                return BattleDefine.Dir.up;
            }
            else if (dir == BattleDefine.Dir.left)
            {
                return BattleDefine.Dir.right;
            }
            else if (dir == BattleDefine.Dir.right)
            {
                return BattleDefine.Dir.left;
            }
            throw new Exception(string.Format("无法解析传入的Dir[{0}]", dir));
        }

        #endregion

        private void sureCallback()
        {
            //60991【新UI 】【关卡】战斗界面元素调整 权限问题先放着，单机战斗确定可以投降
            if (battleProxy.IsPvp())
            {
                battlePvpProxy.SetBattleResult(BattleDefine.BattleResult.lose);
            }
            else
            {
                Facade.GetCtrl<BattleOverCtrl>().ForceOverBattle();
            }
        }

        public void ShowBattleGiveUpView()
        {
            //60991【新UI 】【关卡】战斗界面元素调整 权限问题先放着，单机战斗确定可以投降
            { 
                NoticeConfirmData confirmData = new NoticeConfirmData();
                confirmData.type = ConfirmData.Style.Normal;
                confirmData.content = global::T.TI18N("是否确定要<color=#f55929>投降</color>？");
                confirmData.sureLabel = global::T.TI18N("确定"); 
                confirmData.cancelLabel = global::T.TI18N("取消");
                NoticeManager.Instance.RegisterConfirmSubmitAction(() =>
                {
                    sureCallback();
                });
                NoticeManager.Instance.ConfirmTips(confirmData);
            }
        }

        #region 暂停战斗
        public long pauseAllTime;
        public Dictionary<int, int> dicGatePauseNum = new Dictionary<int, int>();
        public int pauseAllNum = 0; 
        private long? lastPauseTime;
        //暂停战斗
        public void PauseBattle(bool pauseType)
        {
            if (Facade.GetCtrl<PlayerGuideCtrl>().IsInGuiding())
            {
                Facade.GetCtrl<BattleCtrl>().SetGuidePause(pauseType);
            }
            else if (BattleDefine.isSimulateBattle)
            {
                Facade.GetCtrl<BattleCtrl>().SetFramePause(pauseType);
            }
            else
            {
                AssertExUtils.IsTrue(false, "当前战斗不允许暂停");
            }
            
            Logic.BattleTimerManager.Instance.SetPause(pauseType);
            if (pauseType)
            {
                this.lastPauseTime = Logic.Utils.GetTimeInMillisecond();
                this.pauseAllNum++;
                int value;
                int count = this.dicGatePauseNum.TryGetValue(battlePvpProxy.settleGateId, out value) ? value : 0;
                this.dicGatePauseNum[battlePvpProxy.settleGateId] = count + 1;
            }
            else
            {
                if (this.lastPauseTime != null)
                {
                    var time = Logic.Utils.GetTimeInMillisecond() - this.lastPauseTime.Value;
                    this.pauseAllTime += time;
                    long value;
                    var gateTime = this.dicGatePauseTime.TryGetValue(battlePvpProxy.settleGateId, out value) ? value : 0;
                    this.dicGatePauseTime[battlePvpProxy.settleGateId] = gateTime + time;
                    this.lastPauseTime = null;
                }
            }
            CSSoundManager.Instance.SetPauseVolmeModel(pauseType);
        }

        private void OnPauseBattleCallback(bool pauseType)
        {
            if (pauseType)
            {
                StartNetworkFailureTimer();
            }
            else
            {
                CloseBattleNetworkFailureView();
            }
            Logic.BattleTimerManager.Instance.SetPause(pauseType);
        }

        private void ShowNetworkFailureView(System.Object args)
        {
            long nowTime = Logic.Utils.GetTimeInMillisecond();
            int timeDiff = 1000 * 3600;
            if (nowTime - this.startTime > timeDiff)
            {
                ShowNetworkFailureViewDirect();
            }
        }

        private void ShowNetworkFailureViewDirect()
        {
            PrintUtils.LogColor("BattlePvpCtrl.ShowNetworkFailureViewDirect");
            CloseBattleNetworkFailureView();
            if (battleNetworkFailureView == null)
            {
                battleNetworkFailureView = new BattleNetworkFailureView();
            }
            battleNetworkFailureView.Show(null);
            RemoveNetworkFailureTimer();
        }

        public void CloseBattleNetworkFailureView()
        {
            RemoveNetworkFailureTimer();
            if (battleNetworkFailureView != null)
            {
                battleNetworkFailureView.Destroy();
                battleNetworkFailureView = null;
            }
        }

        public void StartNetworkFailureTimer()
        {
            RemoveNetworkFailureTimer();
            startTime = Logic.Utils.GetTimeInMillisecond();
            networkFailureTimer = TimerManager.Instance.AddTimer(0, 1, ShowNetworkFailureView); // 秒定时器
        }

        public void RemoveNetworkFailureTimer()
        {
            if (networkFailureTimer != null)
            {
                TimerManager.Instance.RemoveTimer(networkFailureTimer);
                networkFailureTimer = null;
            }
        }

        public void SavePvpForceToNextRoundEvent(int eventId)
        {
            this.pvpForceToNextRoundEventId = eventId;
        }

        public void RemovePvpForceToNextRoundEvent()
        {
            if(pvpForceToNextRoundEventId != 0)
            {
                var evt = this.battleEntityProxy.GetEvent(pvpForceToNextRoundEventId);
                if(evt != null)
                {
                    evt.SetRemove(true);
                }
                this.pvpForceToNextRoundEventId = 0;
            }
        }

        public PvpManualGenUnit GetManualGenUnit()
        {
            return this.pvpManualGenUnit;
        }
        #endregion
    }
}
