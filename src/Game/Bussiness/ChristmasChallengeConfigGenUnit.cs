using System;
using Game.BussinessData;

namespace Game.Bussiness
{
    public class ChristmasChallengeConfigGenUnit : GenUnitBase
    {
        /// <summary>
        /// One pending monster: its unit base id and the random key that orders the spawn list.
        /// </summary>
        private class MonsterData
        {
            public int baseId;

            /// <summary>
            /// Sort key; lower values spawn earlier (see Sorter).
            /// </summary>
            public int random;
        }

        /// <summary>
        /// Set on the first update after the gate starts creating, so the queue merge count and
        /// curGateId are set only once.
        /// </summary>
        private bool isUpdate;
        /// <summary>
        /// Guards the GateStart call for a gate with no monsters so that call happens only once.
        /// </summary>
        private bool isStartGate;

        public ChristmasChallengeConfigGenUnit(GateElement gate, RoundElement roundInfo)
            : base(gate, roundInfo)
        {

        }

        protected override void OnUpdate(int delta)
        {
            if (BattleDefine.isPauseGenUnit)
            {
                return;
            }
            // Once createCount reaches monsterCount this gate generates nothing more, and every
            // later update returns here.
            if (gate.createCount >= gate.monsterCount)
            {
                // A gate with zero monsters never reaches the creation branch below, so it is
                // started here instead.
                if (gate.monsterCount == 0 && !isStartGate)
                {
                    battlePvpProxy.GateStart(gate.gateId, gate.settleGateId);
                    isStartGate = true;
                }

                return;
            }
            if (gate.isCreate)
            {
                gate.realTime = gate.realTime + delta;
            }
            // The gate starts creating only after its round has begun and the round's elapsed time
            // reaches the gate's delay.
            if (!gate.isCreate && roundInfo.isBegin && roundInfo.realTime >= gate.delayTime)
            {
                gate.isCreate = true;
                battlePvpProxy.GateStart(gate.gateId, gate.settleGateId);
            }
            if (!gate.isCreate)
            {
                return;
            }
            // When per-line queues are in use, only the first line's queue gets the minimum merge
            // count.
            if (!isUpdate)
            {
                var line = gate.lineIds[0];
                if(BattleDefine.isUseMultiGenUnit)
                {
                    MultiGenUnitQueue.Instance.SetMinMergeCount(line, gate.monsterCount);
                }
                else
                {
                    GenUnitQueue.Instance.SetMinMergeCount(gate.monsterCount);
                }
                
                battlePvpProxy.curGateId = gate.gateId;
                isUpdate = true;
            }
            var lineIds = gate.lineIds;
            var list = new System.Collections.Generic.List<MonsterData>();
            var lastBossId = 0;
            // Each npcList entry is [baseId] or [baseId, count], and a missing count means one
            // monster. Category-4 units are not added to the list; only the last such id seen is
            // kept and spawned separately.
            for (var i = 0; i < gate.npcList.Length; i++)
            {
                var array = gate.npcList[i];
                var cfg = battleConfigProxy.Get_UnitData_data_unit_data(array[0]);
                if(cfg.unit_category_type == 4)
                {
                    lastBossId = array[0];
                }
                else
                {
                    var count = ((array.Length > 1) ? array[1] : 1);
                    var weight = 0;
                    // These two base ids get a -10000 offset, so their keys fall at or below zero
                    // while every other key is at least one, and after sorting they come first.
                    // CreateUnit also gives them a zero interval.
                    if (array[0] == 92022 || array[0] == 30002)
                    {
                        weight = -10000;
                    }
                    for (var j = 0; j < count; j++)
                    {
                        list.Add(new MonsterData()
                        {
                            baseId = array[0],
                            random = (BattleHelper.Random(1, 10000) + weight)//给指定怪物一个权重，让他在出怪顺序更靠左
                        });
                    }
                }
            }

            // Sorting ascending by key shuffles the ordinary monsters and keeps the offset ones in
            // front.
            list.Sort(Sorter);

            if (lastBossId > 0)
            {
                CreateUnit(gate, 4, gate.startRound, gate.gateId, lastBossId,
                    1, 1, gate.monsterInterval, 0);
                gate.createCount = (gate.createCount + 1);
                battlePvpProxy.lastLineId = 4;
            }
            // availableLane is rebuilt from gate.lineIds for every monster.
            var availableLane = new System.Collections.Generic.List<int>();
            foreach (var ele in list)
            {
                var baseId = ele.baseId;
                availableLane.Clear();

                for (var i = 0; i < lineIds.Length; i++)
                {
                    availableLane.Add(lineIds[i]);
                }

                // The random value is used as a 1-based position, hence the -1.
                var toLane = availableLane[BattleHelper.Random(1, availableLane.Count) - 1];
                var lastLane = battlePvpProxy.lastLineId;
                var lastLane2 = battlePvpProxy.lastLineId2;
                // A lastLineId of 0 means no lane has been used yet, so both history slots take
                // this pick.
                if (lastLane == 0)
                {
                    battlePvpProxy.lastLineId = toLane;
                    battlePvpProxy.lastLineId2 = toLane;
                }
                else
                {
                    // If the pick repeats one of the last two lanes and there are other lanes, it
                    // is redrawn from the lanes outside that history. Example: lines [1,2,3],
                    // lastLineId 1, lastLineId2 2, pick 2: only 3 remains, so toLane becomes 3 and
                    // the history becomes 3 then 1. If every lane is in the history, the original
                    // pick stays.
                    if (lastLane == toLane || lastLane2 == toLane)
                    {
                        if (availableLane.Count >= 2)
                        {
                            var excludeLane = new System.Collections.Generic.List<int>();
                            for (var i = 0; i < availableLane.Count; i++)
                            {
                                if (availableLane[i] != lastLane 
                                    && availableLane[i] != lastLane2
                                    )
                                {
                                    excludeLane.Add(availableLane[i]);
                                }
                            }

                            if (excludeLane.Count > 0)
                            {
                                var index = BattleHelper.Random(1, excludeLane.Count);
                                toLane = excludeLane[index - 1];
                            }

                        }
                    }
                    // Shifts the history: the previous last lane becomes the second-to-last.
                    battlePvpProxy.lastLineId2 = lastLane;
                    battlePvpProxy.lastLineId = toLane;
                }

                var lineId = toLane ;
                var groupIndex = 1;
                // Offset 1, 2 or 3 becomes right, mid or left in CreateUnit.
                var offsetIndex = BattleHelper.Random(1,3);
                CreateUnit(gate, lineId, gate.startRound, gate.gateId, baseId, groupIndex, 1, gate.monsterInterval,
                    offsetIndex);
                gate.createCount = (gate.createCount + 1);
            }
        }

        /// <summary>
        /// Orders MonsterData ascending by random key for List.Sort.
        /// </summary>
        private int Sorter(MonsterData y, MonsterData z)
        {
            return y.random.CompareTo(z.random);
        }

        /// <summary>
        /// Builds the MonsterEntityData for one monster and enqueues it with its spawn interval;
        /// the unit enters the world later from the queue.
        /// </summary>
        private void CreateUnit(GateElement gate, int lineId, int round, int gateId, int baseId, int groupIndex,
            int index, int interval, int offsetIndex = 0, int weekChallengeScore = 0)
        {
            var unitConfig = battleConfigProxy.Get_UnitData_data_unit_data(baseId);
            // Category-4 units are placed without a grid offset and clear the monster-enter
            // effect.
            var isElite = (unitConfig.unit_category_type == 4);
            var nodeIndex = 1;
            var entityData = new MonsterEntityData();
            entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            entityData.baseId = baseId;
            entityData.rotateSpeed = new System.Nullable<int>(unitConfig.rotate_speed);
            entityData.group = BattleDefine.EntityGroup.enemy;
            entityData.round = round;
            entityData.gateId = gateId;
            entityData.entityType = BattleDefine.EntityType.monster;
            entityData.isFly = (unitConfig.walk_type == 1);
            entityData.config = unitConfig;
            entityData.lineNodeIndex = nodeIndex;
            // A gate factor of 0 means no scaling and becomes 1; hpFactor is handled the same way.
            entityData.phyFactor = ((gate.phyFactor == 0f) ? 1f : gate.phyFactor);
            entityData.isMissionMonster = true;
            entityData.hpFactor = ((gate.hpFactor == 0f) ? 1f : gate.hpFactor);
            entityData.weekChallengeScore = weekChallengeScore;
            entityData.roundIndex = GenUnitIndexCreator.Instance.InfalteRoundIndex(groupIndex, round);
            if (isElite)
            {
                entityData.offsetDir = BattleDefine.GridOffsetDir.none;
                MapEffect.Instance.CleanMosterEnterEffect();
            }
            else
            {
                // 1 is right and 2 is mid; 0, 3 or any other value falls through to left.
                if (offsetIndex == 1)
                {
                    entityData.offsetDir = BattleDefine.GridOffsetDir.right;
                    
                }
                else if (offsetIndex == 2)
                {
                    entityData.offsetDir = BattleDefine.GridOffsetDir.mid;
                }
                else
                {
                    entityData.offsetDir = BattleDefine.GridOffsetDir.left;
                }
            }
            // The shared monster level only rises, and only when this gate's attrCalLev is higher.
            if (gate.attrCalLev > battlePvpProxy.monsterLev)
            {
                battlePvpProxy.SetMonsterLevel(gate.attrCalLev);
            }
            entityData.attrCalLev = gate.attrCalLev;
            entityData.lev = entityData.attrCalLev;
            entityData.groupIndex = groupIndex;
            // GetChangeLine may give a different route from the requested lane; tempRouteIndex
            // keeps the requested lane.
            entityData.routeIndex = battlePvpProxy.GetChangeLine(groupIndex, lineId);

            entityData.tempRouteIndex = lineId;
            var line = battleLevelProxy.GetLine(entityData.routeIndex);
            // Units start at route node index 1.
            var entityGrid = line.nodes[nodeIndex].grid;
            var posY = BattleDefine.offsetY;
            var structure = new GenUnitEntityStructure();
            structure.entityData = entityData;
            structure.line = line;
            structure.posY = posY;

            var speedUp = false;
            var isHardLane = false;
            // The two front-loaded ids spawn with no interval.
            if (baseId == 92022 || baseId == 30002)
            {
                interval = 0;
            }
            var element = new GenUnitElement(structure, interval, 0, entityGrid, speedUp, index, isHardLane, round);
            // With per-line queues the unit goes to its lane's queue; otherwise it goes to the
            // single shared queue.
            if(BattleDefine.isUseMultiGenUnit)
            {
                MultiGenUnitQueue.Instance.EnQueue((entityData).groupIndex, element,lineId);
            }
            else
            {
                GenUnitQueue.Instance.EnQueue((entityData).groupIndex, element);
            }   
        }
    }
}
