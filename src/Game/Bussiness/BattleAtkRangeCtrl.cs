/*
 * Computes and caches the board grids a skill can hit or watch, for three range types: offsets
 * around the caster (Fixed), a square around a centre sized from a radius (circle), and an
 * absolute grid list (fixed_grid). OnInitialize must run first so the proxies are set, then
 * Initialize allocates the per-group caches for groups 1 and 2, fills neighbour tables per grid,
 * and builds the static offset squares. GetAtkDataInfoBySkill dispatches by range type. Results
 * are stored in dicFixedAtkGrids and heroAtkGrids, so repeated queries with the same key return
 * the same list objects. ResetData empties these caches between battles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.BussinessData;

namespace Game.Bussiness
{
    /// <summary>
    /// Result of a range query: listenGrids keeps grids in build order with duplicates,
    /// dicListenGrids holds the same grids for membership tests, and atkGrids is only filled by the
    /// offset and real-time paths, staying null for circle and fixed-grid results.
    /// </summary>
    public class BattleAtkDataElement
    {
        public List<int> listenGrids;
        public HashSet<int> dicListenGrids;
        public List<BattleAtkGridElement> atkGrids;
        public Dictionary<int, int> dicGrids; 
    }
    
    /// <summary>
    /// One target grid with its weight; weightCfg keeps the configured weight from the offset
    /// entry, while the fixed_grid path sets weight to 100 and leaves weightCfg at 0.
    /// </summary>
    public class BattleAtkGridElement : WeightElement
    {
        public int grid;
        public int weightCfg;
    }
    
    
    public class BattleAtkRangeCtrl : Controller
    {
        bool isPvp;
        bool isCooperate;
        bool isSingle;
        private BattleProxy battleProxy;
        private BattleLevelProxy battleLevelProxy;
        private BattleEntityProxy battleEntityProxy;
        private BattleConfigProxy battleConfigProxy;
        private BattleChessProxy battleChessProxy;
        
        
        /// <summary>
        /// Grid id to its four-direction neighbours, filled by Initialize for grids 1 to maxSize.
        /// </summary>
        Dictionary<int, List<int>> dicAroundRange = new Dictionary<int, List<int>>();

        /// <summary>
        /// Group index (1 or 2) to packed key to target list; the indexer in GetEntityAtkGrids
        /// throws for any other group or before Initialize or ResetData has created the inner
        /// dictionaries.
        /// </summary>
        private Dictionary<int, Dictionary<long, List<BattleAtkGridElement>>> heroAtkGrids =
            new Dictionary<int, Dictionary<long, List<BattleAtkGridElement>>>();
        /// <summary>
        /// Allocated per group by Initialize and ResetData.
        /// </summary>
        private Dictionary<int, Dictionary<int, Dictionary<int, int[][]>>> heroAtkRange =
            new Dictionary<int, Dictionary<int, Dictionary<int, int[][]>>>();
        
        /// <summary>
        /// Shared cache for all three BattleAtkDataElement builders, keyed by each builder's own
        /// packed number.
        /// </summary>
        private Dictionary<long, BattleAtkDataElement> dicFixedAtkGrids = new Dictionary<long, BattleAtkDataElement>();
        private Dictionary<int, List<int>> dicNineAroundRange = new Dictionary<int, List<int>>();
        private Dictionary<int, List<int[]>> dicFixRange = new Dictionary<int, List<int[]>>();
        
        
        
        /// <summary>
        /// Static, so the offset squares are built once for the whole process and shared by every
        /// instance.
        /// </summary>
        private static bool isStaticInitialized = false;
        /// <summary>
        /// Half-width 1 to 20 mapped to every [x, z] offset of a (2*half+1) square, x outer and z
        /// inner; half-width 1 gives 9 offsets from [-1,-1] to [1,1].
        /// </summary>
        private static Dictionary<int, int[][]> staticFixRange = new Dictionary<int, int[][]>();
        
        public BattleAtkRangeCtrl(Facade facade) : base(facade) { }
        /// <summary>
        /// Each proxy is fetched only while still null, so calling this again keeps existing
        /// references.
        /// </summary>
        public override void OnLuaReload()
        {
            if (battleProxy == null) 
            {
                battleProxy = Facade.GetProxy<BattleProxy>();
            }
            if (battleLevelProxy == null) 
            {
                battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();
            }
            if (battleEntityProxy == null) 
            {
                battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
            }
            if (battleConfigProxy == null) 
            {
                battleConfigProxy = Facade.GetProxy<BattleConfigProxy>();
            }
            if (battleChessProxy == null) 
            {
                battleChessProxy = Facade.GetProxy<BattleChessProxy>();
            }
        }
        
        /// <summary>
        /// Recreates the group caches and clears the shared cache, but keeps the neighbour tables
        /// and the battle-type flags from Initialize.
        /// </summary>
        public override void ResetData()
        {
            heroAtkGrids[1] = new Dictionary<long, List<BattleAtkGridElement>>();
            heroAtkGrids[2] = new Dictionary<long, List<BattleAtkGridElement>>();
            heroAtkRange[1] = new Dictionary<int, Dictionary<int, int[][]>>();
            heroAtkRange[2] = new Dictionary<int, Dictionary<int, int[][]>>();
            dicFixedAtkGrids.Clear();
        }
        
        public override void OnInitialize()
        {
            OnLuaReload();
        }
        
        /// <summary>
        /// Reads battleProxy.battleType, so the proxies must already be fetched by OnInitialize.
        /// </summary>
        public void Initialize() 
        {
            heroAtkGrids[1] = new Dictionary<long, List<BattleAtkGridElement>>();
            heroAtkGrids[2] = new Dictionary<long, List<BattleAtkGridElement>>();
            heroAtkRange[1] = new Dictionary<int, Dictionary<int, int[][]>>();
            heroAtkRange[2] = new Dictionary<int, Dictionary<int, int[][]>>();
            isPvp = battleProxy.battleType == BattleDefine.BattleType.pvp;
            isCooperate = battleProxy.battleType == BattleDefine.BattleType.cooperate;
            isSingle = battleProxy.battleType == BattleDefine.BattleType.single;
            dicFixedAtkGrids.Clear();
            dicAroundRange.Clear();
            
            // Grid ids 1 to 128 get neighbour lists, or 1 to 288 in cooperate battles;
            // GetNineAroundRange returns null beyond that.
            int maxSize = 128;
            if (isCooperate) {
                maxSize = 288;
            }
            for (int i = 1; i <= maxSize; i++) {
                dicAroundRange[i] = BattleUtils.GetRangeGrids(i, BattleDefine.Orientation4);
                // dicNineAroundRange is not cleared here; its entries are overwritten by index, so
                // entries above maxSize from an earlier cooperate battle remain.
                dicNineAroundRange[i] = BattleUtils.GetRangeGrids(i, BattleDefine.Orientation8);
            }
            
            InitializeStaticFixRange();
        }
        
        
        private static void InitializeStaticFixRange()
        {
            // The flag makes repeated Initialize calls skip rebuilding the static table.
            if (isStaticInitialized)
            {
                return;
            }
            
            for (int fix = 1; fix <= 20; fix++)
            {
                int[][] ary = new int[(2 * fix + 1) * (2 * fix + 1)][];
                int count = 0;
                for (int x = -fix; x <= fix; x++)
                {
                    for (int z = -fix; z <= fix; z++)
                    {
                        ary[count] = new int[] { x, z };
                        count++;
                    }
                }

                staticFixRange[fix] = ary;
            }

            isStaticInitialized = true;
        }
        
        /// <summary>
        /// Returns the eight-direction neighbour list for a grid, or null when the grid was outside
        /// the range prepared by Initialize.
        /// </summary>
        public List<int> GetNineAroundRange(int grid) {
            if (dicNineAroundRange.TryGetValue(grid, out var directions)) {
                return directions;
            }
            else {
                return null;
            }
        }
        
        /// <summary>
        /// Returns null for any range type other than the three handled; for Fixed the skill level
        /// is used as the step part of the cache key.
        /// </summary>
        public BattleAtkDataElement GetAtkDataInfoBySkill(int groupIndex, int curGrid, int skillId, int skillLev, 
            RangeInfo rangeParam) {
            BattleAtkDataElement dataElement = null;
            if (rangeParam.type == RangeDefine.RangeType.Fixed) {
                dataElement  = GetEntityAtkData(groupIndex, curGrid, skillId, skillLev, rangeParam);
            } else if (rangeParam.type == RangeDefine.RangeType.circle) {
                dataElement = GetEntityAtkDataByCircle(curGrid, rangeParam);
            } else if (rangeParam.type == RangeDefine.RangeType.fixed_grid) {
                dataElement = GetEntityAtkDataByFixedGrid(skillId, skillLev, rangeParam);
            }
            
            return dataElement;
        }
        
        /// <summary>
        /// The filter only matters when the key is not yet cached; a later call with the same key
        /// returns the stored result whatever filter it passes.
        /// </summary>
        public BattleAtkDataElement GetEntityAtkData(int groupIndex, int curGrid, int skillId, int step, 
            RangeInfo rangeParam,int atkStep = 0, Func<int, bool> filterGrid = null) {
            // Packs the key as skill*1e8 + step*1e5 + atkStep*1000 + grid; e.g. skill 3, step 2,
            // grid 45 gives 300200045. Fields overlap once grid reaches 1000 or step reaches 1000,
            // and the product is computed as a long, so large skill ids fit.
            long fixKey = skillId * 100000000L + step * 100000L + curGrid;
            if (atkStep != 0) {
                // atkStep lands in the thousands digits, between step and grid; atkStep 4 adds
                // 4000 to the key.
                fixKey += atkStep * 1000;
            }

            // On a miss, the grid list from GetEntityAtkGrids (itself cached per group) is copied
            // into an ordered list and a set; a duplicate grid stays twice in the list but once in
            // the set.
            if (!dicFixedAtkGrids.TryGetValue(fixKey, out var dataElement)) {
                List<BattleAtkGridElement> atkGrids = GetEntityAtkGrids(groupIndex, curGrid, skillId, step, rangeParam, atkStep, filterGrid);
                HashSet<int> listenSet = new HashSet<int>();
                List<int> listenGrids = new List<int>();
                foreach (BattleAtkGridElement element in atkGrids) {
                    listenSet.Add(element.grid);
                    listenGrids.Add(element.grid);
                }
                dataElement = new BattleAtkDataElement()
                {
                    listenGrids = listenGrids,
                    dicListenGrids = listenSet,
                    atkGrids = atkGrids
                };
                dicFixedAtkGrids[fixKey] = dataElement;
            }

            return dataElement;
        }
        
        /// <summary>
        /// 基于圆心和半径计算范围大合集
        /// </summary>
        /// <param name="curGrid">圆心格子</param>
        /// <param name="rangeParam">检测范围</param>
        /// <param name="radius">半径</param>
        /// <returns></returns>
        public BattleAtkDataElement GetEntityAtkDataByCircle(int curGrid, RangeInfo rangeParam, int radius = 0) {
            // 基于圆形的索敌
            int dataRadius = radius;
            // A non-null rangeParam overrides the radius argument.
            if (rangeParam != null) {
                dataRadius = rangeParam.radius;
            }

            dataRadius = dataRadius + 1600;//需要检测格子，所以要加上一格的宽度
            
            // 1格为1600，如果半径在1600以内，算一格，1601到3200，算2格
            int fixKey = curGrid * 100000 + dataRadius;
            if (!dicFixedAtkGrids.TryGetValue(fixKey, out var dataElement)) {
                // Radius 0 gives 1600/1600 = 1 square of half-width 1; radius 2000 gives 3600/1600
                // = 2; only a negative radius can reach 0, which is raised back to 1.
                int arrangeKey = IntMath.DivideFloor(dataRadius, 1600);
                if (arrangeKey == 0) {
                    arrangeKey = 1;
                }
                // Only half-widths 1 to 20 exist, so a radius of 32000 or more (key 21) makes this
                // lookup throw KeyNotFoundException.
                int[][] ary = staticFixRange[arrangeKey];
                List<int> listenGrids = BattleUtils.GetRangeGrids(curGrid, ary);
                HashSet<int> listenSet = new HashSet<int>();
                foreach (int grid in listenGrids) {
                    listenSet.Add(grid);
                }
                dataElement = new BattleAtkDataElement()
                {
                    listenGrids = listenGrids,
                    dicListenGrids = listenSet
                };
                dicFixedAtkGrids[fixKey] = dataElement;
            }

            return dataElement;
        }
        
        public BattleAtkDataElement GetEntityAtkDataByFixedGrid(int skillId, int skillLev, RangeInfo rangeParam) {
            // The grid list is absolute, so the caster's grid is not part of the key; only skill
            // id and level decide the cached result.
            int fixKey = skillId * 100000 + skillLev;
            if (!dicFixedAtkGrids.TryGetValue(fixKey, out var dataElement)) {
                HashSet<int> listenSet = new HashSet<int>();
                List<int> listenGrids = new List<int>();
                foreach (int attackGrid in rangeParam.range.GetArrayInt())
                {
                    listenSet.Add(attackGrid);
                    listenGrids.Add(attackGrid);
                }
                dataElement = new BattleAtkDataElement()
                {
                    listenGrids = listenGrids,
                    dicListenGrids = listenSet
                };
                dicFixedAtkGrids[fixKey] = dataElement;
            }

            return dataElement;
        }
        
        /// <summary>
        /// Builds a skill's target grids once per group and key, using the same packed key as
        /// GetEntityAtkData.
        /// </summary>
        public List<BattleAtkGridElement> GetEntityAtkGrids(int groupIndex, int curGrid, int skillId, int step, 
            RangeInfo rangeParam, int atkStep, Func<int, bool> filterGrid) {
            var heroHatGrids = heroAtkGrids[groupIndex];
            long fixKey = skillId * 100000000L + step * 100000L + curGrid;
            if (atkStep != 0) {
                fixKey += atkStep * 1000;
            }
            if (!heroHatGrids.TryGetValue(fixKey,out var atkGrids)) {
                atkGrids = new List<BattleAtkGridElement>();

                // fixed_grid entries are absolute grid ids and each gets weight 100; other types
                // read [col, row, optional weight] offsets relative to the caster.
                if (rangeParam.type == RangeDefine.RangeType.fixed_grid) {
                    foreach (int grid in rangeParam.range.GetArrayInt()) {
                        if (filterGrid == null || (filterGrid != null && filterGrid(grid))) {
                            atkGrids.Add(new BattleAtkGridElement
                            {
                                grid = grid,
                                weight = 100
                            });
                        }
                    }
                } else {
                    var curGridRowCol = battleLevelProxy.GetGridColRow(curGrid);
                    int curCol = curGridRowCol.col;
                    int curRow = curGridRowCol.row;


                    // A caster grid whose column or row resolves to 0 yields an empty list, and
                    // that empty list is still cached under the key.
                    if (curCol != 0 && curRow != 0)
                    {
                        foreach (List<int> colRowOffset in rangeParam.range.GetArrayArrayInt())
                        {
                            int arrangeCol = colRowOffset[0];
                            int arrangeRow = colRowOffset[1];

                            int atkGridCol = curCol + arrangeCol;
                            int atkGridRow = curRow + arrangeRow;
                            // Caster at col 3 row 4 with offset [1, -1, 50] targets col 4 row 3
                            // with weight 50; ColRowToGrid returning 0 means no grid there, so the
                            // offset is skipped.
                            int atkGrid = battleLevelProxy.ColRowToGrid(atkGridCol, atkGridRow);
                            if (atkGrid == 0)
                            {
                                continue;
                            }

                            if (filterGrid == null || (filterGrid != null && filterGrid(atkGrid)))
                            {
                                int weight = 0;
                                if (colRowOffset.Count > 2)
                                {
                                    weight = colRowOffset[2];
                                }

                                atkGrids.Add(new BattleAtkGridElement
                                {
                                    grid = atkGrid,
                                    weight = weight,
                                    weightCfg = weight
                                });
                            }
                        }
                    }
                }
                heroHatGrids[fixKey] = atkGrids;
            }

            return atkGrids;
        }
        
        /// <summary>
        /// Same grid building as GetEntityAtkGrids but never cached, so the filter is applied on
        /// every call; it has no zero column or row check, and offset entries keep the default
        /// weight instead of the configured one.
        /// </summary>
        public BattleAtkDataElement GetEntityAtkDataReaTime(int curGrid, RangeInfo rangeParam, Func<int, bool> filterGrid) {
            List<BattleAtkGridElement> atkGrids = new List<BattleAtkGridElement>();
            if (rangeParam.type == RangeDefine.RangeType.fixed_grid) {
                foreach (int grid in rangeParam.range.GetArrayInt()) {
                    if (filterGrid == null || (filterGrid != null && filterGrid(grid))) {
                        atkGrids.Add(new BattleAtkGridElement
                        {
                            grid = grid,
                            weight = 100
                        });
                    }
                }
            } else {
                var curGridRowCol = battleLevelProxy.GetGridColRow(curGrid);
                int curCol = curGridRowCol.col;
                int curRow = curGridRowCol.row;
                foreach (List<int> colRowOffset in rangeParam.range.GetArrayArrayInt())
                {
                    int arrangeCol = colRowOffset[0];
                    int arrangeRow = colRowOffset[1];

                    int atkGridCol = curCol + arrangeCol;
                    int atkGridRow = curRow + arrangeRow;
                    int atkGrid = battleLevelProxy.ColRowToGrid(atkGridCol, atkGridRow);
                    if (atkGrid == 0)
                    {
                        continue;
                    }

                    if (filterGrid == null || (filterGrid != null && filterGrid(atkGrid)))
                    {
                        atkGrids.Add(new BattleAtkGridElement
                        {
                            grid = atkGrid,
                        });
                    }
                }
            }
            
            // Listen list and set are built from the filtered targets, as in GetEntityAtkData.
            HashSet<int> listenSet = new HashSet<int>();
            List<int> listenGrids = new List<int>();
            foreach (BattleAtkGridElement element in atkGrids) {
                listenSet.Add(element.grid);
                listenGrids.Add(element.grid);
            }
            return new BattleAtkDataElement()
            {
                listenGrids = listenGrids,
                dicListenGrids = listenSet,
                atkGrids = atkGrids
            };
        }
        
        /// <summary>
        /// Shows an obb range preview for the main role with skill 117 and fixed width, height and
        /// offset.
        /// </summary>
        public void LookRange() {
            var skillId = 117;
            CompositeRangeInfo range = new CompositeRangeInfo() {
                type = RangeDefine.RangeType.obb,
                width = 2500,
                height = 17000,
                offset = 9300,
            };
            PlaceGeometryRangePreview.ShowMainRoleGeometryRange(skillId, range);
        }

        public void Print() {
            // Makes skill 50501 of role strategy entity 1 releasable when that entity has it.
            GeometryEntitySkill skill = battleChessProxy.GetRoleStrategyEntity(1).GetSkillById(50501);
            if (skill != null) {
                skill.SetCanRel(true, 0);
            }
        }
    }
}
