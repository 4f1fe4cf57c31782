/*
 * Stores the board, route, spawn-gate and round bookkeeping for one battle level, and answers grid
 * and position queries for the rest of the battle code. ReadConfig rebuilds everything in a fixed
 * order from a scene record: board size, rounds, gates with their spawners and monster counts,
 * cell attributes, entry and exit grids, level events, then walkable grids. During play, spawners
 * and entities report kills and cell moves back through RemoveRoundUnit, RemoveGateUnit,
 * AddGridEntity and RemoveGridEntity, which update per-round and per-gate remaining counts and can
 * end the battle. Groups 1 and 2 each keep their own cell table and grid sets. ResetData clears or
 * replaces the per-battle state before the next ReadConfig.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Game.Logic;
using Game.BussinessData;
using UnityEngine;

using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    using static Game.BussinessData.DT;
    public class BattleLevelProxy : Proxy
    {
        /// <summary>
        /// Board geometry. The constructor fills it with defaults, and ReadBaseData overwrites it
        /// from the scene record. Every cell-position, board-range and PosToGrid calculation reads
        /// it.
        /// </summary>
        public GridElement gridInfo;
        /// <summary>
        /// Copied from the scene record in ReadBaseData and kept for other code to read.
        /// </summary>
        public int cameraEffectId;
        /// <summary>
        /// 场景边界最大X
        /// </summary>
        public const int sceneMaxPosX = 6400;
        /// <summary>
        /// 场景边界最小X
        /// </summary>
        public const int sceneMinPosX = -6400;
        /// <summary>
        /// 场景边界最大Z
        /// </summary>
        public const int sceneMaxPosZ = 47850;
        /// <summary>
        /// 场景边界最小Z
        /// </summary>
        public const int sceneMinPosZ = 27450;
        /// <summary>
        /// 合作场景边界最大X
        /// </summary>
        public const int sceneCooperateMaxPosX = 8000;
        /// <summary>
        /// 合作场景边界最小X
        /// </summary>
        public const int sceneCooperateMinPosX = -8000;
        /// <summary>
        /// 合作场景边界最大Z
        /// </summary>
        public const int sceneCooperateMaxPosZ = 46250;
        /// <summary>
        /// 合作场景边界最小Z
        /// </summary>
        public const int sceneCooperateMinPosZ = 16250;
        /// <summary>
        /// Entry grids from the scene record. In hero skill preview they come from the preview
        /// controller instead.
        /// </summary>
        public Dictionary<int, int> enterGrids;
        /// <summary>
        /// Exit grids, taken directly from the scene record.
        /// </summary>
        public int[] exitGrids;
        /// <summary>
        /// Entry grids for flying units. IsFlyEnterGrid scans them one by one.
        /// </summary>
        private int[] flightEnterGrids;
        /// <summary>
        /// Maps a portal grid to its step distance. GetTransmitStep returns 0 for any grid not in
        /// this map.
        /// </summary>
        private Dictionary<int, int> transmitGrids = new Dictionary<int, int>();
        /// <summary>
        /// Maps a grid to the click event id registered on it. A grid with no registration reads as
        /// 0.
        /// </summary>
        private Dictionary<int, int> eventClickGrids = new Dictionary<int, int>();

        /// <summary>
        /// Keyed by the grid a route starts from. Each entry holds one start round and a map from
        /// line id to gate id, used to draw the preview routes.
        /// </summary>
        private Dictionary<int, ShowRouteElement> showRoutes = new Dictionary<int, ShowRouteElement>();
        /// <summary>
        /// Round number to round state. Key 0 is a placeholder that is already begun and over. Real
        /// rounds use the round numbers from configuration.
        /// </summary>
        public SortedDictionary<int, RoundElement> rounds = new SortedDictionary<int, RoundElement>();
        /// <summary>
        /// Number of rounds built by ReadRoundData. Both single and cooperate win checks compare
        /// against it.
        /// </summary>
        public int maxRound;
        /// <summary>
        /// Highest gate id in the sorted gate table. It is refreshed after every gate load or
        /// dynamic append.
        /// </summary>
        public int maxGateId;
        /// <summary>
        /// Settle gate id of the gate that has the highest gate id.
        /// </summary>
        public int maxSettleGateId;
        /// <summary>
        /// Grid numbers of the board rebuilt by ReadBaseData. GetFullGridList returns this same
        /// instance.
        /// </summary>
        public List<int> fullGridList = new List<int>();
        /// <summary>
        /// The same grid numbers as fullGridList, held as a set for membership tests.
        /// </summary>
        HashSet<int> fullGridDict = new HashSet<int>();
        /// <summary>
        /// Line id to built route. BuildRoute adds entries, CleanRoute removes them, and ResetData
        /// calls DeleteMe on every route before clearing.
        /// </summary>
        private Dictionary<int, RouteElement> route = new Dictionary<int, RouteElement>();
        /// <summary>
        /// Spawners loaded from configuration, bucketed by start round. Bucket keys are 1 up to the
        /// number of configured gates.
        /// </summary>
        public SortedDictionary<int, List<GenUnitBase>> fixedGenUnitList = new SortedDictionary<int, List<GenUnitBase>>();
        /// <summary>
        /// Spawners added at run time by DynamicAppendGateData, in arrival order. Finished ones are
        /// dropped on the next append.
        /// </summary>
        public FifoSet<GenUnitBase> extraGenUnitList = new FifoSet<GenUnitBase>();
        /// <summary>
        /// Cell attributes per group, as group index to grid to attributes. Group 2 is filled only
        /// in PvP and cooperate. Anything that indexes group 2 in other modes finds an empty table.
        /// </summary>
        public Dictionary<int, Dictionary<int, GridAttrElement>> gridAttr = new Dictionary<int, Dictionary<int, GridAttrElement>>()
        {
            [1] = new Dictionary<int, GridAttrElement>(),
            [2] = new Dictionary<int, GridAttrElement>()
        };
        /// <summary>
        /// Grids that count as the end of a monster route. ReadGrid fills it per mode, and
        /// IsTerminusGrid checks it.
        /// </summary>
        HashSet<int> terminusGrids = new HashSet<int>();
        /// <summary>
        /// Grids whose cell type is origin_grid, collected during ReadGrid.
        /// </summary>
        public HashSet<int> originGrids = new HashSet<int>();
        /// <summary>
        /// Entry grids whose entry effect is hidden, as listed in the scene record.
        /// </summary>
        HashSet<int> hideEnterEffects = new HashSet<int>();
        /// <summary>
        /// key:门Id  value:门数据
        /// </summary>
        private SortedDictionary<int, GateElement> aryGateList = new SortedDictionary<int, GateElement>();
        /// <summary>
        /// Settle gate id to the gate ids sharing it, in load order. ResetData replaces it with a
        /// new dictionary.
        /// </summary>
        public Dictionary<int, List<int>> dicSettleGateIdArrayGateId = new Dictionary<int, List<int>>();
        private Dictionary<int, EnemyElement> enemyNumInfoDict = new Dictionary<int, EnemyElement>();
        private List<EnemyElement> enemyNumInfos = new List<EnemyElement>();
        private Dictionary<int, Dictionary<int, RoundLineElement>> roundLines = new Dictionary<int, Dictionary<int, RoundLineElement>>();
        private List<int> roundLineIndexs = new List<int>();
        /// <summary>
        /// Cleared on every gate load. No other method here reads or writes it.
        /// </summary>
        private Dictionary<int, List<int>> enterGridUnits = new Dictionary<int, List<int>>();
        /// <summary>
        /// 可以放置士兵的格子列表
        /// </summary>
        private Dictionary<int, HashSet<int>> dicPvpCanMoveGrids = new Dictionary<int, HashSet<int>>()
        {
            [1] = new HashSet<int>(),
            [2] = new HashSet<int>()
        };
        /// <summary>
        /// 可以发射炮弹的格子列表
        /// </summary>
        private Dictionary<int, HashSet<int>> dicPvpAtkGrids = new Dictionary<int, HashSet<int>>()
        {
            [1] = new HashSet<int>(),
            [2] = new HashSet<int>()
        };
        /// <summary>
        /// Box grid to the group that owns it. SetDicPvpBoxGrids removes a grid when given group 0.
        /// </summary>
        private Dictionary<int, int> dicPvpBoxGrids = new Dictionary<int, int>();
        /// <summary>
        /// 屏障格子
        /// </summary>
        private Dictionary<int, Dictionary<int, int>> dicBarrierGrids = new Dictionary<int, Dictionary<int, int>>()
        {
            [1] = new Dictionary<int, int>(),
            [2] = new Dictionary<int, int>()
        };
        /// <summary>
        /// 高地格子
        /// </summary>
        private Dictionary<int, List<int>> dicGroupIndexHighlandGridList = new Dictionary<int, List<int>>()
        {
            [1] = new List<int>(),
            [2] = new List<int>()
        };
        /// <summary>
        /// 放英雄和兵种的高地外额外可放的格子配置
        /// </summary>
        private Dictionary<int, HashSet<int>> dicHighlandPropExtraGrids = new Dictionary<int, HashSet<int>>()
        {
            [1] = new HashSet<int>(),
            [2] = new HashSet<int>()
        };
        /// <summary>
        /// PvP rounds whose per-group monster count has already reached zero. It ensures the
        /// round-win effects in RemoveRoundUnit run once per round.
        /// </summary>
        private HashSet<int> dicPvpRoundWin = new HashSet<int>();

        #region 配置相关
        BattleEntityProxy battleEntityProxy;
        BattleProxy battleProxy;
        BattleChessProxy battleChessProxy;
        BattlePvpProxy battlePvpProxy;
        BattleMonsterGridCtrl battleMonsterGridCtrl;
        BattleMonsterSpecTypeCtrl battleMonsterSpecTypeCtrl;
        GameContext ctx = GameContext.GetInstance();
        BattleRogueCtrl battleRogueCtrl;
        BattlePvpCtrl battlePvpCtrl;
        BattleHeroSkillPreviewCtrl battleHeroSkillPreviewCtrl;
        BattleConfigProxy battleConfigProxy;
        BattlePvpRogueCtrl battlePvpRogueCtrl;
        BattleReportCtrl battleReportCtrl;
        BattleTowerCtrl battleTowerCtrl;
        DungeonProxy dungeonProxy;
        BattleAiCtrl battleAiCtrl;
        /// <summary>
        /// 统计击杀怪物数量的数量值
        /// </summary>
        private int reportMonsterNum = 150;
        /// <summary>
        /// 单人关卡 隐藏的变量
        /// </summary>
        public Dictionary<int, long> dicGateMonsterHp = new Dictionary<int, long>();
        /// <summary>
        /// 战场上的怪物总共数量, 玩家的都是算自己的，敌对玩家放的怪也算在内
        /// </summary>
        private Dictionary<int, int> battleMonsterNum = new Dictionary<int, int>();
        public Dictionary<int, List<int>> dicGroupIndexlastShowLineIds = new Dictionary<int, List<int>>()
        {
            [1] = new List<int>(),
            [2] = new List<int>(),
        };
        /// <summary>
        /// 关卡波数相关
        /// </summary>
        public List<LevelCounterInfo> roundList = new List<LevelCounterInfo>();

        /// <summary>
        /// 玩家行锁格
        /// </summary>
        /// <value>The dic index grid idlist.</value>
        public Dictionary<int, Dictionary<int, List<int>>> dicGroupIndexRowLockGridList = new Dictionary<int, Dictionary<int, List<int>>>()
        {
            [1] = new Dictionary<int, List<int>>(),
            [2] = new Dictionary<int, List<int>>(),
        };
        /// <summary>
        /// 默认解锁格子
        /// </summary>
        public Dictionary<int, Dictionary<int, bool>> dicGroupIndexDefaultUnlockGrid = new Dictionary<int, Dictionary<int, bool>>()
        {
            [1] = new Dictionary<int, bool>(),
            [2] = new Dictionary<int, bool>(),
        };


        /// <summary>
        /// 解锁格子
        /// </summary>
        public Dictionary<int, Dictionary<int, bool>> dicGroupIndexUnlockGrid = new Dictionary<int, Dictionary<int, bool>>()
        {
            [1] = new Dictionary<int, bool>(),
            [2] = new Dictionary<int, bool>(),
        };
        /// <summary>
        /// 行解锁列表dicGroupIndex[grid] = 行列表>
        /// </summary>
        /// <value>The dic index grid idlist.</value>
        public Dictionary<int, Dictionary<int, List<int>>> dicGroupIndexRowUnlockGrid = new Dictionary<int, Dictionary<int, List<int>>>()
        {
            [1] = new Dictionary<int, List<int>>(),
            [2] = new Dictionary<int, List<int>>(),
        };

        /// <summary>
        /// Number of grids currently flagged unlocked per group, adjusted by SetGridUnlockFlag.
        /// </summary>
        private Dictionary<int, int> unlockGridCount = new Dictionary<int, int>()
        {
            [1] = 0,
            [2] = 0,
        };
        /// <summary>
        /// Grid to row, rebuilt for the current board size.
        /// </summary>
        public Dictionary<int, int> dicGridToRow = new Dictionary<int, int>();
        public Dictionary<int, int> dicGridToCol = new Dictionary<int, int>();
        /// <summary>
        /// Indexed by grid - 1. GetGridColRow bounds-checks the index before reading it.
        /// </summary>
        public ColRow[] dicGridToCR;
        /// <summary>
        /// Key is row * 1000 + col, value is the grid. For example, row 2 col 1 is key 2001.
        /// ColRowToGrid reads it and returns 0 for any off-board pair.
        /// </summary>
        public Dictionary<int, int> dicToGrid = new Dictionary<int, int>();
        private Dictionary<int, int> dicSingleUnitCount = new Dictionary<int, int>();
        private Dictionary<int, int> dicPvpUnitCount = new Dictionary<int, int>();
        /// <summary>
        /// Remaining monsters per gate, in gate-id order. RemoveGateUnit walks it in that order to
        /// find the next unfinished gate.
        /// </summary>
        public SortedDictionary<int, int> aryGateRemainMonsterNum = new SortedDictionary<int, int>();
        /// <summary>
        /// Per group, maps a column to the head grid of its PvP route. It is filled in ReadConfig.
        /// </summary>
        private Dictionary<int, Dictionary<int, int>> dicGroupIndexPvpColStartGrid = new Dictionary<int, Dictionary<int, int>>()
        {
            [1] = new Dictionary<int, int>(),
            [2] = new Dictionary<int, int>(),
        };
        /// <summary>
        /// 预览数据
        /// </summary>
        public int previewUnlockGrid = 0;
        public int previewDestoryBarrierGrid = 0;
        public bool isPreviewMosterRoad = false;

        /// <summary>
        /// 竞技场区域索引格子获取列表
        /// </summary>
        private readonly Dictionary<int, int[]> aryPvpArenaGridReportIndex = new Dictionary<int, int[]>() {
            { 1, new int[]{42,43,44,45,50,51,52,53,58,59,60,61 } },
            { 2, new int[]{46,47,48,54,55,56,62,63,64 } },
            { 3, new int[]{66,67,68,69,74,75,76,77,82,83,84,85 } },
            { 4, new int[]{70,71,72,78,79,80,86,87,88 } },
            { 5, new int[]{90,91,92,93,98,99,100,101,106,107,108,109 } },
            { 6, new int[]{94,95,96,102,103,104,110,111,112 } }
        };

        /// <summary>
        /// 竞技场区域格子索引列表
        /// </summary>
        private Dictionary<int, int> dicPvpArenaReportGrid2Index = new Dictionary<int, int>();

        /// <summary>
        /// 竞技场区域索引数据列表
        /// </summary>
        private Dictionary<int, int> aryPvpArenaReportIndexOfCount = new Dictionary<int, int>();

        /// <summary>
        /// 用于AI的竞技场区域索引数据列表
        /// </summary>
        private Dictionary<int, int> aryPvpArenaAIIndexOfCount = new Dictionary<int, int>();

        /// <summary>
        /// Set in ReadGrid for arena, mine and cross PvP, and for the mission AI debug editor. When
        /// set, the local player's monsters are counted per region.
        /// </summary>
        private bool isNeedReportArenaData = false;//判断是否上报竞技场怪物数据
        /// <summary>
        /// Set in ReadGrid for arena and cross PvP and for the debug editor. When set, the
        /// opponent's monsters are counted per region for the AI.
        /// </summary>
        private bool isOpenArenaAI = false;

        /// <summary>
        /// 点数非等比
        /// </summary>
        public int totalUnitSpWeight = 0;

        /// <summary>
        /// 坐标大时
        /// </summary>
        private GreatGridComparer greatGridComparer = new GreatGridComparer();
        /// <summary>
        /// 坐标小
        /// </summary>
        private LessGridComparer lessGridComparer = new LessGridComparer();
        #endregion
        /// <summary>
        /// Sum of each gate's monsterCount, as computed by the per-mode rules in ReadGateData.
        /// </summary>
        private int totalMonsterCount = 0;
        /// <summary>
        /// 统计怪物总生命值
        /// </summary>
        public long totalMonsterHp = 0;
        /// <summary>
        /// 塔防击杀怪物总生命值
        /// </summary>
        public long missionKillMonsterTotalHp = 0;

        /// <summary>
        /// Cell-opening allowance for the local player and the opponent. ChangeCanOpenGridNum and
        /// GetCanOpenGridNum pick one with battlePvpProxy.IsMe.
        /// </summary>
        public int selfCanOpenGridNum = 0;
        public int oppositeCanOpenGridNum = 0;
        /// <summary>
        /// Incremented only by positive changes that are flagged as energy changes.
        /// </summary>
        private int selfAddOpenGridNum = 0;
        private int oppositeAddOpenGridNum = 0;
        private bool useGuideMaxHammerEnergy = false;

        private int rogueGetNum = 0;
        private int dieMonsterNum = 0;


        /// <summary>
        /// Static scratch list used by BuildRoute. Entry 0 is the start grid, and each later entry
        /// holds the step grids walked toward the next turning node. It is cleared at the start of
        /// every build.
        /// </summary>
        private static List<List<int>> lineStepGrid = new List<List<int>>();


        /// <summary>
        /// Sets up an 8x18 default board, the extra highland-prop grids per group, the
        /// grid/row/column lookup tables and the arena region index. ReadBaseData later rebuilds
        /// the grid tables for the real board size.
        /// </summary>
        public BattleLevelProxy(Facade facade) : base(facade)
        {
            // Default geometry of 1600-unit cells, giving a board 12800 wide and 28800 high with
            // 144 cells. ReadBaseData replaces these values from the scene record.
            gridInfo = new GridElement();
            gridInfo.beginPos = new VInt3(-7200, -51802, 43850);
            gridInfo.gridWidth = 1600;
            gridInfo.gridHalfWidth = 800;
            gridInfo.gridHeight = 1600;
            gridInfo.gridHalfHeight = 800;
            gridInfo.col = 8;
            gridInfo.row = 18;
            gridInfo.width = gridInfo.gridWidth * gridInfo.col;
            gridInfo.height = gridInfo.gridHeight * gridInfo.row;
            gridInfo.maxGridNum = gridInfo.col * gridInfo.row;
            int[] aryHighlandPropExtraGridList1 = new int[] { 67, 68, 69, 70, 71, 75, 76, 77, 78, 79 };
            int[] aryHighlandPropExtraGridList2 = new int[] { 55, 54, 53, 52, 51, 47, 46, 45, 44, 43 };
            int[][] aryHighlandPropExtraGridList = new int[][] { aryHighlandPropExtraGridList1, aryHighlandPropExtraGridList2 };
            // Array slot 0 feeds group 1 and slot 1 feeds group 2.
            for (int i = 1; i <= 2; i++)
            {
                foreach (var grid in aryHighlandPropExtraGridList[i - 1])
                {
                    dicHighlandPropExtraGrids[i].Add(grid);
                }
            }

            var totalGrids = gridInfo.col;
            dicGridToCR = new ColRow[144];
            // Grids are numbered row by row from 1. With 8 columns, grid 9 gives (9-1)/8+1 = row 2
            // and (9-1)%8+1 = col 1, stored under key 2001.
            for (int i = 1; i <= 144; i++)
            {
                int row = IntMath.Divide(i - 1, totalGrids) + 1;
                int col = (i - 1) % totalGrids + 1;
                int index = row * 1000 + col;
                dicGridToRow[i] = row;
                dicGridToCol[i] = col;
                dicGridToCR[i - 1] = new ColRow { col = col, row = row };
                dicToGrid[index] = i;
            }

            // Gives each listed grid its region number and starts every region count at zero, for
            // both the report counts and the AI counts.
            foreach (var kv in aryPvpArenaGridReportIndex)
            {
                var gridIndex = kv.Key;
                foreach (var grid in kv.Value)
                {
                    dicPvpArenaReportGrid2Index[grid] = gridIndex;
                }
                //key->格子索引 value->个数
                aryPvpArenaReportIndexOfCount[gridIndex] = 0;
                aryPvpArenaAIIndexOfCount[gridIndex] = 0;
            }
        }

        /// <summary>
        /// Fetches the proxies and controllers this class calls into. The first group is re-fetched
        /// on every call. The last five are fetched only while still null.
        /// </summary>
        public override void OnLuaReload()
        {
            battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
            battleProxy = Facade.GetProxy<BattleProxy>();
            battleChessProxy = Facade.GetProxy<BattleChessProxy>();
            battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            battleMonsterGridCtrl = Facade.GetCtrl<BattleMonsterGridCtrl>();
            battleMonsterSpecTypeCtrl = Facade.GetCtrl<BattleMonsterSpecTypeCtrl>();
            battleRogueCtrl = Facade.GetCtrl<BattleRogueCtrl>();
            battlePvpCtrl = Facade.GetCtrl<BattlePvpCtrl>();
            battleHeroSkillPreviewCtrl = Facade.GetCtrl<BattleHeroSkillPreviewCtrl>();
            battleConfigProxy = Facade.GetProxy<BattleConfigProxy>();
            if (battlePvpRogueCtrl == null) battlePvpRogueCtrl = Facade.GetCtrl<BattlePvpRogueCtrl>();
            if (battleReportCtrl == null) battleReportCtrl = Facade.GetCtrl<BattleReportCtrl>();
            if (battleTowerCtrl == null) battleTowerCtrl = Facade.GetCtrl<BattleTowerCtrl>();
            if (dungeonProxy == null) dungeonProxy = Facade.GetProxy<DungeonProxy>();
            if (battleAiCtrl == null) battleAiCtrl = Facade.GetCtrl<BattleAiCtrl>();
        }

        /// <summary>
        /// Runs the same lookups as OnLuaReload, so every collaborator is set before any other
        /// method runs.
        /// </summary>
        public override void OnInitialize()
        {
            OnLuaReload();
        }

        /// <summary>
        /// 判断grid是否是是在合理的区域内
        /// </summary>
        public bool IsRangeGrid(int grid)
        {
            // Valid grids run from 1 to maxGridNum inclusive, so 0 and negative numbers are
            // rejected.
            if (grid < 1) return false;
            if (grid > gridInfo.maxGridNum) return false;
            return true;
        }

        /// <summary>
        /// 添加传送门
        /// </summary>
        public void AddTransmitGrid(int grid, int step)
        {
            transmitGrids[grid] = step;
        }

        /// <summary>
        /// 判断某个地块是否是传送口
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        public bool ExistTransmitGrid(int grid)
        {
            return transmitGrids.ContainsKey(grid);
        }

        /// <summary>
        /// 获取某个格子是否传送格子的距离
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        public int GetTransmitStep(int grid)
        {
            if (!transmitGrids.TryGetValue(grid, out var value)) return 0;
            return value;
        }

        /// <summary>
        /// 添加点击事件
        /// </summary>
        public void AddClickEventGrid(int grid, int eventId)
        {
            eventClickGrids[grid] = eventId;
        }

        /// <summary>
        /// 获取某个格子的事件数据
        /// </summary>
        /// <param name="grid"></param>
        public int GetClickEventGrid(int grid)
        {
            return eventClickGrids.TryGetValue(grid, out var value) ? value : 0;
        }

        /// <summary>
        /// 添加某个门可以走的格子
        /// </summary>
        public void AddShowRoutes(int startRound, int lineId, int beginGrid, int gateId)
        {
            // A missing entry, or one recorded for a different start round, is replaced by a fresh
            // one. Later lines for the same grid and round are then merged into that entry.
            if (!showRoutes.TryGetValue(beginGrid, out var info) || info.round != startRound)
            {
                info = new ShowRouteElement();
                info.round = startRound;
                info.routes = new Dictionary<int, int>();
                info.routes[lineId] = gateId;
                showRoutes[beginGrid] = info;
            }
            showRoutes[beginGrid].routes[lineId] = gateId;
        }

        /// <summary>
        /// 显示特效出生点会走的格子，并进入缩放渐变
        /// </summary>
        public void ShowRoutes(int grid)
        {
            // Grids with no recorded start routes are ignored. Otherwise one route display with
            // time scaling enabled is queued per line, using the entry's start round.
            if (!showRoutes.TryGetValue(grid, out var info)) return;
            foreach (var route in info.routes)
            {
                var lineId = route.Key;
                var gateId = route.Value;
                var routeShow = new RouteShow(1);
                routeShow.SetScaleTime(true);
                routeShow.SetAddShow(false);
                routeShow.Init(lineId, gateId, showRoutes[grid].round, 0);
                battleEntityProxy.AddRouteShow(routeShow);
            }
        }

        /// <summary>
        /// Queues a route display without time scaling for every recorded line. A line is skipped
        /// when its gate is unknown, has not started creating units, or has already created unitNum
        /// units.
        /// </summary>
        public void ShowCreateUnitRoute()
        {
            foreach (var info in showRoutes)
            {
                int grid = info.Key;
                foreach (var route in info.Value.routes)
                {
                    var lineId = route.Key;
                    var gateId = route.Value;
                    var gateInfo = GetGate(gateId);
                    if (gateInfo == null || !gateInfo.isCreate || gateInfo.createCount >= gateInfo.unitNum)
                    {
                        continue;
                    }
                    var routeShow = new RouteShow(1);
                    routeShow.SetScaleTime(false);
                    routeShow.SetAddShow(false);
                    routeShow.Init(lineId, gateId, showRoutes[grid].round, 0);
                    battleEntityProxy.AddRouteShow(routeShow);
                }
            }
        }

        /// <summary>
        /// 坐标变换成格子索引
        /// </summary>
        /// <returns></returns>
        public List<int> OffsetToGirdList(int col, int row, int[][] offsetList)
        {
            // Each offset is a pair of column delta and row delta. Results that fall off the board
            // map to 0 and are dropped. For example, col 2 with offsets {-1,0} and {-2,0} keeps
            // col 1 and drops col 0.
            List<int> result = new List<int>();
            foreach (var point in offsetList)
            {
                var cur_col = col + point[0];
                var cur_row = row + point[1];
                var girdIndex = ColRowToGrid(cur_col, cur_row);
                if (girdIndex != 0)
                {
                    result.Add(girdIndex);
                }
            }
            return result;
        }

        /// <summary>
        /// Same calculation as OffsetToGirdList, but duplicates collapse because the result is a
        /// set.
        /// </summary>
        public HashSet<int> OffsetToGirdDict(int col, int row, int[][] offsetList)
        {
            HashSet<int> result = new HashSet<int>();
            foreach (var point in offsetList)
            {
                var cur_col = col + point[0];
                var cur_row = row + point[1];
                var girdIndex = ColRowToGrid(cur_col, cur_row);
                if (girdIndex != 0)
                {
                    result.Add(girdIndex);
                }
            }
            return result;
        }

        /// <summary>
        /// 获取整个场景的列表
        /// </summary>
        public List<int> GetFullGridList()
        {
            // Returns the live list, so callers that modify it change the proxy's copy.
            return fullGridList;
        }

        /// <summary>
        /// 获取整个场景的列表
        /// </summary>
        public HashSet<int> GetFullGridDict()
        {
            return fullGridDict;
        }

        /// <summary>
        /// 获取最大格子的数值
        /// </summary>
        /// <returns></returns>
        public int GetMaxGrid()
        {
            return gridInfo.maxGridNum;
        }

        public int GetMaxCol()
        {
            return gridInfo.col;
        }

        public int GetMaxRow()
        {
            return gridInfo.row;
        }

        public List<int> GetHighlandGridListByGroupIndex(int groupIndex)
        {
            // The per-group list doubles as a cache. A non-empty list is returned as is. An empty
            // one is filled from the board scan for the current mode and sorted in place, and
            // stays empty if nothing matches.
            List<int> result = dicGroupIndexHighlandGridList[groupIndex];
            if (result.Count > 0) return result;
            if (battleProxy.IsPvp())
            {
                // PvP scans every column but leaves out the last row.
                for (int i = 1; i <= GetMaxCol(); i++)
                {
                    for (int j = 1; j <= GetMaxRow() - 1; j++)
                    {
                        int grid = ColRowToGrid(i, j);
                        if (IsHighlandGrid(grid, groupIndex))
                        {
                            result.Add(grid);
                        }
                    }
                }
            }
            else if (battleProxy.IsCooperate())
            {
                // Cooperate scans every row. Group 1 looks only at columns 3 to 5 and group 2 only
                // at columns 9 to 11.
                if (groupIndex == 1)
                {
                    for (int j = 1; j <= GetMaxRow(); j++)
                    {
                        for (int i = 3; i <= 5; i++)
                        {
                            int grid = ColRowToGrid(i, j);
                            if (IsHighlandGrid(grid, groupIndex))
                            {
                                result.Add(grid);
                            }
                        }
                    }
                }
                else
                {
                    for (int j = 1; j <= GetMaxRow(); j++)
                    {
                        for (int i = 9; i <= 11; i++)
                        {
                            int grid = ColRowToGrid(i, j);
                            if (IsHighlandGrid(grid, groupIndex))
                            {
                                result.Add(grid);
                            }
                        }
                    }
                }
            }
            else if (battleProxy.IsSingleMode() && groupIndex == 1)
            {
                for (int i = 1; i <= GetMaxCol(); i++)
                {
                    for (int j = 1; j <= GetMaxRow() - 1; j++)
                    {
                        int grid = ColRowToGrid(i, j);
                        if (IsHighlandGrid(grid, groupIndex))
                        {
                            result.Add(grid);
                        }
                    }
                }
            }
            result.Sort(new Comparison<int>(AlgoUtils.SortBigThan));
            return result;
        }

        /// <summary>
        /// 获取可放置的格子
        /// </summary>
        /// <returns></returns>
        public List<int> GetAvailablePlaceGrid(int groupIndex)
        {
            // Keeps the highland grids of the group that CanPlaceGrid accepts for highland
            // placement, in the order of the cached highland list.
            List<int> result = new List<int>();
            var gridList = GetHighlandGridListByGroupIndex(groupIndex);
            foreach (var grid in gridList)
            {
                var canPlace = CanPlaceGrid(PlaceType.highland, grid, groupIndex);
                if (canPlace)
                {
                    result.Add(grid);
                }
            }
            return result;
        }

        /// <summary>
        /// 是不是英雄和兵种的高地格子
        /// </summary>
        /// <returns></returns>
        public bool IsHighlandPropGrid(int grid, int groupIndex)
        {
            // A grid qualifies if it is highland for the group or appears in the group's extra
            // list set up in the constructor.
            return IsHighlandGrid(grid, groupIndex) || dicHighlandPropExtraGrids[groupIndex].Contains(grid);
        }

        /// <summary>
        /// 判断是否高地格子
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        public bool IsHighlandGrid(int grid, int groupIndex)
        {
            // Unknown grids have no attributes, so they count as not highland.
            var gridAttr = GetGridAttr(grid, groupIndex);
            if (gridAttr == null) return false;
            if (gridAttr.placeType != PlaceType.highland) return false;
            return true;
        }

        /// <summary>
        /// 获取固定的怪库
        /// </summary>
        public GenUnitBase GetFixedGenUnit(int round, int gateId = 0)
        {
            // Returns the first spawner in the round's bucket whose gate matches. A gateId of 0
            // matches any gate. Null is returned when the round has no bucket or nothing matches.
            bool exist = fixedGenUnitList.TryGetValue(round, out var list);
            GenUnitBase result = null;
            if (exist)
            {
                foreach (var unit in list)
                {
                    if (gateId == 0 || unit.gate.gateId == gateId)
                    {
                        result = unit;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 重置关卡，回到初始状态创建
        /// </summary>
        public override void ResetData ()
        {
            //关卡下的route需要清除
            foreach (var info in route)
            {
                // Routes and spawners are released through DeleteMe before their containers are
                // emptied.
                info.Value.DeleteMe();
            }
            route.Clear();

            dicPvpRoundWin.Clear();
            totalMonsterCount = 0;
            totalMonsterHp = 0;
            dicGateMonsterHp.Clear();
            missionKillMonsterTotalHp = 0;
            // Several tables are replaced with new instances instead of being cleared. References
            // handed out earlier, for example by GetDicPvpCanMoveGrids or GetDicBarrierGrids, keep
            // pointing at the old data.
            dicSettleGateIdArrayGateId = new Dictionary<int, List<int>>();

            //搜敌点回收
            dicPvpCanMoveGrids = new Dictionary<int, HashSet<int>>()
            {
                [1] = new HashSet<int>(),
                [2] = new HashSet<int>()
            };
            dicPvpAtkGrids = new Dictionary<int, HashSet<int>>()
            {
                [1] = new HashSet<int>(),
                [2] = new HashSet<int>()
            };
            dicPvpBoxGrids.Clear();

            dicBarrierGrids =  new Dictionary<int, Dictionary<int, int>>()
            {
                [1] = new Dictionary<int, int>(),
                [2] = new Dictionary<int, int>()
            };

            //fixedGenUnitList回收
            foreach (var info in fixedGenUnitList)
            {
                foreach (var genUnit in info.Value)
                {
                    genUnit.DeleteMe();
                }
            }
            fixedGenUnitList.Clear();

            foreach (GenUnitBase genUnit in extraGenUnitList.Items())
            {
                genUnit.DeleteMe();
            }
            extraGenUnitList.Clear();

            //展示特效出生点会走的路线
            showRoutes.Clear();
            eventClickGrids.Clear();
            transmitGrids.Clear();
            dicGroupIndexUnlockGrid = new Dictionary<int, Dictionary<int, bool>>()
            {
                [1] = new Dictionary<int, bool>(),
                [2] = new Dictionary<int, bool>(),
            };
            dicGroupIndexRowUnlockGrid = new Dictionary<int, Dictionary<int, List<int>>>()
            {
                [1] = new Dictionary<int, List<int>>(),
                [2] = new Dictionary<int, List<int>>(),
            };
            unlockGridCount = new Dictionary<int, int>()
            {
                [1] = 0,
                [2] = 0,
            };
            battleMonsterNum.Clear();
            previewUnlockGrid = 0;
            isPreviewMosterRoad = false;
            dicGroupIndexHighlandGridList = new Dictionary<int, List<int>>()
            {
                [1] = new List<int>(),
                [2] = new List<int>()
            };
            selfCanOpenGridNum = 0;
            oppositeCanOpenGridNum = 0;
            selfAddOpenGridNum = 0;
            oppositeAddOpenGridNum = 0;
            useGuideMaxHammerEnergy = false;
            rogueGetNum = 0;
            dicGroupIndexlastShowLineIds = new Dictionary<int, List<int>>()
            {
                [1] = new List<int>(),
                [2] = new List<int>(),
            };
            dicSingleUnitCount.Clear();
            totalUnitSpWeight = 0;
            // 清空阶段性杀怪数据
            aryGateRemainMonsterNum.Clear();
            dicGroupIndexPvpColStartGrid = new Dictionary<int, Dictionary<int, int>>()
            {
                [1] = new Dictionary<int, int>(),
                [2] = new Dictionary<int, int>(),
            };
            //重置aryPvpArenaAIIndexOfCount
            foreach (var gridIndex in aryPvpArenaAIIndexOfCount.Keys.ToArray())
            {
                aryPvpArenaAIIndexOfCount[gridIndex] = 0;
            }
            //重置aryPvpArenaReportIndexOfCount
            foreach (var gridIndex in aryPvpArenaReportIndexOfCount.Keys.ToArray())
            {
                aryPvpArenaReportIndexOfCount[gridIndex] = 0;
            }
        }

        /// <summary>
        /// 添加结算数
        /// </summary>
        /// <param name="round"></param>
        public void AddOverNum(int round, int groupIndex, int value = 1)
        {
            // Gold dungeon rounds are not counted here. Their overNum is fixed at 1 when gates
            // load.
            if(battleProxy.IsSingleGoldDungeon())
            {
                return;
            }
            bool exist = rounds.TryGetValue(round, out var curRound);
            if (!exist) return;
            // The round total changes by value, while the PvP per-group count below always goes up
            // by exactly one.
            ChangeOverNum(curRound, value);
            if (battleProxy.IsPvp())
            {
                //计数
                curRound.groupIndexOverNum[groupIndex]++;
            }
        }

        /// <summary>
        /// 移除某一波的单位
        /// </summary>
        /// <returns></returns>
        public void RemoveRoundUnit(int round, UnitCategoryType unitType, int groupIndex, Vector3 entityPos, bool notCalRoundUnit, bool isHeroSummon)
        {
            // Unknown rounds, units flagged as not counting, and hero summons leave every counter
            // untouched.
            bool exist = rounds.TryGetValue(round, out var curRound);
            if (!exist) return;
            if (notCalRoundUnit | isHeroSummon) return;
            ChangeOverNum(curRound, -1);
            // In PvP, each group has its own remaining count per round. The first group to reach
            // zero in the current round, while no add-buff event is attached, triggers the
            // round-win effects once.
            if (battleProxy.IsPvp() && !dicPvpRoundWin.Contains(round))
            {
                int v = curRound.groupIndexOverNum[groupIndex] - 1;
                curRound.groupIndexOverNum[groupIndex] = v;
                if (v <= 0 && curRound.addBuffEvent == null && battleProxy.curRound == round)
                {
                    // The opposing group's strategy entity receives buff 210073 with the round
                    // number. The winning group's strategy then plays its attack animation and
                    // turns toward a point offset by one on x.
                    var exGroupIndex = groupIndex == 1 ? 2 : 1;

                    BattleRoleStrategyEntity exStrategy = battleChessProxy.GetRoleStrategyEntity(exGroupIndex);
                    BuffBase.Create(210073, exStrategy, new Dictionary<string, object>
                    {
                        ["round"] = round,
                    });
                    //挨揍表现放前面
                    BattleRoleStrategyEntity strategy = battleChessProxy.GetRoleStrategyEntity(groupIndex);
                    strategy.PlayAnim("attack", 0, false);
                    var strategyPos = strategy.GetPos();
                    strategy.RotateToPos(VInt3.Pop(strategyPos.x + 1, strategyPos.y, strategyPos.z));
                    dicPvpRoundWin.Add(round);
                    PrintUtils.LogColorFormat("PvpRoundWin[round.{0}][groupIndex.{1}]", round, groupIndex);
                    if (battlePvpProxy.IsMe(groupIndex))
                    {
                        battleReportCtrl.AddPvpWinRoundCount();
                    }
                }
            }
            //击杀怪物数量++
            if (unitType != UnitCategoryType.summon_monster)
            {
                battleProxy.killMonsterCount++;
				//击杀boss
                if (unitType == UnitCategoryType.boss)
                {
                    battleProxy.killBossCount++;
                }
            }

            // The round stays open while its overNum is positive. When it reaches zero or below,
            // the round is marked over and the mode-specific win check runs.
            if (curRound.overNum > 0) return;
            curRound.isOver = true;
            // In single modes, the battle is won only when the round that ends is maxRound.
            if (battleProxy.IsSingleMode() || battleProxy.IsSingleGoldDungeon())
            {
                //当前波
                if (round == maxRound)
                {
                    battlePvpProxy.SetBattleResult(BattleResult.win, false);
                }
            }
            else if (battleProxy.IsCooperate())
            {
                // Cooperate searches from maxRound down to round 2 for a round that still has
                // monsters. Round 1 is never inspected.
                var ok = true;
                var existRound = 0;
                for (var i = maxRound; i > 1; i--)
                {
                    if (rounds.TryGetValue(i, out var existLevelRound))
                    {
                        if (existLevelRound.overNum > 0)
                        {
                            ok = false;
                            existRound = i;
                            break;
                        }
                    }
                }
                // A round still open two or more rounds below the last is logged and ignored. With
                // maxRound 10, an open round 9 blocks the win, while an open round 8 does not.
                if (existRound != 0)
                {
                    if (existRound <= maxRound - 2)
                    {
                        PrintUtils.LogErrorFormat("合作结算异常 existRound {0} overNum {1}", existRound, rounds[existRound].overNum);
                        ok = true;
                    }
                }
                if (ok)
                {
                    //当前波
                    battlePvpProxy.SetBattleResult(BattleResult.win, false);
                }
            }
            // Any add-buff event tied to the finished round is removed so it cannot fire later.
            if (curRound.addBuffEvent != null)
            {
                curRound.addBuffEvent.Remove();
                curRound.addBuffEvent = null;
            }
            PrintUtils.LogColorFormat("第[{0}]回合结束了", round);
        }

        /// <summary>
        /// 给某一波加上怪物数量
        /// </summary>
        /// <param name="round"></param>
        /// <param name="unitType">1 boss</param>
        public void AddRoundUnitNum(int round, UnitCategoryType unitType, int num, int groupIndex, EntityType entityType, bool isHeroSummon = false)
        {
            // Only counts monsters. Hero summons, gold dungeon battles and unknown rounds are
            // ignored. In PvP the per-group count also rises by num.
            bool exist = rounds.TryGetValue(round, out var curRound);
            if (!exist) return;
            if (entityType != EntityType.monster) return;
            if (isHeroSummon) return;
            if(battleProxy.IsSingleGoldDungeon()) return;
            ChangeOverNum(curRound, num);
            if (battleProxy.IsPvp())
            {
                curRound.groupIndexOverNum[groupIndex] += num;
            }
        }

        /// <summary>
        /// Tracks live configured monsters per group. A missing group starts from 0, so a removal
        /// before any add gives -1.
        /// </summary>
        public void RemoveConfigMonsterNum(int groupIndex)
        {
            int num = battleMonsterNum.TryGetValue(groupIndex, out num) ? num : 0;
            battleMonsterNum[groupIndex] = num - 1;
        }

        public void AddConfigMonsterNum(int groupIndex, int add)
        {
            int num = battleMonsterNum.TryGetValue(groupIndex, out num) ? num : 0;
            battleMonsterNum[groupIndex] = num + add;
        }

        public int GetConfigMonsterNum(int groupIndex)
        {
            return battleMonsterNum.TryGetValue(groupIndex, out var num) ? num : 0;
        }

        /// <summary>
        /// 判断某波是否开始
        /// </summary>
        /// <returns></returns>
        public bool IsRoundBegin(int round)
        {
            bool exist = rounds.TryGetValue(round, out var value);
            if (!exist) return false;
            return value.isBegin;
        }

        /// <summary>
        /// 某一波要产生的单位
        /// </summary>
        /// <returns></returns>
        public int GetRoundUnitNum(int round)
        {
            bool exist = rounds.TryGetValue(round, out var value);
            if (!exist) return 0;
            return value.maxUnitNum;
        }

        /// <summary>
        /// 读取关卡配置
        /// </summary>
        public void ReadConfig(Game.BussinessData.SceneInfo data)
        {
            // The order matters. ReadBaseData sets the board size used by ReadGrid and
            // ReadAtkGrids. ReadRoundData creates the rounds that ReadGateData looks up. ReadGrid
            // fills the cell table that ReadAtkGrids reads.
            PrintUtils.LogTable("地图数据", data);
            ReadBaseData(data);//读取基础数据
            ReadRoundData(data);//读取波数据
            ReadGateData(data);//读取出生点数据
            ReadGrid(data);
            ReadEnterAndExitGrid(data);//入口和出口
            ReadLevelEvent(data);//关卡事件
            ReadAtkGrids(1);//可放置士兵的格子
            ReadAtkGrids(2);//可放置士兵的格子
            
            // The attack-grid sets are rebuilt from the walkable-grid sets once both groups are
            // read.
            battleMonsterGridCtrl.Initialize(battleProxy.battleType);
            dicPvpAtkGrids = CloneUtils.Copytab(dicPvpCanMoveGrids);

            selfCanOpenGridNum = 0;
            oppositeCanOpenGridNum = 0;
            //开始检查，合作不走这个逻辑
            if (battleProxy.IsPvp())
            {
                for (int i = 1; i <= 2; i++)
                {
                    if (dicGroupIndexPvpColStartGrid[i].Count > 0)
                    {
                        var rougeConfigInfo = battlePvpProxy.GetRouteConfig(i, battleProxy.battleType);
                        if (rougeConfigInfo != null)
                        {
                            foreach (var kv in rougeConfigInfo.headGrids)
                            {
                                var grid = kv.Value;
                                var col = GetGridCol(grid);
                                dicGroupIndexPvpColStartGrid[i][col] = grid;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 读取基础数据
        /// </summary>
        private void ReadBaseData(Game.BussinessData.SceneInfo data)
        {
            // Cooperate uses a 12x24 board with 288 cells. Every other mode uses 8x18 with 144
            // cells. The lookup tables are cleared and rebuilt with the same numbering as the
            // constructor.
            if (battleProxy.IsCooperate())
            {
                gridInfo.col = 12;
                gridInfo.row = 24;

                dicGridToRow.Clear();
                dicGridToCol.Clear();
                dicGridToCR = new ColRow[288];
                dicToGrid.Clear();
                var totalGrids = gridInfo.col;
                for (int i = 1; i <= 288; i++)
                {
                    int row = IntMath.DivideFloor(i - 1, totalGrids) + 1;
                    int col = (i - 1) % totalGrids + 1;
                    int index = row * 1000 + col;
                    dicGridToRow[i] = row;
                    dicGridToCol[i] = col;
                    dicGridToCR[i - 1] = new ColRow { col = col, row = row };
                    dicToGrid[index] = i;
                }
            }
            else
            {
                gridInfo.col = 8;
                gridInfo.row = 18;

                dicGridToRow.Clear();
                dicGridToCol.Clear();
                dicGridToCR = new ColRow[144];
                dicToGrid.Clear();
                var totalGrids = gridInfo.col;
                for (int i = 1; i <= 144; i++)
                {
                    int row = IntMath.DivideFloor(i - 1, totalGrids) + 1;
                    int col = (i - 1) % totalGrids + 1;
                    int index = row * 1000 + col;
                    dicGridToRow[i] = row;
                    dicGridToCol[i] = col;
                    dicGridToCR[i - 1] = new ColRow { col = col, row = row };
                    dicToGrid[index] = i;
                }
            }
            //读取地格子的数据
            gridInfo.beginPos = new VInt3(data.cellStartX, 0, data.cellStartZ);
            gridInfo.gridWidth = data.cellSize;
            gridInfo.gridHalfWidth = IntMath.Divide(data.cellSize, 2);
            gridInfo.gridHeight = data.cellSize;
            gridInfo.gridHalfHeight = IntMath.Divide(data.cellSize, 2);
            gridInfo.width = gridInfo.gridWidth * gridInfo.col;
            gridInfo.height = gridInfo.gridHeight * gridInfo.row;
            gridInfo.maxGridNum = gridInfo.col * gridInfo.row;
            fullGridList.Clear();
            // Both loops stop before maxGridNum, so the full-grid list and set hold the grids from
            // 1 to maxGridNum - 1.
            for (int i = 1; i < gridInfo.maxGridNum; i++)
            {
                fullGridList.Add(i);
            }
            fullGridDict.Clear();
            for (int i = 1; i < gridInfo.maxGridNum; i++)
            {
                fullGridDict.Add(i);
            }
            cameraEffectId = data.cameraEffectId;
        }

        private void ReadRoundData(Game.BussinessData.SceneInfo data)
        {
            //id on gate_id milestone total_num counter
            rounds.Clear();
            // Round 0 starts out begun and over with no units. Code that asks about round 0
            // therefore sees a finished round.
            rounds[0] = new RoundElement
            {
                maxTime = 0,
                round = 0,
                isBegin = true,
                isOver = true,
                realTime = 0,
                overNum = 0,
                openTime = 0,
                isForce = false,
                isLast = false,
                remainNum = 0,
            };
            roundList.Clear();
            // LevelData.data_counters must have an entry for the level. Outside single and
            // cooperate, it also needs at least one row, because the last row is read.
            var levels = LevelData.data_counters[battleProxy.levelId];
            if (battleProxy.battleType == BattleType.single)
            {
                roundList.AddRange(levels);
            }
            else if (battleProxy.battleType == BattleType.cooperate)
            {
                roundList.AddRange(levels);//暂时跟单人一样，先跑起来，后面再出合作的逻辑
            }
            else
            {
                var lastLevel = levels[levels.Length - 1];
                // Modes other than single and cooperate always get 50 rounds. Configured rows are
                // cloned in order, and the last row is cloned and renumbered to fill the rest.
                // With 3 rows, rounds 4 to 50 repeat row 3.
                for (var i = 1; i <= 50; i++)
                {
                    var existRound = i - 1;
                    if (levels.Length > existRound)
                    {
                        roundList.Add((LevelCounterInfo)levels[existRound].Clone());
                    }
                    else
                    {
                        var clonedRound = (LevelCounterInfo)lastLevel.Clone();
                        clonedRound.round = i;
                        roundList.Add(clonedRound);
                    }
                }
            }

            // Each round starts not begun, not over and with zero counts for both groups. Only the
            // final entry of roundList is flagged isLast.
            for (int i = 0; i < roundList.Count; i++)
            {
                var levelRound = roundList[i];
                var round = new RoundElement();
                round.maxTime = levelRound.max_time;
                round.round = levelRound.round;
                round.preRound = levelRound.round - 1;
                round.isBegin = false;
                round.isOver = false;
                round.realTime = 0;
                round.overNum = 0;
                round.groupIndexOverNum = new Dictionary<int, int>() { [1] = 0, [2] = 0 };
                round.isLast = i == roundList.Count - 1;//标记是不是最后一波
                //一开始，1~roundNum全部改成等待开始
                rounds[levelRound.round] = round;
            }

            // maxRound equals the number of rounds built, for example 50 outside single and
            // cooperate.
            maxRound = roundList.Count;
        }
        /// <summary>
        /// 读取出生点数据
        /// </summary>
        private void ReadGateData(Game.BussinessData.SceneInfo data)
        {
            // Clears the gate, spawner and route-line tables before reloading. Any PvP spawners
            // are then created through the PvP controller.
            aryGateList.Clear();
            fixedGenUnitList.Clear();
            extraGenUnitList.Clear();
            roundLines.Clear();
            roundLineIndexs.Clear();
            enterGridUnits.Clear();

            battlePvpCtrl.CreatePvpGenUnit();
            
            int genNum = 0;
            int cycleMonstNum = 0;
            var gateList = new List<LevelGateInfo>();

            bool isSingleMission = battleProxy.IsSingleMission();
            bool isSingleGoldDungeon = battleProxy.IsSingleGoldDungeon();
            bool isPvp = battleProxy.IsPvp();
            bool isCooperate = battleProxy.IsCooperate();
            bool isSingle = battleProxy.IsSingle();
            bool isSingleGuildChallenge = battleProxy.IsSingleGuildChallenge();
            bool isSingleWeekChallenge = battleProxy.IsSingleWeekChallenge();
            bool isSingleTower = battleProxy.IsSingleTower();

            // Each mode fills gateList from the level's configured gates and returns the gate
            // count. That count decides how many spawner buckets are created, keyed from 1.
            if (isPvp)
            {
                cycleMonstNum = PvPMonsterCycle(gateList);
            }
            else if (isCooperate)
            {
                cycleMonstNum = CopMonsterCycle(gateList);
            }
            else if (isSingle)
            {
                cycleMonstNum = SingleMonsterCycle(gateList);
            }
            for (int round = 1; round <= cycleMonstNum; round++)
            {
                fixedGenUnitList[round] = new List<GenUnitBase>();
            }

            // Group 1's monster HP ratio is used for every gate, because both groups have the same
            // configuration.
            var pvpMonsterGenHpRatio = battlePvpProxy.dicGroupIndexMonsterHpRatio[1];//双方配置数据一样，用1
            for (int i = 0; i < gateList.Count; i++)
            {
                var levelGate = gateList[i];
                var lev = levelGate.lev;
                // Each gate starts with no spawned units and one monster line. Timing, factors and
                // unit lists are copied from its configuration row.
                genNum += lev;//长度累加
                GateElement gate = new GateElement();
                gate.gateId = levelGate.gate_id;
                gate.settleGateId = levelGate.settle_gate_id;
                gate.startRound = levelGate.startRound;
                gate.lineId = 1;
                gate.offsetDir = GridOffsetDir.right;
                gate.lev = lev;
                gate.attrCalLev = lev;
                gate.realTime = 0;
                gate.lineTime = 0;
                gate.isShowLine = false;
                gate.isCreate = false;
                gate.createCount = 0;
                gate.skillList = levelGate.skill_list;
                gate.isBossGate = levelGate.is_boss_gate == 1;
                gate.lineIds = levelGate.lineIds;
                gate.monsterInterval = levelGate.monster_interval;
                gate.delayTime = levelGate.time;
                gate.unitTipsId = levelGate.unit_tips_id;
                gate.spFactor = levelGate.sp_factor;
                gate.pvpSpFactor = levelGate.pvp_sp_factor;
                gate.phyFactor = levelGate.phy_factor;
                gate.hpFactor = levelGate.hp_factor;
                gate.npcList = levelGate.npc_list;
                gate.carriage_npc_list = levelGate.carriage_npc_list;
                gate.carriageInterval = levelGate.carriage_interval;
                gate.monsterCount = 0;
                gate.totalSp = levelGate.total_sp;
                gate.roundUnitSpWeight = 0;

                int monsterCount = 0;
                //此处树中维护各个波的怪物数量
                if (dicSettleGateIdArrayGateId.TryGetValue(gate.settleGateId, out var list))
                {
                    list.Add(gate.gateId);
                }
                else
                {
                    list = new List<int> { gate.gateId };
                    dicSettleGateIdArrayGateId[gate.settleGateId] = list;
                }
                // Cleared for every gate, so roundUnitSpWeight below covers only this gate's
                // units.
                dicPvpUnitCount.Clear();
                if (gate.npcList != null)
                {
                    for (int j = 0; j < gate.npcList.Length; j++)
                    {
                        // Each npcList entry is a pair of unit id and unit count. Summoned
                        // monsters go into a separate local count. Other units go into the gate's
                        // monsterCount.
                        var npc = gate.npcList[j];
                        var unitId = npc[0];
                        var unitNum = npc[1];
                        var unitInfo = battleConfigProxy.Get_UnitData_data_unit_data(unitId);
                        if (isSingleMission)
                        {
                            if (unitInfo.unit_category_type == (int)UnitCategoryType.summon_monster)
                            {
                                monsterCount += unitNum;
                            }
                            else
                            {
                                gate.monsterCount += unitNum;
                            }
                            //单位数量统计
                            int existCount = dicSingleUnitCount.ContainsKey(unitId) ? dicSingleUnitCount[unitId] : 0;
                            existCount += unitNum;
                            dicSingleUnitCount[unitId] = existCount;
                        }
                        else if(isCooperate || isPvp || isSingleGuildChallenge || isSingleWeekChallenge || isSingleTower)
                        {
                            if (unitInfo.unit_category_type == (int)UnitCategoryType.summon_monster)
                            {
                                //召唤物要加到本波怪物数量
                                monsterCount += unitNum;
                            }
                            else
                            {
                                gate.monsterCount += unitNum;
                            }

                            //单位数量统计
                            int existCount = dicPvpUnitCount.ContainsKey(unitId) ? dicPvpUnitCount[unitId] : 0;
                            existCount += unitNum;
                            dicPvpUnitCount[unitId] = existCount;
                        }
                        else if (isSingleGoldDungeon)
                        {
                            // In gold dungeons, each unit, each carriage unit and each attached
                            // set unit is counted once per route line, or once if the gate lists
                            // no lines. Set units are also multiplied by their configured count.
                            int carriageTotalNum = gate.lineIds.Length == 0 ? 1 : gate.lineIds.Length;
                            int existCount = dicPvpUnitCount.TryGetValue(unitId, out existCount) ? existCount : 0;
                            existCount += carriageTotalNum;
                            dicPvpUnitCount[unitId] = existCount;

                            var carriageList = gate.carriage_npc_list[j];
                            foreach (var carriageUnit in carriageList)
                            {
                                var carriageUnitId = carriageUnit[0];
                                int existCarriageCount = dicPvpUnitCount.TryGetValue(carriageUnitId, out existCarriageCount) ? existCarriageCount : 0;
                                existCarriageCount += carriageTotalNum;
                                dicPvpUnitCount[carriageUnitId] = existCarriageCount;

                                if(carriageUnit[1] != 0)
                                {
                                    //附带的马车
                                    var carriageSetUnitId = carriageUnit[1];
                                    int existSetUnitCount = dicPvpUnitCount.TryGetValue(carriageSetUnitId, out existSetUnitCount) ? existSetUnitCount : 0;
                                    existSetUnitCount += carriageUnit[2] * carriageTotalNum;
                                    dicPvpUnitCount[carriageSetUnitId] = existSetUnitCount;
                                }
                            }
                            // The gate counts one monster per carriage entry plus one for the
                            // entry itself.
                            gate.monsterCount += gate.carriage_npc_list[j].Length + 1;
                        }
                        
                        if (isSingleMission || isSingleWeekChallenge)
                        {
                            // Total HP is max_hp from the level template times the truncated
                            // product of the unit and gate HP factors. For example, 1000 with
                            // factors 1.5 and 1.5 gives (long)2.25 = 2, so 2000 before the
                            // per-mille ratio is added.
                            int singlekey = Define.ConfigKey(unitInfo.template_id, lev);
                            var levInfo = battleConfigProxy.Get_UnitData_data_unit_lev_template_data(singlekey);
                            AssertExUtils.IsNotNull(levInfo, "怪物模板配置不存在[模板ID:{0}][等级:{1}]", unitInfo.template_id, lev);
                            long hpValue = levInfo.max_hp;
                            hpValue = IntMath.Divide(hpValue * (long)(unitInfo.hp_factor * gate.hpFactor), 1);
                            if (pvpMonsterGenHpRatio != 0)
                            {
                                // The HP ratio is per thousand, so a ratio of 200 adds 20 percent.
                                // The resulting per-unit HP is multiplied by the unit count.
                                hpValue += IntMath.Divide(hpValue * pvpMonsterGenHpRatio, 1000);
                            }
                            long total = hpValue * unitNum;
                            totalMonsterHp += total;

                            //关卡
                            if(isSingleWeekChallenge)
                            {
                                long existGateHp = dicGateMonsterHp.TryGetValue(gate.gateId, out existGateHp) ? existGateHp : 0;
                                
                                dicGateMonsterHp[gate.gateId] = existGateHp + total;
                            }
                        }
                    }
                }
                // Except in single missions, the gate's spawn weight is the sum of draw_coin times
                // unit count over this gate's units.
                if (!isSingleMission)
                {
                    foreach (var kv in dicPvpUnitCount)
                    {
                        var unitId = kv.Key;
                        var num = kv.Value;
                        var unitInfo = battleConfigProxy.Get_UnitData_data_unit_data(unitId);
                        gate.roundUnitSpWeight += unitInfo.draw_coin * num;
                    }
                }
                
                if(DebugUtils.IS_DEBUG)
                {
                    AssertExUtils.IsTrue(rounds.ContainsKey(gate.startRound), "回合不存在[levelId:{0}][gate:{1}][波数:{2}]", battleProxy.levelId, i, gate.startRound);
                }
                
                // The gate's start round must exist in rounds. That is checked only in debug
                // builds. Without the check, the indexer throws.
                var round = rounds[gate.startRound];//gateInfo 或者是 gate.gateId
                // PvP duplicates every gate's monsters for both boards. Summons are folded into
                // monsterCount, overNum grows by twice that count, and each group's count grows by
                // it once. For example, 5 units and 2 summons give 7, so overNum goes up by 14.
                if (isPvp)
                {
                    gate.monsterCount += monsterCount;
                    ChangeOverNum(round, gate.monsterCount * 2);
                    round.groupIndexOverNum[1] += gate.monsterCount;
                    round.groupIndexOverNum[2] += gate.monsterCount;
                }
                else if (isCooperate)
                {
                    ChangeOverNum(round, gate.monsterCount * 2 + monsterCount);
                    gate.monsterCount = gate.monsterCount;
                    aryGateRemainMonsterNum[gate.gateId] = gate.monsterCount * 2 + monsterCount;
                }
                else if (isSingleGoldDungeon)
                {
                    round.overNum = 1;
                }
                else
                {
                    // Other modes fold summons into monsterCount and add that total once to both
                    // overNum and the gate's remaining count.
                    gate.monsterCount += monsterCount;
                    ChangeOverNum(round, gate.monsterCount);
                    aryGateRemainMonsterNum[gate.gateId] = gate.monsterCount;
                }

                totalMonsterCount += gate.monsterCount;
                GenUnitBase gen = GenUnitBase.CreateGenUnit(battleProxy.battleType, gate, round);
                // The gate's start round must be one of the spawner bucket keys. A missing bucket
                // raises an assertion before the null list would be used.
                if (!fixedGenUnitList.TryGetValue(gate.startRound, out var genUnitList))
                {
                    AssertExUtils.IsTrue(false, "无法找到fixedGenUnitList[index:{0}][levelId:{1}][gate:{2}][路线ID:{3}][StartRound:{4}]", i, battleProxy.levelId, gate.gateId, gate.lineId, gate.startRound);
                }
                if (gen != null)
                {
                    genUnitList.Add(gen);
                }
                // Gate ids must be unique, because SortedDictionary.Add throws on a duplicate key.
                aryGateList.Add(gate.gateId, gate);
            }

            // The sorted table's last entry has the highest gate id. An empty load leaves both
            // maximums at GateElement's defaults.
            var tail = aryGateList.Count > 0 ? aryGateList.Last().Value : new GateElement();
            maxGateId = tail.gateId;
            maxSettleGateId = tail.settleGateId;
            PrintUtils.LogColorFormat("maxGateId:{0}, maxSettleGateId:{1}", maxGateId, maxSettleGateId);

            // totalUnitSpWeight is incremented rather than reassigned. It starts from whatever
            // ResetData left behind.
            foreach (var kv in dicSingleUnitCount)
            {
                var unitId = kv.Key;
                var num = kv.Value;
                var unitInfo = battleConfigProxy.Get_UnitData_data_unit_data(unitId);
                totalUnitSpWeight += unitInfo.draw_coin * num;
            }
        }

        /// <summary>
        /// 动态加出生点所用，在节点时不会十分精确，目前用于红点亏损Mission2.0使用
        /// </summary>
        public void DynamicAppendGateData(int gateId, int time, int maxGateCapacity)
        {
            //移除 已完成的extra genunit
            if (aryGateList.Count >= maxGateCapacity * 2)
            {
                // 移除最前面的node
                var firstGate = aryGateList.First();
                int expireMaxGateId = firstGate.Key + maxGateCapacity;
                for (int i = firstGate.Key; i <= expireMaxGateId; i++)
                {
                    if (aryGateList.ContainsKey(i))
                    {
                        aryGateList.Remove(i);
                    }
                }
            }

            // Finished extra spawners are collected first and removed afterward, so the FIFO set
            // is not changed while it is being enumerated.
            var completeList = new List<GenUnitBase>();
            foreach (var gen in extraGenUnitList.Items())
            {
                if (gen.IsFinish())
                {
                    completeList.Add(gen);
                }
            }
            foreach (var gen in completeList)
            {
                extraGenUnitList.Remove(gen);
            }

            int genNum = 0;
            var gateList = new List<LevelGateInfo>();
            int total = SingleMonsterCycle(gateList);
            for (int i = 0; i < gateList.Count; i++)
            {
                var levelGate = gateList[i];
                var lev = levelGate.lev;
                genNum += lev;//长度累加
                GateElement gate = new GateElement();
                // Every appended gate takes the supplied gateId and delay time instead of the
                // configured ones. Its count is the plain sum of npcList counts, with no summon
                // split.
                gate.gateId = gateId;
                gate.settleGateId = levelGate.settle_gate_id;
                gate.startRound = levelGate.startRound;
                gate.lineId = 1;
                gate.offsetDir = GridOffsetDir.right;
                gate.lev = lev;
                gate.attrCalLev = lev;
                gate.realTime = 0;
                gate.lineTime = 0;
                gate.isShowLine = false;
                gate.isCreate = false;
                gate.createCount = 0;
                gate.skillList = levelGate.skill_list;
                gate.isBossGate = levelGate.is_boss_gate == 1;
                gate.lineIds = levelGate.lineIds;
                gate.monsterInterval = levelGate.monster_interval;
                gate.delayTime = time;
                gate.unitTipsId = levelGate.unit_tips_id;
                gate.spFactor = levelGate.sp_factor;
                gate.pvpSpFactor = levelGate.pvp_sp_factor;
                gate.phyFactor = levelGate.phy_factor;
                gate.hpFactor = levelGate.hp_factor;
                gate.npcList = levelGate.npc_list;
                gate.monsterCount = 0;

                //此处树中维护各个波的怪物数量
                foreach (int[] info in gate.npcList)
                {
                    gate.monsterCount += info[1];
                }
                // Unlike the initial load, this check runs in every build, and the round's overNum
                // is raised by the gate's monster count.
                AssertExUtils.IsTrue(rounds.ContainsKey(gate.startRound), "回合不存在[levelId:{0}][gate:{1}][波数:{2}]", battleProxy.levelId, i, gate.startRound);
                var round = rounds[gate.startRound];//gateInfo 或者是 gate.gateId
                ChangeOverNum(round, gate.monsterCount);

                GenUnitBase gen = GenUnitBase.CreateGenUnit(battleProxy.battleType, gate, round);
                if (gen != null)
                {
                    //动态增加的gate在末尾加入
                    extraGenUnitList.PushBack(gen);
                }
                aryGateList.Add(gate.gateId, gate);
            }

            // Reads the highest gate id and its settle id after the append. This assumes the table
            // is not empty at this point.
            var tail = aryGateList.Last();
            maxGateId = tail.Value.gateId;
            maxSettleGateId = tail.Value.settleGateId;
        }

        /// <summary>
        /// 塔防的怪物生成
        /// </summary>
        private int PvPMonsterCycle(List<LevelGateInfo> gateList)
        {
            foreach (var info in battleConfigProxy.GetLevelGateData(battleProxy.levelId))
            {
                gateList.Add(info);
            }
            return gateList.Count;
        }
        /// <summary>
        /// 合作的怪物生成
        /// </summary>
        private int CopMonsterCycle(List<LevelGateInfo> gateList)
        {
            foreach (var info in battleConfigProxy.GetLevelGateData(battleProxy.levelId))
            {
                gateList.Add(info);
            }
            return gateList.Count;
        }

        /// <summary>
        /// 单人的怪物生成，循环创建
        /// 数据放在不同的波数中 1~10波
        /// </summary>
        private int SingleMonsterCycle(List<LevelGateInfo> gateList)
        {
            foreach (var info in battleConfigProxy.GetLevelGateData(battleProxy.levelId))
            {
                gateList.Add(info);
            }
            return gateList.Count;
        }

        public int GetGateSp(int gateId)
        {
            var battleType = battleProxy.battleType;
            return 0;
        }

        /// <summary>
        /// 获取门的数据
        /// </summary>
        public GateElement GetGate(int gateId)
        {
            return aryGateList.TryGetValue(gateId, out var gate) ? gate : null;
        }

        public void RemoveGateUnit(int gateId, int unitType, bool notCalRoundUnit, bool isHeroSummon)
        {
            // Only single modes and cooperate track per-gate remaining counts. Unit type 2, skill
            // preview, non-counting units and hero summons are all skipped.
            if (!(battleProxy.IsSingleMode() || battleProxy.IsCooperate())) return;
            if (unitType == 2) return;   ////此处没有改成 cs 的定义，防止报错
            if (isHeroSkillPreview) return;
            if (notCalRoundUnit | isHeroSummon) return;
            if (aryGateRemainMonsterNum.TryGetValue(gateId, out var num))
            {
                int v = num  - 1;
                aryGateRemainMonsterNum[gateId] = v;
                // When a cooperate gate empties, the lowest gate id that still has monsters is
                // found. A request carrying its settle gate id is then sent through the dungeon
                // proxy.
                if(v == 0 && battleProxy.IsCooperate())
                {
                    var nextGateId = 0;
                    foreach(var kv in aryGateRemainMonsterNum)
                    {
                        if(kv.Value > 0)
                        {
                            nextGateId = kv.Key;
                            break;
                        }
                    }
                    if(nextGateId != 0)
                    {
                        var nextGate = GetGate(nextGateId);
                        if (nextGate != null)
                        {
                            //按节点请求，请求下一波
                            dungeonProxy.Send_16560(nextGate.settleGateId);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 创建路线
        /// </summary>
        public void BuildRoute(int lineId, List<int> gridRouteList)
        {
            // Needs at least one grid. The path is first reduced to turning nodes: the first grid,
            // each grid where the step direction changes, and the last grid.
            int maxIndex = 0;
            var vecList = new List<VecElement>();
            //寻找线
            vecList.Add(new VecElement { index = gridRouteList[0] });
            if (gridRouteList.Count == 2)
            {
                vecList.Add(new VecElement { index = gridRouteList[1] });
            }
            if (gridRouteList.Count > 2)
            {
                Dir dir1 = BattleHelper.GetDirByGrid(gridRouteList[1], gridRouteList[0]);
                for (int i = 3; i <= gridRouteList.Count; i++)
                {
                    Dir dir2 = BattleHelper.GetDirByGrid(gridRouteList[i - 1], gridRouteList[i - 2]);
                    if (dir1 != dir2)
                    {
                        vecList.Add(new VecElement { index = gridRouteList[i - 2] });
                        dir1 = dir2;
                    }
                    if (i == gridRouteList.Count)
                    {
                        vecList.Add(new VecElement { index = gridRouteList[i - 1] });
                        break;
                    }
                }
            }
            // The node list is kept both as a one-based LineElement list on the route and as a
            // plain list used for walking.
            OneBasedList<LineElement> line = new OneBasedList<LineElement>();
            var nodeList = new List<int>();
            foreach (var info in vecList)
            {
                line.Add(new LineElement { grid = info.index });
                nodeList.Add(info.index);
            }
            var nodeNum = line.Count;
            RouteElement route = new RouteElement();
            // Replaces any route already stored under this line id, without calling DeleteMe on
            // the old one.
            this.route[lineId] = route;
            route.lineId = lineId;
            route.nodes = line;
            route.isFlight = false;
            lineStepGrid.Clear();
            route.dicGridToNodeIndex = new Dictionary<int, int>();
            route.lineGridList = new FifoMap<int, LineGridElement>();
            route.allGrids = new PrimitiveFifoMap<int, int>();
            route.allGridsIndex = new Dictionary<int, List<int>>();
            route.lineLoopIndex = 0;
            route.lineNodeNum = nodeNum;
            int total = 0;
            int now = 0;
            // Starting from the first node, the walk takes one step at a time toward the next
            // node, in the direction BattleHelper gives. Each segment's steps are stored,
            // including the node it ends on, and the walk moves on to the following node.
            int curGrid = nodeList[0];
            var list = new List<int>();
            lineStepGrid.Add(new List<int>{ curGrid });
            total++;
            if (nodeList.Count > 1)
            {
                int nextNodeGrid = nodeList[1];
                int times = 0;
                while (true)
                {
                    var curGridCR = GetGridColRow(curGrid);
                    var fromCol = curGridCR.col;
                    var fromRow = curGridCR.row;
                    var nextNodeGridCR = GetGridColRow(nextNodeGrid);
                    var toCol = nextNodeGridCR.col;
                    var topRow = nextNodeGridCR.row;
                    var dir = BattleHelper.GetDir(toCol, topRow, fromCol, fromRow);
                    int stepGrid = BattleHelper.GetDirGrid(curGrid, dir, 1);
                    list.Add(stepGrid);
                    curGrid = stepGrid;
                    if (stepGrid == nextNodeGrid)
                    {
                        lineStepGrid.Add(list);
                        list = new List<int>();

                        now++;
                        // Stops after reaching the final node. The 1000-step guard also stops the
                        // walk if a node is never reached.
                        if (now + 1 >= nodeList.Count)
                        {
                            break;
                        }
                        nextNodeGrid = nodeList[now + 1];
                    }
                    total++;
                    times++;
                    if (times > 1000)
                    {
                        break;
                    }
                }
            }

            // Each walked grid gets a running 1-based index. nodeIndex is the segment number plus
            // one, while dicGridToNodeIndex stores the zero-based segment. A grid visited twice
            // keeps the later segment in that dictionary.
            int lastGrid = 0;
            var index = 0;
            for (int i = 0; i < lineStepGrid.Count; i++)
            {
                var gridList = lineStepGrid[i];
                foreach (var grid in gridList)
                {
                    route.dicGridToNodeIndex[grid] = i;
                    index++;
                    // Ground routes must move in the four straight directions between consecutive
                    // grids. A diagonal step raises an assertion that names the two grids.
                    if (!route.isFlight && lastGrid != 0)
                    {
                        Dir lastDir = BattleHelper.GetDirByGrid(grid, lastGrid);
                        if (lastDir != Dir.up && lastDir != Dir.down && lastDir != Dir.left && lastDir != Dir.right)
                        {
                            AssertExUtils.IsTrue(false, "地面路线格子不是四方向[levelId:{0}][路线id:{1}][上一格子:{2}][当前格子:{3}]", battleProxy.levelId, lineId, lastGrid, grid);
                        }
                    }
                    // toTarget is the running step total minus the grid's index. The total counts
                    // the start grid and every step except the one that reaches the final node.
                    LineGridElement element = new LineGridElement
                    {
                        grid = grid,
                        toTarget = total - index,
                        index = index,
                        nodeIndex = i + 1,
                    };
                    route.lineGridList.PushBack(index, element);
                    route.allGrids.PushBack(index, grid);
                    // allGridsIndex collects every index at which a grid appears, so GetGridIndex
                    // can tell repeat visits apart.
                    if (!route.allGridsIndex.TryGetValue(grid, out var indexList))
                    {
                        indexList = new List<int>();
                        route.allGridsIndex[grid] = indexList;
                    }
                    indexList.Add(index);
                    lastGrid = grid;
                    if (index > maxIndex)
                    {
                        maxIndex = index;
                    }
                }
            }

            route.lineGridNum = route.lineGridList.Count;
        }


        /// <summary>
        /// 读取格子数据
        /// </summary>
        private void ReadGrid(Game.BussinessData.SceneInfo data)
        {
            // The cell tables are replaced, so earlier GetAllGridAttr results no longer reflect
            // the board.
            gridAttr = new Dictionary<int, Dictionary<int, GridAttrElement>>()
            {
                [1] = new Dictionary<int, GridAttrElement>(),
                [2] = new Dictionary<int, GridAttrElement>()
            };

            terminusGrids.Clear();
            originGrids.Clear();
            // Arena data tracking and the arena AI counters are switched on per mode. Enabled
            // counters are reset to zero before cells are read.
            var isArenaEditor = BattleDefine.isDebugOpenMissionAi && !BattleDefine.isHeroSkillPreview && battleProxy.IsSingleMission();
            isNeedReportArenaData = (battleProxy.IsArenaPvp() || battleProxy.IsMinePvp()) || isArenaEditor || battleProxy.IsCrossPvp();
            isOpenArenaAI = battleProxy.IsArenaPvp() || isArenaEditor || battleProxy.IsCrossPvp();
            if (isOpenArenaAI)
            {
                foreach (var gridIndex in aryPvpArenaAIIndexOfCount.Keys.ToArray())
                {
                    aryPvpArenaAIIndexOfCount[gridIndex] = 0;
                }
            }
            if (isNeedReportArenaData)
            {
                foreach (var gridIndex in aryPvpArenaReportIndexOfCount.Keys.ToArray())
                {
                    aryPvpArenaReportIndexOfCount[gridIndex] = 0;
                }
            }
            var dicGroupIndexRowList = new Dictionary<int, List<int>>();
            foreach (var cell in data.cells)
            {
                // Cell types missing from EditGridType fall back to none. The place type is looked
                // up directly from EditPlaceType by setType.
                GridAttrElement curGridAttr = new GridAttrElement()
                {
                    id = cell.baseId,
                    type = EditGridType.TryGetValue(cell.logicType, out var gridType) ? gridType : GridType.none,
                    canWalk = cell.canWalk,
                    logicType = cell.logicType,
                    placeType = EditPlaceType[cell.setType],
                    addType = GridAddType.none,
                    param = new GridAttrParam(),
                    entitys = new FifoMap<int, BattleBaseEntity>(),
                    customParam = new GridCustomParam()
                };
                // Highland-type cells start locked and are grouped by row. Each cell's position is
                // its grid centre at height BattleDefine.offsetY.
                var isLock = curGridAttr.type == GridType.highland;
                curGridAttr.isLock = isLock;
                if (isLock)
                {
                    int row = GetGridRow(curGridAttr.id);
                    if (!dicGroupIndexRowList.TryGetValue(row, out var cur_list))
                    {
                        cur_list = new List<int>();
                        dicGroupIndexRowList[row] = cur_list;
                    }
                    cur_list.Add(curGridAttr.id);
                }

                var gridPos = GetGridPos(curGridAttr.id);
                int offsetY = BattleDefine.offsetY;
                curGridAttr.pos = new VInt3(gridPos.x, offsetY, gridPos.z);

                if (curGridAttr.placeType == PlaceType.floor)
                {
                    curGridAttr.height = 0;
                }

                if (curGridAttr.type == GridType.origin_grid)
                {
                    originGrids.Add(curGridAttr.id);
                }
                gridAttr[1][curGridAttr.id] = curGridAttr;
                // PvP and cooperate get a cloned cell for group 2 with its own empty entity map,
                // so each board tracks its own occupants.
                if (battleProxy.IsPvp() || battleProxy.IsCooperate())
                {
                    var gridAttr2 = (GridAttrElement)curGridAttr.Clone();
                    gridAttr2.entitys = new FifoMap<int, BattleBaseEntity>();
                    gridAttr[2][curGridAttr.id] = gridAttr2;
                }
            }
            //合作的终点目前写死了，格子位置的配置有了再动态加上去
            if (battleProxy.IsCooperate())
            {
                terminusGrids.Add(234);
                terminusGrids.Add(235);
                terminusGrids.Add(236);
            }
            else if(battleProxy.IsSingleGoldDungeon())
            {
                terminusGrids.Add(106);
                terminusGrids.Add(107);
                terminusGrids.Add(108);
                terminusGrids.Add(109);
                terminusGrids.Add(110);
                terminusGrids.Add(111);
                terminusGrids.Add(112);
            }
            else
            {
                terminusGrids.Add(106);
                terminusGrids.Add(107);
                terminusGrids.Add(108);
                terminusGrids.Add(109);
                terminusGrids.Add(110);
                terminusGrids.Add(111);
                terminusGrids.Add(112);
            }
            // Both groups receive the same dictionary instance, so a change made through one
            // group's entry appears in the other's.
            dicGroupIndexRowLockGridList[1] = dicGroupIndexRowList;
            dicGroupIndexRowLockGridList[2] = dicGroupIndexRowList;
        }

        /// <summary>
        /// 是否是终点线的格子
        /// </summary>
        public bool IsTerminusGrid(int grid, RouteElement line)
        {
            // A grid is a terminus only if it is the last grid of this line and is in the terminus
            // set.
            int maxGrid = GetLineGridByIndex(line, line.lineGridList.Count);
            return grid == maxGrid && terminusGrids.Contains(grid);
        }

        /// <summary>
        /// 读取入口和出口的格子
        /// </summary>
        private void ReadEnterAndExitGrid(Game.BussinessData.SceneInfo data)
        {
            // In hero skill preview, entry grids come from the preview controller instead of the
            // scene record.
            if (isHeroSkillPreview)
            {
                enterGrids = battleHeroSkillPreviewCtrl.GetEnterGrid();
            }
            else
            {
                enterGrids = data.gateEnter;
            }
            exitGrids = data.gateExit;
            flightEnterGrids = data.gateFlyEnter;
            hideEnterEffects.Clear();
            if (data.hideEnterEffect != null)
            {
                foreach (var grid in data.hideEnterEffect)
                {
                    hideEnterEffects.Add(grid);
                }
            }
        }

        /// <summary>
        /// Linear search over the flying-entry grids.
        /// </summary>
        private bool IsFlyEnterGrid(int grid)
        {
            foreach (var enterGrid in flightEnterGrids)
            {
                if (enterGrid == grid)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 读取关卡事件相关
        /// </summary>
        private void ReadLevelEvent(Game.BussinessData.SceneInfo data)
        {
            // Creates every level event listed in the scene record, in order.
            foreach (var eventId in data.events)
            {
                EventBase.Create(eventId);
            }
        }

        /// <summary>
        /// 获取格子列表
        /// </summary>
        public ColRow GetColRow()
        {
            return new ColRow { col = gridInfo.col, row = gridInfo.row };
        }

        /// <summary>
        /// 添加士兵到某个格子里
        /// </summary>
        public void AddPlaceEntity(int grid, int entityId, GridAddType addType, GridCustomParam customParam, int groupIndex)
        {
            // Grids missing from the group's table are ignored. A null custom parameter becomes an
            // empty one, so later reads of customParam find an object.
            if (!this.gridAttr[groupIndex].TryGetValue(grid, out var gridAttr)) return;
            gridAttr.addType = addType;
            gridAttr.placeEntityId = entityId;
            gridAttr.customParam = customParam == null ? new GridCustomParam() : customParam;
        }

        /// <summary>
        /// 移除某个格子的单位
        /// </summary>
        /// <param name="grid"></param>
        public void RemovePlaceEntity(int grid, int groupIndex)
        {
            // Clears the placement. If the placement carried an event, that event is flagged for
            // removal.
            if (!this.gridAttr[groupIndex].TryGetValue(grid, out var gridAttr)) return;
            var eventId = gridAttr.customParam.eventId;
            gridAttr.addType = GridAddType.none;
            gridAttr.placeEntityId = 0;
            gridAttr.customParam = new GridCustomParam();
            if (eventId > 0)
            {
                battleEntityProxy.GetEvent(eventId).SetRemove(true);
            }
            PrintUtils.LogFormat("移除放置单位格子:{0}", grid);
        }

        /// <summary>
        /// 获取某个格子的属性
        /// </summary>
        /// <param name="grid"></param>
        public GridAttrElement GetGridAttr(int grid, int groupIndex)
        {
            // Returns null for grids not on this group's board. A groupIndex other than 1 or 2
            // throws.
            return gridAttr[groupIndex].TryGetValue(grid, out var info) ? info : null;
        }

        /// <summary>
        /// 获取某个格子的属性
        /// </summary>
        /// <param name="grid"></param>
        public Dictionary<int, GridAttrElement> GetAllGridAttr(int groupIndex)
        {
            return gridAttr[groupIndex];
        }

        /// <summary>
        /// 通过格子id获取英雄entity
        /// </summary>
        /// <returns></returns>
        public BattleHeroEntity GetHeroEntityByGrid(int grid, int groupIndex)
        {
            // Returns null unless the grid holds a highland hero. The placed entity is then cast
            // to BattleHeroEntity.
            BattleHeroEntity entity = null;
            var gridAttr = GetGridAttr(grid, groupIndex);
            if (gridAttr != null)
            {
                if (gridAttr.addType == GridAddType.highland_hero)
                {
                    entity = (BattleHeroEntity)battleEntityProxy.GetEntity(gridAttr.placeEntityId);
                }
            }
            return entity;
        }

        /// <summary>
        /// 获取某条线的长度
        /// </summary>
        public int GetLineGridCount(RouteElement line)
        {
            return line.lineGridList.Count;
        }

        /// <summary>
        /// 获取线
        /// </summary>
        /// <param name="lineId">Line identifier.</param>
        public RouteElement GetLine(int lineId)
        {
            return route.TryGetValue(lineId, out var result) ? result : null;
        }

        /// <summary>
        /// 获取路线上全部的格子列表
        /// </summary>
        public PrimitiveFifoMap<int, int> GetLineGrids(int lineId)
        {
            // The indexer throws if the line id was never built.
            return route[lineId].allGrids;
        }

        /// <summary>
        /// 获取某条线上某个位置的格子
        /// </summary>
        public int GetLineGridByIndex(RouteElement line, int index)
        {
            // Index uses the 1-based numbering from BuildRoute. A missing index yields 0.
            LineGridElement element = line.lineGridList.Get(index);
            if (element == null)
            {
                return 0;
            }
            return element.grid;
        }

        /// <summary>
        /// 根据格子的位置获取nodeIndex
        /// </summary>
        public int GetLineNodeIndexByGridIndex(RouteElement line, int index)
        {
            LineGridElement element = line.lineGridList.Get(index);
            if (element == null)
            {
                return 0;
            }
            return element.nodeIndex;
        }

        /// <summary>
        /// 获取类中心的x,z坐标
        /// </summary>
        public TinyPos GetGridPos(int grid)
        {
            // Cell centre from column and row. Z decreases as the row grows. With 1600 cells and
            // begin (-7200, 43850), grid 10 (col 2, row 2) gives x -4800 and z 41450.
            var colrow = GetGridColRow(grid);
            int col = colrow.col;
            int row = colrow.row;
            col--;
            row--;
            int posZ = gridInfo.gridHeight * row + gridInfo.gridHalfHeight;
            int posX = gridInfo.gridWidth * col + gridInfo.gridHalfWidth;
            return new TinyPos
            {
                x = gridInfo.beginPos.x + posX,
                z = gridInfo.beginPos.z - posZ,
            };
        }

        /// <summary>
        /// Same centre as GetGridPos, with the board's z stored in y.
        /// </summary>
        public VInt2 GetGridPosVint2(int grid)
        {
            var colrow = GetGridColRow(grid);
            int col = colrow.col;
            int row = colrow.row;
            col--;
            row--;
            int posZ = gridInfo.gridHeight * row + gridInfo.gridHalfHeight;
            int posX = gridInfo.gridWidth * col + gridInfo.gridHalfWidth;
            return new VInt2
            {
                x = gridInfo.beginPos.x + posX,
                y = gridInfo.beginPos.z - posZ,
            };
        }

        /// <summary>
        /// Same centre formula as GetGridPos, taking column and row directly instead of a grid
        /// number.
        /// </summary>
        public TinyPos GetColRowPosXZ(int col, int row)
        {
            col--;
            row--;
            int posZ = gridInfo.gridHeight * row + gridInfo.gridHalfHeight;
            int posX = gridInfo.gridWidth * col + gridInfo.gridHalfWidth;
            return new TinyPos
            {
                x = gridInfo.beginPos.x + posX,
                z = gridInfo.beginPos.z - posZ,
            };
        }

        public int GetGridHeight()
        {
            return gridInfo.gridHeight;
        }

        /// <summary>
        /// 根据格子号获取某个点
        /// </summary>
        public VInt3 GetGridPosByVint3(int grid)
        {
            // Reads the stored cell position from group 1's table, which includes the offsetY
            // height. Grids not in that table throw.
            const int index = 1;
            return gridAttr[index][grid].pos;
        }

        public VInt3 GetGridPosByXYZ(int grid)
        {
            return GetGridPosByVint3(grid);
        }

        /// <summary>
        /// 通过x,z坐标转换成某个格子
        /// </summary>
        public int PosToGrid(int x, int z)
        {
            //判断是否超出范围
            if (x < gridInfo.beginPos.x) return 0;
            // Positions outside the board rectangle return 0. The right and bottom edges
            // themselves are accepted.
            if (x > gridInfo.beginPos.x + gridInfo.width) return 0;
            if (z > gridInfo.beginPos.z) return 0;
            if (z < gridInfo.beginPos.z - gridInfo.height) return 0;
            x -= gridInfo.beginPos.x;//对齐x的偏移
            z = gridInfo.beginPos.z - z;//z坐标需要转变
            //获取col，列
            x++;
            z++;
            var cod = x % gridInfo.gridWidth;
            int col = BattleUtils.Divide(x - cod, gridInfo.gridWidth);
            if (cod > 0)
            {
                col++;
            }
            if (col > gridInfo.col) col = gridInfo.col;
            //row 行
            var rod = z % gridInfo.gridHeight;
            int row = BattleUtils.Divide(z - rod, gridInfo.gridHeight);
            if (rod > 0)
            {
                row++;
            }
            if (row > gridInfo.row) row = gridInfo.row;
            // Converts back to the row-major grid number. For example, row 2 col 1 on 8 columns
            // gives grid 9.
            return (row - 1) * gridInfo.col + col;
        }

        /// <summary>
        /// 行列转换成某个地格子
        /// </summary>
        /// <param name="col">Col.</param>
        /// <param name="row">Row.</param>
        public int ColRowToGrid(int col, int row)
        {
            int colRow = row * 1000 + col;
            return dicToGrid.TryGetValue(colRow, out var value) ? value : 0;
        }

        public Rect GetCollider()
        {
            // x and y are set to the board's centre on x and z, with the full board width and
            // height.
            return new Rect
            {
                x = gridInfo.beginPos.x + gridInfo.width * 0.5f,
                y = gridInfo.beginPos.z - gridInfo.height * 0.5f,
                width = gridInfo.width,
                height = gridInfo.height,
            };
        }

        /// <summary>
        /// 获取格子的列行
        /// </summary>
        public ColRow GetGridColRow(int grid)
        {
            // Grids outside 1 to the table length return ColRow.Null.
            int index = grid - 1;
            if (index >= 0 && index < dicGridToCR.Length)
            {
                return dicGridToCR[index];
            }
            return ColRow.Null;
        }

        /// <summary>
        /// 获取类的列
        /// </summary>
        public int GetGridCol(int grid)
        {
            return dicGridToCol.TryGetValue(grid, out var col) ? col : 0;
        }

        /// <summary>
        /// 获取格子的行
        /// </summary>
        public int GetGridRow(int grid)
        {
            return dicGridToRow.TryGetValue(grid, out var row) ? row : 0;
        }

        /// <summary>
        /// 通过步长获取格子
        /// </summary>
        public int GetGridByStep(int col, int row, int offsetCol, int offsetRow)
        {
            col += offsetCol;
            row += offsetRow;
            return ColRowToGrid(col, row);
        }

        /// <summary>
        /// 通过格子+方向获取格子
        /// </summary>
        public int GetGridByDir(int grid, Dir dir)
        {
            // Up lowers the row number and left lowers the column. Steps that leave the board give
            // 0 through ColRowToGrid. A direction outside the eight handled cases throws.
            var colrow = GetGridColRow(grid);
            int col = colrow.col;
            int row = colrow.row;
            if (dir == Dir.up)
            {
                return GetGridByStep(col, row, 0, -1);
            }
            else if (dir == Dir.down)
            {
                return GetGridByStep(col, row, 0, 1);
            }
            else if (dir == Dir.left)
            {
                return GetGridByStep(col, row, -1, 0);
            }
            else if (dir == Dir.right)
            {
                return GetGridByStep(col, row, 1, 0);
            }
            else if (dir == Dir.up_left)
            {
                return GetGridByStep(col, row, -1, -1);
            }
            else if (dir == Dir.up_right)
            {
                return GetGridByStep(col, row, 1, -1);
            }
            else if (dir == Dir.down_left)
            {
                return GetGridByStep(col, row, -1, 1);
            }
            else if (dir == Dir.down_right)
            {
                return GetGridByStep(col, row, 1, 1);
            }
            throw new Exception(string.Format("无法通过[Grid:{0}][Dir:{1}]获取到Grid", grid, dir));
        }

        /// <summary>
        /// 路径上是否存在某个点
        /// </summary>
        public bool LineExistGrid(int lineId, int grid)
        {
            if (!route.TryGetValue(lineId, out var line)) return false;
            return line.allGridsIndex.ContainsKey(grid);
        }

        /// <summary>
        /// 获取线索引
        /// </summary>
        public int GetLineGridIndex(int lineId, int grid, int lastGrid = 0)
        {
            if (!route.TryGetValue(lineId, out var line))
            {
                PrintUtils.LogErrorFormat("无法通过[lineId:{0}]获取到line", lineId);
                return 0;
            }
            return GetGridIndex(line, grid, lastGrid);
        }

        public int GetGridIndex(RouteElement line, int grid, int lastGrid)
        {
            // Resolves which visit of a grid on the route is meant. With a single occurrence, or
            // no previous grid, the first index is used.
            int index = 0;
            if (line.allGridsIndex.TryGetValue(grid, out var gridIndexList))
            {
                //一个或者没有上一个移动格子，返回第一个
                if (gridIndexList.Count == 1 || lastGrid == 0)
                {
                    index = gridIndexList[0];
                }
                //有多个可能性 and 存在上一个移动格子
                else if (line.allGridsIndex.TryGetValue(lastGrid, out var gridIndexList2))
                {
                    // Otherwise the first occurrence after the previous grid's first index is
                    // picked. For example, the grid at [3, 9] with the previous grid at [8] gives
                    // 9. If none is later, the loop ends on the last occurrence.
                    if (gridIndexList2.Count > 0)
                    {
                        var lastPreMoveGridIndex = gridIndexList2[0];
                        //必须返回编号大于gridIndex的
                        foreach (var tempIndex in gridIndexList)
                        {
                            index = tempIndex;
                            if (index > lastPreMoveGridIndex)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            //寻找到最近一个的index
            if (index == 0)
            {
                //寻找不到的采用全匹配
                var existLast = false;
                for (int i = 1; i <= line.allGrids.Count; i++)
                {
                    var existGrid = line.allGrids.Get(i);
                    //中间路段允许出现上一格子重复的情况，必须在上一格子后找到另一个格子
                    if (lastGrid != 0 && lastGrid == existGrid)
                    {
                        existLast = true;
                    }
                    if (grid == existGrid)
                    {
                        index = i;
                        if (existLast) break;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// 获取线长(每为移动的个数)
        /// </summary>
        public int GetLineMaxIndex(RouteElement line)
        {
            return line.allGrids.Count;
        }

        /// <summary>
        /// 判断某个格子是否可以放置xx
        /// </summary>
        public bool CanPlaceGrid(PlaceType placeType, int grid, int groupIndex)
        {
            // The grid must be on the group's board, because the attributes are read without a
            // null check.
            var gridInfo = GetGridAttr(grid, groupIndex);
            //已经存在格子
            if (gridInfo.addType != GridAddType.none && gridInfo.customParam.subType != EntitySubType.base_station)
            {
                return false;
            }
            if (gridInfo.placeType == PlaceType.casual)
            {
                return true;
            }
            if (placeType == PlaceType.floor && gridInfo.placeType != PlaceType.floor) return false; // 类型不满足
            if (placeType == PlaceType.highland)
            {
                // Highland placement needs an unlocked highland cell with no chess placement
                // already recorded on it.
                if (gridInfo.placeType != PlaceType.highland || gridInfo.isLock) return false;//并非高度可以放，或者格子被锁定
                bool ok = battleChessProxy.ExistPlaceInfoByGrid(grid, groupIndex);
                if (ok) return false;
            }
            return true;
        }

        /// <summary>
        /// 击飞点偏移
        /// </summary>
        public VInt3 DiePosOffset(VInt3 pos, GridOffsetDir offsetDir, int curGrid, int nextGrid)
        {
            // The current cell's centre is moved 442 units to one side of the movement direction.
            // The right offset and the left offset mirror each other. Only one coordinate of pos
            // is replaced, and directions other than the four straight ones leave pos unchanged.
            var dir = BattleHelper.GetDirByGrid(nextGrid, curGrid);
            var curGridPos = GetGridPos(curGrid);
            int x = curGridPos.x;
            int z = curGridPos.z;
            const int offset = 442;
            if (offsetDir == GridOffsetDir.right)
            {
                if (dir == Dir.left)
                {
                    pos.z = z + offset;
                }
                else if (dir == Dir.down)
                {
                    pos.x = x - offset;
                }
                else if (dir == Dir.up)
                {
                    pos.x = x + offset;
                }
                else if (dir == Dir.right)
                {
                    pos.z = z - offset;
                }
            }
            if (offsetDir == GridOffsetDir.left)
            {
                if (dir == Dir.left)
                {
                    pos.z = z - offset;
                }
                else if (dir == Dir.down)
                {
                    pos.x = x + offset;
                }
                else if (dir == Dir.up)
                {
                    pos.x = x - offset;
                }
                else if (dir == Dir.right)
                {
                    pos.z = z + offset;
                }
            }
            return pos;
        }

        /// <summary>
        /// 读取攻击格子
        /// </summary>
        private void ReadAtkGrids(int groupIndex)
        {
            _ = battleProxy.battleType;
            var isCooperate = battleProxy.battleType == BattleType.cooperate;
            _ = battleProxy.battleType;
            //记录路线可移动的格子
            if (!dicPvpCanMoveGrids.ContainsKey(groupIndex))
            {
                dicPvpCanMoveGrids[groupIndex] = new HashSet<int>();
            }
            // Cooperate scans all 288 cells and drops highland ones. Other modes scan the 144
            // cells that IsCanWalkGrid accepts.
            if (isCooperate)
            {
                for (int i = 1; i <= 288; i++)
                {
                    if (IsCanWalkGrid(i, groupIndex) && IsHighlandGrid(i, groupIndex) == false)
                    {
                        dicPvpCanMoveGrids[groupIndex].Add(i);
                    }
                }
            }
            else
            {
                for (int i = 1; i <= 144; i++)
                {
                    if (IsCanWalkGrid(i, groupIndex))
                    {
                        dicPvpCanMoveGrids[groupIndex].Add(i);
                    }
                }
            }
        }

        public bool IsCanWalkGrid(int grid, int groupIndex)
        {
            if (!gridAttr[groupIndex].TryGetValue(grid, out var gridInfo)) return false;
            var placeType = gridInfo.placeType;
            var gridType = gridInfo.type;
            // A cell is walkable if flagged walkable or its place type is floor or highland.
            // Cooperate then excludes highland cells.
            var ok = gridInfo.canWalk || placeType == PlaceType.floor || placeType == PlaceType.highland;
            if (battleProxy.IsCooperate() && ok)
            {
                //如果是高地，但是合作的特殊格子就不能走了
                ok = placeType != PlaceType.highland;
            }
            return ok;
        }

        /// <summary>
        /// 获取格子是否在范围内
        /// </summary>
        public bool InGridRange(int groupIndex, int curGrid)
        {
            // Uses the attack-grid set built at the end of ReadConfig.
            return dicPvpAtkGrids[groupIndex].Contains(curGrid);
        }

        public bool InCanMoveGridRange(int groupIndex, int curGrid, int baseId)
        {
            if (dicPvpCanMoveGrids.TryGetValue(groupIndex, out var grids))
            {
                return grids.Contains(curGrid);
            }
            return false;
        }

        public HashSet<int> GetDicPvpCanMoveGrids(int groupIndex)
        {
            return dicPvpCanMoveGrids[groupIndex];
        }

        public void SetDicPvpCanMoveGrids(int groupIndex, int grid, bool val)
        {
            // In cooperate and single modes, the change is mirrored to the other group's set, so
            // both groups keep the same walkable grids.
            if (val)
            {
                dicPvpCanMoveGrids[groupIndex].Add(grid);
            }
            else
            {
                dicPvpCanMoveGrids[groupIndex].Remove(grid);
            }
            if (battleProxy.IsCooperate() || battleProxy.IsSingleMode())
            {
                var exIndex = groupIndex == 1 ? 2 : 1;
                if (val)
                {
                    dicPvpCanMoveGrids[exIndex].Add(grid);
                }
                else
                {
                    dicPvpCanMoveGrids[exIndex].Remove(grid);
                }
            }
        }

        public void SetDicPvpBoxGrids(int grid, int groupIndex)
        {
            if (groupIndex == 0)
            {
                dicPvpBoxGrids.Remove(grid);
                return;
            }
            dicPvpBoxGrids[grid] = groupIndex;
        }

        public bool IsPvpBoxGrids(int grid)
        {
            return dicPvpBoxGrids.ContainsKey(grid);
        }

        /// <summary>
        /// Collects the group's box grids and sorts them from highest to lowest grid number.
        /// </summary>
        public List<int> GetPvpBoxGrids(int groupIndex)
        {
            var list = new List<int>();
            foreach (var kv in dicPvpBoxGrids)
            {
                var grid = kv.Key;
                if (kv.Value == groupIndex)
                {
                    list.Add(grid);
                }
            }
            list.Sort(lessGridComparer);
            return list;
        }

        public void SetDicBarrierGrids(int groupIndex, int grid, int val)
        {
            // A value of 0 clears the barrier. Any other value is stored as the barrier id for the
            // grid.
            if (val == 0)
            {
                dicBarrierGrids[groupIndex].Remove(grid);
            }
            else
            {
                dicBarrierGrids[groupIndex][grid] = val;
            }
        }

        public Dictionary<int, int> GetDicBarrierGrids(int groupIndex)
        {
            return dicBarrierGrids[groupIndex];
        }

        /// <summary>
        /// 获取当前的移动index
        /// </summary>
        public int GetMoveIndex(int lineId, int grid)
        {
            // Returns the zero-based segment index recorded by BuildRoute, or 0 when the line or
            // grid is unknown.
            int result = 0;
            if (route.TryGetValue(lineId, out var line))
            {
                line.dicGridToNodeIndex.TryGetValue(grid, out result);
                return result;
            }
            return result;
        }

        private bool isCanMoveGrid(int grid, int groupIndex)
        {
            // A grid counts as blocked only when its platform entity has been switched to
            // hero_platform.
            var entity = battleChessProxy.GetHeroPlatformStrategyEntityByGrid(grid, groupIndex);
            if (entity != null && entity.entityData.subType == EntitySubType.hero_platform)
            {
                return false;
            }
            return true;
        }

        public void SetHeroPlatformState(int grid, bool flag, int groupIndex)
        {
            // Grids with no platform entity are ignored.
            var entity = battleChessProxy.GetHeroPlatformStrategyEntityByGrid(grid, groupIndex);
            if (entity == null)
            {
                return;
            }
            if (flag)
            {
                // Opening blocks the grid for movement, records the platform as a barrier, marks
                // route lines for a refresh and switches the entity to hero_platform, all before
                // the nearby units are moved.
                SetDicPvpCanMoveGrids(groupIndex, grid, false);
                SetDicBarrierGrids(groupIndex, grid, entity.entityData.baseId);
                battlePvpProxy.SetChangeLine(groupIndex);
                entity.entityData.subType = EntitySubType.hero_platform;
                if (entity.strategyEvents == null)
                {
                    entity.strategyEvents = new List<EventBase>();
                }

                TinyPos pos = GetGridPos(grid);
                int posX = pos.x;
                int posZ = pos.z;

                //关闭平台的相关效果和攻击
                var list = FindEntityPool.Get();
                foreach (var monster in battleMonsterGridCtrl.GetGridEntitys(groupIndex, grid, 0))
                {
                    list.Add(monster);
                }
                //需要加上中心点的boss
                var eliteAndBossList = FindNpcEntityPool.Get();
                battleEntityProxy.GetEliteAndBossByGroupIndex(groupIndex, eliteAndBossList);
                foreach (var entity1 in eliteAndBossList)
                {
                    if (FindEntityUtils.IsBoss(entity1))
                    {
                        if (GeometryFindEntity.CheckEntityVolume(entity1, new SkillRelTransInfo { posX = posX, posZ = posZ + gridInfo.gridHalfHeight }, new RangeInfo(RangeDefine.RangeType.none, null)))
                        {
                            list.Add(entity1);
                        }
                    }
                }
                FindNpcEntityPool.Release(eliteAndBossList);
                //召唤物监察
                var newList = FindNpcEntityPool.Get();
                battleEntityProxy.GetHeroSummonListByGroupIndex(groupIndex, newList);
                foreach (var summonEntity in newList)
                {
                    if(summonEntity.curGrid == grid)
                    {
                        list.Add(summonEntity);
                    }
                }
                FindNpcEntityPool.Release(newList);


                //加buff或者attack
                foreach (var entity1 in list)
                {
                    //怪物和boss
                    if (entity1.IsMonster() || entity1.IsHeroSummonMonster())
                    {
                        if (entity1.CanSelect() == false) continue;
                        int actionGrid = 0;
                        //优先上方和斜上
                        var curGrid = entity1.curGrid;
                        // Each selectable monster or summon first tries up to five cells upward,
                        // stopping at the first cell not occupied by an opened platform.
                        for (var j = 1; j <= 5; j++)
                        {
                            if (curGrid == 0)
                            {
                                break;
                            }
                            curGrid = GetGridByDir(curGrid, Dir.up);
                            if (isCanMoveGrid(curGrid, groupIndex))
                            {
                                actionGrid = curGrid;
                                break;
                            }
                        }
                        // If no upward cell is found, the unit tries its previous grid, then its
                        // next grid, and otherwise the first grid of its route.
                        if (actionGrid == 0)
                        {
                            var gridLast = entity1.lastGrid;
                            var gridNext = entity1.nextGrid;
                            
                            var routeIndex = entity1.entityData.routeIndex;
                            var line = GetLine(routeIndex);
                            var gridBegin = line.allGrids.Get(1);
                            //倒退上一格和下一格
                            if (gridLast != grid && isCanMoveGrid(gridLast, groupIndex))
                            {
                                actionGrid = gridLast;
                            }
                            else if (gridNext != grid && isCanMoveGrid(gridNext, groupIndex))
                            {
                                actionGrid = gridNext;
                            }
                            else
                            {
                                actionGrid = gridBegin;
                            }
                        }
                        if (actionGrid != 0)
                        {
                            Dictionary<string, object> pars = new Dictionary<string, object>()
                            {
                                ["targetGrid"] = actionGrid
                            };
                            // Buff 210002 receives the chosen grid as targetGrid.
                            BuffBase.Create(210002, entity1, pars);
                        }
                    }
                }
                FindEntityPool.Release(list);
                //激活地面特效行为
                var strategy = battleChessProxy.GetEffectGroundStrategyEntityByGrid(grid, groupIndex);
                if (strategy != null)
                {
                    foreach (var eventData in strategy.strategyEvents)
                    {
                        eventData.SetEnable(true);
                        eventData.SetEffectActive(true);
                    }
                    strategy.ActivateEffectGround();
                }
            }
            else
            {
                // Closing reverses the opening steps: the grid is walkable again, the barrier is
                // cleared, lines are refreshed and the platform's events are removed.
                SetDicPvpCanMoveGrids(groupIndex, grid, true);
                SetDicBarrierGrids(groupIndex, grid, 0);
                battlePvpProxy.SetChangeLine(groupIndex);
                entity.entityData.subType = EntitySubType.none;
                //删除事件
                if(entity.strategyEvents != null)
                {
                    foreach (var eventData in entity.strategyEvents)
                    {
                        eventData.Remove();
                    }
                }
            }
            // The cell skin and the chess proxy's record of opened platforms are updated in both
            // directions.
            entity.ChangeCellSkin(flag);
            battleChessProxy.SetOpenedHeroPlatformStrategy(entity, flag);
        }

        /// <summary>
        /// 判断是否包含某个格子范围
        /// </summary>
        public bool IsHitGridRange(int nextGrid, int curX, int curZ)
        {
            if (nextGrid == 0) return false;
            TinyPos nextPos = GetGridPos(nextGrid);
            int nextPosX = nextPos.x;
            int nextPosZ = nextPos.z;
            // Accepts points within half a cell plus 400 of the next grid's centre. With 1600
            // cells, that is 1200 each way, a box 2400 wide.
            int halfWidth = this.gridInfo.gridHalfWidth + 400;
            int half_height = this.gridInfo.gridHalfHeight + 400;
            if (curZ > nextPosZ + half_height)
            {
                return false;
            }
            if (curZ < nextPosZ - half_height)
            {
                return false;
            }
            if (curX < nextPosX - halfWidth)
            {
                return false;
            }
            if (curX > nextPosX + halfWidth)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 增加某个联系的单位
        /// </summary>
        public void AddGridEntity(BattleBaseEntity entity, int grid, int groupIndex)
        {
            // Grids missing from the group's table are ignored. Adding the same entity twice is
            // logged and does not add it again. Row counts change only on a new insert.
            if (!this.gridAttr[groupIndex].TryGetValue(grid, out var gridAttr))
            {
                return;
            }
            var fifoMap = gridAttr.entitys;
            var key = entity.entityData.id;
            if (!fifoMap.Contains(key))
            {
                fifoMap.PushBack(key, entity);
                battleMonsterSpecTypeCtrl.AddRowCount(entity, grid, groupIndex);
            }
            else
            {
                PrintUtils.LogErrorFormat("EnterGrid为啥Entity[{0}] gridIndex[{1}] groupIndex[{2}]已经存在？", key, grid, groupIndex);
            }
            // In cooperate, the entity is also added to the other group's cell, so both boards see
            // it.
            if (battleProxy.IsCooperate())
            {
                //合作单位要添加两个queue中
                var pkGroupIndex = groupIndex == 1 ? 2 : 1;
                if (!this.gridAttr[pkGroupIndex].TryGetValue(grid, out var gridAttr2))
                {
                    return;
                }
                fifoMap = gridAttr2.entitys;
                key = entity.entityData.id;
                if (!fifoMap.Contains(key))
                {
                    fifoMap.PushBack(key, entity);
                }
                else
                {
                    PrintUtils.LogErrorFormat("EnterGrid为啥Entity[{0}] gridIndex[{1}] pkGroupIndex[{2}]已经存在？", key, grid, pkGroupIndex);
                }
            }
            //上报怪物数据统计 竞技场才需要上报玩家的怪物数据统计上去分析
            if (isNeedReportArenaData && battlePvpProxy.IsMe(groupIndex))
            {
                if (dicPvpArenaReportGrid2Index.TryGetValue(grid, out var reportGridIndex))
                {
                    aryPvpArenaReportIndexOfCount[reportGridIndex] = aryPvpArenaReportIndexOfCount.ContainsKey(reportGridIndex) ? aryPvpArenaReportIndexOfCount[reportGridIndex] + 1 : 1;
                    battleAiCtrl.CheckMonsterChangeRequestAI(groupIndex);
                }
            }

            //更新竞技场怪物索引
            if (isOpenArenaAI && !battlePvpProxy.IsMe(groupIndex))
            {
                if (dicPvpArenaReportGrid2Index.TryGetValue(grid, out var reportGridIndex))
                {
                    aryPvpArenaAIIndexOfCount[reportGridIndex] = aryPvpArenaAIIndexOfCount.ContainsKey(reportGridIndex) ? aryPvpArenaAIIndexOfCount[reportGridIndex] + 1 : 1;
                    battleAiCtrl.CheckMonsterChangeRequestAI(groupIndex);
                }
            }
        }

        /// <summary>
        /// 必须保证entity是在curGrid的范围中
        /// </summary>
        public void RemoveGridEntity(BattleBaseEntity entity, int curGrid, int groupIndex)
        {
            // The entity is removed from the cell and from the row counts even if it was not
            // listed there. Region counts drop by one for tracked regions.
            if (!this.gridAttr[groupIndex].TryGetValue(curGrid, out var gridAttr)) return;
            var key = entity.entityData.id;
            gridAttr.entitys.Remove(key);
            battleMonsterSpecTypeCtrl.ReduceRowCount(entity, curGrid, groupIndex);
            if (battleProxy.IsCooperate())
            {
                //合作单位要添加两个queue中
                var pkGroupIndex = groupIndex == 1 ? 2 : 1;
                if (!this.gridAttr[pkGroupIndex].TryGetValue(curGrid, out var gridAttr2)) return;
                var fifoMap = gridAttr2.entitys;
                key = entity.entityData.id;
                fifoMap.Remove(key);
            }
            //上报怪物数据统计 竞技场才需要上报玩家的怪物数据统计上去分析
            if (isNeedReportArenaData && battlePvpProxy.IsMe(groupIndex))
            {
                if (dicPvpArenaReportGrid2Index.TryGetValue(curGrid, out var reportGridIndex))
                {
                    aryPvpArenaReportIndexOfCount[reportGridIndex] = aryPvpArenaReportIndexOfCount.ContainsKey(reportGridIndex) ? aryPvpArenaReportIndexOfCount[reportGridIndex] - 1 : 0;
                }
            }

            //更新竞技场怪物索引
            if (isOpenArenaAI && !battlePvpProxy.IsMe(groupIndex))
            {
                if (dicPvpArenaReportGrid2Index.TryGetValue(curGrid, out var reportGridIndex))
                {
                    aryPvpArenaAIIndexOfCount[reportGridIndex] = aryPvpArenaAIIndexOfCount.ContainsKey(reportGridIndex) ? aryPvpArenaAIIndexOfCount[reportGridIndex] - 1 : 0;
                }
            }
        }

        /// <summary>
        /// 一个实体在一个格子中，可以干掉
        /// </summary>
        public void RemoveEntityInAllGrid(BattleBaseEntity entity, int groupIndex)
        {
            // Checks every cell of the group and removes the entity wherever it is listed.
            foreach (var info in gridAttr[groupIndex])
            {
                if (info.Value.entitys.Contains(entity.entityData.id))
                    RemoveGridEntity(entity, info.Key, groupIndex);
            }
        }

        /// <summary>
        /// 监听格子怪物列表
        /// </summary>
        public List<BattleBaseEntity> GetGridEntitys(int groupIndex, List<int> listenGrids)
        {
            //建立监听怪物列表
            var aryRemove = new List<int>();
            var anyMonster = new List<BattleBaseEntity>();
            // Returns the live entities on the listed cells. Dead ones are dropped from the cell
            // maps during the scan. Group 0 scans both boards, and every listed grid must be on
            // the scanned boards.
            Action<int, int> action = (a, grid) =>
            {
                gridAttr[a].TryGetValue(grid, out var curGridAttr);
                var entitys = curGridAttr.entitys;
                if (entitys.Count > 0)
                {
                    foreach (var kv in entitys.Items())
                    {
                        if (!kv.Value.IsState(EntityState.die))
                        {
                            anyMonster.Add(kv.Value);
                        }
                        else
                        {
                            aryRemove.Add(kv.Value.entityId);
                        }
                    }
                }
                foreach (var entityId in aryRemove)
                {
                    entitys.Remove(entityId);
                }
                aryRemove.Clear();
            };
            foreach (var grid in listenGrids)
            {
                if (groupIndex != 0)
                {
                    action(groupIndex, grid);
                }
                else
                {
                    action(1, grid);
                    action(2, grid);
                }
            }
            return anyMonster;
        }

        public void ChangeCanOpenGridNum(int groupIndex, int num, bool isEnergyChange = false, bool waitShowGet = false)
        {
            // Changes the local or opposing allowance according to IsMe. Only positive changes
            // flagged as energy changes raise the matching add counter.
            if (battlePvpProxy.IsMe(groupIndex))
            {
                selfCanOpenGridNum += num;
                if (num > 0)
                {
                    if (isEnergyChange)
                    {
                        selfAddOpenGridNum++;
                    }
                }
            }
            else
            {
                oppositeCanOpenGridNum += num;
                if (isEnergyChange && num > 0) oppositeAddOpenGridNum++;
            }
        }

        public int GetCanOpenGridNum(int groupIndex)
        {
            if (battlePvpProxy.IsMe(groupIndex))
            {
                return selfCanOpenGridNum;
            }
            else
            {
                return oppositeCanOpenGridNum;
            }
        }

        public void ChangeEnergyByMonster(int groupIndex, UnitCategoryType categoryType, int hammer, Vector3 entityPos)
        {
            
        }

        public void ChangeHammerEnergyByMonster(int groupIndex, UnitCategoryType categoryType, int hammer)
        {
            
        }

        public void ChangeHammerEnergy(int groupIndex, int energy)
        {

        }

        public int GetMaxHammerEnergy(int groupIndex)
        {
            return 0;
        }

        public void UseGuideMaxHammerEnergy()
        {
            useGuideMaxHammerEnergy = true;
        }
        public int GetMaxRogueEnergy()
        {
            return 0;
        }

        /// <summary>
        /// 刷新怪物线路
        /// </summary>
        public void RefreshMonsterLine(int groupIndex)
        {
        }

        /// <summary>
        /// 设置格子是否解锁标记
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <param name="grid">Grid.</param>
        /// <param name="flag">If set to <c>true</c> flag.</param>
        public void SetGridUnlockFlag(int groupIndex, int grid, bool flag)
        {
            // Each call changes the count and the row list regardless of the earlier flag. Setting
            // the same flag twice therefore counts twice and adds a duplicate.
            dicGroupIndexUnlockGrid[groupIndex][grid] = flag;
            if (flag)
            {
                unlockGridCount[groupIndex]++;
            }
            else
            {
                unlockGridCount[groupIndex]--;
            }
            var curGridColRow = GetGridColRow(grid);
            var row = curGridColRow.row;
            if (!dicGroupIndexRowUnlockGrid[groupIndex].TryGetValue(row, out var rowGridList))
            {
                rowGridList = new List<int>();
                dicGroupIndexRowUnlockGrid[groupIndex][row] = rowGridList;
            }
            if (flag)
            {
                rowGridList.Add(grid);
            }
            else
            {
                // Removes only the first matching entry from the row list.
                for (int i = 0; i < rowGridList.Count; i++)
                {
                    var temp = rowGridList[i];
                    if (grid == temp)
                    {
                        rowGridList.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        public void ChangeMissionKillMonsterTotalHp(long val)
        {
            missionKillMonsterTotalHp += val;
        }


        public SortedDictionary<int, GateElement> GetGateList()
        {
            return aryGateList;
        }

        /// <summary>
        /// 获取边界反弹处理
        /// </summary>
        public int GetSceneBorderPos(BattleDefine.Dir dir)
        {
            // Returns the scene boundary coordinate in the given direction. PvP uses 42250 for up,
            // cooperate uses its wider limits, and anything else uses the standard constants.
            // Unknown directions return 0.
            var isCooperate = battleProxy.IsCooperate();
            if (dir == Dir.up)
            {
                if (battleProxy.IsPvp())
                {
                    //竞技场不同
                    return 42250;
                }
                else if (isCooperate)
                {
                    return sceneCooperateMaxPosZ;
                }
                return sceneMaxPosZ;
            }
            if (dir == Dir.down)
            {
                if (!isCooperate)
                {
                    return sceneMinPosZ;
                }
                return sceneCooperateMinPosZ;
            }
            if (dir == Dir.left)
            {
                if (!isCooperate)
                {
                    return sceneMinPosX;
                }
                return sceneCooperateMinPosX;
            }
            if (dir == Dir.right)
            {
                if (!isCooperate)
                {
                    return sceneMaxPosX;
                }
                return sceneCooperateMaxPosX;
            }
            return 0;
        }

        /// <summary>
        /// 竞技场上报怪物数据
        /// </summary>
        public Dictionary<int, int> GetArenaReportCount()
        {
            // Returns the live count dictionaries, keyed by region 1 to 6.
            return aryPvpArenaReportIndexOfCount;
        }
        /// <summary>
        /// 竞技场上报怪物数据
        /// </summary>
        public Dictionary<int, int> GetArenaAiRequestCount()
        {
            return aryPvpArenaAIIndexOfCount;
        }

        /// <summary>
        /// 获取解锁格子数量
        /// </summary>
        /// <returns>The grid unlock count.</returns>
        /// <param name="groupIndex">Group index.</param>
        public int GetGridUnlockCount(int groupIndex)
        {
            if (unlockGridCount.TryGetValue(groupIndex, out var count))
            {
                return count;
            }
            return 0;
        }

        /// <summary>
        /// 移除怪物统计
        /// </summary>
        /// <param name="groupIndex"></param>
        public void RemoveMonsterNum(int groupIndex)
        {
            // Counts the local player's monster deaths when the mini game type is 3 and no skill
            // preview is running. The counter returns to 0 on the death that takes it past
            // reportMonsterNum, the 151st with the default.
            if (ctx.MiniGameType == 3 && battlePvpProxy.IsMe(groupIndex) && !isHeroSkillPreview)
            {
                if (++dieMonsterNum > reportMonsterNum)
                {
                    dieMonsterNum = 0;
                }
            }
        }

        /// <summary>
        /// 是否是左列
        /// </summary>
        public bool IsLeftColGrid(int grid)
        {
            // Splits the board into side columns. The default board uses 1 to 4, 5 and 6 onward.
            // Cooperate uses 1 to 5, 6 to 8 and 9 onward. Unknown grids read column 0 and count as
            // left.
            var col = GetGridCol(grid);
            if (battleProxy.IsCooperate())
            {
                return col <= 5;
            }
            else
            {
                return col <= 4;
            }
        }

        /// <summary>
        /// 合作中间列
        /// </summary>
        public bool IsMidColGrid(int grid)
        {
            var col = GetGridCol(grid);
            if (battleProxy.IsCooperate())
            {
                return col >= 6 && col <= 8;
            }
            else
            {
                return col == 5;
            }
        }
        /// <summary>
        /// 右列
        /// </summary>
        public bool IsRightColGrid(int grid)
        {
            var col = GetGridCol(grid);
            if (battleProxy.IsCooperate())
            {
                return col >= 9;
            }
            else
            {
                return col >= 6;
            }
        }

        /// <summary>
        /// Adds to the round's remaining count. Every count change in this class goes through here,
        /// except the direct assignment for gold dungeon rounds.
        /// </summary>
        public void ChangeOverNum(RoundElement roundInfo, int value)
        {
            roundInfo.overNum += value;
        }

        public void CleanRoute(int lineId)
        {
            // Calls DeleteMe on the route before removing it. Unknown line ids are ignored.
            if (route.TryGetValue(lineId, out var line))
            {
                line.DeleteMe();
                route.Remove(lineId);
            }
        }

        /// <summary>
        /// [行数, 怪数]
        /// </summary>
        /// <param name="groupIndex"></param>
        public List<RowMonsterElement> GetRowMonsterCountList(int groupIndex)
        {
            // Counts entities row by row across every column, keeping only rows that have at least
            // one. Each grid must be on the group's board, because the indexer throws otherwise.
            var dicGroupAttr = GetAllGridAttr(groupIndex);
            List<RowMonsterElement> result = new List<RowMonsterElement>();

            for (int row = 1; row <= GetMaxRow(); row++)
            {
                // 每行的数量--横向一行
                int count = 0;
                for (int col = 1; col <= GetMaxCol(); col++)
                {
                    int idx = ColRowToGrid(col, row);
                    var mapping = dicGroupAttr[idx].entitys;
                    count += mapping.Count;
                }

                if (count > 0)
                {
                    result.Add(new RowMonsterElement { row = row, count = count });
                }
            }

            return result;
        }

        /// <summary>
        /// Orders grid numbers from lowest to highest.
        /// </summary>
        private class GreatGridComparer : Comparer<int>
        {
            public override int Compare(int x, int y)
            {
                if (x > y)
                    return 1;
                if (x < y)
                    return -1;
                return 0;
            }
        }

        /// <summary>
        /// Orders grid numbers from highest to lowest. GetPvpBoxGrids sorts with this comparer.
        /// </summary>
        private class LessGridComparer : Comparer<int>
        {
            public override int Compare(int x, int y)
            {
                if (x > y)
                    return -1;
                if (x < y)
                    return 1;
                return 0;
            }
        }
    }
}
