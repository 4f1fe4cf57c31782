/*
 * Spawns a PvE wave for one gate of a round. Once the round has run past the gate's delay,
 * OnUpdate marks the gate started and sets the queue merge count once. It then turns every npcList
 * entry into units in a single pass. Non-boss entries are expanded by their count and given random
 * sort keys, and each becomes a pair of units, one per group index, on mirrored lines that go into
 * the spawn queue. A boss is built at once through CreateBoss on a special route. Progress lives
 * on the shared gate object (isCreate, realTime, createCount).
 */
using Game.BussinessData;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class PveConfigGenUnit : GenUnitBase
    {
        private int monsterDieTime;
        private bool isGroupIndexFlip = false;
        /// <summary>
        /// Guards the one-time setup of the merge count and current gate id, done on the first
        /// update after the gate starts.
        /// </summary>
        private bool isUpdate = false;
        HashSet<int> createIndexes = new HashSet<int>();
        public PveConfigGenUnit(GateElement gate, RoundElement roundInfo) : base(gate, roundInfo)
        {

        }

        /// <summary>
        /// 重载Lua
        /// </summary>
        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }

        public override void OnAwake()
        {
        }

        protected override void OnUpdate(int delta)
        {
            // After a pass has queued the wave, createCount has reached npcList.Length and later
            // updates stop here.
            if (gate.createCount >= gate.npcList.Length)
            {
                return;
            }

            // realTime only advances after the gate has started, so it measures time since the
            // wave began rather than round time.
            if (gate.isCreate)
            {
                gate.realTime += delta;
            }

            // 先判断关卡是否需要开始计时
            if (!gate.isCreate)
            {
                //先判断是否需要开始计数
                if (roundInfo.isBegin && roundInfo.realTime >= gate.delayTime)
                {
                    gate.isCreate = true;
                    battlePvpProxy.GateStart(gate.gateId, gate.settleGateId);
                }
            }


            if (!gate.isCreate)
            {
                return;
            }

            if (!isUpdate)
            {
                // The merge count goes to the multi-line queue keyed by the gate's first line, or
                // to the single queue when multi-line spawning is off.
                int firstLineId = gate.lineIds[0];
                if (BattleDefine.isUseMultiGenUnit)
                {
                    MultiGenUnitQueue.Instance.SetMinMergeCount(firstLineId, gate.monsterCount);
                }
                else
                {
                    GenUnitQueue.Instance.SetMinMergeCount(gate.monsterCount);
                }

                battlePvpProxy.curGateId = gate.gateId;
                isUpdate = true;
            }

            int[] aryLine = gate.lineIds;
            // 更新这波怪开始出怪时间
            var sortList = new List<GenUnitSortElement>();
            int bossId = 0;
            int bossCount = 0;

            for (int lp = 0; lp < gate.npcList.Length; lp++)
            {
                // A boss entry only updates bossId to the latest boss id and increments bossCount.
                // A non-boss entry adds count sort elements, with count defaulting to 1 when the
                // entry holds only a base id, and each element gets a random key from 1 to 10000.
                var npc = gate.npcList[lp];
                int npcBaseId = npc[0];
                int count = npc.Length > 1 ? npc[1] : 1;
                bool isBoss = battleConfigProxy.Get_UnitData_data_unit_data(npcBaseId).unit_category_type == (int)BattleDefine.UnitCategoryType.boss;
                if (isBoss)
                {
                    bossId = npcBaseId;
                    bossCount++;
                }
                else
                {
                    for (int i = 1; i <= count; i++)
                    {
                        sortList.Add(new GenUnitSortElement { baseId = npcBaseId, random = BattleHelper.Random(1, 10000) });
                    }
                }
            }

            sortList.Sort(RandomSorter);
            if (bossId != 0)
            {
                int lineId = 5;
                CreateUnit(gate, lineId, gate.startRound, gate.gateId, bossId, 1, 1, gate.monsterInterval, 0);

                // Each boss entry counts as one created entry toward npcList.Length.
                gate.createCount += bossCount;
            }
            foreach (var item in sortList)
            {
                int baseId = item.baseId;

                for (int i = 1; i <= 2; i++)
                {
                    int offsetSeed = BattleHelper.Random(1, 3);
                    int randomLineid = aryLine[BattleHelper.Random(1, aryLine.Length) - 1];
                    int lineId = i == 1 ? randomLineid : (10 - randomLineid);
                    CreateUnit(gate, lineId, gate.startRound, gate.gateId, baseId, i, 1, gate.monsterInterval, offsetSeed);

                }
                // createCount rises once per pair, so an entry with count 3 adds 3.
                gate.createCount += 1;
            }

            sortList = null;
        }

        /// <summary>
        /// Builds the monster's entity data from its unit config and the gate, then either creates
        /// it at once when it is a boss or wraps it in a GenUnitElement carrying the spawn interval
        /// and enqueues it for its group.
        /// </summary>
        private void CreateUnit(GateElement gate, int lineId, int round, int gateId, int baseId, int groupIndex, int index, int interval, int offsetIndex = 0)
        {
            UnitInfo unitData = battleConfigProxy.Get_UnitData_data_unit_data(baseId);
            bool isNestMonster = unitData.unit_category_type == (int)BattleDefine.UnitCategoryType.boss;

            // 初始在第一个网格，运动到第二个网格
            int lineNodeIndex = 1;

            // 根据配表的值随机出怪物参数
            MonsterEntityData info = new MonsterEntityData();
            info.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            info.baseId = baseId;
            info.rotateSpeed = unitData.rotate_speed;
            info.group = BattleDefine.EntityGroup.enemy;
            info.round = round;
            info.gateId = gateId;
            info.entityType = BattleDefine.EntityType.monster;
            info.isFly = unitData.walk_type == (int)BattleDefine.WalkType.fly;
            info.config = unitData;
            info.lineNodeIndex = lineNodeIndex;
            // A zero gate factor counts as unset and becomes 1. The HP factor is then multiplied
            // by the level table's factor when one exists for this level and gate; for example, 0
            // becomes 1, and a table value of 1.5 gives 1.5.
            info.hpFactor = gate.hpFactor != 0 ? gate.hpFactor : 1f;
            info.phyFactor = gate.phyFactor != 0 ? gate.phyFactor : 1f;
            info.isCooperateGroup = true;
            int realKey = Define.ConfigKey(battleProxy.levelId, gate.settleGateId);
            if (DT.LevelShortGateData.data_cop_hp_factor.TryGetValue(realKey, out var copHpFactor))
            {
                info.hpFactor = info.hpFactor * copHpFactor.new_hp_factor;
            }
            info.roundIndex = GenUnitIndexCreator.Instance.InfalteRoundIndex(groupIndex, round);
            // Bosses get no lateral offset. Other units map seed 1 to right, 2 to mid and any
            // other value, such as 3, to left.
            if (isNestMonster)
            {
                info.offsetDir = BattleDefine.GridOffsetDir.none;
            }
            else if (offsetIndex == 1)
            {
                info.offsetDir = BattleDefine.GridOffsetDir.right;
            }
            else if (offsetIndex == 2)
            {
                info.offsetDir = BattleDefine.GridOffsetDir.mid;
            }
            else
            {
                info.offsetDir = BattleDefine.GridOffsetDir.left;
            }

            // The proxy's monster level is only raised, to the highest attrCalLev seen.
            if (gate.attrCalLev > battlePvpProxy.monsterLev)
            {
                battlePvpProxy.SetMonsterLevel(gate.attrCalLev);
            }
            info.attrCalLev = gate.attrCalLev;
            info.lev = info.attrCalLev;
            info.groupIndex = groupIndex;
            // routeIndex is the line after the proxy's line change for this group, while
            // tempRouteIndex keeps the requested line. Node 1 of that route gives the spawn grid.
            info.routeIndex = battlePvpProxy.GetChangeLine(groupIndex, lineId);
            info.tempRouteIndex = lineId;
            RouteElement routeLine = battleLevelProxy.GetLine(info.routeIndex);
            int genGridNodeIndex = routeLine.nodes[lineNodeIndex].grid;
            int offsetY = BattleDefine.offsetY;
            GenUnitEntityStructure entityInfo = new GenUnitEntityStructure();
            entityInfo.entityData = info;
            entityInfo.line = routeLine;
            entityInfo.posY = offsetY;
            // Group 1 is shifted by -450 in depth and group 2 by +450.
            entityInfo.deltaZ = groupIndex == 1 ? -450 : 450;
            bool useLineGrid = false;
            bool needScalarTweenAction = false;
            if (isNestMonster)
            {
                CreateBoss(genGridNodeIndex, entityInfo);
            }
            else
            {
                GenUnitElement element = new GenUnitElement(entityInfo, interval, 0, genGridNodeIndex, useLineGrid, index, needScalarTweenAction, round);
                if (BattleDefine.isUseMultiGenUnit)
                {
                    MultiGenUnitQueue.Instance.EnQueue(info.groupIndex, element, lineId);
                }
                else
                {
                    GenUnitQueue.Instance.EnQueue(info.groupIndex, element);
                }
            }
        }

        /// <summary>
        /// Creates the boss entity directly instead of queuing it. Its attributes are filled by
        /// SetUnitAttr before the entity is constructed. The passed grid is replaced by grid 91,
        /// which is used as the start of a special line requested from the proxy.
        /// </summary>
        private void CreateBoss(int grid, GenUnitEntityStructure entityInfo)
        {
            var deltaZ = entityInfo.deltaZ;
            var info = entityInfo.entityData;
            info.attr = EntityData.CreateEntityAttr();

            battleProxy.SetUnitAttr(new UnitAttrData
            {
                hpFactor = info.hpFactor,
                phyFactor = info.phyFactor,
                baseId = info.baseId,
                attrDict = info.attr,
                lev = info.lev,
                attrCalLev = info.attrCalLev,
                groupIndex = info.groupIndex,
                gateId = info.gateId,
            });
            var groupIndex = entityInfo.entityData.groupIndex;
            
            grid = 91;
            int routeIndex = battlePvpProxy.SetSpecLine(groupIndex, grid, info.baseId, info.tempRouteIndex, false, out List<int> specLineGrids);
            var entity = new BattleNpcEntity(info);
            entity.Create();

            // Without special line grids, an error is logged and the boss gets no move state,
            // start position or facing here, though it is still initialised at grid 91.
            if (specLineGrids != null)
            {
                RouteElement line = battleLevelProxy.GetLine(routeIndex);
                info.routeIndex = routeIndex;
                entity.SetState(BattleDefine.EntityState.move_lineing, line);

                // The boss starts at the spawn grid facing node 2 of the special line, with the
                // group's depth shift added to its z position.
                int moveTargetGrid = line.nodes[2].grid;
                VInt3 pos = BattleUtils.GetGridPosByOffset(grid, moveTargetGrid, 0, info.offsetDir, grid, battleProxy.battleType);
                var nextPos = BattleUtils.GetGridPosByOffset(grid, moveTargetGrid, 0, info.offsetDir, moveTargetGrid, battleProxy.battleType);

                entity.InitPos(pos.x, entityInfo.posY, pos.z + deltaZ);
                entity.RotateToPos(nextPos);
            }
            else
            {
                PrintUtils.LogErrorFormat("boss没路走");
            }
            InitUnit(entity, grid);

            // If the proxy's line change for the requested line now differs from the boss's route,
            // its auto-move AI is switched to that line from the spawn grid.
            int resultLineIndex = battlePvpProxy.GetChangeLine(info.groupIndex, info.tempRouteIndex);
            if (resultLineIndex != info.routeIndex)
            {
                AIBase buffAI = entity.GetAI((int)AIDefine.NameToId.MoveAutoAi);
                if (buffAI != null)
                {
                    ((MoveAutoAi)buffAI).ChangeAILine(resultLineIndex, grid, true, 1);
                }
            }
        }
    }
}
