/*
 * Tracks, for each of the two sides (group index 1 and 2), which monsters are still waiting to
 * receive each of four special statuses (poison, slowDown, firing, vulnerability) and which
 * currently carry one, plus a per-row count of monsters lacking each status. PutIntoWar queues an
 * entity in every in map of its side; OnHit moves it from a status's in map to the back of that
 * status's out map; OnDispel moves it back to the head of the in map; OnMonsterDie drops it from
 * all maps. The row counts move in step: AddRowCount and OnDispel raise them, OnHit and the death
 * of a waiting entity lower them. In cooperate battles, ChangeRowCount, the hit, dispel and death
 * handlers and both queries pass the call to BattleMonsterCopSpecTypeCtrl and leave this class's
 * maps untouched. Initialize must run before the other methods, and OnLuaReload must have fetched
 * the proxies first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Game.BussinessData;
using Game.Logic;

namespace Game.Bussiness
{
    public class BattleMonsterSpecTypeCtrl : Controller
    {
        /// <summary>
        /// When true, the methods add trace logs for each map move; these are written through
        /// LogErrorFormat like the real error reports.
        /// </summary>
        private bool isDebug = false;

        private BattleLevelProxy battleLevelProxy;
        private BattleProxy battleProxy;
        private BattleMonsterCopSpecTypeCtrl battleMonsterCopSpecTypeCtrl;
        private BattleAtkRangeCtrl battleAtkRangeCtrl;

        /// <summary>
        /// 排队怪物
        /// <GroupIndex,<BuffDefine.SpecType,FifoMap<int,monster>>>
        /// </summary>
        private Dictionary<int, Dictionary<BuffDefine.SpecType, FifoMap<int, BattleBaseEntity>>> dicInGroup = new Dictionary<int, Dictionary<BuffDefine.SpecType, FifoMap<int, BattleBaseEntity>>>();

        /// <summary>
        /// 出战怪物
        /// <GroupIndex,<BuffDefine.SpecType,FifoMap<int,monster>>>
        /// </summary>
        private Dictionary<int, Dictionary<BuffDefine.SpecType, FifoMap<int, BattleBaseEntity>>> dicOutGroup = new Dictionary<int, Dictionary<BuffDefine.SpecType, FifoMap<int, BattleBaseEntity>>>();

        /// <summary>
        /// 开启一些检查的处理
        /// </summary>
        private bool isCheck = true;

        /// <summary>
        /// 各个阵营的具体每一列的状态数量
        /// </summary>
        private Dictionary<int, Dictionary<int, Dictionary<BuffDefine.SpecType, int>>> rowCount = new Dictionary<int, Dictionary<int, Dictionary<BuffDefine.SpecType, int>>>{[1]=new Dictionary<int,Dictionary<BuffDefine.SpecType,int>>(),[2]= new Dictionary<int,Dictionary<BuffDefine.SpecType,int>>()};

        /// <summary>
        /// Leaves the proxy and controller fields null; they stay unset until OnInitialize or
        /// OnLuaReload runs.
        /// </summary>
        public BattleMonsterSpecTypeCtrl(Facade facade) : base(facade) { }

        /// <summary>
        /// Looks up the proxies and the cooperate and attack-range controllers again from the
        /// facade, so after a reload the fields point at the facade's current instances.
        /// </summary>
        public override void OnLuaReload()
        {
            battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();
            battleProxy = Facade.GetProxy<BattleProxy>();
            battleAtkRangeCtrl = Facade.GetCtrl<BattleAtkRangeCtrl>();
            battleMonsterCopSpecTypeCtrl = Facade.GetCtrl<BattleMonsterCopSpecTypeCtrl>();
        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize()
        {
            // Rebuilds every structure from scratch: rowCount gets rows 1 to 18 for groups 1 and 2
            // with all four counts at zero, and each group gets a fresh empty FIFO map per status
            // in both the in and out dictionaries.
            dicInGroup.Clear();
            // 初始化rowCount
            rowCount = new Dictionary<int, Dictionary<int, Dictionary<BuffDefine.SpecType, int>>>{[1]=new Dictionary<int,Dictionary<BuffDefine.SpecType,int>>(),[2]= new Dictionary<int,Dictionary<BuffDefine.SpecType,int>>()};
            for (int i = 1; i <= 2; i++)
            {
                for (int j = 1; j <= 18; j++)
                {
                    Dictionary<BuffDefine.SpecType, int> rowSpecCount = new Dictionary<BuffDefine.SpecType, int>();
                    rowSpecCount[BuffDefine.SpecType.poison] = 0;
                    rowSpecCount[BuffDefine.SpecType.slowDown] = 0;
                    rowSpecCount[BuffDefine.SpecType.firing] = 0;
                    rowSpecCount[BuffDefine.SpecType.vulnerability] = 0;
                    rowCount[i][j] = rowSpecCount;
                }
            }
            for (int i = 1; i <= 2; i++)
            {
                Dictionary<BuffDefine.SpecType, FifoMap<int, BattleBaseEntity>> dicSpec = new Dictionary<BuffDefine.SpecType, FifoMap<int, BattleBaseEntity>>();
                dicSpec[BuffDefine.SpecType.poison] = new FifoMap<int, BattleBaseEntity>();
                dicSpec[BuffDefine.SpecType.slowDown] = new FifoMap<int, BattleBaseEntity>();
                dicSpec[BuffDefine.SpecType.firing] = new FifoMap<int, BattleBaseEntity>();
                dicSpec[BuffDefine.SpecType.vulnerability] = new FifoMap<int, BattleBaseEntity>();
                dicInGroup[i] = dicSpec;
            }
            dicOutGroup.Clear();
            for (int i = 1; i <= 2; i++)
            {
                Dictionary<BuffDefine.SpecType, FifoMap<int, BattleBaseEntity>> dicSpec = new Dictionary<BuffDefine.SpecType, FifoMap<int, BattleBaseEntity>>();
                dicSpec[BuffDefine.SpecType.poison] = new FifoMap<int, BattleBaseEntity>();
                dicSpec[BuffDefine.SpecType.slowDown] = new FifoMap<int, BattleBaseEntity>();
                dicSpec[BuffDefine.SpecType.firing] = new FifoMap<int, BattleBaseEntity>();
                dicSpec[BuffDefine.SpecType.vulnerability] = new FifoMap<int, BattleBaseEntity>();
                dicOutGroup[i] = dicSpec;
            }
        }

        /// <summary>
        /// 当怪物放入战场之前统计行状态数量
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="grid"></param>
        public void AddRowCount(BattleBaseEntity entity, int grid, int groupIndex)
        {
            // Converts the grid cell to a row through the level proxy; a grid missing from
            // dicGridToRow throws KeyNotFoundException here.
            int row = battleLevelProxy.dicGridToRow[grid];
            // A count is raised only for statuses the entity does not already bear as a sign buff,
            // so a monster that enters already poisoned is not counted as waiting for poison in
            // its row.
            if (!entity.ExistSignBuff(BuffDefine.SpecType.slowDown))
            {
                ChangeRowCount(row, BuffDefine.SpecType.slowDown, 1, groupIndex);
            }
            if (!entity.ExistSignBuff(BuffDefine.SpecType.poison))
            {
                ChangeRowCount(row, BuffDefine.SpecType.poison, 1, groupIndex);
            }
            if (!entity.ExistSignBuff(BuffDefine.SpecType.firing))
            {
                ChangeRowCount(row, BuffDefine.SpecType.firing, 1, groupIndex);
            }
            if (!entity.ExistSignBuff(BuffDefine.SpecType.vulnerability))
            {
                ChangeRowCount(row, BuffDefine.SpecType.vulnerability, 1, groupIndex);
            }
        }

        /// <summary>
        /// 当怪物离开战场之后统计行状态数量
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="grid"></param>
        public void ReduceRowCount(BattleBaseEntity entity, int grid, int groupIndex)
        {
            // Mirrors AddRowCount with -1. The buff checks are made again at removal time, so the
            // counts only return to their earlier values if the entity's sign buffs are the same
            // as when it was added.
            int row = battleLevelProxy.dicGridToRow[grid];
            if (!entity.ExistSignBuff(BuffDefine.SpecType.slowDown))
            {
                ChangeRowCount(row, BuffDefine.SpecType.slowDown, -1, groupIndex);
            }
            if (!entity.ExistSignBuff(BuffDefine.SpecType.poison))
            {
                ChangeRowCount(row, BuffDefine.SpecType.poison, -1, groupIndex);
            }
            if (!entity.ExistSignBuff(BuffDefine.SpecType.firing))
            {
                ChangeRowCount(row, BuffDefine.SpecType.firing, -1, groupIndex);
            }
            if (!entity.ExistSignBuff(BuffDefine.SpecType.vulnerability))
            {
                ChangeRowCount(row, BuffDefine.SpecType.vulnerability, -1, groupIndex);
            }
        }

        /// <summary>
        /// 修改每一行的状态数量
        /// </summary>
        /// <param name="row"></param>
        /// <param name="specType"></param>
        /// <param name="value"></param>
        public void ChangeRowCount(int row, BuffDefine.SpecType specType, int value, int groupIndex)
        {
            // Cooperate battles keep their row counts in the other controller, so nothing in
            // rowCount changes here.
            if (battleProxy.battleType == BattleDefine.BattleType.cooperate)
            {
                battleMonsterCopSpecTypeCtrl.ChangeRowCount(row, specType, value, groupIndex);
                return;
            }
            // An unknown group, a row outside 1 to 18 or a status without an entry is skipped
            // silently instead of throwing. The sum is not clamped, so it can go below zero.
            if (!rowCount.TryGetValue(groupIndex, out var dicGroup))
                return;
            if (!dicGroup.TryGetValue(row, out var dicSpec))
                return;
            if (!dicSpec.TryGetValue(specType, out var dicRow))
                return;
            dicSpec[specType] = dicRow + value;
        }

        public void PutIntoWar(BattleBaseEntity entity)
        {
            // Adds the entity under its id to the back of all four in maps of its own side. With
            // isCheck on, a map that already holds the id is logged and skipped, while the other
            // maps still receive the entity.
            foreach (var item in dicInGroup[entity.entityData.groupIndex])
            {
                bool canPush = true;
                if (isCheck && item.Value.Contains(entity.entityData.id))
                {
                    PrintUtils.LogErrorFormat("什么鬼，[{0}]为啥已经存在了", entity.entityData.id);
                    canPush = false;
                }
                if (canPush)
                {
                    if (isDebug)
                    {
                        PrintUtils.LogErrorFormat("PutIntoWar.[{0}]", entity.entityData.id);
                    }
                    item.Value.PushBack(entity.entityData.id, entity);
                }
            }
        }

        /// <summary>
        /// Removes a dead entity from every in and out map of its side. The row count is lowered
        /// only for the status types the entity was still waiting for.
        /// </summary>
        public void OnMonsterDie(BattleBaseEntity entity)
        {
            if (battleProxy.battleType == BattleDefine.BattleType.cooperate)
            {
                battleMonsterCopSpecTypeCtrl.OnMonsterDie(entity);
                return;
            }
            int groupIndex = entity.entityData.groupIndex;
            Dictionary<BuffDefine.SpecType, FifoMap<int, BattleBaseEntity>> dicSpecMap = dicInGroup[groupIndex];
            // Casts the loop index straight to SpecType, so this relies on the four statuses
            // having the values 1 to dicSpecMap.Count.
            for (int i = 1; i <= dicSpecMap.Count; i++)
            {
                FifoMap<int, BattleBaseEntity> battleMap = dicSpecMap[(BuffDefine.SpecType)i];
                if (isDebug && battleMap.Contains(entity.entityData.id))
                {
                    PrintUtils.LogErrorFormat("SpecType[{0}],Id[{1}]死亡出InMap", i, entity.entityData.id);
                }
                // Membership is read before Remove so that the row count drops only when the
                // entity was really waiting for this status; a monster already carrying the status
                // is not counted in its row.
                bool wasWaiting = battleMap.Contains(entity.entityData.id);
                battleMap.Remove(entity.entityData.id);
                if (wasWaiting)
                {
                    // Uses the entity's current grid, so the row lowered is the row the monster
                    // stands in at the moment of death.
                    int row = battleLevelProxy.dicGridToRow[entity.curGrid];
                    ChangeRowCount(row, (BuffDefine.SpecType)i, -1, groupIndex);
                }
            }
            // Out maps are emptied of the entity without touching rowCount, because carrying a
            // status had already lowered that count in OnHit.
            dicSpecMap = dicOutGroup[entity.entityData.groupIndex];
            for (int i = 1; i <= dicSpecMap.Count; i++)
            {
                FifoMap<int, BattleBaseEntity> battleMap = dicSpecMap[(BuffDefine.SpecType)i];
                if (isDebug && battleMap.Contains(entity.entityData.id))
                {
                    PrintUtils.LogErrorFormat("SpecType[{0}],Id[{1}]死亡出OutMap", i, entity.entityData.id);
                }
                battleMap.Remove(entity.entityData.id);
            }
        }

        /// <summary>
        /// 怪物移除状态
        /// </summary>
        /// <param name="specType"></param>
        /// <param name="entity"></param>
        public void OnDispel(BuffDefine.SpecType specType, BattleBaseEntity entity)
        {
            if (battleProxy.battleType == BattleDefine.BattleType.cooperate)
            {
                battleMonsterCopSpecTypeCtrl.OnDispel(specType, entity);
                return;
            }
            int groupIndex = entity.entityData.groupIndex;
            // Only the side's out map for this status is considered; an entity that is not in it
            // is still handed to Remove.
            if (!dicOutGroup[groupIndex].TryGetValue(specType, out var battleMap))
                return;

            if (isDebug && battleMap.Contains(entity.entityData.id))
            {
                PrintUtils.LogErrorFormat("OnDispel,SpecType[{0}],Id[{1}]移除出OutMap", specType, entity.entityData.id);
            }

            battleMap.Remove(entity.entityData.id);
            // A dead monster is only removed and is not queued again.
            if (!entity.IsState(BattleDefine.EntityState.die))
            {
                var dicInSpecMap = dicInGroup[groupIndex];
                if (isCheck && dicInSpecMap[specType].Contains(entity.entityData.id))
                {
                    PrintUtils.LogErrorFormat("OnDispel,SpecType[{0}],Id[{1}]为啥会在InMap", specType, entity.entityData.id);
                }
                if (isDebug)
                {
                    PrintUtils.LogErrorFormat("OnDispel,SpecType[{0}],Id[{1}]加入InMap", specType, entity.entityData.id);
                }
                // PushHead puts the dispelled monster at the head of the in map, the opposite end
                // from where PutIntoWar and OnHit append.
                dicInSpecMap[specType].PushHead(entity.entityData.id, entity);
                // Restores the count that OnHit took away, at the row the monster now occupies,
                // which can differ from the row where it was hit.
                int row = battleLevelProxy.dicGridToRow[entity.curGrid];
                ChangeRowCount(row, specType, 1, groupIndex);
            }
        }

        /// <summary>
        /// 怪物被攻击
        /// </summary>
        /// <param name="specType"></param>
        /// <param name="entity"></param>
        public void OnHit(BuffDefine.SpecType specType, BattleBaseEntity entity)
        {
            if (battleProxy.battleType == BattleDefine.BattleType.cooperate)
            {
                battleMonsterCopSpecTypeCtrl.OnHit(specType, entity);
                return;
            }
            int groupIndex = entity.entityData.groupIndex;
            if (!dicInGroup[groupIndex].TryGetValue(specType, out var battleMap))
                return;

            if (isDebug && battleMap.Contains(entity.entityData.id))
            {
                PrintUtils.LogErrorFormat("OnHit,SpecType[{0}],Id[{1}]移除出InMap", specType, entity.entityData.id);
            }

            // Example: monster 7 on side 1 is poisoned while the poison count of its row is 3. It
            // leaves the poison in map, the count falls to 2, and it is appended to the poison out
            // map, so GetSpecMonsterCount(poison, 1) grows by one.
            battleMap.Remove(entity.entityData.id);
            // The decrement comes after Remove with no membership check, so it takes place whether
            // or not the entity was in the in map.
            int row = battleLevelProxy.dicGridToRow[entity.curGrid];
            ChangeRowCount(row, specType, -1, groupIndex);

            // A monster killed by the hit is not placed in the out map.
            if (!entity.IsState(BattleDefine.EntityState.die))
            {
                var dicInSpecMap = dicOutGroup[groupIndex];
                if (isCheck && dicInSpecMap[specType].Contains(entity.entityData.id))
                {
                    PrintUtils.LogErrorFormat("OnHit,SpecType[{0}],Id[{1}]为啥会在OutMap", specType, entity.entityData.id);
                }
                if (isDebug)
                {
                    PrintUtils.LogErrorFormat("OnHit,SpecType[{0}],Id[{1}]加入OutMap", specType, entity.entityData.id);
                }
                dicInSpecMap[specType].PushBack(entity.entityData.id, entity);
            }
        }

        /// <summary>
        /// 根据阵营，状态类型获取目标列表
        /// </summary>
        /// <param name="specType"></param>
        /// <param name="groupIndex"></param>
        /// <returns></returns>
        public List<BattleBaseEntity> GetSpecMonsterList(BuffDefine.SpecType specType, int groupIndex, int targetNum, BattleBaseEntity relEntity, RangeInfo rangeParam, int skillId)
        {
            if (battleProxy.battleType == BattleDefine.BattleType.cooperate)
            {
                return battleMonsterCopSpecTypeCtrl.GetSpecMonsterList(specType, groupIndex, targetNum, relEntity, rangeParam, skillId);
            }
            Dictionary<int, int> dicRangeGrid = null;
            // The grid filter applies only when a source entity is given, the skill id is non-zero
            // and the range type is Fixed; in all other cases every carrier of the status on the
            // side is returned.
            if (relEntity != null && skillId != 0 && rangeParam.type == RangeDefine.RangeType.Fixed)
            {
                // Range grids are taken from the source entity's grid and step for this skill, and
                // only the keys of dicGrids are used below.
                var atkData = battleAtkRangeCtrl.GetEntityAtkData(groupIndex, relEntity.curGrid, skillId, relEntity.entityData.step, rangeParam, 0);
                dicRangeGrid = atkData.dicGrids;
            }
            var list = new List<BattleBaseEntity>();
            // Reads the out map, the monsters that currently carry the status, in the order they
            // were added there; targetNum is not used, so the list is not cut to a count.
            foreach (var node in dicOutGroup[groupIndex][specType].Items())
            {
                if (dicRangeGrid != null && !dicRangeGrid.ContainsKey(node.Value.curGrid))
                {
                    continue;
                }
                list.Add(node.Value);
            }
            return list;
        }

        /// <summary>
        /// 根据阵营，状态类型获取数量
        /// </summary>
        /// <param name="specType"></param>
        /// <param name="groupIndex"></param>
        /// <returns></returns>
        public int GetSpecMonsterCount(BuffDefine.SpecType specType, int groupIndex)
        {
            if (battleProxy.battleType == BattleDefine.BattleType.cooperate)
            {
                return battleMonsterCopSpecTypeCtrl.GetSpecMonsterCount(specType, groupIndex);
            }
            // Counts all carriers of the status on the side, without any range filter.
            return dicOutGroup[groupIndex][specType].Count;
        }

        /// <summary>
        /// 清理数据
        /// </summary>
        public void Clear()
        {
            // Empties the maps and resets the counts in place instead of rebuilding them, so
            // Initialize must already have created groups 1 and 2 and rows 1 to 18, or the
            // indexers throw KeyNotFoundException.
            for (int i = 1; i <= 2; i++)
            {
                foreach (var item in dicInGroup[i])
                {
                    item.Value.Clear();
                }
                foreach (var item in dicOutGroup[i])
                {
                    item.Value.Clear();
                }
            }
            for (int i = 1; i <= 2; i++)
            {
                for (int j = 1; j <= 18; j++)
                {
                    // The same inner dictionary is zeroed in place, so writing it back into
                    // rowCount does not change anything.
                    Dictionary<BuffDefine.SpecType, int> rowSpecCount = rowCount[i][j];
                    rowSpecCount[BuffDefine.SpecType.poison] = 0;
                    rowSpecCount[BuffDefine.SpecType.slowDown] = 0;
                    rowSpecCount[BuffDefine.SpecType.firing] = 0;
                    rowSpecCount[BuffDefine.SpecType.vulnerability] = 0;
                    rowCount[i][j] = rowSpecCount;
                }
            }
        }

        public override void ResetData()
        {
            Clear();
        }

        #region 调试

        /// <summary>
        /// Logs the ids in the map in its iteration order as one table, for inspecting a queue by
        /// hand.
        /// </summary>
        public void PrintMap(FifoMap<int, BattleBaseEntity> map)
        {
            List<int> idList = new List<int>();
            foreach (var node in map.Items())
            {
                idList.Add(node.Value.entityData.id);
            }
            PrintUtils.LogTable("PrintMap", idList);
        }

        /// <summary>
        /// Covers only groups 1 and 2 with status values 1 and 2, cast to SpecType as in
        /// OnMonsterDie; the other two statuses are not written out.
        /// </summary>
        public string Dump()
        {
            StringBuilder sb = new StringBuilder();
            DumpEach(1, 1, sb);
            DumpEach(1, 2, sb);
            DumpEach(2, 1, sb);
            DumpEach(2, 2, sb);
            return sb.ToString();
        }

        private void DumpEach(int groupIndex, int specType, StringBuilder sb)
        {
            // Each call adds a segment such as "|groupIndex.1,specType.2,In Map[5,9,],Out
            // Map[3,]," with a trailing comma after each id.
            sb.AppendFormat("|groupIndex.{0},specType.{1},", groupIndex, specType);
            var map = dicInGroup[groupIndex][(BuffDefine.SpecType)specType];
            sb.Append("In Map[");
            foreach (var node in map.Items())
            {
                sb.Append(node.Value.entityData.id);
                sb.Append(",");
            }
            sb.Append("],");
            map = dicOutGroup[groupIndex][(BuffDefine.SpecType)specType];
            sb.Append("Out Map[");
            foreach (var node in map.Items())
            {
                sb.AppendValue(node.Value.entityData.id);
                sb.Append(",");
            }
            sb.Append("],");
        }
        #endregion
    }
}
