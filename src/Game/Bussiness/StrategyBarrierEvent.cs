/*
 * Barrier strategy for PVP. On awake it refreshes route lines and may set the strategy entity's
 * lasting time; OnCheckExecute refuses, so it never executes periodically. When destroyed during a
 * battle, it frees the barrier's grid, refreshes the owner's lines and flags living monsters whose
 * route crosses that grid to change line.
 */
using System.Collections.Generic;
using Game.BussinessData;

namespace Game.Bussiness
{
    /// <summary>
    /// pvp使用的策略--障碍物
    /// </summary>
    public class StrategyBarrierEvent : StrategyBase
    {
        public override void OnAwake()
        {
            // Route recalculation is skipped at logic frame 0.
            if (BattleDefine.logicFrame != 0)
            {
                battlePvpProxy.SetChangeLine(bindEntity.entityData.groupIndex);
            }
            //镰刀障碍物处理逻辑
            if (!string.IsNullOrEmpty(GetString("设置机关持续时间")))
            {
                // Any non-empty 设置机关持续时间 value makes the param entity's lasting time match
                // config.last_time.
                var DTEntiy = (BattleStrategyEntity)ConfigUtils.GetParamEntity(param, "entity");
                if (DTEntiy != null)
                {
                    DTEntiy.SetLastingTime(config.last_time);
                }
            }
        }

        protected override bool OnCheckExecute()
        {
            return false;
        }

        protected override void OnDestroy()
        {
            if (!battleProxy.isBattle)
            {
                return;
            }
            var groupIndex = bindEntity.entityData.groupIndex;
            // Only group 1 maps to 2; every other value maps to 1.
            var oppositeGroupIndex = groupIndex == 1 ? 2 : 1;
            battleLevelProxy.SetDicPvpCanMoveGrids(oppositeGroupIndex, bindEntity.curGrid, true);
            battleLevelProxy.SetDicPvpBoxGrids(bindEntity.curGrid, 0);
            battleLevelProxy.SetDicBarrierGrids(bindEntity.entityData.groupIndex, bindEntity.curGrid, 0);
            //修改路线
            battlePvpProxy.SetChangeLine(groupIndex);
            var monsterList = FindNpcEntityPool.Get();
            battleEntityProxy.GetMonsterListByGroupIndex(groupIndex, monsterList, BattleDefine.EntityGroup.ignore);
            // Route indexes 2..6 are checked for any group other than 2, and 9..13 for group 2. A
            // route is kept when its changed line contains the barrier grid.
            int start = 2;
            int end = 6;
            if (groupIndex == 2)
            {
                start = 9;
                end = 13;
            }
            HashSet<int> lineSet = new HashSet<int>();
            for (int i = start; i <= end; i++)
            {
                var lineIndex = battlePvpProxy.GetChangeLine(groupIndex, i);
                if (battleLevelProxy.LineExistGrid(lineIndex, bindEntity.curGrid))
                {
                    lineSet.Add(i);
                }
            }
            foreach (var entity in monsterList)
            {
                if (!entity.IsState(BattleDefine.EntityState.die))
                {
                    // Dead monsters and base id 90035 keep their route.
                    if (lineSet.Contains(entity.GetEntityData().tempRouteIndex) && entity.entityData.baseId != 90035)
                        entity.changeLine = true;
                }
            }
            FindNpcEntityPool.Release(monsterList);
        }
    }
}
