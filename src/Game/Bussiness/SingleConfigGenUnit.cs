/*
 * Drives one configured gate of enemy monsters. Each update advances the gate's clock, shows the
 * gate's lanes shortly before its delay runs out, and starts the gate once the round passes that
 * delay. In the first update after the start, it queues every unit from the gate's npc list. Units
 * are shuffled by a random sort key, and a boss goes on lane 4. Every other unit gets a lane that
 * avoids the two most recently used lanes, a history kept on the shared static battlePvpProxy.
 * CreateUnit only builds entity data and a route and enqueues them; it creates no entity.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
using Game.BussinessData;

namespace Game.Bussiness
{
    /// <summary>
    /// A unit to spawn, plus the random key used to shuffle the spawn order.
    /// </summary>
    public class GenUnitSortElement
    {
        public int baseId;
        public int random;
    }

    public class SingleConfigGenUnit : GenUnitBase
    {
        private bool isUpdate;
        private bool isAllowShowLine;

        private int monsterDieTime;

        private bool isGroupIndexFlip;

        private HashSet<int> createIndexes = new HashSet<int>();

        public SingleConfigGenUnit(GateElement gate, RoundElement roundInfo) : base(gate, roundInfo)
        {
        }

        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }
        
        public override void OnAwake()
        {
        }
        
        protected override void OnUpdate(int delta)
        {
            if (BattleDefine.isPauseGenUnit)
            {
                return;
            }
            
            // Once createCount reaches monsterCount, every later update returns here. Because the
            // whole list is queued in one pass, this check is what stops the list from being
            // queued again.
            if (gate.createCount >= gate.monsterCount)
            {
                return;
            }

            if (gate.isCreate)
            {
                gate.realTime += delta;
            }

            // The gate starts once the round has begun and its realTime reaches delayTime, and
            // GateStart fires only on that transition. Because realTime is added before this
            // check, gate.realTime starts counting from the next update.
            if (!gate.isCreate && roundInfo.isBegin && roundInfo.realTime >= gate.delayTime)
            {
                gate.isCreate = true;
                GenUnitBase.battlePvpProxy.GateStart(gate.gateId, gate.settleGateId);
            }

            // Lanes are shown once per gate, starting 1000 before delayTime; for example,
            // delayTime 5000 shows them once round realTime passes 4000. isShowLine is set even
            // when ShowLine returns early, so a display blocked by isAllowShowLine is not retried.
            if (!gate.isShowLine && roundInfo.realTime > gate.delayTime - 1000)
            {
          
                if (gate.gateId == 1)
                {
                    battleEnterCtrl.ShowRampart();
                }

                // The group-1 record of last shown lanes is rebuilt from scratch. It holds the
                // changed lane where GetChangeLine returns one, and the configured lane where it
                // returns 0.
                battleLevelProxy.dicGroupIndexlastShowLineIds[1].Clear();
                for (int i = 0; i < gate.lineIds.Length; i++)
                {
                    int lineId = gate.lineIds[i];
                    int curLineId = GenUnitBase.battlePvpProxy.GetChangeLine(1, lineId);
            
                    if (curLineId == 0)
                    {
                        curLineId = lineId;
                    }
                    
                    ShowLine(delta, 1,  curLineId);
                    battleLevelProxy.dicGroupIndexlastShowLineIds[1].Add(curLineId);
                }
                battleLevelProxy.RefreshMonsterLine(1);
               
                gate.isShowLine = true;
            }

            if (!gate.isCreate)
            {
                return;
            }


            // Runs once per generator. It sets the queue's minimum merge count to the gate's
            // monsterCount (in multi-queue mode under the first lane id) and records the gate as
            // current.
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
                battlePvpProxy.curGateId = gate.gateId;
                isUpdate = true;
            }

 
            int[] lineIds = gate.lineIds;
            List<GenUnitSortElement> lineGenerateList = new List<GenUnitSortElement>(); //生成的怪物id列表
            int bossId = 0;
            for (int i = 0; i < gate.npcList.Length; i++)
            {
                int[] npc = gate.npcList[i];
                // Category 4 units are held back as the boss. If there are several, only the last
                // one seen is kept, and its count entry is ignored.
                if (battleConfigProxy.Get_UnitData_data_unit_data(npc[0]).unit_category_type == 4)
                {
                    bossId = npc[0];
                    continue;
                }

                // A missing second element means one unit; for example, {1001, 3} adds three
                // entries and {1001} adds one.
                int number = npc.Length > 1 ? npc[1] : 1;
        
                //召唤单位要在最上层
                int indexFix = 0;
                // For baseIds 92022 and 30002 the sort key is shifted by -10000, which puts their
                // keys below those drawn by Random(1, 10000) for ordinary units.
                if (npc[0] == 92022 || npc[0] == 30002)
                {
                    indexFix = -10000;
                }
                for (int j = 1; j <= number; j++)
                {
                    lineGenerateList.Add(new GenUnitSortElement() {baseId = npc[0], random = BattleHelper.Random(1, 10000)+indexFix});
                }
            }

            // Sorting by the random keys shuffles the order in which units are queued, with the
            // shifted units grouped at one end.
            lineGenerateList.Sort(RandomSorter);
            int RandomSorter(GenUnitSortElement e0, GenUnitSortElement e1)
            {
                return AlgoUtils.SortLessThan(e0.random, e1.random);
            }

            // The boss is queued before the others. Setting lastLineId to 4 makes lane 4 part of
            // the history that the lane choice below avoids.
            if (bossId != 0)
            {
                //Boss直接从4路上走,并且暂时规定只能有这么一只
                CreateUnit(gate, 4, gate.startRound, gate.gateId, bossId, 1, 1, gate.monsterInterval);
                gate.createCount += 1;
                GenUnitBase.battlePvpProxy.lastLineId = 4;
            }

            //这边先把所有怪物全部判定好放到对应线上是因为要保证不能同时出现3条怪物的组合（因此需要最后一个元素线路id）
            foreach (GenUnitSortElement genUnitElement in lineGenerateList)
            {
                int baseId = genUnitElement.baseId;
                List<int> ids = new List<int>();
                foreach (var id0 in lineIds)
                {
                    ids.Add(id0);
                }
                
                
                // Example with lanes {1,2,3}, lastLineId 1 and lastLineId2 2: a pick of 1 is
                // rerolled among {3}, giving 3. The history then becomes lastLineId 3 and
                // lastLineId2 1.
                int lineId0 = ids[BattleHelper.Random(0, ids.Count-1)];
                int lastLineId = GenUnitBase.battlePvpProxy.lastLineId;
                int lastLineId2 = GenUnitBase.battlePvpProxy.lastLineId2;
                // This branch runs when no previous lane exists and fills both history slots
                // without any avoidance; avoidance runs only when a previous lane exists.
                if (lastLineId == 0 )
                {
                    GenUnitBase.battlePvpProxy.lastLineId = lineId0;
                    GenUnitBase.battlePvpProxy.lastLineId2 = lineId0;
                }
                else
                {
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
                            // Rerolls among the lanes that match neither of the last two; with none
                            // left the first pick stands.
                            if (idsRand.Count > 0)
                            {
                                int randIdx = BattleHelper.Random(1,idsRand.Count);
                                lineId0 = idsRand[randIdx - 1];
                            }
                        }
                    }
                    // The history shifts by one: the previous lane moves to the second slot, and
                    // the lane just chosen becomes the most recent.
                    GenUnitBase.battlePvpProxy.lastLineId2 = lastLineId;
                    GenUnitBase.battlePvpProxy.lastLineId = lineId0;
                }
                int lineId = lineId0;

                // Every unit here goes to group 1 with index 1. offsetIndex 1 selects right, 2
                // selects mid, and any other value selects left in CreateUnit.
                int groupIndex = 1; //目前直接就一组
                int index = 1;
                int offsetIndex = BattleHelper.Random(1, 3);

                CreateUnit(gate, lineId, gate.startRound, gate.gateId, baseId, groupIndex, index, gate.monsterInterval, offsetIndex);
                gate.createCount += 1;
            }

            lineGenerateList = null;
        }

        /// <summary>
        /// Builds enemy MonsterEntityData for one unit and enqueues it together with its route and
        /// start height; the entity itself is not created here.
        /// </summary>
        private void CreateUnit(GateElement gate, int lineId, int round, int gateId, int baseId, int groupIndex, int index, int interval, int offsetIndex = 0)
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
            entityData.roundIndex = GenUnitIndexCreator.Instance.InfalteRoundIndex(groupIndex, round);
            // A factor of 0 in the gate config means unset and becomes 1; for example, hpFactor 0
            // gives 1, while hpFactor 1.5 stays 1.5.
            entityData.phyFactor = gate.phyFactor != 0f ? gate.phyFactor : 1f;
            entityData.isMissionMonster = true;
            entityData.hpFactor = gate.hpFactor != 0f ? gate.hpFactor : 1f;
            entityData.roundIndex = GenUnitIndexCreator.Instance.InfalteRoundIndex(groupIndex, round);
            // Boss units get no lane offset and clear the monster enter effect. Others take the
            // offset picked by the caller, and the default 0 falls through to left.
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
            // routeIndex is the lane after GetChangeLine, which is the one the unit walks.
            // tempRouteIndex, like the multi-queue key below, keeps the lane chosen in OnUpdate.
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
            // These two baseIds are queued with no wait interval.
            if (baseId == 92022 || baseId == 30002)
            {
                interval = 0;
            }
            GenUnitElement genUnitElement = new GenUnitElement(entityStructure, interval, 0, grid, isBlink, index, isRangeClose, round);
            if (BattleDefine.isUseMultiGenUnit)
            {
                MultiGenUnitQueue.Instance.EnQueue(entityData.groupIndex, genUnitElement,lineId);
            }
            else
            {
                GenUnitQueue.Instance.EnQueue(entityData.groupIndex, genUnitElement);     
            }
            

       
        }

        /// <summary>
        /// Adds a RouteShow for one lane and, for the local player's group, an enter effect at its
        /// begin grid. It does nothing unless isAllowShowLine is set and the round has begun.
        /// Before the gate starts, it also waits until gate.lineTime reaches the first value of
        /// data_const[13].
        /// </summary>
        private void ShowLine(int delta, int groupIndex, int curLineId, int oldLineId = 0)
        {
            if (!isAllowShowLine)
            {
                return;
            }
            if (roundInfo.isBegin)
            {
                gate.lineTime += delta;
            }
            
            if (roundInfo.isBegin)
            {
                if (!gate.isCreate && gate.lineTime < Game.BussinessData.DT.LevelData.data_const[13].GetArrayInt()[0])
                {
                    return;
                }

                int lineId = curLineId;
                RouteShow routeShow = new RouteShow(groupIndex);
                routeShow.SetScaleTime(true);
                routeShow.Init(lineId, gate.gateId, gate.startRound,oldLineId);

                battleEntityProxy.AddRouteShow(routeShow);

           
                if (GenUnitBase.battlePvpProxy.IsMe(groupIndex) )
                {
                    MapEffect.Instance.ShowMosterEnterEffect(routeShow.beginGrid);
                }
            }
        }
        
        public override void SetAllowShowLine(bool flag)
        {
            PrintUtils.LogColorFormat("SingleConfigGenUnit.SetAllowShowLine({0})",flag);
            isAllowShowLine = flag;
        }
        
    }
}
