/*
 * Spawns the monsters of one guild challenge gate. Each OnUpdate tick waits for the round to reach
 * the gate's delay and starts the gate on battlePvpProxy. It then expands the gate's npcList into
 * single units, shuffles them and picks a lane for each. CreateUnit builds each unit's
 * MonsterEntityData and enqueues it on GenUnitQueue or on the per-lane MultiGenUnitQueue, as
 * BattleDefine.isUseMultiGenUnit selects. The only stop is createCount: once it reaches
 * monsterCount, every later tick returns early. Lane history is shared with other spawners through
 * battlePvpProxy.lastLineId and lastLineId2.
 */
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    public class GuildChallengeConfigGenUnit : GenUnitBase
    {
        /// <summary>
        /// Set once the queue's minimum merge count and the proxy's current gate have been recorded
        /// for this gate.
        /// </summary>
        private bool isUpdate;
        /// <summary>
        /// Guards the single GateStart call made for a gate configured with no monsters.
        /// </summary>
        private bool isStartGate;

        public GuildChallengeConfigGenUnit(GateElement gate, RoundElement roundInfo) : base(gate, roundInfo)
        {
        }

        protected override void OnUpdate(int delta)
        {
            if (BattleDefine.isPauseGenUnit) return;

            // Reached after spawning finishes and also at once when monsterCount is 0; an empty
            // gate is still started exactly once through GateStart.
            if (gate.createCount >= gate.monsterCount)
            {
                if (gate.monsterCount == 0 && !isStartGate)
                {
                    battlePvpProxy.GateStart(gate.gateId, gate.settleGateId);
                    isStartGate = true;
                }

                return;
            }

            if (gate.isCreate)
                gate.realTime += delta;

            // The gate starts on the first tick its round has begun and the round's elapsed time
            // reaches the gate delay. Because the increment above runs first, gate.realTime only
            // starts growing on the following tick.
            if (!gate.isCreate && roundInfo.isBegin && roundInfo.realTime >= gate.delayTime)
            {
                gate.isCreate = true;
                battlePvpProxy.GateStart(gate.gateId, gate.settleGateId);
            }

            if (!gate.isCreate) return;

            // With multi-lane queues the merge count is set only on the queue of the gate's first
            // lane.
            if (!isUpdate)
            {
                var lineId = gate.lineIds[0];
                if (BattleDefine.isUseMultiGenUnit)
                {
                    MultiGenUnitQueue.Instance.SetMinMergeCount(lineId, gate.monsterCount);
                }
                else
                {
                    GenUnitQueue.Instance.SetMinMergeCount(gate.monsterCount);
                }

                battlePvpProxy.curGateId = gate.gateId;
                isUpdate = true;
            }

            int[] pathline = gate.lineIds;
            List<GuildChallengeGenUnitElement> sortList = new List<GuildChallengeGenUnitElement>();
            var driveNpcId = 0;
            // Each npcList entry is [baseId] or [baseId, count], and a missing count means one
            // unit. A unit of category type 4 is set aside as the drive unit instead of being
            // expanded; if several entries have that type, the last one wins.
            foreach (int[] npc in gate.npcList)
            {
                var unit_categoty_type =
                    battleConfigProxy.Get_UnitData_data_unit_data(npc[0]).unit_category_type;
                if (unit_categoty_type == 4)
                {
                    driveNpcId = npc[0];
                    continue;
                }

                int npcCount = npc.Length > 1 ? npc[1] : 1;

                // These two base ids get keys shifted down by 10000, below the range rolled for
                // other units, so the sort groups them at one end instead of mixing them in.
                var renderOffset = 0;
                if (npc[0] == 92022 || npc[0] == 30002)
                {
                    renderOffset = -10000;
                }

                for (int i = 1; i <= npcCount; i++)
                    sortList.Add(new GuildChallengeGenUnitElement()
                    {
                        baseId = npc[0],
                        random = BattleHelper.Random(1, 10000) + renderOffset
                    });
            }

            //乱序处理
            sortList.Sort(RandomSorter);
            int RandomSorter(GuildChallengeGenUnitElement ai, GuildChallengeGenUnitElement ar)
                => AlgoUtils.SortLessThan(ai.random, ar.random);

            // The drive unit is queued before the others, always on lane 4, and lane 4 becomes the
            // last lane used, so the first normal unit treats it as recent.
            if (driveNpcId != 0)
            {
                CreateUnit(gate, 4, gate.startRound, gate.gateId, driveNpcId, 1, 1, gate.monsterInterval);
                gate.createCount += 1;
                battlePvpProxy.lastLineId = 4;
            }

            for (var i = 0; i < sortList.Count; i++)
            {
                var element = sortList[i];
                int baseId = element.baseId;
                List<int> totalPath = new List<int>();
                for (int i1 = 0; i1 < pathline.Length; i1++)
                    totalPath.Add(pathline[i1]);

                //每次随机路线
                var path = totalPath[BattleHelper.Random(0, totalPath.Count - 1)];
                var lastLine = battlePvpProxy.lastLineId;
                var lastLine2 = battlePvpProxy.lastLineId2;
                // A lastLineId of 0 means there is no lane history yet, so both history slots take
                // the rolled lane.
                if (lastLine == 0)
                {
                    battlePvpProxy.lastLineId = path;
                    battlePvpProxy.lastLineId2 = path;
                }
                else
                {
                    // A roll that matches either of the two most recent lanes is replaced by a
                    // random pick from the lanes not among them. For example, with lanes [1,2,3],
                    // last 1 and last2 2, a roll of 2 filters to [3], so path becomes 3 and the
                    // history shifts to last 3, last2 1.
                    if (lastLine == path || lastLine2 == path)
                    {
                        // With exactly two lanes, both can be the recent ones. The filtered list
                        // would then be empty, and the rolled lane is kept.
                        if (totalPath.Count >= 2)
                        {
                            List<int> tempTotalPath = new List<int>();
                            for (var j = 0; j < totalPath.Count; j++)
                            {
                                if (totalPath[j] != lastLine && totalPath[j] != lastLine2)
                                {
                                    tempTotalPath.Add(totalPath[j]);
                                }
                            }

                            if (tempTotalPath.Count > 0)
                            {
                                var randomLine = BattleHelper.Random(0, tempTotalPath.Count - 1);
                                path = tempTotalPath[randomLine];
                            }
                        }
                    }

                    battlePvpProxy.lastLineId2 = lastLine;
                    battlePvpProxy.lastLineId = path;
                }

                var lineId = path;


                int groupIndex = 1;
                // This roll picks the unit's sideways offset in CreateUnit: 1 is right, 2 is mid
                // and anything else is left.
                int offset = BattleHelper.Random(1, 3);
                CreateUnit(gate, lineId, gate.startRound, gate.gateId, baseId, groupIndex, 1, gate.monsterInterval,
                    offset);
                gate.createCount += 1;
            }
            sortList.Clear();
        }

        /// <summary>
        /// Builds one monster's entity data and a GenUnitElement for the given lane and enqueues
        /// it; the entity itself is not created here.
        /// </summary>
        private void CreateUnit(GateElement gate, int lineId,
            int round, int gateId, int baseId, int groupIndex, int index, int interval, int offsetIndex = 0)
        {
            var baseInfo = battleConfigProxy.Get_UnitData_data_unit_data(baseId);
            bool isDirve = baseInfo.unit_category_type == 4;
            int entityIndex = 1;
            MonsterEntityData data = new MonsterEntityData();

            var entityId = battleEntityProxy.GetEntityUniqueId(groupIndex);
            data.id = entityId;
            data.baseId = baseId;
            data.rotateSpeed = baseInfo.rotate_speed;
            data.group = BattleDefine.EntityGroup.enemy;
            data.round = round;
            data.gateId = gateId;
            data.entityType = BattleDefine.EntityType.monster;
            data.isFly = baseInfo.walk_type == 1;
            data.config = baseInfo;
            data.lineNodeIndex = entityIndex;
            // A factor of 0 in the gate config means unscaled, so it becomes 1.
            data.hpFactor = gate.hpFactor == 0 ? 1 : gate.hpFactor;
            data.phyFactor = gate.phyFactor == 0 ? 1 : gate.phyFactor;
            data.isMissionMonster = true;

            // When IsSingleGuildChallenge holds and a boss level config exists, both factors are
            // scaled by per-mille fixes. For example, phyFactor 2 with atk_fix 1500 gives
            // 2*1500/1000 = 3.
            if (battleProxy.IsSingleGuildChallenge() && battleGuildChallengeCtrl.bossLevelConfig != null)
            {
                data.phyFactor = IntMath.Divide((long)(data.phyFactor * battleGuildChallengeCtrl.bossLevelConfig.atk_fix), 1000);
                data.hpFactor = IntMath.Divide((long)(data.hpFactor * battleGuildChallengeCtrl.bossLevelConfig.hp_fix), 1000);
            }

            data.roundIndex = GenUnitIndexCreator.Instance.InfalteRoundIndex(groupIndex, round);
            // A drive unit travels with no side offset and clears the monster enter effect from
            // the map.
            if (isDirve)
            {
                data.offsetDir = BattleDefine.GridOffsetDir.none;
                MapEffect.Instance.CleanMosterEnterEffect();
            }
            else if (offsetIndex == 1)
            {
                data.offsetDir = BattleDefine.GridOffsetDir.right;
            }
            else if (offsetIndex == 2)
            {
                data.offsetDir = BattleDefine.GridOffsetDir.mid;
            }
            else
            {
                data.offsetDir = BattleDefine.GridOffsetDir.left;
            }

            // Raises battlePvpProxy's monster level when this gate's level is higher; this path
            // never lowers it.
            if (gate.attrCalLev > battlePvpProxy.monsterLev)
            {
                battlePvpProxy.SetMonsterLevel(gate.attrCalLev);
            }

            data.attrCalLev = gate.attrCalLev;
            data.lev = data.attrCalLev;

            data.groupIndex = groupIndex;
            // routeIndex is the lane after GetChangeLine's remapping and selects the route
            // geometry, while tempRouteIndex keeps the requested lane. MultiGenUnitQueue uses
            // tempRouteIndex to find the queue of a dying car unit.
            var routeIndex = battlePvpProxy.GetChangeLine(groupIndex, lineId);
            data.routeIndex = routeIndex;
            data.tempRouteIndex = lineId;
            var line = battleLevelProxy.GetLine(data.routeIndex);
            // The spawn grid is node 1 of the route, matching lineNodeIndex.
            int grid = line.nodes[entityIndex].grid;
            var posY = BattleDefine.offsetY;
            GenUnitEntityStructure s = new GenUnitEntityStructure();
            s.entityData = data;
            s.line = line;
            s.posY = posY;
            var customMoveSpeed = false;
            var belongToRoundUnit = false;

            ///The default monster does not need to interval
            if (baseId == 92022 || baseId == 30002)
            {
                interval = 0;
            }

            var element = new GenUnitElement(s,
                interval, 0, grid, customMoveSpeed, index, belongToRoundUnit, round);
            if (BattleDefine.isUseMultiGenUnit)
            {
                // Multi-lane queues are keyed by the requested lane, not by the remapped
                // routeIndex.
                MultiGenUnitQueue.Instance.EnQueue(data.groupIndex, element, lineId);
                return;
            }
            else
            {
                GenUnitQueue.Instance.EnQueue(data.groupIndex, element);
            }
        }

        /// <summary>
        /// Pairs a unit's baseId with its random sort key for the shuffle.
        /// </summary>
        private class GuildChallengeGenUnitElement
        {
            public int baseId;
            public int random;
        }
    }
}
