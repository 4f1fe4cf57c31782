/*
 * Queues teleports for part of a group's monsters, and raises an EnterSellOutMode event only when
 * the given group is the local PvP group. OnInitialize runs OnLuaReload to cache the AI controller
 * and the level, PvP and entity proxies, so those fields must be set before MonsterTeleportation
 * or UpdateLogic run. MonsterTeleportation keeps a group's non-boss monsters that are inside that
 * group's grid range and sorts them by the target_lately_dis priority. It then appends one
 * MonsterTeleportationElement to aryRunningEntity for each monster in the first half of that
 * sorted list.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;

namespace Game.Bussiness
{
    /// <summary>
    /// One queued teleport: the monster's entity id, a grid index picked from gridList and a delay
    /// picked from delayTimeList.
    /// </summary>
    class MonsterTeleportationElement
    {
        public int entityId;
        public int gridIndex;
        public int delayTime;
    }
    
    public class BattleFrameOpCtrl : Controller
    {
        private BattleAiCtrl battleAiCtrl;
        private BattleLevelProxy battleLevelProxy;
        private BattlePvpProxy battlePvpProxy;
        private BattleEntityProxy battleEntityProxy;
        
        /// <summary>
        /// Grows by one entry for each selected monster on every MonsterTeleportation call.
        /// </summary>
        private List<MonsterTeleportationElement> aryRunningEntity = new List<MonsterTeleportationElement>();
        
        public BattleFrameOpCtrl(Facade facade) : base(facade)
        {
        }

        public override void OnLuaReload()
        {
            battleAiCtrl = Facade.GetCtrl<BattleAiCtrl>();
            battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();
            battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }

        public override void ResetData()
        {
        }

        /// <summary>
        /// 执行怪物扎堆在一起
        /// </summary>
        public void EnterSellOutMode(int groupIndex, int timeInMills)
        {
            // This local is fetched fresh from the Facade and hides the cached field of the same
            // name; the time value is passed through unchanged.
            var battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            if (battlePvpProxy.groupIndex == groupIndex)
            {
                NotifyEvent("EnterSellOutMode", timeInMills);
            }
        }
        
        /// <summary>
        /// 将最近的一半非Boss怪物加入传送队列，随机分配目标格子和延迟
        /// </summary>
        public void MonsterTeleportation(int groupIndex)
        {
            var monsters = FindNpcEntityPool.Get();
            battleEntityProxy.GetMonsterListByGroupIndex(groupIndex, monsters);

            var entities = FindEntityPool.Get();
            
            foreach (var entity in monsters)
            {
                if (FindEntityUtils.IsNotBoss(entity) && battleLevelProxy.InGridRange(groupIndex, entity.curGrid))
                {
                    entities.Add(entity);
                }
            }
            
            // The pooled lists and the sort parameter borrowed in this method are all released
            // together at its end.
            var findEntityParam = FindEntityParamPool.Get();
            findEntityParam.targetPriorityType = BattleDefine.TargetPriorityType.target_lately_dis;
            entities = FindEntitySort.EntitySort(findEntityParam, entities);

            int[] delayTimeList = new int[] { 0, 200, 400, 600, 800, 1000 };
            int[] gridList = new int[] { 4, 5, 6, 7, 8, 9 };
            
            int halfLen = BattleUtils.DivideCeil(entities.Count, 2);
            for (int index = 0; index < halfLen; index++)
            {
                var entity = entities[index];
                // Adding 1 and then subtracting 1 leaves index % 6, so delays cycle 0, 200, 400,
                // 600, 800, 1000 and start again: index 7 gets delayTimeList[1] = 200.
                int delayTimeIndex = index % delayTimeList.Length + 1;
                int delayTime = delayTimeList[delayTimeIndex - 1];

                // Each monster draws its grid on its own, so two monsters can get the same target
                // grid.
                int gridIndex = gridList[BattleHelper.Random(0, gridList.Length - 1)];
                
                aryRunningEntity.Add(new MonsterTeleportationElement
                {
                    entityId = entity.entityData.id,
                    gridIndex = gridIndex,
                    delayTime = delayTime,
                });
            }
            
            FindEntityParamPool.Release(findEntityParam);
            FindNpcEntityPool.Release(monsters);
            FindEntityPool.Release(entities);
        }
        
        /// <summary>
        /// Each logic tick only asks the AI controller to run its check.
        /// </summary>
        public void UpdateLogic(int delta)
        {
            battleAiCtrl.NotifyCheck();
        }
    }
}
