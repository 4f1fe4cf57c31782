using Game.BussinessData;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class PvpConfigGenUnit : GenUnitBase
    {
        private int monsterDieTime;
        private bool isGroupIndexFlip = false;
        private bool isUpdate = false;
        /// <summary>
        /// First value of the arena_atk constant, read in OnAwake and multiplied into every unit's
        /// physical factor.
        /// </summary>
        private float arenaAtk;
        public PvpConfigGenUnit(GateElement gate, RoundElement roundInfo) : base(gate, roundInfo)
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
            arenaAtk = DT.ArenaData.data_const["arena_atk"].GetArrayFloat()[0];
        }

        protected override void OnUpdate(int delta)
        {
            // While spawning is paused globally nothing advances, not even the gate's realTime.
            if (BattleDefine.isPauseGenUnit)
            {
                return;
            }

            if (gate.createCount >= gate.npcList.Length)
            {
                return;
            }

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

            // 每一波怪都判断下是否需要亮出指示路线
            if (!gate.isShowLine && roundInfo.realTime > gate.delayTime - 1000)
            {
                if (gate.gateId == 1)
                {
                    //出城墙
                    battleEnterCtrl.ShowRampart();
                }
                // Each group's last-shown line list is created if absent and emptied, so it holds
                // only this gate's lines afterwards.
                var hasValue1 = battleLevelProxy.dicGroupIndexlastShowLineIds.TryGetValue(1, out var lastShowLineIds);
                var hasValue2 = battleLevelProxy.dicGroupIndexlastShowLineIds.TryGetValue(2, out var lastShowLineIds2);
                if (hasValue1)
                {
                    lastShowLineIds.Clear();
                }
                else
                {
                    battleLevelProxy.dicGroupIndexlastShowLineIds[1] = new List<int>();
                }
                if (hasValue2)
                {
                    lastShowLineIds2.Clear();
                }
                else
                {
                    battleLevelProxy.dicGroupIndexlastShowLineIds[2] = new List<int>();
                }

                battleLevelProxy.dicGroupIndexlastShowLineIds[1].Clear();
                battleLevelProxy.dicGroupIndexlastShowLineIds[2].Clear();
                int groupIndex;
                foreach (var item in gate.lineIds)
                {
                    groupIndex = 1;
                    // A changed line of 0 means the proxy has no change for this line, so the
                    // gate's own line is shown and recorded.
                    int lineId = battlePvpProxy.GetChangeLine(groupIndex, item);
                    if (lineId == 0)
                    {
                        lineId = item;
                    }
                    ShowLine(delta, groupIndex, lineId);
                    battleLevelProxy.dicGroupIndexlastShowLineIds[groupIndex].Add(lineId);

                    groupIndex = 2;
                    lineId = battlePvpProxy.GetChangeLine(groupIndex, item);
                    if (lineId == 0)
                    {
                        lineId = item;
                    }
                    ShowLine(delta, groupIndex, lineId);
                    battleLevelProxy.dicGroupIndexlastShowLineIds[groupIndex].Add(lineId);

                }

                battleLevelProxy.RefreshMonsterLine(1);
                battleLevelProxy.RefreshMonsterLine(2);
                gate.isShowLine = true;
            }

            if (!gate.isCreate)
            {
                return;
            }

            int[] aryLine = gate.lineIds;

            if (!isUpdate)
            {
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

            // 更新这波怪开始出怪时间
            var sortList = new List<GenUnitSortElement>();
            int bossId = 0;
            int bossCount = 0;



            foreach (var npc in gate.npcList)
            {
                // A missing base id or unit config logs an error and breaks out of the loop, so no
                // entry after it is read in this pass.
                int npcBaseId = npc.Length != 0 ? npc[0] : 0;
                if (npcBaseId == 0)
                {
                    PrintUtils.LogError("PvpConfigGenUnit npcBaseId为空");
                    break;
                }
                var unitData = battleConfigProxy.Get_UnitData_data_unit_data(npcBaseId);
                if (unitData == null)
                {
                    PrintUtils.LogErrorFormat("PvpConfigGenUnit无法找到[{0}]UnitData", npcBaseId);
                    break;
                }
                bool isBoss = unitData.unit_category_type == (int)BattleDefine.UnitCategoryType.boss;
                if (isBoss)
                {
                    bossId = npcBaseId;
                    bossCount++;
                }
                else
                {
                    int random = 0;
                    //特殊处理召唤骨骸骑士,只有一个
                    if (npc[0] == 92022 || npc[0] == 30002)
                    {
                        // For these two base ids the key is lowered by 10000, which puts it at 0
                        // or below and apart from the 1 to 10000 range of every other element.
                        random = -10000;
                    }
                    int count = npc.Length > 1 ? npc[1] : 1;
                    for (int i = 1; i <= count; i++)
                    {
                        sortList.Add(new GenUnitSortElement { baseId = npcBaseId, random = BattleHelper.Random(1, 10000) + random });
                    }
                }
            }

            sortList.Sort(RandomSorter);
            if (bossId != 0)
            {
                int lineId = 4;
                CreateUnit(gate, lineId, gate.startRound, gate.gateId, bossId, 1, 1, gate.monsterInterval, 0);
                CreateUnit(gate, lineId, gate.startRound, gate.gateId, bossId, 2, 1, gate.monsterInterval, 0);
                // Each boss entry counts once toward npcList.Length even though two are created.
                gate.createCount += bossCount;
                battlePvpProxy.lastLineId = 4;
            }

            foreach (var item in sortList)
            {
                int baseId = item.baseId;
                var aryLineArry = new List<int>();
                // With a boss present, lines 3 to 5 are skipped; if every gate line is in that
                // range, all gate lines are used instead.
                foreach (var curLineId in aryLine)//Boss阻挡了的就不能出
                {
                    // For example, lines [2, 4, 6] with a boss leave [2, 6].
                    if (bossId != 0 && curLineId >= 3 && curLineId <= 5)
                    {
                        continue;
                    }
                    aryLineArry.Add(curLineId);
                }
                if (aryLineArry.Count == 0)
                {
                    aryLineArry.AddRange(aryLine);
                }

                //首个怪兽随机出兵
                int randomLineId = aryLineArry[BattleHelper.Random(0, aryLineArry.Count - 1)];
                int lastLindId = battlePvpProxy.lastLineId;
                if (lastLindId == 0)
                {
                    battlePvpProxy.lastLineId = randomLineId;
                }
                else
                {
                    if (lastLindId == randomLineId && aryLineArry.Count >= 2)
                    {
                        var curRandom = BattleHelper.Random(0, aryLineArry.Count - 2);
                        for (int index = 1; index <= aryLineArry.Count; index++)
                        {
                            int index2 = index - 1;
                            if (aryLineArry[index2] == randomLineId)
                            {
                                aryLineArry.RemoveAt(index2);
                                break;
                            }
                        }
                        randomLineId = aryLineArry[curRandom];
                    }

                    battlePvpProxy.lastLineId = randomLineId;
                }

                int firstLineId = randomLineId;
                // Unlike the PvE wave, both groups use the same line; only the offset seed differs
                // per unit.
                for (int ii = 1; ii <= 2; ii++)
                {
                    int offsetSeed = BattleHelper.Random(1, 3);
                    int lineId = firstLineId;
                    CreateUnit(gate, lineId, gate.startRound, gate.gateId, baseId, ii, 1, gate.monsterInterval, offsetSeed);
                }
                gate.createCount += 1;
            }

            sortList = null;
        }

        /// <summary>
        /// Builds a PvP monster's entity data and enqueues it. Unlike the PvE version, a boss is
        /// queued like any other unit rather than created at once, and no depth shift is set.
        /// </summary>
        private void CreateUnit(GateElement gate, int lineId, int round, int gateId, int baseId, int groupIndex, int index, int interval, int offsetIndex = 0)
        {
            UnitInfo unitData = battleConfigProxy.Get_UnitData_data_unit_data(baseId);
            bool isNestMonster = unitData.unit_category_type == (int)BattleDefine.UnitCategoryType.boss;

            // 初始在第一个网格，运动到第二个网格
            int lineNodeIndex = 1;

            // In cross PvP battles, the designated base monster is swapped 40 percent of the time
            // for a random id from the queue's cross PvP list.
            if (battleProxy.IsCrossPvp() && baseId == BattleDefine.crossPvpBaseMonsterId && BattleHelper.ProbPctValue(40))
            {
                var aryCrossPvpMonsterId = GenUnitQueue.Instance.aryCrossPvpMonsterId;
                baseId = aryCrossPvpMonsterId[BattleHelper.Random(0, aryCrossPvpMonsterId.Count - 1)];
            }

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
            info.hpFactor = gate.hpFactor != 0 ? gate.hpFactor : 1f;
            info.phyFactor = gate.phyFactor != 0 ? gate.phyFactor : 1f;
            // The physical factor is scaled by the battle's PvP fix and the arena constant. For
            // example, a gate factor of 0 becomes 1, and 1 x 1.2 x 0.8 gives 0.96.
            info.phyFactor = info.phyFactor * battleProxy.pvpMonsterPhyFix * arenaAtk;

            info.roundIndex = GenUnitIndexCreator.Instance.InfalteRoundIndex(groupIndex, round);
            // Bosses get no offset and clear the map's monster enter effect. Other units map seed
            // 1 to right, 2 to mid and 3 to left.
            if (isNestMonster)
            {
                info.offsetDir = BattleDefine.GridOffsetDir.none;
                MapEffect.Instance.CleanMosterEnterEffect();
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

            // The proxy's monster level is raised to this gate's attrCalLev when that is higher,
            // and never lowered.
            if (gate.attrCalLev > battlePvpProxy.monsterLev)
            {
                battlePvpProxy.SetMonsterLevel(gate.attrCalLev);
            }
            info.attrCalLev = gate.attrCalLev;
            info.lev = info.attrCalLev;
            info.groupIndex = groupIndex;
            info.routeIndex = battlePvpProxy.GetChangeLine(groupIndex, lineId);
            info.tempRouteIndex = lineId;
            // Node 1 of the changed route gives the grid the element spawns from.
            RouteElement routeLine = battleLevelProxy.GetLine(info.routeIndex);
            int genGridNodeIndex = routeLine.nodes[lineNodeIndex].grid;
            int offsetY = BattleDefine.offsetY;

            GenUnitEntityStructure entityInfo = new GenUnitEntityStructure();
            entityInfo.entityData = info;
            entityInfo.line = routeLine;
            entityInfo.posY = offsetY;
            bool useLineGrid = false;
            bool needScalarTweenAction = false;

            //龙骨兴召唤龙骸骑士特殊处理，立即召唤
            if (baseId == 92022 || baseId == 30002)
            {
                interval = 0;
            }
            // The element carries the interval and round. It then goes to the per-line queue in
            // multi-line mode, or to the group's queue otherwise.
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

        private void ShowLine(int delta, int groupIndex, int curLineId)
        {
        }
    }
}
