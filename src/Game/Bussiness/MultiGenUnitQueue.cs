/*
 * Splits monster spawning into seven GenUnitQueue instances, one per lane id 1 to 7 at index lane
 * - 1, behind the shared Instance. Lifecycle calls (Initialize, ResetData, SetEnabled,
 * UpdateLogic, RemoveWaitEnterUnits) go to every queue. EnQueue and SetMinMergeCount go to the
 * lane's own queue. Merge counts, notice data, records and InitUnit are answered by the first
 * queue alone, and IsGenning reports true when any queue is generating.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Bussiness;

namespace Game.Bussiness
{
    //多路线，多队列方式发怪
    public class MultiGenUnitQueue : GenUnitBase
    {
        private List<GenUnitQueue> aryGenUnitQueue = new List<GenUnitQueue>();

        /// <summary>
        /// The shared instance has no gate or round, and each inner queue is built the same way.
        /// </summary>
        public static MultiGenUnitQueue Instance = new MultiGenUnitQueue(null, null);

        public MultiGenUnitQueue(GateElement gate, RoundElement roundInfo) : base(gate, roundInfo)
        {
            // Lane ids are 1-based, and ids above 7 have no queue.
            var maxLineCount = 7;
            for (int index = 1; index <= maxLineCount; index++)
            {
                aryGenUnitQueue.Add(new GenUnitQueue(null, null));
            }
        }

        public static void Create()
        {
        }

        public void Initialize()
        {
            foreach (var genUnitQueue in aryGenUnitQueue)
            {
                genUnitQueue.Initialize();
            }
        }

        public void ResetData()
        {
            foreach (var genUnitQueue in aryGenUnitQueue)
            {
                genUnitQueue.ResetData();
            }
        }

        public void SetEnabled(int groupIndex, bool flag)
        {
            foreach (var genUnitQueue in aryGenUnitQueue)
            {
                genUnitQueue.SetEnabled(groupIndex, flag);
            }
        }

        public void EnQueue(int groupIndex, GenUnitElement element, int lineId)
        {
            // Lane 0 is treated as lane 1; lane 7 maps to index 6, and lane 8 fails the assert.
            var realLineId = lineId == 0 ? 1 : lineId;
            AssertExUtils.IsTrue(realLineId <= aryGenUnitQueue.Count, "竟然没找到序号为[{0}]的发怪队列？", realLineId);
            var index = realLineId - 1;
            aryGenUnitQueue[index].EnQueue(groupIndex, element);
        }

        public void SetMinMergeCount(int lineId, int minMergeCount)
        {
            var realLineId = lineId == 0 ? 1 : lineId;
            AssertExUtils.IsTrue(realLineId <= aryGenUnitQueue.Count, "竟然没找到序号为[{0}]的发怪队列？", realLineId);
            var index = realLineId - 1;
            aryGenUnitQueue[index].SetMinMergeCount(minMergeCount);
        }

        public void UpdateLogic(int delta, bool isNewRound)
        {
            foreach (var genUnitQueue in aryGenUnitQueue)
            {
                genUnitQueue.UpdateLogic(delta, isNewRound);
            }
        }

        /// <summary>
        /// Only the first queue is queried.
        /// </summary>
        public int CountMergingGenUnit(int groupIndex)
        {
            AssertExUtils.IsTrue(aryGenUnitQueue.Count > 0, "竟然没找到第一个发怪队列？");
            return aryGenUnitQueue[0].CountMergingGenUnit(groupIndex);
        }

        public bool IsGenning()
        {
            bool isGenning = false;
            foreach (var genUnitQueue in aryGenUnitQueue)
            {
                if (genUnitQueue.isGenning)
                {
                    isGenning = true;
                    break;
                }
            }

            return isGenning;
        }

        public void RemoveWaitEnterUnits()
        {
            foreach (var genUnitQueue in aryGenUnitQueue)
            {
                genUnitQueue.RemoveWaitEnterUnits();
            }
        }

        public Dictionary<int, long> GetMonsterNoticeData()
        {
            AssertExUtils.IsTrue(aryGenUnitQueue.Count > 0, "竟然没找到第一个发怪队列？");
            return aryGenUnitQueue[0].dicMonsterNoticeData;
        }

        public void ClearMonsterNoticeData()
        {
            AssertExUtils.IsTrue(aryGenUnitQueue.Count > 0, "竟然没找到第一个发怪队列？");
            aryGenUnitQueue[0].dicMonsterNoticeData.Clear();
        }

        public void RemoveRecord(int entityId)
        {
            AssertExUtils.IsTrue(aryGenUnitQueue.Count > 0, "竟然没找到第一个发怪队列？");
            aryGenUnitQueue[0].RemoveRecord(entityId);
        }

        public bool IsRecordEmpty()
        {
            AssertExUtils.IsTrue(aryGenUnitQueue.Count > 0, "竟然没找到第一个发怪队列？");
            return aryGenUnitQueue[0].IsRecordEmpty();
        }

        public void InitUnit(BattleNpcEntity npcEntity, int grid)
        {
            AssertExUtils.IsTrue(aryGenUnitQueue.Count > 0, "竟然没找到第一个发怪队列？");
            aryGenUnitQueue[0].InitUnit(npcEntity, grid);
        }

        /// <summary>
        /// Uses the requested lane saved in tempRouteIndex, not the remapped routeIndex, so the
        /// death goes to the queue the unit was enqueued on. Unlike EnQueue, lane 0 is not mapped
        /// here.
        /// </summary>
        public void OnCarEntityDie(BattleNpcEntity dieEntity, bool isJumpingBehind = false)
        {
            var entityData = dieEntity.GetEntityData();
            var tempRouteIndex = entityData.tempRouteIndex;
            var index = tempRouteIndex - 1;
            aryGenUnitQueue[index].OnCarEntityDie(dieEntity, isJumpingBehind);
        }

        /// <summary>
        /// lineId is used directly as lineId - 1, with no mapping for 0 and no assert.
        /// </summary>
        public BattleBaseEntity GetCarHead(int lineId, int carId)
        {
            return aryGenUnitQueue[lineId - 1].GetCarHead(carId);
        }

        public List<BattleBaseEntity> GetCarriages(int lineId, int carId, int includeId = 0)
        {
            return aryGenUnitQueue[lineId - 1].GetCarriages(carId, includeId);
        }

        /// <summary>
        /// Finds the queue the same way as OnCarEntityDie, from tempRouteIndex - 1.
        /// </summary>
        public void AddWeelMars(BattleNpcEntity dieEntity)
        {
            var entityData = dieEntity.GetEntityData();
            var tempRouteIndex = entityData.tempRouteIndex;
            var index = tempRouteIndex - 1;
            aryGenUnitQueue[index].AddWeelMars(dieEntity);
        }
    }
}
