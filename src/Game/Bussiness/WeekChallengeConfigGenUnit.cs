/*
 * Generates one week-challenge gate of enemy monsters, using the same timing, boss-on-lane-4 and
 * lane-history rules as SingleConfigGenUnit, plus a score on chosen units. Before queueing, it
 * reads a unit budget and a score for the gate from dicWeekChallengeGatePermillageDmgScore. It
 * gives that score to up to budget-many non-boss, non-summon units, favouring baseIds strictly
 * between 44000 and 44100 and filling the rest at random. CreateUnit copies each unit's score into
 * MonsterEntityData.weekChallengeScore and enqueues the unit.
 */
using System.Collections.Generic;
using Game.Logic;
using Game.BussinessData;

namespace Game.Bussiness
{
    public class WeekChallengeConfigGenUnit : GenUnitBase
    {
        /// <summary>
        /// A queued unit with its shuffle key and the score it will carry, where 0 means no score.
        /// </summary>
        private class WeekChallengeGenUnitElement
        {
            public int baseId;
            public int random;
            public int weekChallengeScore;
        }

        private bool isUpdate;
        /// <summary>
        /// Set once GateStart has been called for a gate that has no monsters.
        /// </summary>
        private bool isStartGate;

        public WeekChallengeConfigGenUnit(GateElement gate, RoundElement roundInfo) : base(gate, roundInfo)
        {
        }


        protected override void OnUpdate(int delta)
        {
            if (BattleDefine.isPauseGenUnit)
            {
                return;
            }
            // With monsterCount 0, the check above returns on every update (given a createCount of
            // 0 or more), so the normal start below is never reached and GateStart is called here,
            // once.
            if (gate.createCount >= gate.monsterCount)
            {
                if (gate.monsterCount == 0 && !isStartGate)
                {
                    GenUnitBase.battlePvpProxy.GateStart(gate.gateId, gate.settleGateId);
                    isStartGate = true;
                }

                return;
            }

            if (gate.isCreate)
            {
                gate.realTime += delta;
            }

            // The gate starts when the round has begun and its realTime reaches delayTime;
            // GateStart fires only on this transition.
            if (!gate.isCreate && roundInfo.isBegin && roundInfo.realTime >= gate.delayTime)
            {
                gate.isCreate = true;
                GenUnitBase.battlePvpProxy.GateStart(gate.gateId, gate.settleGateId);
            }

            if (!gate.isCreate)
            {
                return;
            }
            // Runs once per generator: the minimum merge count is set to monsterCount (keyed by
            // the first lane in multi-queue mode), and the gate is recorded as current.
            if (!isUpdate)
            {
                int lineId = gate.lineIds[0];
                if (BattleDefine.isUseMultiGenUnit)
                {
                    MultiGenUnitQueue.Instance.SetMinMergeCount(lineId,gate.monsterCount);
                }
                else
                {
                    GenUnitQueue.Instance.SetMinMergeCount(gate.monsterCount);
                }

                GenUnitBase.battlePvpProxy.curGateId = gate.gateId;
                isUpdate = true;
            }


            int[] lineIds = gate.lineIds;
            // Element 0 is how many units may carry the score and element 1 is the score. The gate
            // id must be present in the dictionary, and the budget is used up as units are scored.
            int advantageGridMaxNum = GenUnitBase.battleProxy.dicWeekChallengeGatePermillageDmgScore[gate.gateId][0];
            int weekchallengeScore = GenUnitBase.battleProxy.dicWeekChallengeGatePermillageDmgScore[gate.gateId][1];
            List<WeekChallengeGenUnitElement>
                lineGenerateList = new List<WeekChallengeGenUnitElement>(); //生成的怪物id列表
            List<int> scoreCandidateIndexes = new List<int>();
            int bossId = 0;
            for (int i = 0; i < gate.npcList.Length; i++)
            {
                int baseId = gate.npcList[i][0];
                Game.BussinessData.UnitInfo info =battleConfigProxy.Get_UnitData_data_unit_data(baseId);
                bool isBoss = info.unit_category_type == 4;
                // Bosses skip scoring entirely through the continue below, and summons (category
                // 3) are queued without a score.
                bool isSummon = info.unit_category_type == 3;
                if (isBoss)
                {
                    bossId = baseId;
                    continue;
                }

                int number = gate.npcList[i].Length > 1 ? gate.npcList[i][1] : 1;

                //召唤单位要在最上层
                int indexFix = 0;
                if (baseId == 92022 || baseId == 30002)
                {
                    indexFix = -10000;
                }

                for (int j = 1; j <= number; j++)
                {
                    var weekChallengeGenUnitElement = new WeekChallengeGenUnitElement()
                        { baseId = baseId, random = BattleHelper.Random(1, 10000) + indexFix, weekChallengeScore = 0 };
                    // While budget remains, units whose baseId lies strictly between 44000 and
                    // 44100 take the score at once. Other units only become candidates and record
                    // their list position. Once the budget reaches 0, later units are neither
                    // scored nor recorded.
                    if (!isSummon)
                    {
                        if (advantageGridMaxNum > 0)
                        {
                            if (baseId > 44000 && baseId < 44100)
                            {
                                weekChallengeGenUnitElement.weekChallengeScore = weekchallengeScore;
                                advantageGridMaxNum--;
                            }
                            else
                            {
                                scoreCandidateIndexes.Add(lineGenerateList.Count);
                            }
                        }
                    }
                    
                    lineGenerateList.Add(weekChallengeGenUnitElement);
                }
            }

            // Leftover budget goes to randomly chosen candidates, stopping when the candidates run
            // out. For example, with budget 3, a 44010 unit listed first and four other units: the
            // 44010 unit scores, the budget drops to 2, and two of the four shuffled candidates
            // score.
            if (advantageGridMaxNum > 0)
            {
                BattleHelper.Shuffle(scoreCandidateIndexes);
                for (int i = 1; i <= advantageGridMaxNum; i++)
                {
                    if (scoreCandidateIndexes.Count > i - 1)
                    {
                        var index = scoreCandidateIndexes[i - 1];
                        lineGenerateList[index].weekChallengeScore = weekchallengeScore;
                    }
                }
            }
           

            // Scores must be assigned before this sort, because scoreCandidateIndexes holds
            // pre-sort positions; the score then stays with each element as the list reorders.
            lineGenerateList.Sort(RandomSorter);
            
            int RandomSorter(WeekChallengeGenUnitElement e0, WeekChallengeGenUnitElement e1)
            {
                return AlgoUtils.SortLessThan(e0.random, e1.random);
            }

            // The boss is queued first on lane 4 without a score, and lane 4 becomes the most
            // recent lane in the history.
            if (bossId != 0)
            {
                //Boss直接从4路上走,并且暂时规定只能有这么一只
                CreateUnit(gate, 4, gate.startRound, gate.gateId, bossId, 1, 1, gate.monsterInterval);
                gate.createCount += 1;
                GenUnitBase.battlePvpProxy.lastLineId = 4;
            }

            //这边先把所有怪物全部判定好放到对应线上是因为要保证不能同时出现3条怪物的组合（因此需要最后一个元素线路id）
            foreach (WeekChallengeGenUnitElement genUnitElement in lineGenerateList)
            {
                int baseId = genUnitElement.baseId;
                List<int> ids = new List<int>();
                foreach (var id0 in lineIds)
                {
                    ids.Add(id0);
                }
                
                
                // With lastLineId 0 there is no history, so both slots take the first pick.
                // Otherwise a pick equal to either recent lane is rerolled; for example, with
                // lanes {2,3,5}, lastLineId 3, lastLineId2 5 and a pick of 5, the reroll gives 2,
                // leaving lastLineId 2 and lastLineId2 3.
                int lineId0 = ids[BattleHelper.Random(0, ids.Count-1)];
                int lastLineId = GenUnitBase.battlePvpProxy.lastLineId;
                int lastLineId2 = GenUnitBase.battlePvpProxy.lastLineId2;
                  
                if (lastLineId == 0 )
                {
                    GenUnitBase.battlePvpProxy.lastLineId = lineId0;
                    GenUnitBase.battlePvpProxy.lastLineId2 = lineId0;
                }
                else
                {
                    // Rerolls among the lanes that match neither of the last two. With two or
                    // fewer lanes idsRand can be empty, and then the first pick stands.
                    if (lastLineId == lineId0 || lastLineId2 == lineId0)
                    {
                        if (ids.Count >= 2)
                        {
                            List<int> idsRand = new List<int>();
                            for (int i = 0; i < ids.Count; i++)
                            {
                                if (ids[i] != lastLineId && ids[i] != lastLineId2)
                                {
                                    idsRand.Add(ids[i]);
                                }
                            }
                            if (idsRand.Count > 0)
                            {
                                int randIdx = BattleHelper.Random(0,idsRand.Count-1);
                                lineId0 = idsRand[randIdx];
                            }
                        }
                    }
                    GenUnitBase.battlePvpProxy.lastLineId2 = lastLineId;
                    GenUnitBase.battlePvpProxy.lastLineId = lineId0;
                }
                int lineId = lineId0;

                int groupIndex = 1; //目前直接就一组
                int index = 1;
                // Offset 1 is right, 2 is mid and any other value is left, and each unit's score
                // is passed through to CreateUnit.
                int offsetIndex = BattleHelper.Random(1, 3);

                CreateUnit(gate, lineId, gate.startRound, gate.gateId, baseId, groupIndex, index, gate.monsterInterval, offsetIndex, genUnitElement.weekChallengeScore);
                gate.createCount += 1;
            }

            lineGenerateList.Clear();
            lineGenerateList = null;
        }

        /// <summary>
        /// Builds enemy MonsterEntityData with weekChallengeScore set, then queues only the data,
        /// the route and the start height; the entity itself is not created here.
        /// </summary>
        private void CreateUnit(GateElement gate, int lineId, int round, int gateId, int baseId, int groupIndex,
            int index, int interval, int offsetIndex = 0, int weekChallengeScore = 0)
        {
            UnitInfo synthesisData = battleConfigProxy.Get_UnitData_data_unit_data(baseId);
            bool isBoss = synthesisData.unit_category_type == 4;
            int nodeIndex = 1;
            MonsterEntityData entityData = new MonsterEntityData();
            entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            entityData.baseId = baseId;
            entityData.rotateSpeed = synthesisData.rotate_speed;
            entityData.group = BattleDefine.EntityGroup.enemy;
            entityData.round = round;
            entityData.gateId = gateId;
            entityData.entityType = BattleDefine.EntityType.monster;
            entityData.isFly = synthesisData.walk_type == 1;
            entityData.config = synthesisData;
            entityData.lineNodeIndex = nodeIndex;
            // A factor of 0 means unset and becomes 1; for example, phyFactor 0 gives 1f.
            entityData.phyFactor = gate.phyFactor == 0 ? 1f : gate.phyFactor;
            entityData.isMissionMonster = true;
            entityData.hpFactor = gate.hpFactor == 0 ? 1f : gate.hpFactor;
            entityData.weekChallengeScore = weekChallengeScore;
            entityData.roundIndex = GenUnitIndexCreator.Instance.InfalteRoundIndex(groupIndex, round);
            // Bosses take no offset and clear the monster enter effect, and a caller that omits
            // offsetIndex gets left.
            if (isBoss)
            {
                entityData.offsetDir = BattleDefine.GridOffsetDir.none;
                MapEffect.Instance.CleanMosterEnterEffect();
            }
            else if (offsetIndex == 1)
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

            // The shared monster level is raised if this gate is higher, but the unit keeps the
            // gate's own attrCalLev.
            if (gate.attrCalLev > GenUnitBase.battlePvpProxy.monsterLev)
            {
                GenUnitBase.battlePvpProxy.SetMonsterLevel(gate.attrCalLev);
            }

            entityData.attrCalLev = gate.attrCalLev;
            entityData.lev = entityData.attrCalLev;
            entityData.groupIndex = groupIndex;
            // The unit walks the route returned by GetChangeLine, while tempRouteIndex and the
            // multi-queue key below keep the lane picked in OnUpdate.
            entityData.routeIndex = GenUnitBase.battlePvpProxy.GetChangeLine(groupIndex, lineId);
            entityData.tempRouteIndex = lineId;

            RouteElement line = battleLevelProxy.GetLine(entityData.routeIndex);
            // The spawn grid is route node 1, so the route needs at least two nodes.
            int grid = line.nodes[nodeIndex].grid;
            int posY = BattleDefine.offsetY;

            var entityStructure = new GenUnitEntityStructure();
            entityStructure.entityData = entityData;
            entityStructure.line = line;
            entityStructure.posY = posY;
            bool isBlink = false;
            bool isRangeClose = false;
            // These two baseIds get a zero wait interval in the queue.
            if (baseId == 92022 || baseId == 30002)
            {
                interval = 0;
            }
            GenUnitElement genUnitElement = new GenUnitElement(entityStructure, interval, 0, grid, isBlink, 
                index, isRangeClose,round);
            if (BattleDefine.isUseMultiGenUnit)
            {
                MultiGenUnitQueue.Instance.EnQueue(entityData.groupIndex, genUnitElement,lineId);
            }
            else
            {
                GenUnitQueue.Instance.EnQueue(entityData.groupIndex, genUnitElement);     
            }
        }
    }
}
