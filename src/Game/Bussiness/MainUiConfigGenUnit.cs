/*
 * Spawns the monsters of one main UI gate in a single pass. OnUpdate shows the gate's lanes
 * shortly before its delay and starts the gate once its round time reaches the delay. On the first
 * creating tick it expands npcList into units, picks a lane for each and passes them to
 * CreateUnit, which builds entity data and enqueues it on GenUnitQueue or MultiGenUnitQueue. The
 * finish flag ends spawning after that pass, and createCount reaching monsterCount stops the whole
 * update. battlePvpProxy.lastLineId carries the last lane from one unit to the next.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;

namespace Game.Bussiness
{
    public class MainUiConfigGenUnit : GenUnitBase
    {
        /// <summary>
        /// Set once the merge count and current gate have been recorded for this gate.
        /// </summary>
        private bool isUpdate;
        /// <summary>
        /// Set after the one spawning pass, so later ticks only advance time and lane display.
        /// </summary>
        private bool finish;
        /// <summary>
        /// ShowLine returns at once unless this is true.
        /// </summary>
        private bool isAllowShowLine;
        private BattleEnterMiniCtrl battleEnterMiniCtrl;

        public MainUiConfigGenUnit(GateElement gate, RoundElement roundInfo) : base(gate, roundInfo)
        {
            battleEnterMiniCtrl = battleEnterMiniCtrl ?? Facade.GetCtrl<BattleEnterMiniCtrl>();
        }

        protected override void OnUpdate(int delta)
        {
            if (BattleDefine.isPauseGenUnit) return;

            if (gate.createCount >= gate.monsterCount) 
                return;
            if (gate.isCreate) 
                gate.realTime += delta;
            if (!gate.isCreate && roundInfo.isBegin && roundInfo.realTime >= gate.delayTime)
            {
                gate.isCreate = true;
                battlePvpProxy.GateStart(gate.gateId, gate.settleGateId);
            }

            //新增提前刷线路 2021/11/3
            if (!gate.isShowLine && roundInfo.realTime > (gate.delayTime - 1000))
            {
                // Lane display runs once, when the round's elapsed time passes 1000 before the
                // gate delay, whether or not the round has begun; gate 1 also shows the rampart.
                if(gate.gateId==1)
                {
                    battleEnterMiniCtrl.ShowRampart();
                }
                foreach (var line in gate.lineIds)
                {
                    // Lanes are shown after GetChangeLine's remapping for group 1, falling back to
                    // the configured lane when it returns 0. Each shown lane is recorded in the
                    // level proxy's list for group 1 before the refresh.
                    int lineId = battlePvpProxy.GetChangeLine(1, line);
                    if (lineId == 0)
                    {
                        lineId = line;
                    }
                    ShowLine(delta, 1, lineId);
                    battleLevelProxy.dicGroupIndexlastShowLineIds[1].Add(lineId);
                }
                
                battleLevelProxy.RefreshMonsterLine(1);

                gate.isShowLine = true;
            }
            // Spawning happens on a single tick, the first one on which the gate is creating.
            if (!gate.isCreate || finish) return;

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
            List<GenUnitSortElement> sortList = new List<GenUnitSortElement>();
            var driveNpcId = 0;
            foreach (int[] npc in gate.npcList)
            {
                var unit_categoty_type =
                    battleConfigProxy.Get_UnitData_data_unit_data(npc[0]).unit_category_type;
                if (unit_categoty_type == 4)
                {
                    driveNpcId = npc[0];
                    continue;
                }

                // Entries are [baseId] or [baseId, count], with category type 4 set aside as the
                // drive unit (last one wins). There is no shuffle, so units are queued in npcList
                // order.
                int npcCount = npc.Length > 1 ? npc[1] : 1;
                for (int i = 1; i <= npcCount; i++)
                    sortList.Add(new GenUnitSortElement() { baseId = npc[0] });
            }

            // The drive unit is queued first, always on lane 4, and recorded as the last lane
            // used.
            if (driveNpcId != 0)
            {
                CreateUnit(gate, 4, gate.startRound, gate.gateId, driveNpcId, 1, 1, gate.monsterInterval);
                gate.createCount += 1;
                battlePvpProxy.lastLineId = 4;
            }

            foreach (var element in sortList)
            {
                int baseId = element.baseId;
                List<int> totalPath = new List<int>();
                foreach (int rute in pathline)
                {
                    // When a drive unit exists, lanes 3 to 5 are left out of every other unit's
                    // choices.
                    if ((driveNpcId != 0 && (rute >= 3 && rute <= 5)))
                        continue;
                    totalPath.Add(rute);
                }
                
                //每次随机路线
                var path = totalPath[BattleHelper.Random(0, totalPath.Count - 1)];
                var lastLine = battlePvpProxy.lastLineId;
                // A lastLineId of 0 means no previous lane, so the roll is kept as is.
                if(lastLine==0)
                {
                    battlePvpProxy.lastLineId = path;
                }
                else
                {
                    // A roll that repeats the last lane is rerolled among the other lanes. The
                    // index is drawn from 0..Count-2 before the rolled lane is removed, so it fits
                    // the shortened list. For example, lanes [1,2,3] with last lane 2 and a roll
                    // of 2 leave [1,3], and the index picks 1 or 3. Only the first copy of the
                    // lane is removed, so a lane listed twice can still come back.
                    if (lastLine == path && totalPath.Count >= 2)
                    {
                        var randomLine = BattleHelper.Random(0, totalPath.Count - 2);
                        for (var j = 1; j <= totalPath.Count; j++)
                        {
                            if (totalPath[j - 1] == path)
                            {
                                totalPath.RemoveAt(j - 1);
                                break;
                            }
                        }

                        path = totalPath[randomLine];
                    }

                    battlePvpProxy.lastLineId = path;
                }

                var lineId = path;
                int groupIndex = 1;
                int offset = BattleHelper.Random(1, 3);
                CreateUnit(gate, lineId, gate.startRound, gate.gateId, baseId, groupIndex, 1, gate.monsterInterval, offset);
                gate.createCount += 1;
            }
            sortList = null;
            finish = true;
        }


        /// <summary>
        /// Builds one monster's entity data on the given lane and enqueues it; the entity is not
        /// created here. Zero hp or phy factors become 1, the unit is marked notCalRoundUnit, and
        /// interval is passed on unchanged for every base id.
        /// </summary>
        public void CreateUnit(GateElement gate, int lineId,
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
            data.hpFactor = gate.hpFactor == 0 ? 1 : gate.hpFactor;
            data.phyFactor = gate.phyFactor == 0 ? 1 : gate.phyFactor;
            data.notCalRoundUnit = true;

            data.roundIndex = GenUnitIndexCreator.Instance.InfalteRoundIndex(groupIndex, round);
            // A drive unit gets no side offset; otherwise offsetIndex 1 is right, 2 is mid and
            // anything else is left.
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

            // Raises the proxy's monster level when this gate's level is higher and never lowers
            // it.
            if (gate.attrCalLev > battlePvpProxy.monsterLev)
            {
                battlePvpProxy.SetMonsterLevel(gate.attrCalLev);
            }

            data.attrCalLev = gate.attrCalLev;
            data.lev = data.attrCalLev;

            data.groupIndex = groupIndex;
            // routeIndex is the remapped lane used for geometry, while tempRouteIndex keeps the
            // requested lane, which also keys the multi-lane queue below.
            var routeIndex = battlePvpProxy.GetChangeLine(groupIndex, lineId);
            data.routeIndex = routeIndex;
            data.tempRouteIndex = lineId;
            var line = battleLevelProxy.GetLine(data.routeIndex);
            int grid = line.nodes[entityIndex].grid;
            var posY = BattleDefine.offsetY;
            GenUnitEntityStructure s = new GenUnitEntityStructure();
            s.entityData = data;
            s.line = line;
            s.posY = posY;


            var element = new GenUnitElement(s,
               interval, 0, grid, false, index, false, round);
            if (BattleDefine.isUseMultiGenUnit)
            {
                MultiGenUnitQueue.Instance.EnQueue(data.groupIndex, element, lineId);
                return;
            }
            else
            {
                GenUnitQueue.Instance.EnQueue(data.groupIndex, element);
            }
        }

        /// <summary>
        /// Shows the route preview of one lane. gate.lineTime grows only while the round has begun,
        /// and the preview appears once the gate is creating or lineTime reaches the first value of
        /// data_const[13]. The monster enter effect is shown only when IsMe holds for the group.
        /// </summary>
        void ShowLine(int delta, int groupIndex, int curLineId)
        {
            if (!isAllowShowLine) return;
            if (roundInfo.isBegin)
                gate.lineTime += delta;
            if (roundInfo.isBegin &&
                ((gate.isCreate || gate.lineTime >= DT.LevelData.data_const[13].GetArrayInt()[0])))
            {
                {
                    int lineId =  curLineId;

                    RouteShow item = new RouteShow(groupIndex);
                    item.SetScaleTime(true);
                    item.Init(lineId, gate.gateId, gate.startRound, 0);
                    battleEntityProxy.AddRouteShow(item);

                    if (battlePvpProxy.IsMe(groupIndex))
                    {
                        MapEffect.Instance.ShowMosterEnterEffect(item.beginGrid);
                    }
                }
            }
        }
    }
}
