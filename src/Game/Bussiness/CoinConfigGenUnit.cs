/*
 * Spawns a gold-dungeon gate as convoys. For every npcList entry and every gate line, it queues a
 * head unit followed by that carriage's units from carriage_npc_list, all sharing one computed
 * carId. OnUpdate starts the gate once its delay has passed after the round begins, shows the
 * rampart one second early for gate 1, and sets the queue merge counts once. It then builds the
 * whole unit list in one pass and hands each element to CreateUnit. CreateUnit copies the car data
 * (head flag, position, gold fields) onto MonsterEntityData and enqueues it on GenUnitQueue or
 * MultiGenUnitQueue.
 */
using Game.BussinessData;
using Game.Logic;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class CoinConfigGenUnit : GenUnitBase
    {
        /// <summary>
        /// One unit of a convoy, held here before it becomes MonsterEntityData.
        /// </summary>
        private class CoinGenUnitElement
        {
            public int baseId;

            public int lineId;

            /// <summary>
            /// Spawn interval passed on to GenUnitElement.
            /// </summary>
            public int midInterval;

            /// <summary>
            /// Shared by the head and its carriage units on the same line, which ties them together
            /// as one car.
            /// </summary>
            public int carId;

            ///是否是车头
            public bool isCarHead;

            /// <summary>
            /// Copied to goldBaseId; only carriage units set it, so heads leave it at 0.
            /// </summary>
            public int monsterId;

            /// <summary>
            /// Copied to goldCount; only carriage units set it.
            /// </summary>
            public int midCount;

            public bool isSpeedUpTogether;

            /// <summary>
            /// 0 for the head and a 1-based position for each carriage unit behind it.
            /// </summary>
            public int carPreIndex;
        }

        private bool isUpdate;

        /// <summary>
        /// One of these sound ids is played at random for each car that is started.
        /// </summary>
        private int[] aryCarStartSoundId = new int[3] { 300008, 300009, 300010 };

        public CoinConfigGenUnit(GateElement gate, RoundElement roundInfo) : base(gate, roundInfo)
        {
            isUpdate = false;
        }

        protected override void OnUpdate(int delta)
        {
            if (BattleDefine.isPauseGenUnit)
            {
                return;
            }

            if (gate.createCount >= gate.monsterCount)
            {
                return;
            }

            if (gate.isCreate)
            {
                gate.realTime += delta;
            }

            if (!gate.isCreate)
            {
                if (roundInfo.isBegin == true)
                {
                    if(roundInfo.realTime >= gate.delayTime)
                    {
                        gate.isCreate = true;
                        battlePvpProxy.GateStart(gate.gateId, gate.settleGateId);
                    }
                }
            }
            
            // For gate 1 the rampart appears once the round's time passes one second before the
            // gate's delay. This check does not look at isBegin or isCreate.
            if (!gate.isShowLine)
            {
                if(roundInfo.realTime > gate.delayTime - 1000)
                {
                    if (gate.gateId == 1)
                    {
                        battleEnterCtrl.ShowRampart();
                    }
                    gate.isShowLine = true;
                }
            }

            if (!gate.isCreate)
            {
                return;
            }

            if (!isUpdate)
            {
                if(BattleDefine.isUseMultiGenUnit)
                {
                    // When per-line queues are in use, every line of the gate gets the minimum
                    // merge count.
                    foreach (var lineId in gate.lineIds)
                    {
                        MultiGenUnitQueue.Instance.SetMinMergeCount(lineId, gate.monsterCount);
                    }
                }
                else
                {
                    GenUnitQueue.Instance.SetMinMergeCount(gate.monsterCount);
                }                

                battlePvpProxy.curGateId = gate.gateId;
                isUpdate = true;
            }

            var lineIds = gate.lineIds;
            var isTwoLine = lineIds.Length > 1;
            var unitList = new List<CoinGenUnitElement>();
            // Set when an entry's base id is 62003 and never reset during the pass, so that entry
            // and every later entry are flagged isSpeedUpTogether.
            bool haveKingForce = false;
            for (var carriage_id = 1; carriage_id <= gate.npcList.Length; carriage_id++)
            {
                var nodeTag = carriage_id;
                var array = gate.npcList[carriage_id - 1];
                if(array[0] == 62003)
                {
                    haveKingForce = true;
                }

                // Each npcList entry produces one car per line.
                for (var lineCount = 1; lineCount <= lineIds.Length; lineCount++)
                {
                    var lineId = lineIds[lineCount -1];
                    var carId = gate.gateId * 100000 + carriage_id * 100 + lineCount;

                    int interval = gate.monsterInterval;
                    if (isTwoLine && lineCount > 1)
                    {
                        interval = 600 * (lineCount - 1);
                    }

                    CoinGenUnitElement element = new CoinGenUnitElement()
                    {
                        baseId = array[0],
                        lineId = lineId,
                        midInterval = interval,
                        carId = carId,
                        isCarHead = true,
                        isSpeedUpTogether = haveKingForce,
                        carPreIndex = 0,
                    }; ;

                    unitList.Add(element);

                    // Each carriage_npc_list key is read as [baseId, monsterId, count], and its
                    // outer index matches the npcList entry.
                    for (var object_id = 1; object_id <= gate.carriage_npc_list[nodeTag - 1].Length; object_id++)
                    {
                        var key = gate.carriage_npc_list[nodeTag - 1][object_id - 1];
                        CoinGenUnitElement element2 = new CoinGenUnitElement()
                        {
                            baseId = key[0],
                            lineId = lineId,
                            midInterval = gate.carriageInterval,
                            monsterId = key[1],
                            carId = carId,
                            midCount = key[2],
                            isSpeedUpTogether = haveKingForce,
                            carPreIndex = object_id,
                        };
                        unitList.Add(element2);
                    }

                    // The MathRandom(0, Length - 1) result is used directly as an array index.
                    var soundId = aryCarStartSoundId[BaseUtils.MathRandom(0, aryCarStartSoundId.Length - 1)];
                    CSSoundManager.Instance.PlaySkill(soundId, false, false, false);
                }
            }

            // Every unit goes to group 1 with offset 2.
            foreach (var item in unitList)
            {
                var baseId = item.baseId;
                var groupIndex = 1;
                var offsetIndex = 2;

                CreateUnit(gate, item.lineId, gate.startRound, gate.gateId, baseId, groupIndex, 1, item.midInterval,
                    offsetIndex, item);
                // Once createCount reaches monsterCount, the check at the top of OnUpdate stops
                // later passes.
                gate.createCount = (gate.createCount + 1);
            }
            unitList.Clear();
        }

        /// <summary>
        /// Builds one convoy unit's MonsterEntityData and enqueues it; the unit enters the world
        /// later from the queue.
        /// </summary>
        private void CreateUnit(GateElement gate, int lineId, int round, int gateId, int baseId, int groupIndex, int index, int interval, int offsetIndex, CoinGenUnitElement eachCar)
        {
            Game.BussinessData.UnitInfo unitInfo = battleConfigProxy.Get_UnitData_data_unit_data(baseId);
            int entityGrid = 1;
            MonsterEntityData entityData = new MonsterEntityData();

            entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            entityData.baseId = baseId;
            entityData.rotateSpeed = unitInfo.rotate_speed;
            entityData.group = BattleDefine.EntityGroup.enemy;
            entityData.round = round;
            entityData.gateId = gateId;
            entityData.entityType = BattleDefine.EntityType.monster;
            entityData.isFly = unitInfo.walk_type == 1;
            entityData.config = unitInfo;
            entityData.lineNodeIndex = entityGrid;
            // A gate factor of 0 becomes 1, meaning no scaling.
            entityData.phyFactor = gate.phyFactor == 0 ? 1f : gate.phyFactor;
            entityData.hpFactor = gate.hpFactor == 0 ? 1f : gate.hpFactor;
            entityData.notCalRoundUnit = true;
            entityData.isSpeedUpTogether = eachCar.isSpeedUpTogether;
            entityData.carPreIndex = eachCar.carPreIndex;
            entityData.roundIndex = GenUnitIndexCreator.Instance.InfalteRoundIndex(groupIndex, round);
            // The only caller in this class passes 2, so units get mid.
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

            // The monster level on battlePvpProxy is only ever raised here.
            if (gate.attrCalLev > battlePvpProxy.monsterLev)
            {
                battlePvpProxy.SetMonsterLevel(gate.attrCalLev);
            }

            entityData.attrCalLev = gate.attrCalLev;
            entityData.lev = entityData.attrCalLev;
            entityData.groupIndex = groupIndex;

            // GetChangeLine may redirect the route; tempRouteIndex keeps the line this car was
            // given.
            entityData.routeIndex = battlePvpProxy.GetChangeLine(groupIndex, lineId);

            entityData.tempRouteIndex = lineId;
            entityData.goldBaseId = eachCar.monsterId;
            entityData.goldCount = eachCar.midCount;
            entityData.isCarHead = eachCar.isCarHead;
            entityData.carId = eachCar.carId;

            RouteElement line = battleLevelProxy.GetLine(entityData.routeIndex);
            // Units start at route node index 1.
            int grid = line.nodes[entityGrid].grid;
            int posY = BattleDefine.offsetY;           
            var structure = new GenUnitEntityStructure();
            structure.entityData = entityData;
            structure.line = line;
            structure.posY = posY;

            bool speedUp = false;
            bool isHardLane = false;
            GenUnitElement element = new GenUnitElement(structure, interval, 0, grid, speedUp, index, isHardLane, round);
            if(BattleDefine.isUseMultiGenUnit)
            {
                MultiGenUnitQueue.Instance.EnQueue((entityData).groupIndex, element, lineId);
            }
            else
            {
                GenUnitQueue.Instance.EnQueue((entityData).groupIndex, element);
            }
        }
    }
}
