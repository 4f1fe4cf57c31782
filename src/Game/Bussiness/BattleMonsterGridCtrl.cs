/*
 * Picks attack targets by scanning board grids in order of nearness, and keeps the boss and
 * extra-grid bookkeeping that those scans read. SetSortGrids builds, for group 1 and group 2, a
 * list of buckets whose position is a distance index, each holding the walkable grids at that
 * index. FilterMonster, FindRampartSelfLatelyDis and FindGridsRampartLatelyDis walk those buckets
 * nearest-first. HeroSpecFindMonster and PrioritySeparate instead draw weighted-random grids from
 * a skill's attack range. EnterGrid and ExitGrid keep the level proxy's grid tables, the boss
 * occupancy tables and the PvP extra-grid owners in step as entities move. OnInitialize must run
 * first to fetch proxies and fill the static pools, then Initialize(battleType) and SetSortGrids
 * must run before any of the sorted scans.
 */
using System;
using Game.BussinessData;
using Game.Logic;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// Holds per-battle search state for one controller, while the object pools below are static
    /// and so shared by every instance.
    /// </summary>
    public class BattleMonsterGridCtrl : Controller
    {
        /// <summary>
        /// Battle-mode flags set by Initialize; at most one is true, and when none is,
        /// GetGridEntitys returns null and the mode-specific reset calls are skipped.
        /// </summary>
        private bool isPvp;
        private bool isCooperate;
        private bool isSingle;
        /// <summary>
        /// Proxy and controller references are filled by OnLuaReload and stay null until
        /// OnInitialize or a reload has run.
        /// </summary>
        private BattleEntityProxy battleEntityProxy;
        private BattleLevelProxy battleLevelProxy;
        private BattleAtkRangeCtrl battleAtkRangeCtrl;
        private BattleChessProxy battleChessProxy;
        private BattlePvpProxy battlePvpProxy;
        private BattleProxy battleProxy;
        //BOSS在各个路线上的格子
        Dictionary<int, Dictionary<int, int>> dicBossGrid = new Dictionary<int, Dictionary<int, int> > ()
        {
            { 1, new Dictionary<int, int>()},
            { 2, new Dictionary<int, int>()},
        };
        //BOSS占领的格子(被取消占领的格子的范围也会添加进来)
        Dictionary<int, Dictionary<int, bool>> dicBossOccupyGrids = new Dictionary<int, Dictionary<int, bool>>()
        {
            { 1, new Dictionary<int, bool>()},
            { 2, new Dictionary<int, bool>()},
        };
        //BOSS换格子的逻辑帧
        Dictionary<int, int> bossChangeGridFrame = new Dictionary<int, int>()
        {
            { 1, 0},
            { 2, 0},
        };

        /// <summary>
        /// Per group, the bucket list built by SetSortGrids: a bucket's position in the list is its
        /// distance index and its elements are grid ids. Scans walk it from position 0 upward, so
        /// lower positions are searched first.
        /// </summary>
        Dictionary<int, List<IndexGrid>> sortGrids = new Dictionary<int, List<IndexGrid>>()
        {
            { 1, new List<IndexGrid>() },
            { 2, new List<IndexGrid>() },
        };

        #region 公用变量
        /// <summary>
        /// Maps how many entities stand on one grid to a weight factor, loaded by Initialize from
        /// config ranges. HeroSpecFindMonster reads it for mage attackers, and a count outside
        /// every configured range has no entry in the dictionary.
        /// </summary>
        Dictionary<int, int> mageFixFactor = new Dictionary<int, int>();

        /// <summary>
        /// Scratch lists reused by PrioritySeparate and cleared at the start of each call; the pk
        /// lists hold grids outside the caller's own battle area.
        /// </summary>
        List<BattleAtkGridElement> polluteList = new List<BattleAtkGridElement>();
        List<BattleAtkGridElement> cleanList = new List<BattleAtkGridElement>();
        List<BattleAtkGridElement> pkPolluteList = new List<BattleAtkGridElement>();
        List<BattleAtkGridElement> pkCleanList = new List<BattleAtkGridElement>();

        /// <summary>
        /// Scratch lists for the weighted pick in HeroSpecFindMonster, split into the group's own
        /// grids and the other side's grids, and cleared before each use.
        /// </summary>
        List<BattleAtkGridElement> weightList = new List<BattleAtkGridElement>();
        List<BattleAtkGridElement> pkWeightList = new List<BattleAtkGridElement>();

        /// <summary>
        /// Static scratch vectors for the planar distance in FindRampartSelfLatelyDis; every call
        /// overwrites them, and all instances share them.
        /// </summary>
        static VInt2 vint28 = new VInt2(0,0);
        static VInt2 vint29 = new VInt2(0,0);
        static VInt2 vint31 = new VInt2(0,0);

        /// <summary>
        /// Ids of bosses and elites already added during the current FilterMonster call, so that
        /// the same-distance extra-grid pass does not add them a second time; the call clears it
        /// first.
        /// </summary>
        readonly HashSet<int> dicHitBossOrElite = new HashSet<int>();
        #endregion

        public BattleMonsterGridCtrl(Facade facade) : base(facade)
        {
        }

        /// <summary>每次重新加载Lua代码的时候都会调用，也叫作Hotfix</summary>
        public override void OnLuaReload()
        {
            // The ?? keeps any reference that is already set, so a reload only fills in those that
            // are still null.
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
            battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
            battleAtkRangeCtrl = battleAtkRangeCtrl ?? Facade.GetCtrl<BattleAtkRangeCtrl>();
            battleChessProxy = battleChessProxy ?? Facade.GetProxy<BattleChessProxy>();
            battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
        }

        public override void OnInitialize()
        {
            // Proxies are fetched first so later calls can use them; the pools are static, so
            // calling this again replaces the shared stacks with fresh ones.
            OnLuaReload();
            FindDataPool.Initialize(50);
            FindEntityParamPool.Initialize(50);
            FindEntityPool.Initialize(50);
            FindHeroEntityPool.Initialize(50);
            FindListIntPool.Initialize(50);
            FindNpcEntityPool.Initialize(50);
            // The grid-element pool is sized far above the bucket pool because SetSortGrids takes
            // one element per walkable grid but only one bucket per distance index.
            FindIndexGridPool.Initialize(100);
            FindIndexGridElementPool.Initialize(600);
        }

        public void Initialize(BattleDefine.BattleType battleType)
        {
            // Only the pvp, cooperate and single battle types set a flag; any other type leaves
            // all three false.
            isPvp = battleType == BattleDefine.BattleType.pvp;
            isCooperate = battleType == BattleDefine.BattleType.cooperate;
            isSingle = battleType == BattleDefine.BattleType.single;
            // Cleared so that re-initializing does not keep factors from an earlier config load.
            mageFixFactor.Clear();
            // The config's first array is a list of triples [from, to, factor]; each count
            // from..to inclusive gets the factor. For example [1,3,120] sets counts 1, 2 and 3 to
            // 120, and a later triple overwrites any overlap.
            var cfg = DT.BattleData.data_chess_const[116].GetArrayArrayArrayInt();
            foreach (var list in cfg[0])
            {
                for (int i = list[0]; i <= list[1]; i++)
                {
                    mageFixFactor[i] = list[2];
                }
            }
        }

        /// <summary>
        /// Registers an entity on a grid it has just entered; a newGrid of 0 means no board grid,
        /// so nothing is recorded.
        /// </summary>
        public void EnterGrid(BattleBaseEntity entity, int newGrid, int groupIndex)
        {
            if (newGrid == 0)
            {
                return;
            }
            if (FindEntityUtils.IsBoss(entity))
            {
                // Stores entity.curGrid rather than newGrid, so the boss table holds whatever
                // curGrid is at the moment of the call.
                dicBossGrid[groupIndex][entity.entityData.id] = entity.curGrid;
                // Rebuilds the group's boss-occupied area and stamps the frame each time any boss
                // moves.
                BossChangeGrid(groupIndex);
            }

            //增加路线格子的额外拥有者
            var line = battleLevelProxy.GetLine(entity.entityData.routeIndex);
            // The grid one step further along the entity's route; 0 means there is none. Bosses
            // and elites are also registered there, so same-distance searches in FilterMonster see
            // them one grid ahead.
            var extraGrid = battleLevelProxy.GetLineGridByIndex(line, entity.gridIndex + 1);
            if (extraGrid != 0 && FindEntityUtils.IsBossOrElite(entity))
            {
                battlePvpProxy.SetMonsterExtraGrids(groupIndex, extraGrid, entity);
            }
            // The level proxy's grid table is what every scan in this controller reads through
            // GetAllGridAttr and GetGridEntitys.
            battleLevelProxy.AddGridEntity(entity, newGrid, groupIndex);
        }

        /// <summary>
        /// Undoes EnterGrid for the grid being left; a curGrid of 0 means the entity was on no
        /// grid, so nothing is removed.
        /// </summary>
        public void ExitGrid(BattleBaseEntity entity, int gridIndex, int groupIndex, int curGrid)
        {
            if (curGrid == 0)
            {
                return;
            }
            if (FindEntityUtils.IsBoss(entity))
            {
                dicBossGrid[groupIndex].Remove(entity.entityData.id);
                BossChangeGrid(groupIndex);
            }
            // Releases the extra-grid ownership through entity.nextGrid, so that field must name
            // the grid EnterGrid registered for the release to match.
            if (FindEntityUtils.IsBossOrElite(entity) && entity.nextGrid != 0)
            {
                battlePvpProxy.RemoveMonsterExtraGrids(groupIndex, entity.nextGrid, entity);
            }
            battleLevelProxy.RemoveGridEntity(entity, curGrid, groupIndex);
        }

        /// <summary>
        /// Recomputes the occupied set from scratch as the union of the nine-around range of every
        /// boss still in the group's table. A new dictionary replaces the old one, so anyone
        /// holding the previous dictionary keeps the stale copy. With no bosses left, the set is
        /// empty.
        /// </summary>
        void BossChangeGrid(int groupIndex)
        {
            Dictionary<int, bool> occupyGridCache = new Dictionary<int, bool>();
            this.dicBossOccupyGrids[groupIndex] = occupyGridCache;
            foreach (var kv in this.dicBossGrid[groupIndex])
            {
                int grid = kv.Value;
                var occupyGridList = battleAtkRangeCtrl.GetNineAroundRange(grid);
                foreach (var gridItem in occupyGridList)
                {
                    if (!occupyGridCache.ContainsKey(gridItem))
                    {
                        occupyGridCache[gridItem] = true;
                    }
                }
            }
            // Records the logic frame at which the occupied set last changed.
            bossChangeGridFrame[groupIndex] = BattleDefine.logicFrame;
        }

        /// <summary>
        /// Chooses the mode lookup: pvp uses the caller's group, cooperate always asks for group 0,
        /// and single always asks for group 1. None of the three paths uses targetNum.
        /// </summary>
        public List<BattleBaseEntity> GetGridEntitys(int groupIndex, int grid, int targetNum = 0)
        {
            if (isPvp)
            {
                return PvpGetGridEntitys(groupIndex, grid, targetNum);
            }
            else if (isCooperate)
            {
                return CooperateGetGridEntitys(grid);
            }
            else if (isSingle)
            {
                return SingleGetGridDataEntitys(groupIndex, grid, targetNum);
            }
            return null;
        }

        /// <summary>
        /// Counts every monster in the group; range is not considered.
        /// </summary>
        public int GetCanAttackMonsterNum(int groupIndex)
        {
            return battleEntityProxy.GetMonsterCountByGroupIndex(groupIndex);
        }

        private void Clear()
        {
            if (isPvp)
            {
                PvpClear();
            }
            else if (isCooperate)
            {
                CooperateClear();
            }
            else if (isSingle)
            {
                SingleClear();
            }
        }

        /// <summary>
        /// Returns every bucket to the pool for both groups. IndexGrid.Clear, called by Release,
        /// also returns each bucket's grid elements, so the lists are left empty until the next
        /// SetSortGrids.
        /// </summary>
        public override void ResetData()
        {
            for (int i = 1; i <= 2; i++)
            {
                var list = sortGrids[i];
                foreach (var item in list)
                {
                    FindIndexGridPool.Release(item);
                }
                list.Clear();
            }

            if (isPvp)
            {
                PvpResetData();
            }
            else if (isCooperate)
            {
                CooperateResetData();
            }
            else if (isSingle)
            {
                SingleResetData();
            }
        }

        public void ClearFrame()
        {
        }

        //怪物查玩家
        public void MonsterFindHeroes(List<int> aryEntityList, int groupIndex, int curGrid, int targetNum, 
            FindEntityDefine.OperateType operateType, FindEntityParam findParam, RangeInfo rangeParam, bool needEntityId = false)
        {
            // Builds the list of grids to check from the range type. Fixed ranges use the skill's
            // precomputed grids and need no geometry test. Circle ranges use a grid cover and then
            // test each hero's exact position. card_unit_all yields an empty grid list, so nothing
            // is found.
            List<int> listenGrids = null;
            bool noNeedFindByType = true;
            if (rangeParam.type == RangeDefine.RangeType.Fixed)
            {
                var atkData = battleAtkRangeCtrl.GetEntityAtkData(groupIndex, curGrid, findParam.skillId, findParam.skillLev, rangeParam, 0, null);
                listenGrids = atkData.listenGrids;
                noNeedFindByType = false;
            }
            else if (rangeParam.type == RangeDefine.RangeType.circle)
            {
                var atkData = battleAtkRangeCtrl.GetEntityAtkDataByCircle(curGrid, rangeParam, 0);
                listenGrids = atkData.listenGrids;
            }
            else if (rangeParam.type == RangeDefine.RangeType.card_unit_all)
            {
                PrintUtils.LogError("看情况");
                listenGrids = new List<int>();
            }

            // Each grid maps to at most one hero id per group, so every grid adds at most one
            // result.
            var dicGridToHeroId = battleChessProxy.dicGridToHeroId[groupIndex];
            var dicHeroIdToPlaceInfo = battleChessProxy.dicHeroIdToPlaceInfo;
            foreach (var grid in listenGrids)
            {
                if (dicGridToHeroId.TryGetValue(grid, out int heroId))
                {
                    BattleBaseEntity entity = dicHeroIdToPlaceInfo[heroId].entity;
                    if (FindEntityUtils.IsCanSelect(entity, operateType, false, BattleDefine.AtkType.none, null))
                    {
                        bool pass = true;
                        if (noNeedFindByType)
                        {
                            // Only non-Fixed ranges reach this test, because their grid cover can
                            // be wider than the real shape.
                            pass = GeometryFindEntity.IsInRange(entity.GetPos(), rangeParam, findParam.transInfo);
                        }
                        if (pass)
                        {
                            // Callers pick whether they get entity ids or the chess hero ids used
                            // as keys in dicGridToHeroId.
                            if (needEntityId)
                            {
                                aryEntityList.Add(entity.entityData.id);
                            }
                            else
                            {
                                aryEntityList.Add(heroId);
                            }
                        }
                    }
                }

                // A targetNum of 0 means no limit. The check runs after each grid, and since one
                // grid adds at most one hero, the result stops exactly at targetNum.
                if (aryEntityList.Count >= targetNum && targetNum != 0)
                {
                    break;
                }
            }
        }

        //英雄查英雄
        public void HeroFindHeroes(int groupIndex, FindEntityParam findParam, RangeInfo rangeParam, List<BattleBaseEntity> aryEntityList, int excludeHeroEntityId = 0)
        {
            // Only Fixed ranges are resolved by grid offsets; any other range type returns every
            // hero in the group except excludeHeroEntityId, with no range test at all.
            if (rangeParam.type != RangeDefine.RangeType.Fixed)
            {
                battleEntityProxy.GetHeroListByGroupIndex<BattleBaseEntity>(groupIndex, aryEntityList, excludeHeroEntityId, false);
                return;
            }

            // The skill's center grid is the origin for the offsets below, and the attacker's own
            // grid is not used here.
            int skillGrid = findParam.centerGrid;
            var dicGridToHeroId = battleChessProxy.dicGridToHeroId[groupIndex];
            var dicHeroIdToPlaceInfo = battleChessProxy.dicHeroIdToPlaceInfo;

            //rangeParam 是对应英雄的 SkillRange
            if (findParam.passiveId != 0 && findParam.passiveRangeStep != 0)
            {
                // When a passive with a range step is active, the skill's redFishParam settings
                // can replace the whole range shape before the offsets are read.
                var skillId = findParam.skillId;
                BattleBaseEntity atkEntity = findParam.GetCommonEntity();
                GeometryEntitySkill skill = atkEntity.GetSkillById(skillId);
                if (skill != null)
                {
                    List<int> skillParamInfo = skill.GetSkillParamsArrayInt("redFishParam") ?? new List<int>();
                    BattleDefine.RedFishPrincessElement info = BattleUtils.GetRedFishPrincessParams(atkEntity.entityData.baseId, skillParamInfo);
                    if (info != null)
                    {
                        //修改攻击范围
                        rangeParam = info.range;
                    }
                }
            }

            // Each range item is a pair added to the origin: item[0] is added to the column and
            // item[1] to the row. For example, origin col 3 row 5 with item [1,-1] gives col 4 row
            // 4. A grid of 0 means the cell is off the board and is skipped.
            var col_row = battleLevelProxy.GetGridColRow(skillGrid);
            int fixCol = col_row.col, fixRow = col_row.row;
            foreach (var item in rangeParam.range.GetArrayArrayInt())
            {
                var realRow = item[0];
                var realCol = item[1];
                var col = fixCol + realRow;
                var row = fixRow + realCol;
                var grid = battleLevelProxy.ColRowToGrid(col, row);
                if (grid != 0 && dicGridToHeroId.TryGetValue(grid, out int heroEntityId))
                {
                    var target = dicHeroIdToPlaceInfo[heroEntityId].entity;
                    aryEntityList.Add(target);
                }
            }
        }

        /// <summary>
        /// Rebuilds the distance buckets for a group from the routes numbered min..max. It must run
        /// before FilterMonster, FindRampartSelfLatelyDis and FindGridsRampartLatelyDis, which read
        /// these buckets. FilterMonster also indexes buckets 1 to 3, so at least four must exist.
        /// </summary>
        public void SetSortGrids(int groupIndex, int min, int max)
        {
            // The old buckets go back to the pool first, and their elements go with them through
            // IndexGrid.Clear.
            var allSortGrids = sortGrids[groupIndex];
            foreach (var item in allSortGrids)
            {
                FindIndexGridPool.Release(item);
            }
            allSortGrids.Clear();

            //距离索引
            Dictionary<int, int> dicGridIndex = new Dictionary<int, int>();
            // Maps each route grid to its distance index. In cooperate mode both updateGridIndex
            // calls write into this same map, so a grid on both sides keeps the value from the
            // later call.
            var dicGridToRow = battleLevelProxy.dicGridToRow;

            //格子副本设置
            void updateGridIndex(int dynamicGroupIndex, int dynamicMin, int dynamicMax)
            {
                // For each route, every grid gets a distance index. In cooperate mode it is
                // toTarget + 1. Otherwise it is 15 minus the grid's row, clamped to at least 1:
                // row 12 gives 3, and row 15 or higher gives 1. The group then gets buckets
                // 0..highest index, and bucket 0 stays empty because every index is at least 1.
                int dynamicNum = 0;
                for (int i = dynamicMin; i <= dynamicMax; i++)
                {
                    // The route number passes through GetChangeLine, so the PvP proxy can swap
                    // which line a group uses; a line with no route element is skipped.
                    int line = battlePvpProxy.GetChangeLine(dynamicGroupIndex, i);
                    RouteElement element = battleLevelProxy.GetLine(line);
                    if (element != null)
                    {
                        foreach (FifoMap<int, LineGridElement>.Node node in element.lineGridList.Items())
                        {
                            int grid = node.Value.grid;
                            int index = 0;
                            if (isCooperate)
                            {
                                index = node.Value.toTarget + 1;
                            }
                            else
                            {
                                int row = dicGridToRow[grid];
                                int fixRow = 15 - row;
                                index = fixRow > 0 ? fixRow : 1;
                            }
                        
                            dicGridIndex[grid] = index;
                            if (dynamicNum < index)
                            {
                                dynamicNum = index;
                            }
                        }
                    }
                }
                // Capacity is set to the exact bucket count before the pooled buckets are
                // appended.
                sortGrids[dynamicGroupIndex].Capacity = dynamicNum + 1;
                for (int i = 0; i <= dynamicNum; i++)
                {
                    var item = FindIndexGridPool.Get();
                    sortGrids[dynamicGroupIndex].Add(item);
                }
            }

            // Puts each walkable grid id in dynamicMin..dynamicMax into the bucket for its
            // distance index, and grids that lie on no route default to bucket 1. Every index must
            // be below the bucket count made by updateGridIndex, or the list indexer throws.
            void updateSortGrids(int dynamicGroupIndex, int dynamicMin, int dynamicMax)
            {
                List<IndexGrid> dynamicSortGrids = sortGrids[dynamicGroupIndex];
                for (int i = dynamicMin; i <= dynamicMax; i++)
                {
                    if (battleLevelProxy.IsCanWalkGrid(i, dynamicGroupIndex))
                    {
                        int index = 0;
                        // The TryGetValue result decides the index, so a miss gives 1 rather than
                        // the 0 that TryGetValue leaves in its out variable.
                        index = dicGridIndex.TryGetValue(i, out index) ? index : 1;
                        var indexGridElement = FindIndexGridElementPool.Get();
                        indexGridElement.grid = i;
                        dynamicSortGrids[index].Add(indexGridElement);
                    }
                }
            }

            // In cooperate mode both groups' buckets are rebuilt together, because each side's
            // list ends up holding copies of the other side's buckets.
            if (isCooperate)
            {
                // The opposing group is the other of groups 1 and 2.
                int pkGroupIndex = groupIndex == 1 ? 2 : 1;
                var pkSortGrids = sortGrids[pkGroupIndex];
                foreach (var item in pkSortGrids)
                {
                    FindIndexGridPool.Release(item);
                }
                pkSortGrids.Clear();

                updateGridIndex(groupIndex, min, max);
                updateGridIndex(pkGroupIndex, min, max);
                // Grids 173..252 are placed in both groups, each one subject to that group's own
                // walkability check.
                updateSortGrids(1, 173, 252);
                updateSortGrids(2, 173, 252);

                //PK需要特殊处理(找的时候，要让自己和对方的格子统一，选择距离自己最近的目标)
                var sortMax = new Dictionary<int, int> { { 1, 0 }, { 2, 0 } };
                // Grids 61 to 172 go only into the group that owns them. sortMax records how deep
                // each group's buckets were filled so they can be copied across below.
                for (int i = 61; i <= 172; i++)
                {
                    for (int j = 1; j <= 2; j++)
                    {
                        // A grid counts for group j only if j can walk it and it lies in j's own
                        // battle area.
                        if (battleLevelProxy.IsCanWalkGrid(i, j) && BattleUtils.IsMyBattleGrid(i, j))
                        {
                            int index;
                            index = dicGridIndex.TryGetValue(i, out index) ? index : 1;
                            var indexGridElement = FindIndexGridElementPool.Get();
                            indexGridElement.grid = i;
                            // sortMax[j] ends as the highest bucket index that group j filled
                            // here, which sets how many buckets are copied across below.
                            if (sortMax[j] < index)
                            {
                                sortMax[j] = index;
                            }
                            sortGrids[j][index].Add(indexGridElement);
                        }
                    }
                }

                // Appends copies of group 1's buckets 1..sortMax[1] after group 2's own buckets,
                // so group 2 scans the opposing side's grids only after all of its own. For
                // example, if group 2 has buckets 0..5 and sortMax[1] is 3, its positions 6, 7 and
                // 8 become copies of group 1's buckets 1, 2 and 3.
                for (int j = 1; j <= sortMax[1]; j++)
                {
                    IndexGrid grid = sortGrids[1][j];
                    IndexGrid newSortGrids = CloneUtils.Copytab<IndexGrid>(grid);
                    sortGrids[2].Add(newSortGrids);
                }

                // Same copy in the other direction. It runs after the first copy, but it reads
                // only positions 1..sortMax[2] of group 2, which are its own buckets and not the
                // copies just appended.
                for (int j = 1; j <= sortMax[2]; j++)
                {
                    IndexGrid grid = sortGrids[2][j];
                    IndexGrid newSortGrids = CloneUtils.Copytab<IndexGrid>(grid);
                    sortGrids[1].Add(newSortGrids);
                }
            }
            else
            {
                // Outside cooperate mode, only the caller's group is rebuilt, over grid ids
                // 1..120.
                updateGridIndex(groupIndex, min, max);
                updateSortGrids(groupIndex, 1, 120);
            }
        }

        /// <summary>
        /// Cooperate mode reads grid entities through group 0, whatever group the caller is in.
        /// </summary>
        private List<BattleBaseEntity> CooperateGetGridEntitys(int grid)
        {
            return battleLevelProxy.GetGridEntitys(0, new List<int> { grid });
        }

        private void CooperateClear()
        {
        }

        private void CooperateResetData()
        {
            CooperateClear();
        }

        /// <summary>
        /// Comparison on max_hp, delegating the ordering to AlgoUtils.SortBigThan.
        /// </summary>
        private static int HpBiggerSorter(BattleBaseEntity x1, BattleBaseEntity x2)
        {
            long x1MaxHp = x1.GetAttr(BattleDefine.Attr.max_hp);
            long x2MaxHp = x2.GetAttr(BattleDefine.Attr.max_hp);
            return AlgoUtils.SortBigThan(x1MaxHp, x2MaxHp);
        }
        
        /// <summary>
        /// Comparison on current hp, delegating the ordering to AlgoUtils.SortLessThan.
        /// </summary>
        private static int HpLessSorter(BattleBaseEntity x1, BattleBaseEntity x2)
        {
            long x1Hp = x1.GetAttr(BattleDefine.Attr.hp);
            long x2Hp = x2.GetAttr(BattleDefine.Attr.hp);
            return AlgoUtils.SortLessThan(x1Hp, x2Hp);
        }

        //双斧用这个接口每秒1次
        public List<BattleBaseEntity> GetMonsterList(int groupIndex, int targetNum, FindEntityParam findParam, RangeInfo rangeParam, List<BattleBaseEntity> aryEntityList)
        {
            // For the standard_random priority, the caller's targetNum is replaced: 5 by default,
            // 8 for mages or warlocks, and 15 for skill 13000. The later skill-id checks override
            // targetNum whatever the priority type.
            var findType = findParam.targetPriorityType;
            bool isRandomTargetType = findType == BattleDefine.TargetPriorityType.standard_random;
            if (isRandomTargetType)
            {
                targetNum = 5;
                IEntityAble atkEntity = findParam.GetEntity();
                if (atkEntity.IsMage() || atkEntity.IsWarlock())
                {
                    targetNum = 8;
                }
                if (atkEntity.IsWarrior())
                {
                    targetNum = 5;
                }
                if (findParam.skillId == 13000)
                {
                    targetNum = 15;
                }
            }
            // These two skill ids raise the cap to 30, and the next check raises skill 40500 to
            // 80, so FilterMonster collects more candidates before any trimming below.
            if (findParam.skillId == 12800 || findParam.skillId == 40300)
            {
                //不会漏找任何一个目标
                targetNum = 30;
            }
            if (findParam.skillId == 40500)
            {
                targetNum = 80;
            }

            //2. 次级目标查找是不是有对应的逻辑(抖金，避免重复，比如减速，则找不减速的加在后面，不掺和到随机池去)
            bool specSlowFind = findParam.secondTargetPriorityType == BattleDefine.TargetPriorityType.not_slow_down ||
                                findParam.secondTargetPriorityType == BattleDefine.TargetPriorityType.not_poison;

            // FilterMonster fills aryEntityList nearest-first up to targetNum. firstEntity is the
            // fallback target, and it is set even when an entity is later excluded by the
            // slow-down or poison check.
            FilterMonster(groupIndex, targetNum, findParam, rangeParam, false, out BattleBaseEntity firstEntity, aryEntityList);

            //2. 次级目标查找是不是有对应的逻辑 （isRandomTargetType是在缺省的情况下，附加的50%规则)
            if (isRandomTargetType && aryEntityList.Count > 1)
            {
                //次级目标随机规则
                var secFindType = findParam.secondTargetPriorityType;
                // Keeps only the candidate with the highest max_hp; a strict greater-than test
                // means the earliest candidate wins a tie.
                if (secFindType == BattleDefine.TargetPriorityType.max_hp_height) //自动满血
                {   
                    BattleBaseEntity atkEntity = null; long maxHp = 0;
                    foreach (var entity in aryEntityList)
                    {
                        long hp = entity.GetAttr(BattleDefine.Attr.max_hp);
                        if (maxHp < hp)
                        {
                            maxHp = hp;
                            atkEntity = entity;
                        }
                    }
                    aryEntityList.Clear();
                    aryEntityList.Add(atkEntity);
                    return aryEntityList;
                }
                // Keeps only the candidate with the lowest current hp. The null check makes the
                // first candidate the starting value, and a strict test keeps the earliest on
                // ties.
                if (secFindType == BattleDefine.TargetPriorityType.hp_low) //自动残血
                {
                    BattleBaseEntity atkEntity = null; long hp = 0;
                    foreach (var entity in aryEntityList)
                    {
                        long curHp = entity.GetAttr(BattleDefine.Attr.hp);
                        if (atkEntity == null || hp > curHp)
                        {
                            hp = curHp;
                            atkEntity = entity;
                        }
                    }
                    aryEntityList.Clear();
                    aryEntityList.Add(atkEntity);
                    return aryEntityList;
                }
                //抖金规则(前N个随机排)
                var randEntityList = FindEntityPool.Get();
                // By default one candidate is kept. For a warlock or skill 40300 with targetNum
                // above 1, it keeps min(targetNum, count): targetNum 3 with 7 candidates keeps 3
                // after the shuffle.
                int randMaxNum = 1;
                //法师动态选择目标
                if (findParam.GetEntity().IsWarlock() || findParam.skillId == 40300)
                {
                    if (findParam.targetNum > 1)
                    {
                        randMaxNum = Math.Min(findParam.targetNum, aryEntityList.Count);
                    }
                }
                
                // The shuffle happens in place, then the first randMaxNum entries are copied into
                // a list taken from FindEntityPool.
                BattleHelper.Shuffle(aryEntityList);
                for (int i = 0; i < randMaxNum; i++)
                {
                    randEntityList.Add(aryEntityList[i]);
                }
                // The caller's list is released into FindEntityPool and a different list is
                // returned, so the caller must use the return value and stop using the list it
                // passed in.
                FindEntityPool.Release(aryEntityList);
                return randEntityList;
            }

            //4. 更精细查找特定目标
            if (specSlowFind && aryEntityList.Count == 0)
            {
                // When the not-slowed or not-poisoned filter removed every candidate, the first
                // in-range entity found is returned instead, so the attack still has a target.
                if (firstEntity != null)
                {
                    aryEntityList.Add(firstEntity);
                }
                return aryEntityList;
            }

            return aryEntityList;
        }

        /// <summary>
        /// Collects enemy targets, scanning the group's distance buckets nearest-first and keeping
        /// only grids in the attack's listen set when one exists. It stops once targetNum is
        /// reached (0 means no limit). firstEntity reports the first in-range target, overridden by
        /// bosses and elites. excludeEliteAndBoss leaves bosses and elites out of the list itself.
        /// </summary>
        private List<BattleBaseEntity> FilterMonster(int groupIndex, int targetNum, 
            FindEntityParam findParam, RangeInfo rangeParam, bool excludeEliteAndBoss, out BattleBaseEntity firstEntity, List<BattleBaseEntity> aryEntityList)
        {
            IEntityAble atkEntity = findParam.GetEntity();
            int atkGrid = findParam.centerGrid;
            firstEntity = null;
            if (atkEntity == null)
            {
                return aryEntityList;
            }
            // The origin is centerGrid when set, otherwise the attacker's grid. An origin of 0
            // gives no result, except for card_unit_all ranges.
            if ((atkGrid != 0 ? atkGrid : atkEntity.curGrid) == 0 && rangeParam.type != RangeDefine.RangeType.card_unit_all)
            {
                return aryEntityList;
            }
            // Fixed and fixed_grid ranges are exact at the grid level; every other type also needs
            // a geometric test on the entity's position.
            bool noNeedFindByType = rangeParam.type != RangeDefine.RangeType.Fixed && rangeParam.type != RangeDefine.RangeType.fixed_grid;
            //直线判断
            BattleAtkDataElement atkData = GetAtkDataInfo(groupIndex, findParam, rangeParam);
            // A null attack-data result means the range has no grid cover, so every sorted grid is
            // scanned with no listen-set filter.
            HashSet<int> dicListenGrids = null;
            bool needFindAll = true;
            if (atkData != null)
            {
                dicListenGrids = atkData.dicListenGrids;
                needFindAll = false;
            }

            var sortData = sortGrids[groupIndex];
            // Buckets 1 to 3 are reshuffled at most once per logic frame. Each grid gets a random
            // key from 1 to 10000, and the list is sorted by that key. Nearby grids at the same
            // distance are thus tried in a random order that stays the same for every search in
            // that frame.
            for (int i = 1; i <= 3; i++)
            {
                var gridData = sortData[i];
                if (gridData.updateFrame == 0 || gridData.updateFrame != BattleDefine.logicFrame)
                {
                    foreach (var gridEntityElement in gridData.list)
                    {
                        gridEntityElement.sortKey = BattleHelper.Random(1, 10000);
                    }
                    gridData.updateFrame = BattleDefine.logicFrame;
                    gridData.list.Sort((BattleMonsterGridCtrl.IndexGridElement a, BattleMonsterGridCtrl.IndexGridElement b) =>
                    {
                        return AlgoUtils.SortLessThan(a.sortKey, b.sortKey);
                    });
                }
            }
            

            //所有可被选中的灌木(为了缩短范围)
            var allGridAttr = battleLevelProxy.GetAllGridAttr(groupIndex);

            // Skill id kept for the cooperate-mode special case below.
            int skillId = findParam.skillId;

            //5. pk模式特殊处理
            if (isCooperate)
            {
                //汤米的惩击特殊处理
                if (skillId == 60021 || skillId == 60023)
                {
                    // For these two skill ids in cooperate mode, grids are read in the attack
                    // data's listen order rather than by distance bucket, and the search ends
                    // after those grids.
                    int dynamicNum = 0;
                    foreach (var grid in atkData.listenGrids)
                    {
                        var resultEntitys = allGridAttr[grid].entitys;
                        foreach (var node in resultEntitys.Items())
                        {
                            bool atkPass = true;
                            BattleBaseEntity entity = node.Value;
                            if (FindEntityUtils.IsCanSelect(entity, findParam.operateType, findParam.isSkillFirstFind, findParam.atkType, findParam.isSkillFirstFind ? atkEntity : null) && entity.entityData.group == BattleDefine.EntityGroup.enemy)
                            {
                                if (noNeedFindByType)
                                {
                                    atkPass = GeometryFindEntity.IsInRange(entity.GetPos(), rangeParam, findParam.transInfo);
                                }
                                if (atkPass)
                                {
                                    aryEntityList.Add(entity);
                                    dynamicNum++;
                                    if (targetNum > 0 && dynamicNum >= targetNum)
                                    {
                                        return aryEntityList;
                                    }
                                }
                            }
                        }
                    }
                    return aryEntityList;
                }
            }
            // The not-slowed and not-poisoned rules apply only on a skill's first find.
            bool isNotSlowDown = findParam.isSkillFirstFind && findParam.secondTargetPriorityType == BattleDefine.TargetPriorityType.not_slow_down;
            bool isNotPoison = findParam.isSkillFirstFind && findParam.secondTargetPriorityType == BattleDefine.TargetPriorityType.not_poison;
            // Returns true when an entity must be left out. Excluded ids are checked first. After
            // that only one rule applies, in this order: excludeEliteAndBoss, then not-slowed,
            // then not-poisoned.
            bool separateCheck(BattleBaseEntity entity)
            {
                if (findParam.excludeEntityIds != null)
                {
                    foreach (var item in findParam.excludeEntityIds)
                    {
                        if (entity.entityData.id == item)
                        {
                            return true;
                        }
                    }
                }
                if (findParam.excludeEntityId != 0)
                {
                    if (entity.entityData.id == findParam.excludeEntityId)
                    {
                        return true;
                    }
                }
                if (excludeEliteAndBoss)
                {
                    return FindEntityUtils.IsBossOrElite(entity);
                }
                else if (isNotSlowDown)
                {
                    return entity.ExistSignBuff(BuffDefine.SpecType.slowDown);
                }
                else if (isNotPoison)
                {
                    return entity.ExistSignBuff(BuffDefine.SpecType.poison);
                }
                return false;
            }
            //相同距离
            bool findSameDistance = findParam.isSkillFirstFind && findParam.secondTargetPriorityType == BattleDefine.TargetPriorityType.same_distance;
            // The same-distance rule caps the search at 10 targets.
            if (findSameDistance)
            {
                targetNum = 10;
            }

            // selectMaxGrid and its count track the fullest grid for isSelectMaxGrid searches; 0
            // means none has been picked yet.
            int selectMaxGridCount = 0;
            int selectMaxGrid = 0;
            dicHitBossOrElite.Clear();
            int findNum = 0;

            // allGridCount is the number of listen grids; once that many have been visited, the
            // scan stops early. It stays 0 without attack data, so the whole board is then
            // scanned.
            int allGridCount = 0;
            if (atkData != null)
            {
                allGridCount = atkData.listenGrids.Count;
            }
            int currentAttackGridCount = 0;
            foreach (var indexData in sortData)
            {
                foreach (var element in indexData.list)
                {
                    // Grids outside the listen set are skipped, and they do not count toward
                    // allGridCount.
                    if (!needFindAll && !dicListenGrids.Contains(element.grid))
                    {
                        continue;
                    }
                    currentAttackGridCount++;
                    FifoMap<int, BattleBaseEntity> gridAttr = allGridAttr[element.grid].entitys;
                    // In max-grid mode no entity is added during the scan; only the grid with
                    // strictly the most entities is remembered. A tie keeps the earlier, nearer
                    // grid, and the entities are collected after the loop.
                    if (findParam.isSelectMaxGrid)
                    {
                        if (gridAttr.Count > selectMaxGridCount)
                        {
                            // Under not-poisoned, once a grid is held, a fuller grid replaces it
                            // only if it has at least one entity that separateCheck does not
                            // reject. Either way the entities are not collected here.
                            if (selectMaxGrid != 0 && isNotPoison)
                            {
                                bool hasPoison = false;
                                foreach (var node in gridAttr.Items())
                                {
                                    if (!separateCheck(node.Value))
                                    {
                                        hasPoison = true;
                                        break;
                                    }
                                }
                                if (hasPoison)
                                {
                                    selectMaxGridCount = gridAttr.Count;
                                    selectMaxGrid = element.grid;
                                }
                                continue;
                            }
                            selectMaxGridCount = gridAttr.Count;
                            selectMaxGrid = element.grid;
                        }
                        continue;
                    }

                    foreach (var node in gridAttr.Items())
                    {
                        bool atkPass = true;
                        bool skillFindTop = true;

                        BattleBaseEntity entity = node.Value;
                        
                        if (FindEntityUtils.IsCanSelect(entity, findParam.operateType, findParam.isSkillFirstFind, findParam.atkType, findParam.isSkillFirstFind ? atkEntity : null)
                            && entity.entityData.group == BattleDefine.EntityGroup.enemy)
                        {
                            if (noNeedFindByType)
                            {
                                atkPass = GeometryFindEntity.IsInRange(entity.GetPos(), rangeParam, findParam.transInfo);
                            }
                            //在技能攻击后面（相对于超武OBB的解算，目前仅技能特殊过滤）
                            if (findParam.isFindTop)
                            {
                                VInt3 toPos = entity.GetPos();
                                // Keeps a target only when twice its forward z offset exceeds the
                                // absolute x offset. With dz 100, dx 150 gives 200 > 150 and
                                // passes, while dx 250 fails.
                                skillFindTop = (toPos.z - findParam.transInfo.posZ) * 2 > Math.Abs(toPos.x - findParam.transInfo.posX);
                            }
                            if (atkPass && skillFindTop)
                            {
                                // firstEntity starts as the first in-range target but is
                                // overwritten by each boss or elite found, so it ends as the last
                                // boss or elite seen, if there was one.
                                if (firstEntity == null)
                                {
                                    firstEntity = entity;
                                }
                                //第一个 Boss/精英怪 作为 首个目标
                                bool isBoss = FindEntityUtils.IsBossOrElite(entity);
                                if (isBoss)
                                {
                                    firstEntity = entity;
                                }
                                // The entity was already considered for firstEntity above, so an
                                // excluded entity can still be the GetMonsterList fallback.
                                if (!separateCheck(entity))
                                {
                                    aryEntityList.Add(entity);
                                    findNum++;
                                    if (isBoss)
                                    {
                                        dicHitBossOrElite.Add(entity.entityData.id);
                                    }
                                    // Returns as soon as the added count reaches a positive
                                    // targetNum.
                                    if (targetNum > 0 && findNum >= targetNum)
                                    {
                                        return aryEntityList;
                                    }
                                }
                            }
                        }
                    }
                    //相同距离
                    if (findSameDistance)
                    {
                        // Same-distance mode also takes bosses and elites that EnterGrid
                        // registered as owning this grid one step ahead. These are not checked for
                        // enemy group or geometry, and they do not count toward findNum.
                        FifoMap<int, BattleBaseEntity> extraAttr = battlePvpProxy.GetMonsterExtraGrids(groupIndex, element.grid);
                        if (extraAttr != null)
                        {
                            foreach (var node in extraAttr.Items())
                            {
                                BattleBaseEntity entity = node.Value;
                                // Registered extras that no longer have valid data are skipped,
                                // and are only logged in debug builds.
                                if (entity.entityData == null || !entity.isValid)
                                {
                                    if (DebugUtils.IS_DEBUG)
                                    {
                                        PrintUtils.LogErrorFormat("remove extra grid entity is null entityId:{0}, baseId:{1}, type:{2}", entity.entityId, entity.baseId, entity.GetType());
                                    }
                                    continue;
                                }
                                // A boss or elite already taken from its own grid is not added
                                // again.
                                if (dicHitBossOrElite.Contains(entity.entityData.id) || separateCheck(entity))
                                {
                                    continue;
                                }
                                
                                if (FindEntityUtils.IsCanSelect(entity, findParam.operateType, findParam.isSkillFirstFind, findParam.atkType, findParam.isSkillFirstFind ? atkEntity : null))
                                {
                                    aryEntityList.Add(entity);
                                    if (firstEntity == null)
                                    {
                                        firstEntity = entity;
                                    }
                                }
                            }
                        }
                    }
                    // In same-distance mode the search ends after the first grid that produced any
                    // target, so the results come from a single distance.
                    if (findSameDistance && firstEntity != null)
                    {
                        return aryEntityList;
                    }

                    //所有灌木的灌木数量
                    if (allGridCount != 0 && currentAttackGridCount >= allGridCount)
                    {
                        break;
                    }
                }
                //所有灌木的灌木数量
                if (allGridCount != 0 && currentAttackGridCount >= allGridCount)
                {
                    // Repeats the early stop for the outer bucket loop, since the inner break only
                    // leaves the current bucket.
                    break;
                }
            }

            // In max-grid mode the entities of the chosen grid are added here, with the same enemy
            // and selectability checks and the same targetNum cap.
            if (selectMaxGrid != 0)
            {
                foreach (var node in allGridAttr[selectMaxGrid].entitys.Items())
                {
                    BattleBaseEntity entity = node.Value;
                    if (FindEntityUtils.IsCanSelect(entity, findParam.operateType, findParam.isSkillFirstFind, findParam.atkType, findParam.isSkillFirstFind ? atkEntity : null)
                        && entity.entityData.group == BattleDefine.EntityGroup.enemy)
                    {
                        if (firstEntity == null)
                        {
                            firstEntity = entity;
                        }
                        aryEntityList.Add(entity);
                        findNum++;
                        if (FindEntityUtils.IsBossOrElite(entity))
                        {
                            dicHitBossOrElite.Add(entity.entityData.id);
                        }
                        if (targetNum > 0 && findNum >= targetNum)
                        {
                            return aryEntityList;
                        }
                    }
                }
            }
            return aryEntityList;
        }

        /// <summary>
        /// Single mode always reads group 1; groupIndex and targetNum are not used.
        /// </summary>
        private List<BattleBaseEntity> SingleGetGridDataEntitys(int groupIndex, int grid, int targetNum)
        {
            return battleLevelProxy.GetGridEntitys(1, new List<int> { grid });
        }

        private void SingleClear()
        {
        }

        private void SingleResetData()
        {
            SingleClear();
        }

        /// <summary>
        /// PvP reads the caller's group for the single grid requested.
        /// </summary>
        private List<BattleBaseEntity> PvpGetGridEntitys(int groupIndex, int grid, int targetNum)
        {
            return battleLevelProxy.GetGridEntitys(groupIndex, new List<int> { grid });
        }

        /// <summary>
        /// Finds the nearest selectable target, bucket by bucket, by planar x/z distance. As soon
        /// as a bucket produces a result it is returned, so a nearer entity in a later bucket is
        /// never compared. With isPriorityTLittleMonster, bosses and elites are set aside and
        /// returned only when no other target exists.
        /// </summary>
        public BattleBaseEntity FindRampartSelfLatelyDis(BattleBaseEntity bindEntity, bool isPriorityTLittleMonster = false)
        {
            var teamIndex = bindEntity.entityData.groupIndex;
            // No monsters in the team means there is nothing to scan.
            if (battleEntityProxy.GetMonsterCountByGroupIndex(teamIndex) == 0)
            {
                return null;
            }

            // A minDis of 0 means unset, so the first selectable entity always becomes the current
            // best.
            int minDis = 0;
            BattleBaseEntity resultEntity = null;
            BattleBaseEntity specialMonster = null;
            VInt3 pos = bindEntity.GetPos();
            vint28.Set(pos.x, pos.z);
            //灌木副本设置
            Dictionary<int, GridAttrElement> gridsAttr = battleLevelProxy.GetAllGridAttr(teamIndex);
            foreach (var indexData in sortGrids[teamIndex])
            {
                foreach (var element in indexData.list)
                {
                    foreach (var node in gridsAttr[element.grid].entitys.Items())
                    {
                        BattleBaseEntity entity = node.Value;
                        //选中目标
                        if (FindEntityUtils.IsCanSelect(entity, FindEntityDefine.OperateType.atk, false))
                        {
                            //距离计算
                            VInt3 entityPos = entity.GetPos();
                            vint29.Set(entityPos.x, entityPos.z);
                            VInt2.Sub(vint28, vint29, vint31);
                            int newDis = vint31.magnitude;
                            // Distances carry over between buckets, but the return after each
                            // bucket means only the bucket with the first hit matters.
                            if (newDis < minDis || minDis == 0)
                            {
                                // A boss or elite closer than the current best is remembered but
                                // does not lower minDis, so the last such one seen is the
                                // fallback.
                                if (isPriorityTLittleMonster && FindEntityUtils.IsBossOrElite(entity))
                                {
                                    specialMonster = entity;
                                    continue;
                                }
                                resultEntity = entity;
                                minDis = newDis;
                            }
                        }
                    }
                }
                if (resultEntity != null)
                {
                    return resultEntity;
                }
            }
            if (isPriorityTLittleMonster && specialMonster != null)
            {
                return specialMonster;
            }
            return null;
        }
        
        /// <summary>
        /// One result row: a grid, its bucket position as distance, and how many entities stand on
        /// it.
        /// </summary>
        public class GridsRampartLatelyDis
        {
            ///格子
            public int grid;
            ///距离
            public int dis;
            ///数量
            public int count;
        }
        /// <summary>
        /// Walks the group's buckets in order and collects up to needNum grids that have any entity
        /// on them. dis is the bucket's position, starting at 0. A needNum of 0 or less still
        /// returns the first occupied grid, because the count is checked only after it is added.
        /// </summary>
        public List<GridsRampartLatelyDis> FindGridsRampartLatelyDis(int groupIndex, int needNum, bool isBigBear)
        {
            // Comparison on entity count, delegating the ordering to AlgoUtils.SortBigThan.
            static Comparison<GridsRampartLatelyDis> BigCountSorter()
            {
                return (GridsRampartLatelyDis m, GridsRampartLatelyDis n) =>
                {
                    return AlgoUtils.SortBigThan(m.count, n.count);
                };
            }

            Dictionary<int, GridAttrElement> allGridAttr = battleLevelProxy.GetAllGridAttr(groupIndex);
            List<GridsRampartLatelyDis> resultList = new List<GridsRampartLatelyDis>();
            GridsRampartLatelyDis realFirstEntity = null;
            // The isBigBear search always considers up to 10 occupied grids, whatever needNum the
            // caller passed.
            if (isBigBear)
            {
                needNum = 10;
            }
            int dynamicDis = 0;
            foreach (var indexData in sortGrids[groupIndex])
            {
                // Captures the bucket position before the inner loop, so every grid in this bucket
                // shares the same dis.
                int fixDis = dynamicDis;
                foreach (var element in indexData.list)
                {
                    ///找格子上的城墙
                    int count = allGridAttr[element.grid].entitys.Count;
                    if (count > 0)
                    {
                        // Both branches store an occupied grid at dis 1, so after the scan
                        // realFirstEntity holds the last such grid found before the limit was
                        // reached.
                        if (isBigBear && realFirstEntity == null && fixDis == 1)
                        {
                            realFirstEntity = new GridsRampartLatelyDis { dis = fixDis, grid = element.grid, count = count };
                        }
                        else if (isBigBear && realFirstEntity != null && fixDis == 1)
                        {
                            realFirstEntity = new GridsRampartLatelyDis { dis = fixDis, grid = element.grid, count = count };
                        }
                        resultList.Add(new GridsRampartLatelyDis { dis = fixDis, grid = element.grid, count = count });
                        needNum--;
                        if (needNum <= 0)
                        {
                            break;
                        }
                    }
                }
                if (needNum <= 0)
                {
                    break;
                }
                dynamicDis++;
            }
            //映射表存第一测量与真实测量
            if (realFirstEntity != null)
            {
                // When a grid at dis 1 was recorded, it alone is returned and the other collected
                // grids are dropped.
                resultList.Clear();
                resultList.Add(realFirstEntity);
                return resultList;
            }
            //返回格子上多人城墙
            if (isBigBear && resultList.Count > 0)
            {
                // Otherwise isBigBear keeps only the first grid in the order set by
                // BigCountSorter.
                resultList.Sort(BigCountSorter());
                GridsRampartLatelyDis results = resultList[0];
                resultList.Clear();
                resultList.Add(results);
                return resultList;
            }
            return resultList;
        }

        private void PvpClear()
        {
        }

        private void PvpResetData()
        {
            PvpClear();
        }

        #region 灌木玩家相关逻辑
        /// <summary>
        /// Picks targets for a hero skill from its attack-range grids by weighted random draw
        /// rather than by distance. Particular skill ids and wave steps swap in range shapes from
        /// config. A chance-based lowest-hp pick can come first, and secondary priorities are
        /// handed to PrioritySeparate.
        /// </summary>
        public List<BattleBaseEntity> HeroSpecFindMonster(int groupIndex, int needMonsterNum, FindEntityParam findParam, RangeInfo rangeParam, List<BattleBaseEntity> aryEntityList)
        {
            // A zero atkStep or skillLev is treated as 1.
            int waveStep = (findParam.transInfo.atkStep != 0 ? findParam.transInfo.atkStep : 1);
            IEntityAble atkEntity = findParam.GetEntity();
            int skillId = findParam.skillId;
            int skillGrid = findParam.centerGrid;
            int skillLev = findParam.skillLev != 0 ? findParam.skillLev : 1;
            // Skill-id switches that choose a range override below; only the first matching branch
            // in the chain applies.
            bool isFindConstantCard = findParam.skillId == 12709 || findParam.skillId == 12700;
            bool specTargetCanSkipPoise = findParam.skillId == 13200;
            bool isCheckFanlin = findParam.skillId == 35800;
            bool isBlue = findParam.skillId == 13000 || findParam.skillId == 13003;
            bool isThroughDownFan = findParam.skillId == 40600;

            // The skill's center grid, when set, replaces the attacker's own grid as the range
            // origin.
            int atkGrid = atkEntity.curGrid;
            if (skillGrid != 0)
            {
                atkGrid = skillGrid;
            }
            RangeInfo realRangeInfo = null;
            Func<int, bool> checkRealEachGridFilter = null;
            int skillSpec = 0;

            //特殊目标,随机浮动规则，大哥技能
            IEntityAble realAtkEntity = atkEntity;
            // For a skill-tree attacker, class checks use the related entity found through relId;
            // if that lookup returns null, the skill tree itself is used.
            if (atkEntity.IsSkillTree())
            {
                int relId = ((BattleBaseAtkEntity)atkEntity).GetEntityData().relId;
                BattleBaseEntity target = battleEntityProxy.GetEntity(relId);
                if (target != null)
                {
                    realAtkEntity = target;
                }
            }
            // skillSpec is the percent chance passed to ProbPctValue below; warriors get 100, and
            // the branch for skill 13200 may replace it.
            if (realAtkEntity.IsWarrior())
            {
                skillSpec = 100;
            }
            // For skill 13200 on a wave step above 1, the range comes from config and the chance
            // is read per wave step. A step beyond the table uses its last row: with 4 rows, step
            // 6 reads row 4.
            if (waveStep > 1 && specTargetCanSkipPoise)
            {
                DynamicValueInfo specialDynamicCfg = new DynamicValueInfo(DT.BattleData.data_chess_const[111].GetArrayArrayArrayInt()[0]);
                realRangeInfo = new RangeInfo(rangeParam.type, specialDynamicCfg);

                var proCfg = DT.BattleData.data_chess_const[117].GetArrayArrayArrayInt()[0];
                if (waveStep > proCfg.Count)
                {
                    skillSpec = proCfg[proCfg.Count - 1][1];
                }
                else
                {
                    skillSpec = proCfg[waveStep - 1][1];
                }

            }
            else if (waveStep > 1 && isCheckFanlin)
            {
                DynamicValueInfo specialDynamicCfg = new DynamicValueInfo(DT.BattleData.data_chess_const[115].GetArrayArrayArrayInt()[0]);
                realRangeInfo = new RangeInfo(rangeParam.type, specialDynamicCfg);
                // Grid filter for skill 35800: outside cooperate mode only columns 2 to 6 pass,
                // and in cooperate mode only columns 3 to 11 pass.
                checkRealEachGridFilter = (int grid) =>
                {
                    int col = battleLevelProxy.GetGridCol(grid);
                    if ((!isCooperate && col > 1 && col < 7) ||
                    (isCooperate && col > 2 && col < 12))
                    {
                        return true;
                    }
                    return false;
                };
            }
            else if (isFindConstantCard)
            {
                DynamicValueInfo specialDynamicCfg = new DynamicValueInfo(DT.BattleData.data_chess_const[110].GetArrayArrayArrayInt()[0]);
                realRangeInfo = new RangeInfo(RangeDefine.RangeType.Fixed, specialDynamicCfg);
            }
            else if (isBlue)
            {
                DynamicValueInfo specialDynamicCfg = new DynamicValueInfo(DT.BattleData.data_chess_const[129].GetArrayArrayArrayInt()[0]);
                realRangeInfo = new RangeInfo(RangeDefine.RangeType.Fixed, specialDynamicCfg);
            }
            else if (isThroughDownFan)
            {
                DynamicValueInfo specialDynamicCfg = null;
                // Skill 40600 chooses its range config by whether the attacker stands in the left,
                // middle or right column; a grid in none of these leaves the config null.
                if (battleLevelProxy.IsLeftColGrid(atkEntity.curGrid))
                {
                    specialDynamicCfg = new DynamicValueInfo(DT.BattleData.data_chess_const[143].GetArrayArrayArrayInt()[0]);
                }
                else if (battleLevelProxy.IsMidColGrid(atkEntity.curGrid))
                {
                    specialDynamicCfg = new DynamicValueInfo(DT.BattleData.data_chess_const[144].GetArrayArrayArrayInt()[0]);
                }
                else if (battleLevelProxy.IsRightColGrid(atkEntity.curGrid))
                {
                    specialDynamicCfg = new DynamicValueInfo(DT.BattleData.data_chess_const[145].GetArrayArrayArrayInt()[0]);
                }
                realRangeInfo = new RangeInfo(RangeDefine.RangeType.Fixed, specialDynamicCfg);
            }
            else
            {
                realRangeInfo = rangeParam;
            }

            // The resulting attack grids carry the weights used by the weighted random draws
            // below.
            List<BattleAtkGridElement> atkGrids = battleAtkRangeCtrl.GetEntityAtkData(groupIndex, atkGrid, skillId, skillLev, realRangeInfo, waveStep, checkRealEachGridFilter).atkGrids;
            Dictionary<int, GridAttrElement> gridAttr = battleLevelProxy.GetAllGridAttr(groupIndex);

            //1 随机规则（抖金在这里）
            HashSet<int> dicSelectEntityId = new HashSet<int>();
            // Excluded ids are seeded into the picked set, so no draw below can choose them.
            if (findParam.excludeEntityIds != null)
            {
                foreach (var item in findParam.excludeEntityIds)
                {
                    dicSelectEntityId.Add(item);
                }
            }

            //先判断 是否匹配中了 大概概率
            if (BattleHelper.ProbPctValue(skillSpec) && specTargetCanSkipPoise)
            {
                // Skill 13200, when the chance roll succeeds, picks the lowest-hp selectable
                // entity in range. It skips the entity stored in specHpLowEntityId, which is
                // cleared on the skill's first find. The stored id lets the same entity be skipped
                // on the next search.
                BattleBaseEntity selectEntity = null;
                long hp = 0;
                if (findParam.isSkillFirstFind)
                {
                    realAtkEntity.specHpLowEntityId = 0;
                }
                foreach (var data in atkGrids)
                {
                    foreach (var node in gridAttr[data.grid].entitys.Items())
                    {
                        BattleBaseEntity entity = node.Value;
                        if (FindEntityUtils.IsCanSelect(entity, findParam.operateType, findParam.isSkillFirstFind, findParam.atkType, findParam.isSkillFirstFind ? atkEntity : null))
                        {
                            long entityHp = entity.GetAttr(BattleDefine.Attr.hp);
                            // A strict less-than test keeps the earliest entity on equal hp.
                            if (selectEntity == null || entityHp < hp)
                            {
                                //相同的虽然是血量低，血量更低的选其他，否则不变（不管它是否在范围内）
                                if (realAtkEntity.specHpLowEntityId == 0 || realAtkEntity.specHpLowEntityId != entity.entityData.id)
                                {
                                    selectEntity = entity;
                                    hp = entityHp;
                                }
                            }
                        }
                    }
                }
                //下次获取，避免下次不会被选中
                bool isFindLast = false;
                if (selectEntity != null)
                {
                    // If the pick matches the previous target, it is dropped and the search falls
                    // through to the normal rules; otherwise the pick is stored and returned
                    // alone.
                    if (findParam.lastTargetEntityId != 0 && findParam.lastTargetEntityId == selectEntity.entityData.id)
                    {
                        isFindLast = true;
                    }
                    else
                    {
                        realAtkEntity.specHpLowEntityId = selectEntity.entityData.id;
                        aryEntityList.Add(selectEntity);
                    }
                }
                // Also returns an empty list when no entity could be picked at all.
                if (!isFindLast)
                {
                    return aryEntityList;
                }
            }

            //2. 次级目标查找是不是有对应的逻辑(个人的次级选择优先决策)
            if (findParam.secondTargetPriorityType == BattleDefine.TargetPriorityType.not_slow_down ||
                findParam.secondTargetPriorityType == BattleDefine.TargetPriorityType.not_poison ||
                findParam.secondTargetPriorityType == BattleDefine.TargetPriorityType.not_control ||
                findParam.lowPriority != null)//优先级分离(怪物给的时候跳转)
            {
                // Secondary priorities and lowPriority lists are resolved by PrioritySeparate,
                // which draws clean grids first.
                return PrioritySeparate(groupIndex, gridAttr, atkGrids, dicSelectEntityId, findParam, needMonsterNum, aryEntityList);
            }

            // Only grids with entities are drawn from, and each is sorted into the caller's own
            // battle area or the other side's.
            weightList.Clear();
            pkWeightList.Clear();
            foreach (var element in atkGrids)
            {
                var resultEntitys = gridAttr[element.grid].entitys;
                if (resultEntitys.Count > 0)
                {
                    if (realAtkEntity.IsMage() && !isBlue)
                    {
                        // Mage weights scale with the entity count on the grid: count 3 with
                        // factor 120 and weightCfg 10 gives weight 1200. Skills 13000 and 13003
                        // keep their configured weight.
                        element.weight = IntMath.Divide(this.mageFixFactor[resultEntitys.Count] * element.weightCfg, 1);
                    }
                    if (BattleUtils.IsMyBattleGrid(element.grid, groupIndex))
                    {
                        weightList.Add(element);
                    }
                    else
                    {
                        pkWeightList.Add(element);
                    }
                }
            }

            // Draws grids by weight and takes the first selectable, not-yet-picked entity on each
            // grid. It stops when num targets are taken, the list empties, or 11 draws have run.
            Action<List<BattleAtkGridElement>, int> wightSeparate = (List<BattleAtkGridElement> list, int num) =>
            {
                int loopNum = 0;
                while (list.Count > 0 && num > 0)
                {
                    var element = (BattleAtkGridElement)BattleHelper.RandByWeight(list);
                    // The removal below uses the element's hitIndex as its list position, so that
                    // field must match where the element sits in the list.
                    int idx = element.hitIndex;
                    var resultEntitys = gridAttr[element.grid].entitys;
                    //与灌木上的英雄做索引对比
                    bool remove = true;
                    foreach (var node in resultEntitys.Items())//技能
                    {
                        BattleBaseEntity entity = node.Value;
                        if ((FindEntityUtils.IsCanSelect(entity, findParam.operateType, findParam.isSkillFirstFind, findParam.atkType, findParam.isSkillFirstFind ? atkEntity : null)) &&
                            !dicSelectEntityId.Contains(entity.entityData.id))
                        {
                            remove = false;

                            aryEntityList.Add(entity);
                            num--;
                            dicSelectEntityId.Add(entity.entityData.id);
                            // A grid with a single entity is removed once that entity is taken; a
                            // grid with more entities stays and can be drawn again.
                            if (resultEntitys.Count == 1)
                            {
                                //一个灌木没有才被移除
                                list.RemoveAt(idx);
                            }
                            break;
                        }
                    }
                    // A grid with no selectable, unpicked entity left is removed, so later draws
                    // skip it.
                    if (remove)
                    {
                        list.RemoveAt(idx);
                    }
                    loopNum++;
                    if (loopNum > 10)
                    {
                        break;
                    }
                }
            };
            // The group's own grids are drawn first; the other side's grids only make up any
            // shortfall.
            wightSeparate(weightList, needMonsterNum);
            //PK需要优先选择之前位置的，再决定用pk的
            if (aryEntityList.Count < needMonsterNum && pkWeightList.Count > 0)
            {
                int pkNum = needMonsterNum - aryEntityList.Count;
                wightSeparate(pkWeightList, pkNum);
            }
            return aryEntityList;

        }

        /// <summary>
        /// Sorts the attack grids into clean grids, which hold at least one selectable entity that
        /// passes the secondary check, and polluted grids, which hold entities but none that pass.
        /// Each set is split into own and opposing areas. Targets are then drawn from clean own,
        /// polluted own, clean opposing and polluted opposing grids, in that order, until
        /// needMonsterNum is met.
        /// </summary>
        private List<BattleBaseEntity> PrioritySeparate(int groupIndex, Dictionary<int, GridAttrElement> gridAttr, List<BattleAtkGridElement> atkGrids, 
            HashSet<int> dicSelectEntityId, FindEntityParam findParam, int needMonsterNum, List<BattleBaseEntity> aryEntityList)
        {
            polluteList.Clear();
            cleanList.Clear();
            pkPolluteList.Clear();
            pkCleanList.Clear();
            // Only one rule decides cleanliness, checked in this order: not slowed, not poisoned,
            // not controlled, then not on the lowPriority list.
            bool isNotSlowDown = findParam.secondTargetPriorityType == BattleDefine.TargetPriorityType.not_slow_down;
            bool isNotPoison = findParam.secondTargetPriorityType == BattleDefine.TargetPriorityType.not_poison;
            bool isNotControl = findParam.secondTargetPriorityType == BattleDefine.TargetPriorityType.not_control;
            bool isLowPriority = findParam.lowPriority != null;
            Func<BattleBaseEntity, bool> checkSeparate = (entity =>
            {
                if (isNotSlowDown)
                {
                    return !entity.ExistSignBuff(BuffDefine.SpecType.slowDown);
                }
                else if (isNotPoison)
                {
                    return !entity.ExistSignBuff(BuffDefine.SpecType.poison);
                }
                else if (isNotControl)
                {
                    // Not controlled means not levitating and carrying neither the dizziness nor
                    // the frozen buff.
                    bool isLevitate = entity.IsState(BattleDefine.EntityState.levitate);
                    bool hasDizziness = entity.ExistSignBuff(BuffDefine.SpecType.dizziness);
                    bool hasFrozen = entity.ExistSignBuff(BuffDefine.SpecType.frozen);
                    return !isLevitate && !hasDizziness && !hasFrozen;
                }
                else if(isLowPriority)//低优先级表内的目标不算清洁
                {
                    if (findParam.lowPriority.Contains(entity.entityData.id))
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            });
            //最后返回需要的数量
            foreach (var element in atkGrids)
            {
                var resultEntitys = gridAttr[element.grid].entitys;
                // Here IsMyBattleGrid decides whether a grid goes to the own or the opposing
                // lists.
                bool isCanWalk = BattleUtils.IsMyBattleGrid(element.grid, groupIndex);
                //第一个检测次级
                bool pollute = true;
                foreach (var node in resultEntitys.Items())//技能
                {
                    BattleBaseEntity entity = node.Value;
                    if (FindEntityUtils.IsCanSelect(entity, findParam.operateType, findParam.isSkillFirstFind, findParam.atkType, findParam.isSkillFirstFind ? findParam.GetEntity() : null)
                        && checkSeparate(entity))
                    {
                        if (isCanWalk)
                        {
                            cleanList.Add(element);
                        }
                        else
                        {
                            pkCleanList.Add(element);
                        }
                        pollute = false;
                        break;
                    }
                }
                // A grid with no entities goes into neither list, so it is never drawn.
                if (pollute && resultEntitys.Count > 0)
                {
                    if (isCanWalk)
                    {
                        polluteList.Add(element);
                    }
                    else
                    {
                        pkPolluteList.Add(element);
                    }
                }
            }
            // Draws from one list until num is met or the list is empty, and returns how many are
            // still needed. The draw takes the first selectable, unpicked entity on the grid,
            // which need not be the one that made the grid clean.
            Func<List<BattleAtkGridElement>, int, int> findHp = (List<BattleAtkGridElement> list, int num) =>
            {
                while (num > 0)
                {
                    if (list.Count <= 0)
                    {
                        break;
                    }
                    // The drawn element's hitIndex is used as its list position when it is
                    // removed.
                    var element = (BattleAtkGridElement)BattleHelper.RandByWeight(list);
                    int idx = element.hitIndex;
                    var resultEntitys = gridAttr[element.grid].entitys;
                    //与灌木上的英雄做索引对比
                    bool remove = false;
                    foreach (var node in resultEntitys.Items())//技能
                    {
                        BattleBaseEntity entity = node.Value;
                        if ((FindEntityUtils.IsCanSelect(entity, findParam.operateType, findParam.isSkillFirstFind, findParam.atkType)) &&
                            !dicSelectEntityId.Contains(entity.entityData.id))
                        {
                            aryEntityList.Add(entity);
                            dicSelectEntityId.Add(entity.entityData.id);
                            num--;
                            remove = true;
                            break;
                        }
                    }
                    // A grid is removed only once it has no selectable, unpicked entity left; a
                    // grid that yielded a target stays in the list for later draws.
                    if (!remove)
                    {
                        list.RemoveAt(idx);
                    }
                }
                return num;
            };
            //一个灌木到最后选择
            needMonsterNum = findHp(cleanList, needMonsterNum);
            // Each later list receives only the count the earlier lists could not fill.
            needMonsterNum = findHp(polluteList, needMonsterNum);
            needMonsterNum = findHp(pkCleanList, needMonsterNum);
            needMonsterNum = findHp(pkPolluteList, needMonsterNum);

            return aryEntityList;
        }

        #endregion

        //超武增加拼写攻击优先处理
        public List<int> FirstFindEliteAndBoss(int groupIndex, FindEntityParam findParam, RangeInfo rangeParam, 
            FindEntityDefine.FindEliteAndBossRule findEliteAndBossRule, List<int> aryEntityList)
        {
            // Puts bosses and elites first: up to targetNum ids that match the rule and are in
            // range. Any shortfall is filled with random ordinary monsters from FilterMonster. A
            // targetNum of 0 means no cap on the boss pass and no top-up afterwards.
            int findNum = findParam.targetNum;
            List<BattleNpcEntity> bossList = FindNpcEntityPool.Get();
            battleEntityProxy.GetEliteAndBossByGroupIndex(groupIndex, bossList, findNum);
            // With no bosses or elites in the group, nothing is added, not even ordinary monsters.
            if (bossList.Count == 0)
            {
                FindNpcEntityPool.Release(bossList);
                return aryEntityList;
            }
            HashSet<int> excludeIncludeIds = new HashSet<int>();
            int skillId = findParam.skillId;
            // For these skill ids, bosses and elites with rampartLength above 5 are excluded.
            if (skillId == 10900 || skillId == 10901 ||
                skillId == 10907)
            {
                foreach (var entity in bossList)
                {
                    if (entity.rampartLength > 5)
                    {
                        excludeIncludeIds.Add(entity.entityData.id);
                    }
                }
            }
            if (findParam.excludeEntityId != 0)
            {
                excludeIncludeIds.Add(findParam.excludeEntityId);
            }
            // As in FilterMonster, only non-grid-exact range types need the geometric position
            // test.
            bool noNeedFindByType = rangeParam.type != RangeDefine.RangeType.Fixed && rangeParam.type != RangeDefine.RangeType.fixed_grid;
            //直线判断
            BattleAtkDataElement atkData = GetAtkDataInfo(groupIndex, findParam, rangeParam);
            bool needFindAll = true;
            HashSet<int> dicListenGrids = null;
            if (atkData != null)
            {
                dicListenGrids = atkData.dicListenGrids;
                needFindAll = false;
            }
            foreach (var entity in bossList)
            {
                if (FindEntityUtils.IsCanSelect(entity, FindEntityDefine.OperateType.atk, false) 
                    && IsMatchEliteAndBoss(entity, findEliteAndBossRule))
                {
                    // Without attack data every candidate passes the grid check; otherwise the
                    // entity's current grid must be a listen grid.
                    if (needFindAll || dicListenGrids.Contains(entity.curGrid))
                    {
                        if (excludeIncludeIds.Contains(entity.entityData.id))
                        {
                            continue;
                        }
                        bool atkPass = true;
                        if (noNeedFindByType)
                        {
                            atkPass = GeometryFindEntity.IsInRange(entity.GetPos(), rangeParam, findParam.transInfo);
                        }
                        bool needPass = true;
                        // Entities on the lowPriority list are left out of the boss pass entirely.
                        if (findParam.lowPriority != null)
                        {
                            needPass = !findParam.lowPriority.Contains(entity.entityData.id);
                        }
                        if (atkPass && needPass)
                        {
                            aryEntityList.Add(entity.entityData.id);
                            if (findNum != 0 && aryEntityList.Count >= findNum)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            // A zero or negative shortfall skips the top-up.
            int difNeedNum = findNum - aryEntityList.Count;
            //多找怪物
            if (difNeedNum > 0)
            {
                var monsters = FindEntityPool.Get();
                // The top-up draws from at most 40 nearby monsters, with bosses and elites
                // excluded so that none repeats from the first pass.
                FilterMonster(groupIndex, 40, findParam, rangeParam, true, out BattleBaseEntity entity, monsters);
                //补足
                monsters = FindEntitySort.FetchRandom(monsters, difNeedNum);
                // The FetchRandom result replaces the pooled list, and that result is what gets
                // released afterward.
                foreach (BattleBaseEntity entity1 in monsters)
                {
                    aryEntityList.Add(entity1.entityData.id);
                }
                FindEntityPool.Release(monsters);
            }
            FindNpcEntityPool.Release(bossList);
            return aryEntityList;
        }

        /// <summary>
        /// Returns the ids of every hero summon in range, with no count cap. In cooperate mode the
        /// opposing group's summons are included too. The list is newly created for each call.
        /// </summary>
        public List<int> SummonPriority(int groupIndex, int pkGroupIndex, FindEntityParam findParam, RangeInfo rangeParam)
        {
            List<int> aryEntityList = new List<int>();
            List<BattleNpcEntity> summonList = FindNpcEntityPool.Get();
            battleEntityProxy.GetHeroSummonListByGroupIndex(groupIndex, summonList);
            if (isCooperate)
            {
                List<BattleNpcEntity> oppSummonList = FindNpcEntityPool.Get();
                battleEntityProxy.GetHeroSummonListByGroupIndex(pkGroupIndex, oppSummonList);
                foreach (var item in oppSummonList)
                {
                    summonList.Add(item);
                }
                FindNpcEntityPool.Release(oppSummonList);
            }
            
            // Range handling matches FirstFindEliteAndBoss: the listen-grid test, then geometry
            // for the non-grid-exact types.
            bool noNeedFindByType = rangeParam.type != RangeDefine.RangeType.Fixed && rangeParam.type != RangeDefine.RangeType.fixed_grid;
            //直线判断
            BattleAtkDataElement atkData = GetAtkDataInfo(groupIndex, findParam, rangeParam);
            bool needFindAll = true;
            HashSet<int> dicListenGrids = null;
            if (atkData != null)
            {
                dicListenGrids = atkData.dicListenGrids;
                needFindAll = false;
            }
            foreach (var entity in summonList)
            {
                if (FindEntityUtils.IsCanSelect(entity, FindEntityDefine.OperateType.atk, false))
                {
                    if (needFindAll || dicListenGrids.Contains(entity.curGrid))
                    {
                        bool atkPass = true;
                        if (noNeedFindByType)
                        {
                            atkPass = GeometryFindEntity.IsInRange(entity.GetPos(), rangeParam, findParam.transInfo);
                        }
                        if (atkPass)
                        {
                            aryEntityList.Add(entity.entityData.id);
                        }
                    }
                }
            }
            FindNpcEntityPool.Release(summonList);
            return aryEntityList;
        }

        /// <summary>
        /// Tests whether an entity fits the boss and elite rule. bossAndElite accepts any entity it
        /// is given, because the callers pass only bosses and elites; none accepts nothing.
        /// </summary>
        private bool IsMatchEliteAndBoss(BattleBaseEntity entity, FindEntityDefine.FindEliteAndBossRule findEliteAndBossRule)
        {
            if (findEliteAndBossRule == FindEntityDefine.FindEliteAndBossRule.none)
            {
                return false;
            }
            if (findEliteAndBossRule == FindEntityDefine.FindEliteAndBossRule.bossAndElite)
            {
                return true;
            }
            if (findEliteAndBossRule == FindEntityDefine.FindEliteAndBossRule.onlyBoss &&
                FindEntityUtils.IsBoss(entity))
            {
                return true;
            }
            if (findEliteAndBossRule == FindEntityDefine.FindEliteAndBossRule.onlyElite &&
                FindEntityUtils.IsElite(entity))
            {
                return true;
            }
            return false;
        }

        //找到正确的数据
        private BattleAtkDataElement GetAtkDataInfo(int groupIndex, FindEntityParam findParam, RangeInfo rangeParam)
        {
            // Returns the attack data for the range type, or null for any type not handled below.
            // A null result makes callers scan every grid without a listen set.
            int skillId = findParam.skillId;
            int skillLev = findParam.skillLev != 0 ? findParam.skillLev : 1;
            IEntityAble atkEntity = findParam.GetEntity();
            int skillGrid = findParam.centerGrid;
            // The skill's center grid, when set, is the origin; otherwise the attacker's current
            // grid is used.
            int atkGrid = skillGrid != 0 ? skillGrid : atkEntity.curGrid;
            BattleAtkDataElement atkData = null;
            if (rangeParam.type == RangeDefine.RangeType.Fixed)
            {
                // A passive with a range step looks up attack data under the passive id;
                // redFishParam settings can replace both the range and the step level.
                if (findParam.passiveId != 0 && findParam.passiveRangeStep != 0)
                {
                    int passiveLev = findParam.passiveRangeStep;
                    GeometryEntitySkill skill = ((BattleBaseEntity)atkEntity).GetSkillById(skillId);
                    if (skill != null)
                    {
                        List<int> skillParamInfo = skill.GetSkillParamsArrayInt("redFishParam") ?? new List<int>();
                        BattleDefine.RedFishPrincessElement info = BattleUtils.GetRedFishPrincessParams(((BattleBaseEntity)atkEntity).entityData.baseId, skillParamInfo);
                        if (info != null)
                        {
                            //修改攻击范围
                            rangeParam = info.range;
                            passiveLev = info.lev;
                        }
                    }
                    atkData = battleAtkRangeCtrl.GetEntityAtkData(groupIndex, atkGrid, findParam.passiveId, skillLev, rangeParam, passiveLev, null);
                }
                else
                {
                    // A non-zero buff level replaces the skill level when the Fixed attack data is
                    // looked up.
                    if (findParam.buffLev != 0)
                    {
                        skillLev = findParam.buffLev;
                    }
                    atkData = battleAtkRangeCtrl.GetEntityAtkData(groupIndex, atkGrid, skillId, skillLev, rangeParam, 0, null);
                }
            } else if (rangeParam.type == RangeDefine.RangeType.circle || rangeParam.type == RangeDefine.RangeType.sector)
            {
                //有偏移的圆形
                if (rangeParam.offset != 0)
                {
                    //矢量两端重起计算
                    SkillRelTransInfo transInfo = findParam.transInfo;
                    TinyPos target = GeometryFindEntity.GetPosByOffset(transInfo.posX, transInfo.posZ, transInfo.dirX, transInfo.dirZ, rangeParam.offset);
                    // An offset circle or sector is centred on the grid under the offset point.
                    // Here a 0 grid from PosToGrid is used as it is.
                    atkGrid = battleLevelProxy.PosToGrid(target.x, target.z);
                }
                atkData = battleAtkRangeCtrl.GetEntityAtkDataByCircle(atkGrid, rangeParam, 0);
            } else if (rangeParam.type == RangeDefine.RangeType.fixed_grid)
            {
                atkData = battleAtkRangeCtrl.GetEntityAtkDataByFixedGrid(skillId, skillLev, rangeParam);
            } else if (rangeParam.type == RangeDefine.RangeType.aabb || rangeParam.type == RangeDefine.RangeType.obb)
            {
                // Box ranges are covered by a circle of half the diagonal: width 300 and height
                // 400 give a diagonal of 500 and a radius of 250.
                int skillAOERange = IntMath.Divide(IntMath.Sqrt(rangeParam.width * rangeParam.width + rangeParam.height * rangeParam.height), 2);
                if (rangeParam.offset != 0)
                {
                    SkillRelTransInfo transInfo = findParam.transInfo;
                    TinyPos target = GeometryFindEntity.GetPosByOffset(transInfo.posX, transInfo.posZ, 
                        transInfo.dirX, transInfo.dirZ, rangeParam.offset);
                    // For boxes, an offset point off the board (grid 0) keeps the original origin.
                    int newAtkGrid = battleLevelProxy.PosToGrid(target.x, target.z);
                    if (newAtkGrid != 0)
                    {
                        atkGrid = newAtkGrid;
                    }
                }
                atkData = battleAtkRangeCtrl.GetEntityAtkDataByCircle(atkGrid, null, skillAOERange);
            }
            return atkData;
        }

        #region IndexGridPool
        /// <summary>
        /// Stack-based pool for distance buckets. Get pops a pooled object or allocates a new one
        /// when the stack is empty. Release clears the object before pushing it back.
        /// </summary>
        private static class FindIndexGridPool
        {
            static Stack<IndexGrid> pool;

            public static void Initialize(int count)
            {
                pool = new Stack<IndexGrid>();
                for (int i = 0; i < count; i++)
                {
                    pool.Push(new IndexGrid());
                }
            }

            public static IndexGrid Get()
            {
                if (pool.Count > 0)
                {
                    // When isPrintDataPool is on, the pool logs an error once 6 or fewer objects
                    // remain, before the pop.
                    if (BattleDefine.isPrintDataPool && pool.Count <= 6)
                    {
                        PrintUtils.LogErrorFormat($"IndexGrid 爆了 {pool.Count}");
                    }
                    return pool.Pop();
                }
                else
                {
                    return new IndexGrid();
                }
            }

            /// <summary>
            /// Null is ignored. Nothing stops the same object from being pushed twice.
            /// </summary>
            public static void Release(IndexGrid param)
            {
                if (param == null)
                {
                    return;
                }
                param.Clear();
                pool.Push(param);
            }
        }

        /// <summary>
        /// One distance bucket: the grids at one index, plus the logic frame at which FilterMonster
        /// last shuffled them.
        /// </summary>
        private class IndexGrid
        {
            /// <summary>
            /// 0 means the bucket has not been shuffled yet, so FilterMonster shuffles it on its
            /// next search.
            /// </summary>
            public int updateFrame = 0;//logcFrame

            public List<IndexGridElement> list = new List<IndexGridElement>();

            public int Count
            {
                get
                {
                    return list.Count;
                }
            }

            public void Add(IndexGridElement e)
            {
                list.Add(e);
            }

            /// <summary>
            /// Clearing a bucket also releases its grid elements, which is how ResetData and
            /// SetSortGrids return them to their pool.
            /// </summary>
            public void Clear()
            {
                foreach (var item in list)
                {
                    FindIndexGridElementPool.Release(item);
                }
                list.Clear();
                updateFrame = 0;
            }
        }

        /// <summary>
        /// Same pooling scheme as the bucket pool, for the grid elements held inside buckets.
        /// </summary>
        private static class FindIndexGridElementPool
        {
            static Stack<IndexGridElement> pool;

            public static void Initialize(int count)
            {
                pool = new Stack<IndexGridElement>();
                for (int i = 0; i < count; i++)
                {
                    pool.Push(new IndexGridElement());
                }
            }

            public static IndexGridElement Get()
            {
                if (pool.Count > 0)
                {
                    if (BattleDefine.isPrintDataPool && pool.Count <= 6)
                    {
                        PrintUtils.LogErrorFormat($"IndexGridElement 爆了 {pool.Count}");
                    }
                    return pool.Pop();
                }
                else
                {
                    return new IndexGridElement();
                }
            }

            public static void Release(IndexGridElement param)
            {
                if (param == null)
                {
                    return;
                }
                param.Clear();
                pool.Push(param);
            }
        }

        /// <summary>
        /// One grid in a bucket, with the random key FilterMonster sorts by.
        /// </summary>
        private class IndexGridElement
        {
            public int grid = 0;
            public int sortKey = 0;

            public void Clear()
            {
                grid = 0;
                sortKey = 0;
            }
        }
        /// <summary>
        /// Builds a copy of a bucket out of pooled objects, copying the frame stamp and each
        /// element's grid and sort key.
        /// </summary>
        private IndexGrid CloneIndexGrid(IndexGrid grids)
        {
            IndexGrid newGrids = FindIndexGridPool.Get();
            newGrids.updateFrame = grids.updateFrame;
            foreach (var item in grids.list)
            {
                var gridEle = FindIndexGridElementPool.Get();
                gridEle.grid = item.grid;
                gridEle.sortKey = item.sortKey;
                newGrids.Add(gridEle);
            }
            return newGrids;
        }
        #endregion
    }
}
