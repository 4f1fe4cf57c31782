/*
 * Runs the lock-step battle operations. Each operation is a BattleBaseFrameAction queued under a
 * logic frame number, either from the server (AddServerFrameAction, SetFrameAction) or made
 * locally (AddLocalFrameAction and the Add* helpers, which target BattleDefine.logicFrame plus an
 * offset). ParseServerAction and ParseLocalAction take one frame's list, dispatch each entry
 * through the handles table by its FrameAction value, and append the encoded entries to
 * battleProxy.op as one BattleFrame. The handlers place, recall, upgrade, drag, merge and swap
 * heroes, open grids, and apply rogue, mount and strategy choices, often by calling each other
 * directly or by queueing follow-up actions for later frames. OnInitialize, through OnLuaReload,
 * must resolve the collaborating controllers and proxies before any handler runs, and InitData
 * reads the current mission and gold dungeon to arm one-shot flags that SimpleChangeRandomHero
 * uses to steer which hero a merge produces.
 */
using Game.BussinessData;
namespace Game.Bussiness
{
    using static Game.BussinessData.DT;
    using static HeroEnum;
    using Logic;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using static BattleDefine;

    /// <summary>
    /// Group indexes 1 and 2 are the two sides of the board. IsMe decides which of PlaceRole and
    /// PlacePkRole does the work for a side, and most per-group dictionaries below are seeded with
    /// only those two keys.
    /// </summary>
    public class BattleFrameActionCtrl : Controller
    {
        /// <summary>
        /// Server-supplied operations keyed by logic frame, each list kept in arrival order, which
        /// is the order ParseServerAction runs them in. SetFrameAction replaces this reference with
        /// the caller's dictionary, so a later Clear in ResetData empties that same dictionary
        /// object.
        /// </summary>
        private Dictionary<int, List<BattleBaseFrameAction>> serverFrameActions = new Dictionary<int, List<BattleBaseFrameAction>>();
        /// <summary>
        /// Locally made operations keyed by logic frame. Unlike the server queue, each entry
        /// carries the isRealOp flag stamped by AddLocalFrameAction; only flagged entries are
        /// encoded into battleProxy.op by ParseLocalAction, while the others still run their
        /// handler.
        /// </summary>
        private Dictionary<int, List<BattleBaseFrameAction>> localFrameActions = new Dictionary<int, List<BattleBaseFrameAction>>();
        /// <summary>
        /// Millisecond timestamp of the last Draw placement handled by PlaceRole; 0 until then and
        /// again after ResetData.
        /// </summary>
        public long lastPlaceHeroTime;
        /// <summary>
        /// Millisecond timestamp of the local side's last merge, written by MergeUpStar and
        /// TriggerMergeSkill and set back to 0 by ResetData.
        /// </summary>
        public long lastMergeHeroTime;
        /// <summary>
        /// True until the local player first gets a max-step hero from a merge in single mode.
        /// InitData reads it from a per-player prefs key, and PlaceRole writes that key and clears
        /// this field, so the four-star tutorial starts once per player.
        /// </summary>
        private bool isFirstFourStar;
        /// <summary>
        /// Set by InitData from its own per-player prefs key; true while that key still holds its
        /// default 0.
        /// </summary>
        public bool isFirstAngel = false;
        /// <summary>
        /// Steering flags. InitData derives them from the mission chapter or gold dungeon id. Each
        /// Assign and AddHeroMergeProb flag that SimpleChangeRandomHero reads is set to false there
        /// once its condition has been used, so each steer happens at most once per battle.
        /// </summary>
        private bool isMission1 = false;
        private bool isMission3 = false;
        private bool isMission1To2 = false;
        private bool isMission1To3 = false;
        private bool isMission1To5 = false;
        private bool isMission1To5AssignTwoStar = false;
        private bool isMission1To5AssignFourStar = false;
        private bool isMissionAssignTreeStar = false;
        private bool isMission1To3AssignTwoStar = false;
        private bool isMission1Assign1TwoStar = false;
        private bool isMission1Assign2TwoStar = false;
        private bool isMission1Assign3TwoStar = false;
        private bool isMission1To2Assign1TwoStar = false;
        private bool isMission1To2Assign4TwoStar = false;
        private bool isMission1To2Assign1ThreeStar = false;
        private bool isMission1To2Assign4ThreeStar = false;
        private bool isMission3Assign1TwoStar = false;
        private bool isMission1To5AddHeroMergeProb = false;
        private bool isMissionAssignThreeStar = false;
        private bool isGoldDungeon1 = false;
        private bool isGoldDungeon2 = false;
        private bool isGoldDungeon1To2 = false;
        private bool isGoldDungeon1AssignTwoStar = false;
        private bool isGoldDungeon1AssignFourStar = false;
        private bool isGoldDungeon2AssignTwoStar = false;
        private bool isGoldDungeon1AddHeroMergeProb = false;
        /// <summary>
        /// Dispatch table from FrameAction to handler, filled in the constructor. Both parse
        /// methods index it directly, so an action whose FrameAction has no entry throws
        /// KeyNotFoundException instead of being skipped.
        /// </summary>
        private Dictionary<FrameAction, Action<BattleBaseFrameAction>> handles = new Dictionary<FrameAction, Action<BattleBaseFrameAction>>();
        /// <summary>
        /// Sibling controllers and proxies, all resolved in OnLuaReload. Handlers use them without
        /// null checks, so no action may be parsed before OnInitialize has run.
        /// </summary>
        private BattleLockStepCtrl battleLockStepCtrl;
        private BattleMonsterSpecTypeCtrl battleMonsterSpecTypeCtrl;
        private BattleAiCtrl battleAiCtrl;
        private BattleEventCtrl battleEventCtrl;
        private BattleLevelProxy battleLevelProxy;
        private BattleProxy battleProxy;
        private BattleChessProxy battleChessProxy;
        private BattleConfigProxy battleConfigProxy;
        private BattlePvpProxy battlePvpProxy;
        /// <summary>
        /// Resolved through the facade like the others; CheckWaitSingleRogue queues through this
        /// reference rather than through this.
        /// </summary>
        private BattleFrameActionCtrl battleFrameActionCtrl;
        private BattleEntityProxy battleEntityProxy;
        private BattlePvpCtrl battlePvpCtrl;
        private BattleMonsterGridCtrl battleMonsterGridCtrl;
        private BattleFacade battleFacade;
        private BattleErrorCtrl battleErrorCtrl;
        private BattleRogueCtrl battleRogueCtrl;
        private BattleLiveHeroDataCtrl battleLiveHeroDataCtrl;
        private BattleCtrl battleCtrl;
        private BattleEnterCtrl battleEnterCtrl;
        private BattleReportCtrl battleReportCtrl;
        private BattleHeroEchoAttributeCtrl battleHeroEchoAttributeCtrl;
        private BattleResultProxy battleResultProxy;
        private BattleUnionIdGenerateCtrl battleUnionIdGenerateCtrl;
        private BattleTowerCtrl battleTowerCtrl;
        /// <summary>
        /// Per-group list of hero ids placed with source RandomMerge or Produce. Only groups 1 and
        /// 2 exist as keys, so any other groupIndex throws on lookup; ResetData rebuilds it with
        /// the same two keys.
        /// </summary>
        private Dictionary<int, List<int>> dicGroupIndexMergeHeroList = new Dictionary<int, List<int>> {
        { 1, new List<int>() },
        { 2, new List<int>() }
    };
        /// <summary>
        /// Per-group count of placements whose source is Draw, raised by one in PlaceRole and in
        /// PlacePkRole for each such placement.
        /// </summary>
        public Dictionary<int, int> dicGroupIndexDrawPlaceHeroNum = new Dictionary<int, int> {
        { 1, 0 },
        { 2, 0 }
    };
        /// <summary>
        /// Hero baseId to the steps already handled for the placement voice. A (baseId, step) pair
        /// is entered once and then skipped on later placements, and ResetData does not clear this
        /// map, so it lasts as long as the controller does.
        /// </summary>
        private Dictionary<int, Dictionary<int, bool>> dicHeroPlaceVoiceShowFlag = new Dictionary<int, Dictionary<int, bool>>();
        /// <summary>
        /// Group, then target baseId, then source baseId, to an extra merge weight. Source key 0
        /// applies to every merge and a non-zero key only when the merged-away hero had that
        /// baseId; SimpleChangeRandomHero adds both onto a base weight of 100.
        /// </summary>
        private Dictionary<int, Dictionary<int, Dictionary<int, int>>> dicGroupIndexHeroMergeExtraProb = new Dictionary<int, Dictionary<int, Dictionary<int, int>>> {
        { 1, new Dictionary<int, Dictionary<int, int>>() },
        { 2, new Dictionary<int, Dictionary<int, int>>() }
    };
        /// <summary>
        /// SingleRogue actions for the local side that arrived while a rogue choice was still open;
        /// CheckWaitSingleRogue puts them back into the local queue one at a time, oldest first.
        /// </summary>
        public List<SingleRogueFrameAction> aryWaitSingleRogueData = new List<SingleRogueFrameAction>();
        /// <summary>
        /// Highest hero step, read once from chess constant 11 when the controller is built. Field
        /// initializers run before the constructor body, so that table must already be loaded when
        /// the controller is constructed.
        /// </summary>
        private int maxHeroStep = BattleData.data_chess_const[11].GetArrayInt()[0];

        /// <summary>
        /// Registers one handler per FrameAction. Each lambda forwards the raw action, and each
        /// handler casts it to its own concrete type with as, so an action of the wrong class
        /// reaches the handler as null.
        /// </summary>
        public BattleFrameActionCtrl(Facade facade) : base(facade)
        {
            this.handles.Add(FrameAction.place_role, element => this.PlaceRole(element));
            this.handles.Add(FrameAction.place_pk_role, element => this.PlacePkRole(element));
            this.handles.Add(FrameAction.place_role_integrate, element => this.PlaceRoleIntegrate(element));
            this.handles.Add(FrameAction.recall_hero, element => this.RecallHero(element));
            this.handles.Add(FrameAction.create_event, element => this.CreateEvent(element));
            this.handles.Add(FrameAction.use_strategy, element => this.UseStrategy(element));
            this.handles.Add(FrameAction.use_pvp_box, element => this.UsePvpBox(element));
            this.handles.Add(FrameAction.use_pvp_face, element => this.UsePvpFace(element));
            this.handles.Add(FrameAction.get_pvp_box, element => this.ObtainPvpBox(element));
            this.handles.Add(FrameAction.upgrade_skill_level, element => this.UpgradeSkillLevel(element));
            this.handles.Add(FrameAction.place_hero_moved, element => this.PlaceHeroMoved(element));
            this.handles.Add(FrameAction.create_opposite_unit, element => this.CreateOppositeUnit(element));
            this.handles.Add(FrameAction.upgrade_hero, element => this.UpgradeHero(element));
            this.handles.Add(FrameAction.remove_hero_skill, element => this.RemoveHeroSkillIntegrate(element));
            this.handles.Add(FrameAction.add_hero_skill, element => this.AppendHeroSkillIntegrate(element));
            this.handles.Add(FrameAction.open_grid, element => this.OpenGrid(element));
            this.handles.Add(FrameAction.random_change_hero, element => this.RandomChangeHero(element));
            this.handles.Add(FrameAction.fall_step_hero, element => this.FallStepHero(element));
            this.handles.Add(FrameAction.summon_monster, element => this.SummonMonster(element));
            this.handles.Add(FrameAction.change_sprint, element => this.ChangeSprint(element));
            this.handles.Add(FrameAction.replace_hero_global, element => this.ReplaceHeroGlobal(element));
            this.handles.Add(FrameAction.manual_create_monster, element => this.ManualCreateMonster(element));
            this.handles.Add(FrameAction.end_single_prepare, element => this.EndSinglePrepare(element));
            this.handles.Add(FrameAction.assign_change_hero, element => this.AssignChangeHero(element));
            this.handles.Add(FrameAction.use_rogue, element => this.UseRogue(element));
            this.handles.Add(FrameAction.refresh_rogue, element => this.RefreshRogue(element));
            this.handles.Add(FrameAction.single_rogue, element => this.SingleRogue(element));
            this.handles.Add(FrameAction.next_multiple_rogue, element => this.NextMultipleRogue(element));
            this.handles.Add(FrameAction.draw_fetch_hero, element => this.DrawFetchHero(element));
            this.handles.Add(FrameAction.sync_rogue_refresh_num, element => this.SyncRogueRefreshNum(element));
            this.handles.Add(FrameAction.create_mainui_manual_unit, element => this.CreateMainUIManualUnit(element));
            this.handles.Add(FrameAction.big_lottery, element => this.BigLottery(element));
            this.handles.Add(FrameAction.use_pvp_rogue, element => this.UsePvpRogue(element));
            this.handles.Add(FrameAction.skill_random_change_hero, element => this.UseSkillChangeHero(element));
            this.handles.Add(FrameAction.use_mount, element => this.UseMount(element));
            this.handles.Add(FrameAction.delay_rel_skill, element => this.DelayRelSkill(element));
        }

        public override void OnInitComplete()
        {

        }

        public override void OnInitialize()
        {
            // Start-up and Lua reload share one lookup routine, so collaborators replaced by a
            // reload are picked up the same way as at start.
            this.OnLuaReload();
        }

        public override void OnLuaReload()
        {
            this.battleErrorCtrl = Facade.GetCtrl<BattleErrorCtrl>();
            this.battleLockStepCtrl = Facade.GetCtrl<BattleLockStepCtrl>();
            this.battleMonsterSpecTypeCtrl = Facade.GetCtrl<BattleMonsterSpecTypeCtrl>();
            this.battleAiCtrl = Facade.GetCtrl<BattleAiCtrl>();
            this.battleEventCtrl = Facade.GetCtrl<BattleEventCtrl>();
            this.battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();
            this.battleProxy = Facade.GetProxy<BattleProxy>();
            this.battleChessProxy = Facade.GetProxy<BattleChessProxy>();
            this.battleConfigProxy = Facade.GetProxy<BattleConfigProxy>();
            this.battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            this.battleFrameActionCtrl = Facade.GetCtrl<BattleFrameActionCtrl>();
            this.battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
            this.battlePvpCtrl = Facade.GetCtrl<BattlePvpCtrl>();
            this.battleMonsterGridCtrl = Facade.GetCtrl<BattleMonsterGridCtrl>();
            this.battleRogueCtrl = Facade.GetCtrl<BattleRogueCtrl>();
            this.battleLiveHeroDataCtrl = Facade.GetCtrl<BattleLiveHeroDataCtrl>();
            this.battleFacade = Facade.GetFacade<BattleFacade>();
            this.battleCtrl = Facade.GetCtrl<BattleCtrl>();
            this.battleEnterCtrl = Facade.GetCtrl<BattleEnterCtrl>();
            this.battleReportCtrl = Facade.GetCtrl<BattleReportCtrl>();
            this.battleHeroEchoAttributeCtrl = Facade.GetCtrl<BattleHeroEchoAttributeCtrl>();
            this.battleResultProxy = Facade.GetProxy<BattleResultProxy>();
            this.battleUnionIdGenerateCtrl = Facade.GetCtrl<BattleUnionIdGenerateCtrl>();
            this.battleTowerCtrl = Facade.GetCtrl<BattleTowerCtrl>();
        }

        /// <summary>
        /// Stores the caller's dictionary itself, replacing the current server queue wholesale;
        /// actions added earlier through AddServerFrameAction are no longer reachable.
        /// </summary>
        public void SetFrameAction(Dictionary<int, List<BattleBaseFrameAction>> data)
        {
            this.serverFrameActions = data;
        }

        /// <summary>
        /// Clears both queues and the timers, and rebuilds the per-group maps and the rogue wait
        /// list with keys 1 and 2. The steering flags are not touched here; InitData recomputes
        /// them for the next battle.
        /// </summary>
        public override void ResetData()
        {
            this.serverFrameActions.Clear();
            this.localFrameActions.Clear();
            this.lastPlaceHeroTime = 0L;
            this.lastMergeHeroTime = 0L;
            this.dicGroupIndexMergeHeroList = new Dictionary<int, List<int>> {
            { 1, new List<int>() },
            { 2, new List<int>() }
        };
            this.dicGroupIndexDrawPlaceHeroNum = new Dictionary<int, int> {
            { 1, 0 },
            { 2, 0 }
        };
            this.dicGroupIndexHeroMergeExtraProb = new Dictionary<int, Dictionary<int, Dictionary<int, int>>> {
            { 1, new Dictionary<int, Dictionary<int, int>>() },
            { 2, new Dictionary<int, Dictionary<int, int>>() }
        };
            this.aryWaitSingleRogueData = new List<SingleRogueFrameAction>();
        }

        /// <summary>
        /// Arms the steering flags. mission1 means a single-mode mission of mission_type 1 with a
        /// config, and the chapter then picks the ranges. Example: chapter 2 gives isMission1
        /// false, isMission3 false, and isMission1To2, isMission1To3 and isMission1To5 true, so the
        /// Mission1To2 two- and three-star flags and the Mission1To5 four-star and
        /// merge-probability flags are armed while the three Mission1 two-star flags stay false.
        /// isMissionAssignThreeStar is armed for every chapter of such a mission.
        /// </summary>
        public void InitData()
        {
            MissionInfo mission = this.battleProxy.missionConfig;
            bool mission1 = this.battleProxy.IsSingleMission() && mission != null && mission.mission_type == 1;
            // A missing mission config yields chapter 0, which fails every range test, so all
            // mission flags end false.
            int chapterId = mission != null ? mission.chapter_id : 0;
            this.isMission1 = mission1 && chapterId == 1;
            this.isMission3 = mission1 && chapterId == 3;
            this.isMission1To2 = mission1 && chapterId >= 1 && chapterId <= 2;
            this.isMission1To3 = mission1 && chapterId >= 1 && chapterId <= 3;
            this.isMission1To5 = mission1 && chapterId >= 1 && chapterId <= 5;
            this.isMission1Assign1TwoStar = this.isMission1;
            this.isMission1Assign2TwoStar = this.isMission1;
            this.isMission1Assign3TwoStar = this.isMission1;
            this.isMission1To2Assign1TwoStar = this.isMission1To2;
            this.isMission1To2Assign4TwoStar = this.isMission1To2;
            this.isMission1To2Assign1ThreeStar = this.isMission1To2;
            this.isMission1To2Assign4ThreeStar = this.isMission1To2;
            isMission3Assign1TwoStar = this.isMission3;
            this.isMission1To5AssignFourStar = this.isMission1To5;
            this.isMission1To5AddHeroMergeProb = this.isMission1To5;
            this.isMissionAssignThreeStar = mission1;
            // The gold dungeon id comes from the level id lookup; a level missing from the
            // coin-dungeon table gives id 0 and leaves every dungeon flag false even inside a gold
            // dungeon battle.
            bool dungeon = this.battleProxy.IsSingleGoldDungeon();
            DungeonCoinDungeonInfo dungeonInfo;
            int dungeonId = DungeonData.data_coin_dungeon_by_level.TryGetValue(this.battleProxy.levelId, out dungeonInfo) ? dungeonInfo.id : 0;
            this.isGoldDungeon1 = dungeon && dungeonId == 1;
            this.isGoldDungeon2 = dungeon && dungeonId == 2;
            this.isGoldDungeon1To2 = dungeon && dungeonId >= 1 && dungeonId <= 2;
            this.isGoldDungeon1AssignTwoStar = this.isGoldDungeon1;
            this.isGoldDungeon1AssignFourStar = this.isGoldDungeon1;
            this.isGoldDungeon1AddHeroMergeProb = this.isGoldDungeon1;
            this.isGoldDungeon2AssignTwoStar = this.isGoldDungeon2;
            // Prefs keys are prefixed with the player's own id, so each account keeps its own
            // first-time markers; a key never written reads as the default 0, which counts as
            // first time.
            string prefsKey = BaseUtils.GetSelfId() + "_firstFourStar";
            this.isFirstFourStar = WxGameHelper.GetPrefsInt(prefsKey, 0) == 0;
            string prefsKeyAngel = BaseUtils.GetSelfId() + "_firstAngel";
            this.isFirstAngel = WxGameHelper.GetPrefsInt(prefsKeyAngel, 0) == 0;
        }

        /**
         * 增加服务端战斗操作
         */
        public void AddServerFrameAction(int frame, BattleBaseFrameAction data)
        {
            List<BattleBaseFrameAction> frameActionList;
            // Creates the frame's list on first use; later actions for the same frame are appended
            // and run after the earlier ones.
            if (!this.serverFrameActions.TryGetValue(frame, out frameActionList))
            {
                frameActionList = new List<BattleBaseFrameAction>();
                this.serverFrameActions[frame] = frameActionList;
            }
            frameActionList.Add(data);
        }

        /// <summary>
        /// Queues a locally made action. isRealOp is written onto the action object itself, so
        /// queuing one object twice keeps only the last flag. Every Add* helper in this class
        /// leaves it false, so their actions run when parsed but are not encoded into
        /// battleProxy.op.
        /// </summary>
        public void AddLocalFrameAction(int frame, BattleBaseFrameAction data, bool isRealOp = false)
        {
            List<BattleBaseFrameAction> frameActionList;
            if (!this.localFrameActions.TryGetValue(frame, out frameActionList))
            {
                frameActionList = new List<BattleBaseFrameAction>();
                localFrameActions[frame] = frameActionList;
            }
            data.isRealOp = isRealOp;
            frameActionList.Add(data);
        }

        /**
         * 移除刷新服务端战斗操作
         */
        public void RemoveServerFrameAction(int frame)
        {
            // Removing a frame that was never queued does nothing. Parsing a frame leaves its list
            // in place; this method is what drops it.
            if (!this.serverFrameActions.ContainsKey(frame))
            {
                return;
            }
            this.serverFrameActions.Remove(frame);
        }

        /**
        * 移除刷新客户端战斗操作
        */
        public void RemoveLocalFrameAction(int frame)
        {
            // Same as RemoveServerFrameAction for the local queue; a frame still present here
            // would run again if ParseLocalAction were called with it once more.
            if (!this.localFrameActions.ContainsKey(frame))
            {
                return;
            }
            this.localFrameActions.Remove(frame);
        }

        /// <summary>
        /// Runs every server action of the frame in order and records all of them, with no isRealOp
        /// filter. Encoding happens after each handler returns, so changes a handler makes to its
        /// action, such as PlaceRoleIntegrate writing back the grid it picked at random, are what
        /// gets recorded. A frame with no list records nothing, while an existing empty list still
        /// adds an empty BattleFrame.
        /// </summary>
        public void ParseServerAction(int frame)
        {
            List<BattleBaseFrameAction> frameActionList;
            if (!this.serverFrameActions.TryGetValue(frame, out frameActionList))
            {
                return;
            }
            List<byte[]> bytesAryArr = new List<byte[]>();
            foreach (BattleBaseFrameAction element in frameActionList)
            {
                this.handles[element.frameAction].Invoke(element);
                bytesAryArr.Add(TableSerializer.Encode(element));
            }
            this.battleProxy.op.Add(Game.Logic.BattleFrame.Create(frame, bytesAryArr));
        }

        /// <summary>
        /// Runs the frame's local actions and records only those flagged isRealOp. In debug builds
        /// the recorded actions are also collected as objects for MemoryCollector; otherwise it
        /// receives null. When no action is flagged, nothing is added to battleProxy.op and nothing
        /// is saved or collected.
        /// </summary>
        public void ParseLocalAction(int frame)
        {
            List<BattleBaseFrameAction> frameActionList;
            if (!this.localFrameActions.TryGetValue(frame, out frameActionList))
            {
                return;
            }
            List<byte[]> bytesAryArr = new List<byte[]>();
            List<BattleBaseFrameAction> reportDataList = null;
            if (DebugUtils.IS_DEBUG)
            {
                reportDataList = new List<BattleBaseFrameAction>();
            }
            foreach (BattleBaseFrameAction element in frameActionList)
            {
                // Handlers often queue more local actions, all at BattleDefine.logicFrame plus at
                // least 1; a follow-up added to the very list being iterated here would make this
                // foreach throw InvalidOperationException.
                this.handles[element.frameAction].Invoke(element);
                if (element.isRealOp)
                {
                    bytesAryArr.Add(TableSerializer.Encode(element));
                    if (reportDataList != null)
                    {
                        reportDataList.Add(element);
                    }
                }
            }
            if (bytesAryArr.Count > 0)
            {
                this.battleProxy.op.Add(Game.Logic.BattleFrame.Create(frame, bytesAryArr));
                // The frame is also stored locally only in single-mission battles that are neither
                // fast-forwarding nor a skill preview; SaveLocalFrame gets the frame number twice,
                // then the count and the encoded bytes.
                if (!this.battlePvpProxy.isFastForward && !BattleDefine.isHeroSkillPreview && this.battleProxy.IsSingleMission())
                {
                    BattleFrameOpUtils.SaveLocalFrame(frame, frame, bytesAryArr.Count, bytesAryArr);
                }
                MemoryCollector.Instance.CollectorOp(frame, reportDataList);
            }
        }

        /// <summary>
        /// Picks one of the side's free grids by index through BattleHelper.RandomHero. Returns 0
        /// when the side has no free grid, which PlaceRoleIntegrate treats as failure.
        /// </summary>
        public int GetRandomAvailablePlaceGrid(int groupIndex)
        {
            List<int> availablePlaceGrids = this.battleLevelProxy.GetAvailablePlaceGrid(groupIndex);
            if (availablePlaceGrids.Count > 0)
            {
                int randomIndex = BattleHelper.RandomHero(0, availablePlaceGrids.Count - 1);
                return availablePlaceGrids[randomIndex];
            }
            return 0;
        }

        /// <summary>
        /// Returns the free grid that sorts first by row, with row = DivideCeil(grid, 8), and then
        /// by grid number. Example: free grids 9, 8 and 1 give rows 2, 1 and 1, so grids 8 and 1
        /// share row 1 and only the grid tie-break separates them. Sorting is applied to the list
        /// Copytab returns, not to the proxy's list.
        /// </summary>
        public int GetTopAvailablePlaceGrid(int groupIndex)
        {
            List<int> availablePlaceGrids = this.battleLevelProxy.GetAvailablePlaceGrid(groupIndex);
            if (availablePlaceGrids.Count <= 0)
                return 0;
            List<int> newList = CloneUtils.Copytab(availablePlaceGrids);
            newList.Sort(Sorter);
            return newList[0];
            // Comparator used only by the Sort above; rows are compared first, so grid number
            // matters only inside one row of 8.
            int Sorter(int a, int b)
            {
                int ar = IntMath.DivideCeil(a, 8);
                int br = IntMath.DivideCeil(b, 8);
                if (ar != br)
                    return AlgoUtils.SortLessThan(ar, br);
                return AlgoUtils.SortLessThan(a, b);
            }
        }

        /// <summary>
        /// Entry point for all placements, from the queue and from direct calls by the merge, clone
        /// and change handlers. Grid 0 asks for a random free grid of the side, and the resolved
        /// grid is written back into the action before PlaceRole and PlacePkRole run. Only one of
        /// those two does the work: PlaceRole returns unless IsMe(groupIndex), and PlacePkRole
        /// returns when it is true.
        /// </summary>
        public void PlaceRoleIntegrate(BattleBaseFrameAction _data)
        {
            PlaceRoleIntegrateFrameAction data = _data as PlaceRoleIntegrateFrameAction;
            PrintUtils.LogTable("PlaceRoleIntegrate", data);
            int grid = data.grid;
            if (grid == 0)
            {
                grid = this.GetRandomAvailablePlaceGrid(data.groupIndex);
            }
            // Still 0 means the side has no free grid at all; the placement is dropped with an
            // error log.
            if (grid == 0)
            {
                PrintUtils.LogError("PlaceRoleIntegrate的grid为啥会null？");
                return;
            }
            if (grid > 0)
            {
                data.grid = grid;
                this.PlaceRole(data);
                this.PlacePkRole(data);
                // After a placement the side's AI gets TryResetAIStatus, the same call made after
                // strategy, drag, rogue and mount actions.
                this.battleAiCtrl.TryResetAIStatus(data.groupIndex);
            }
            else
            {
                Facade.GetProxy<BattlePvpProxy>().IsMe(data.groupIndex);
            }
        }

        /// <summary>
        /// Builds and registers the local side's hero entity on a grid. Order: resolve the step and
        /// any forced star, reject a missing or occupied grid, maybe substitute the hero, create
        /// attrs and entity, position and rotate it, register it with the entity and chess proxies,
        /// then attach skills, scale, AI, special attributes and buffs, and finally consume
        /// one-shot placement bonuses and raise events, rogue follow-ups, tutorial and voice.
        /// </summary>
        public void PlaceRole(BattleBaseFrameAction _data)
        {
            PlaceRoleIntegrateFrameAction data = _data as PlaceRoleIntegrateFrameAction;
            PrintUtils.LogTable("PlaceRole", data);
            int groupIndex = data.groupIndex;
            int heroId = data.heroId;
            int grid = data.grid;
            bool isPlaceBattleing = data.isPlaceBattleing;
            HeroSource drawSource = (HeroSource)data.drawSource;
            int heroItemIndex = data.heroItemIndex;
            int oldHeroId = data.oldHeroId;
            AssertExUtils.IsTrue(drawSource > 0, "drawSource参数不能为空");
            // A step of 0 in the action means the battle's initial hero level from battlePvpProxy.
            int step = data.step == 0 ? this.battlePvpProxy.initHeroLev : data.step;
            if (!Facade.GetProxy<BattlePvpProxy>().IsMe(groupIndex))
            {
                return;
            }
            // Old-treasure free placement data: while its num is above 0, a Draw placement counts
            // as sucessByProb, passes star2Prob to FixHeroStar, is exempt from the fixDog
            // substitution below, and spends one num further down.
            var freeExtraTresOldData = this.battleHeroEchoAttributeCtrl.GetFreePlaceHeroExtraOldTresData(groupIndex);
            bool sucessByProb = false;
            int star2Prob = 0;
            if(freeExtraTresOldData != null && ConfigUtils.GetParamInt(freeExtraTresOldData, "num", 0) > 0)
            {
                sucessByProb = true;
                star2Prob = ConfigUtils.GetParamInt(freeExtraTresOldData, "star2Prob", 0);
            }
            // Only Draw placements whose action was not marked isSuitableHeroStar get their step
            // passed through FixHeroStar; merge, event and change placements keep the step they
            // were given.
            if(drawSource == HeroSource.Draw && !data.isSuitableHeroStar)
            {
                step = this.battleHeroEchoAttributeCtrl.FixHeroStar(groupIndex, step, star2Prob);
            }
            // Group 1 enters facing down and the other group up; in cooperate battles they use
            // fix1 and fix2 instead, which match none of the look-offset branches below and leave
            // both offsets at 0.
            EnterDir enterDir = (groupIndex == 1) ? EnterDir.down : EnterDir.up;
            if (this.battleProxy.IsCooperate())
            {
                enterDir = (groupIndex == 1) ? EnterDir.fix1 : EnterDir.fix2;
            }
            GridAttrElement gridAttr = this.battleLevelProxy.GetGridAttr(grid, groupIndex);
            if (gridAttr == null)
            {
                AssertExUtils.IsNotNull(gridAttr, "BattleFrameActionCtrl.PlaceRole(heroId[{0}],groupIndex[{1}])不存在格子grid[{2}]", heroId, groupIndex, grid);
                this.battleErrorCtrl.BattleFatalError("战斗异常，请检查日志，代码1001", ErrorReson.Exception);
                return;
            }
            // A grid that already holds something rejects the placement, logged only in debug
            // builds; the only occupant allowed is one whose subType is base_station.
            if (gridAttr.addType != GridAddType.none && gridAttr.customParam.subType != EntitySubType.base_station)
            {
                if (DebugUtils.IS_DEBUG)
                {
                    PrintUtils.LogErrorFormat("BattleFrameActionCtrl.PlaceRole(heroId[{0}],groupIndex[{1}])无法放置英雄，grid[{2}]上已经有物体了", heroId, groupIndex, grid);
                }
                return;
            }
            TinyPos gridPos = this.battleLevelProxy.GetGridPos(grid);
            int x = gridPos.x;
            int z = gridPos.z;
            // fixDog substitution: with a fixBaseId set for the side, placing another hero at step
            // 2 or 4 (not from Event or RoleChange and not an old-treasure placement) becomes
            // fixBaseId instead, unless a fixBaseId hero at step 2 or 4 is already on the side's
            // board. Example: placing a step-2 hero while the only fixBaseId hero present is at
            // step 3 swaps the placed hero for fixBaseId.
            var fixDog = this.battleHeroEchoAttributeCtrl.GetFixDog(groupIndex);
            int fixBaseId;
            if(fixDog != null && fixDog.TryGetValue("fixBaseId", out fixBaseId) && heroId != fixBaseId)
            {
                if(step == 2 || step == 4)
                {
                    if(drawSource !=  HeroSource.Event && drawSource != HeroSource.RoleChange && !sucessByProb)
                    {
                        // Pooled list from FindHeroEntityPool; it goes back through Release after
                        // the scan whether or not the swap is made.
                        var heroList = FindHeroEntityPool.Get();
                        this.battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heroList, 0, false);
                        bool fix = true;
                        foreach(var item in heroList)
                        {
                            if(item.entityData.baseId == fixBaseId)
                            {
                                if(item.entityData.step == 2 || item.entityData.step == 4)
                                {
                                    fix = false;
                                    break;
                                }
                            }
                        }
                        if(fix)
                        {
                            heroId = fixBaseId;
                        }
                        FindHeroEntityPool.Release(heroList);
                    }
                }
            }

            // Attrs come from battleProxy for the local side; PlacePkRole reads them from
            // battlePvpProxy instead. A missing attr here is reported through AssertExUtils.
            BattleHeroAttr roleAttr = this.battleProxy.GetRoleAttr(heroId);
            AssertExUtils.IsNotNull(roleAttr, "BattleFrameActionCtrl.PlaceRole(heroId[{0}],groupIndex[{1}])不存在英雄数据", heroId, groupIndex);
            NotifyEvent("ReadyPlaceHero", heroId);
            HeroInfo heroConfig = this.battleConfigProxy.Get_HeroData_data_get_base(roleAttr.baseData.base_id);
            bool isFly = false;
            if (gridAttr.placeType == PlaceType.highland)
            {
                isFly = true;
            }
            // CreateHeroAttr makes a per-placement attr whose unionId becomes the entity id, so
            // each placed copy of the same hero has its own id. Its step starts at 1 and is raised
            // to the real step further down only when step is above 1.
            BattleHeroAttr battleUnionRoleAttr = this.battleChessProxy.CreateHeroAttr(roleAttr, groupIndex);
            int unionId = battleUnionRoleAttr.unionId;
            HeroEntityData entityData = new HeroEntityData();
            entityData.id = unionId;
            entityData.baseId = roleAttr.baseData.base_id;
            entityData.group = EntityGroup.friend;
            entityData.entityType = EntityType.hero;
            entityData.subType = EntitySubType.place_hero;
            entityData.isFly = isFly;
            entityData.skillId = ((roleAttr.skill != null) ? roleAttr.skill.skill_id : 0);
            entityData.attr = EntityData.CreateEntityAttr();
            entityData.specialAttr = new List<ScSpecAttr>();
            entityData.lev = roleAttr.baseData.lev;
            entityData.rotateSpeed = new int?(600);
            entityData.genFrame = BattleDefine.logicFrame;
            entityData.placeType = gridAttr.placeType;
            entityData.groupIndex = groupIndex;
            entityData.isPlaceBattleing = isPlaceBattleing;
            entityData.drawSource = drawSource;
            entityData.step = step;
            battleUnionRoleAttr.step = 1;
            // SetHeroAttr fills entityData from the hero's attrs before the entity object is built
            // from it.
            this.battleProxy.SetHeroAttr(heroId, entityData, false);
            // 狗
            var skinDog = this.battleHeroEchoAttributeCtrl.GetSkinDog(groupIndex);
            // Skin dog roll: when the side has skin data whose baseId and step match this
            // placement and a prob is present, isNBDog is set by a percentage roll; otherwise it
            // keeps its default.
            if (skinDog != null)
            {
                int baseId;
                int forceStep;
                if (skinDog.TryGetValue("baseId", out baseId) && skinDog.TryGetValue("step", out forceStep) &&
                        entityData.baseId == baseId && step == forceStep && skinDog.TryGetValue("prob", out int prob))
                {
                    entityData.isNBDog = BattleHelper.ProbPctValue(prob);
                }
            }
            BattleHeroEntity battleUnionRoleEntity = new BattleHeroEntity(entityData);
            battleUnionRoleEntity.Create();
            battleUnionRoleEntity.SetMovable(false);
            battleUnionRoleEntity.UpdateStar(step);
            this.battleProxy.SetHeroEchoAttr(battleUnionRoleEntity, groupIndex);
            // An attack speed base attribute above 10000 marks the entity isAttrBugHero and logs
            // its attribute list and both multipliers; the placement still goes ahead.
            if (battleUnionRoleEntity.GetBaseAttr(Attr.atk_speed, 0) > 10000L)
            {
                battleUnionRoleEntity.isAttrBugHero = true;
                string str = string.Format("英雄属性异常[英雄ID{0}][攻速.{1}][加密随机数.{2}]", battleUnionRoleEntity.entityData.baseId, battleUnionRoleEntity.GetBaseAttr(Attr.atk_speed, 0), battleUnionRoleEntity.entityData.attr["encryptMultNum"]);
                foreach (ScBaseAttr attrInfo in roleAttr.baseData.attr)
                {
                    string attrStr = string.Format("[{0},{1}]", attrInfo.name, attrInfo.val);
                    str += attrStr;
                }
                str += string.Format("[初始加密随机数.{0}]", roleAttr.baseData.encryptMultNum);
                PrintUtils.LogError(str);
                if (DebugUtils.IS_DEBUG)
                {
                    NoticeManager.Instance.FloatTipsByString("英雄属性崩了，快看打印");
                }
            }
            int offsetY = BattleDefine.offsetY;
            // In skill preview the grid position is shifted by the preview controller's per-grid
            // offset before InitPos, and SetEntityPos applies the shifted position again after
            // registration.
            if (BattleDefine.isHeroSkillPreview)
            {
                TinyPos offset = Facade.GetCtrl<BattleHeroSkillPreviewCtrl>().GetGridOffset(grid);
                x += offset.x;
                z += offset.z;
            }
            battleUnionRoleEntity.InitPos(x, offsetY, z);
            int lookOffsetX = 0;
            int lookOffsetZ = 0;
            // The hero looks at a point 1000 units from its own position, along z for up and down
            // and along x for left and right; 0x3e8 is 1000 written in hex.
            if (enterDir == EnterDir.up)
            {
                lookOffsetZ = 1000;
            }
            else if (enterDir == EnterDir.down)
            {
                lookOffsetZ = -1000;
            }
            else if (enterDir == EnterDir.left)
            {
                lookOffsetX = -1000;
            }
            else if (enterDir == EnterDir.right)
            {
                lookOffsetX = 0x3e8;
            }
            VInt3 lookDir = VInt3.Pop(x + lookOffsetX, 0, z + lookOffsetZ);
            battleUnionRoleEntity.RotateToPos(lookDir, false, 0f);
            // Registration order: the entity is added to the entity proxy, its union id is bound
            // to the grid and the placement record with enterDir is added, and only then are
            // InitGrid and InitSkills called.
            this.battleEntityProxy.AddEntity(entityData.id, battleUnionRoleEntity);
            this.battleChessProxy.SetHeroGrid(unionId, grid);
            if (BattleDefine.isHeroSkillPreview)
            {
                battleUnionRoleEntity.SetEntityPos(x, z);
            }
            this.battleChessProxy.AddPlaceInfoByBattle(grid, unionId, enterDir);
            battleUnionRoleEntity.InitGrid();
            battleUnionRoleEntity.InitSkills(roleAttr.baseData.skills, step);
            // Base scale is chess constant 10 minus 1000. Preview mode then applies a second
            // ChangeScale from main UI constant 9 and attaches any preview-only buffs listed for
            // the baseId, instead of playing the in-battle placement animation.
            battleUnionRoleEntity.ChangeScale(this.battleConfigProxy.Get_BattleData_data_chess_const(10).GetArrayInt()[0] - 1000, new int?(100000), null);
            if (BattleDefine.isHeroSkillPreview)
            {
                int previewScale = MainuiData.data_const[9].GetArrayInt()[0];
                battleUnionRoleEntity.ChangeScale(previewScale, new int?(100000), null);
                List<int> dicBuffs;
                if(BattleDefine.dicHeroMainuiBattleBuffIds.TryGetValue(entityData.baseId, out dicBuffs))
                {
                    foreach(int buffId in dicBuffs)
                    {
                        BuffBase.Create(buffId, battleUnionRoleEntity);
                    }
                }
              
            } else
            {
                battleUnionRoleEntity.PlayBattleingPlace(drawSource, 0, 0);
            }
            if (step > 1)
            {
                this.battleChessProxy.GetHeroAttr(unionId).step = step;
            }
            // Grid type decides blocking and AI: placeType 0, or casual at height 0, blocks
            // movement and gets FloorUnitAi; highland, or casual above height 0, does not block
            // and gets HighlandUnitAi. Any other combination gets neither a grid entry nor an AI
            // here.
            if (gridAttr.placeType == 0 || (gridAttr.placeType == PlaceType.casual && gridAttr.height == 0))
            {
                GridCustomParam blockParam = new GridCustomParam();
                blockParam.isBlock = true;
                this.battleLevelProxy.AddPlaceEntity(grid, entityData.id, GridAddType.block_role, blockParam, groupIndex);
                AIBase.Create(AIDefine.NameToId.FloorUnitAi, battleUnionRoleEntity, null, null);
            }
            else if (gridAttr.placeType == PlaceType.highland || (gridAttr.placeType == PlaceType.casual && gridAttr.height > 0))
            {
                GridCustomParam highlandParam = new GridCustomParam();
                highlandParam.isBlock = false;
                this.battleLevelProxy.AddPlaceEntity(grid, entityData.id, GridAddType.highland_hero, highlandParam, groupIndex);
                AIBase.Create(AIDefine.NameToId.HighlandUnitAi, battleUnionRoleEntity, null, null);
            }
            // The loop runs over a snapshot list, so attributes appended to entityData.specialAttr
            // while one is being executed are not visited in this pass.
            List<ScSpecAttr> array = new List<ScSpecAttr>();
            foreach (ScSpecAttr attr in entityData.specialAttr)
            {
                array.Add(attr);
            }
            foreach (ScSpecAttr attr in array)
            {
                this.ExecuteHeroSpecialAttrByPlace(battleUnionRoleEntity, attr, false);
            }
            // star_buff is indexed by step - 1. Example: step 3 uses star_buff[2] when the array
            // has at least 3 entries; with only 2 entries no star buffs are added.
            int[] items = (heroConfig.star_buff.Length >= step) ? heroConfig.star_buff[step - 1] : null;
            if (items != null)
            {
                foreach (int starBuffId in items)
                {
                    BuffBase.Create(starBuffId, battleUnionRoleEntity, null, false);
                }
            }
            // The action's buffId gets buffSpecialType and buffSpecialValue as creation parameters
            // when a special type is set; buffId2 is always created without parameters.
            if (data.buffId != 0)
            {
                if (data.buffSpecialType != 0)
                {
                    Dictionary<string, object> param = new Dictionary<string, object>()
                {
                    {
                        "buffSpecialType" , data.buffSpecialType
                    },
                    {
                        "buffSpecialValue" , data.buffSpecialValue
                    }
                };
                    BuffBase.Create(data.buffId, battleUnionRoleEntity, param);
                }
                else
                {
                    BuffBase.Create(data.buffId, battleUnionRoleEntity);
                }
            }
            if (data.buffId2 != 0)
            {
                BuffBase.Create(data.buffId2, battleUnionRoleEntity);
            }
            // Heroes placed at maxHeroStep also get the max-step buff chosen by the hero's
            // quality.
            if (step == this.maxHeroStep)
            {
                BuffBase.Create(BuffDefine.HeroMaxStepQualityBuff[heroConfig.quality], battleUnionRoleEntity);
            }
            if (drawSource == HeroSource.Draw && !this.battleLevelProxy.dicGroupIndexUnlockGrid[groupIndex].ContainsKey(grid))
            {
                this.battleChessProxy.HasNatureByUnionId(unionId, HeroEnum.Nature.ExchangePosToOpenGrid);
            }
            // 放置光环
            if (drawSource == HeroSource.Draw)
            {
                // One-shot placement bonuses, Draw only. An old-treasure placement spends one num
                // and applies its buffIds every time, clearing the data once num reaches 0.
                // Otherwise the extra-buff data counts down and applies its buffIds only on the
                // placement that brings num to 0. Example: num 3 means the third Draw placement
                // gets the buffs and the data is then cleared.
                if (sucessByProb)
                {
                    freeExtraTresOldData["num"] = ConfigUtils.GetParamInt(freeExtraTresOldData, "num", 0) - 1;
                    foreach (var buffId in ConfigUtils.GetParamIntList(freeExtraTresOldData, "buffIds"))
                    {
                        BuffBase.Create(buffId, battleUnionRoleEntity);
                    }
                    if (ConfigUtils.GetParamInt(freeExtraTresOldData, "num", 0) <= 0)
                    {
                        this.battleHeroEchoAttributeCtrl.ClearFreePlaceHeroExtraOldTresData(groupIndex);
                    }
                }
                else
                {
                    var freeExtraBuffData = this.battleHeroEchoAttributeCtrl.GetFreePlaceHeroExtraBuffIdData(groupIndex);
                    if (freeExtraBuffData != null)
                    {
                        freeExtraBuffData["num"] = ConfigUtils.GetParamInt(freeExtraBuffData, "num", 0) - 1;
                        if (ConfigUtils.GetParamInt(freeExtraBuffData, "num", 0) <= 0)
                        {
                            foreach (var buffId in ConfigUtils.GetParamIntList(freeExtraBuffData, "buffIds"))
                            {
                                BuffBase.Create(buffId, battleUnionRoleEntity);
                            }
                            this.battleHeroEchoAttributeCtrl.ClearFreePlaceHeroExtraBuffIdData(groupIndex);
                        }
                    }
                }
            }

            // The step-change event uses 0 as the previous step, so a new placement counts as a
            // rise from nothing to its step.
            this.battleEventCtrl.OnCreateUnit(entityData.id, entityData.baseId, groupIndex, EntityType.hero, grid);
            this.battleEventCtrl.OnPlaceHero(entityData.id, entityData.baseId, grid, groupIndex, drawSource, oldHeroId);
            this.battleEventCtrl.OnChangeHeroStep(unionId, groupIndex, 0, step, true, drawSource);
            // Draw placements raise the per-group Draw count, notify multiplayer op state and the
            // UI, add to the report and stamp lastPlaceHeroTime; Event placements only notify the
            // multiplayer op.
            if (drawSource == HeroSource.Draw)
            {
                this.dicGroupIndexDrawPlaceHeroNum[groupIndex] = this.dicGroupIndexDrawPlaceHeroNum[groupIndex] + 1;
                MultiPlayerOp.Instance.OnPlaceHeroFinish(groupIndex);
                NotifyEvent("OnPlaceHeroFinish", heroId, heroItemIndex, grid);
                NotifyEvent("OnAfterFetch", heroId, heroItemIndex);
                this.battleReportCtrl.AddBuyHeroCount(groupIndex, entityData.baseId);
                this.lastPlaceHeroTime = Utils.GetTimeInMillisecond();
            }
            else if (drawSource == HeroSource.Event)
            {
                MultiPlayerOp.Instance.OnPlaceHeroFinish(groupIndex);
            }
            // Merge and Produce placements are logged in dicGroupIndexMergeHeroList. Reaching
            // maxHeroStep either starts the one-time four-star tutorial (single mode, first time
            // for this player, comparing oldHeroId's baseId with the new hero's) or queues a
            // SingleRogue action 8 frames ahead; the tutorial case queues no rogue.
            if (drawSource == HeroSource.RandomMerge || drawSource == HeroSource.Produce)
            {
                this.dicGroupIndexMergeHeroList[groupIndex].Add(heroId);
                if (step == this.maxHeroStep)
                {
                    if (this.isFirstFourStar && this.battleProxy.IsSingle())
                    {
                        string prefsKey = BaseUtils.GetSelfId() + "_firstFourStar";
                        WxGameHelper.SetPrefsInt(prefsKey, 1);
                        this.isFirstFourStar = false;
                        var targetBaseId = this.battleProxy.GetRoleAttr(oldHeroId).baseData.base_id;
                        var mergeBaseId = roleAttr.baseData.base_id;
                        Facade.GetCtrl<PlayerBattleGuideCtrl>().StartFourStarTutorialGuide(targetBaseId, mergeBaseId);
                    }
                    else
                    {
                        SingleRogueFrameAction act = BattleFrameActionData.GetSingleRogue(groupIndex, entityData.baseId);
                        AddLocalFrameAction(BattleDefine.logicFrame + 8, act);
                    }
                }
            }
            battleResultProxy.SaveHeroStarDataOnPlaceHero(groupIndex);
            PrintUtils.LogFormat("放置格子[{0}]", grid);
            Facade.GetCtrl<PlayerGuideEventCtrl>().Trigger("BattlePlaceHero", groupIndex, heroId, entityData.id);
            // Placement voice, single mission only, outside skill preview and when no voice is
            // already playing. Each (baseId, step) pair is considered once; a voice list is taken
            // only at step 2 for heroes in HeroPlaceVoice, from their first list, and only a
            // non-zero id is played.
            if (this.battleProxy.IsSingleMission() && !BattleDefine.isHeroSkillPreview && !CSSoundManager.Instance.IsVoicePlaying())
            {
                int key = entityData.baseId;
                bool isNew = false;
                if (!this.dicHeroPlaceVoiceShowFlag.ContainsKey(key))
                {
                    this.dicHeroPlaceVoiceShowFlag[key] = new Dictionary<int, bool>
                    {
                        {
                            step,
                            true
                        }
                    };
                    isNew = true;
                }
                else if (!this.dicHeroPlaceVoiceShowFlag[key].ContainsKey(step))
                {
                    this.dicHeroPlaceVoiceShowFlag[key][step] = true;
                    isNew = true;
                }
                if (isNew)
                {
                    List<int> voiceList = new List<int>();
                    if (BattleDefine.HeroPlaceVoice.ContainsKey(key))
                    {
                        if (step == 2)
                        {
                            voiceList = BattleDefine.HeroPlaceVoice[key][0];
                        }
                    }
                    int voiceId = BaseUtils.RandomByArray(voiceList.ToArray());
                    if (voiceId != 0)
                    {
                        CSSoundManager.Instance.PlayVoice(voiceId, false);
                    }
                }
            }
            // Merge-count tips for two specific heroes. The first sums the steps of every
            // same-baseId hero on the side's board, which already includes this new entity;
            // example: copies at steps 2 and 3 show 5. The second takes heroCount from the live
            // hero data instead.
            if(entityData.baseId == 30039)
            {
                // 晓竹 放置计算累计数量 主动上去的英雄数量会变化的
                int heroCount = 0;
                var heroList = FindHeroEntityPool.Get();
                this.battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heroList, 0, false);
                foreach(var item in heroList)
                {
                    if(item.entityData.baseId == entityData.baseId)
                    {
                        heroCount+= item.entityData.step;
                    }
                }
                FindHeroEntityPool.Release(heroList);
                NotifyEvent("ShowHeroMergeCountTips", battleUnionRoleEntity, 1, heroCount);
            } 
            else if (entityData.baseId == 40007)
            {
                // 城隍神 放置计算累计数量 主动上去的英雄数量会变化的
                BattleLiveHeroElement heroData = battleLiveHeroDataCtrl.GetHeroData(groupIndex, entityData.baseId);
                NotifyEvent("ShowHeroMergeCountTips", battleUnionRoleEntity, 1, heroData.heroCount);
            }
        }

        /// <summary>
        /// Counterpart of PlaceRole for a side that is not the local player; it returns when IsMe
        /// is true. It reads attrs from battlePvpProxy and returns with a log when they are
        /// missing, skips the ReadyPlaceHero and Draw UI notifications, preview offsets, tutorial,
        /// voice and count tips, and accepts only placeType 0 or highland.
        /// </summary>
        public void PlacePkRole(BattleBaseFrameAction _data)
        {
            PlaceRoleIntegrateFrameAction data = _data as PlaceRoleIntegrateFrameAction;
            PrintUtils.LogTable("PlacePkRole", data);
            int groupIndex = data.groupIndex;
            int heroId = data.heroId;
            int grid = data.grid;
            bool isPlaceBattleing = data.isPlaceBattleing;
            HeroSource drawSource = (HeroSource)data.drawSource;
            int oldHeroId = data.oldHeroId;
            AssertExUtils.IsTrue(drawSource > 0, "drawSource参数不能为空");
            int step = data.step == 0 ? this.battlePvpProxy.initHeroLev : data.step;
            if (Facade.GetProxy<BattlePvpProxy>().IsMe(groupIndex))
            {
                return;
            }

            var freeExtraTresOldData = this.battleHeroEchoAttributeCtrl.GetFreePlaceHeroExtraOldTresData(groupIndex);
            bool sucessByProb = false;
            int star2Prob = 0;
            if (freeExtraTresOldData != null && ConfigUtils.GetParamInt(freeExtraTresOldData, "num", 0) > 0)
            {
                sucessByProb = true;
                star2Prob = ConfigUtils.GetParamInt(freeExtraTresOldData, "star2Prob", 0);
            }
            if (drawSource == HeroSource.Draw && !data.isSuitableHeroStar)
            {
                step = this.battleHeroEchoAttributeCtrl.FixHeroStar(groupIndex, step, star2Prob);
            }
            EnterDir enterDir = (groupIndex == 1) ? EnterDir.down : EnterDir.up;
            if (this.battleProxy.IsCooperate())
            {
                enterDir = (groupIndex == 1) ? EnterDir.fix1 : EnterDir.fix2;
            }
            GridAttrElement gridAttr = this.battleLevelProxy.GetGridAttr(grid, groupIndex);
            if (gridAttr == null)
            {
                AssertExUtils.IsNotNull(gridAttr, "BattleFrameActionCtrl.PlacePkRole(heroId[{0}],groupIndex[{1}])不存在格子grid[{2}]", heroId, groupIndex, grid);
                this.battleErrorCtrl.BattleFatalError("战斗异常，请检查日志，代码1002", ErrorReson.Exception);
                return;
            }
            if (gridAttr.addType != GridAddType.none && gridAttr.customParam.subType != EntitySubType.base_station)
            {
                if (DebugUtils.IS_DEBUG)
                {
                    PrintUtils.LogErrorFormat("BattleFrameActionCtrl.PlacePkRole(heroId[{0}],groupIndex[{1}])无法放置英雄，grid[{2}]上已经有物体了", heroId, groupIndex, grid);
                }
                return;
            }
            TinyPos gridPos = this.battleLevelProxy.GetGridPos(grid);
            int x = gridPos.x;
            int z = gridPos.z;
            var fixDog = this.battleHeroEchoAttributeCtrl.GetFixDog(groupIndex);
            int fixBaseId;
            if (fixDog != null && fixDog.TryGetValue("fixBaseId", out fixBaseId) && heroId != fixBaseId)
            {
                if (step == 2 || step == 4)
                {
                    if (drawSource != HeroSource.Event && drawSource != HeroSource.RoleChange && !sucessByProb)
                    {
                        var heroList = FindHeroEntityPool.Get();
                        this.battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heroList, 0, false);
                        bool fix = true;
                        foreach (var item in heroList)
                        {
                            if (item.entityData.baseId == fixBaseId)
                            {
                                if (item.entityData.step == 2 || item.entityData.step == 4)
                                {
                                    fix = false;
                                    break;
                                }
                            }
                        }
                        if (fix)
                        {
                            heroId = fixBaseId;
                        }
                        FindHeroEntityPool.Release(heroList);
                    }
                }
            }

            // The other side's attrs live in battlePvpProxy; a missing one ends the placement with
            // only a log, since there is no data to build the entity from.
            BattleHeroAttr roleAttr = this.battlePvpProxy.GetRoleAttr(heroId);
            Facade.GetProxy<BattlePvpProxy>().Print();
            if (roleAttr == null)
            {
                PrintUtils.LogErrorFormat("BattleFrameActionCtrl.PlacePkRole(heroId[{0}],groupIndex[{1}])不存在英雄数据", heroId, groupIndex);
                return;
            }
            HeroInfo heroConfig = this.battleConfigProxy.Get_HeroData_data_get_base(roleAttr.baseData.base_id);
            bool isFly = false;
            if (gridAttr.placeType == PlaceType.highland)
            {
                isFly = true;
            }
            BattleHeroAttr battleUnionRoleAttr = this.battleChessProxy.CreateHeroAttr(roleAttr, groupIndex);
            int unionId = battleUnionRoleAttr.unionId;
            HeroEntityData entityData = new HeroEntityData();
            entityData.id = unionId;
            entityData.baseId = roleAttr.baseData.base_id;
            entityData.group = EntityGroup.friend;
            entityData.entityType = EntityType.hero;
            entityData.subType = EntitySubType.place_hero;
            entityData.isFly = isFly;
            entityData.skillId = ((roleAttr.skill != null) ? roleAttr.skill.skill_id : 0);
            entityData.attr = EntityData.CreateEntityAttr();
            entityData.specialAttr = new List<ScSpecAttr>();
            entityData.lev = roleAttr.baseData.lev;
            entityData.rotateSpeed = new int?(600);
            entityData.genFrame = BattleDefine.logicFrame;
            entityData.placeType = gridAttr.placeType;
            entityData.groupIndex = groupIndex;
            entityData.isPlaceBattleing = isPlaceBattleing;
            entityData.drawSource = drawSource;
            entityData.step = step;
            battleUnionRoleAttr.step = 1;
            this.battleProxy.SetHeroAttr(heroId, entityData, false);
            // 狗
            var skinDog = this.battleHeroEchoAttributeCtrl.GetSkinDog(groupIndex);

            if (skinDog != null)
            {
                int baseId;
                int forceStep;
                if (skinDog.TryGetValue("baseId", out baseId) && skinDog.TryGetValue("step", out forceStep) &&
                        entityData.baseId == baseId && step == forceStep && skinDog.TryGetValue("prob", out int prob))
                {
                    entityData.isNBDog = BattleHelper.ProbPctValue(prob);
                }
            }
            BattleHeroEntity battleUnionRoleEntity = new BattleHeroEntity(entityData);

            battleUnionRoleEntity.Create();
            battleUnionRoleEntity.SetMovable(false);
            battleUnionRoleEntity.UpdateStar(step);
            this.battleProxy.SetHeroEchoAttr(battleUnionRoleEntity, groupIndex);
            if (battleUnionRoleEntity.GetBaseAttr(Attr.atk_speed, 0) > 10000L)
            {
                battleUnionRoleEntity.isAttrBugHero = true;
                string str = string.Format("英雄属性异常[英雄ID{0}][攻速.{1}][加密随机数.{2}]", battleUnionRoleEntity.entityData.baseId, battleUnionRoleEntity.GetBaseAttr(Attr.atk_speed, 0), battleUnionRoleEntity.entityData.attr["encryptMultNum"]);
                foreach (ScBaseAttr attrInfo in roleAttr.baseData.attr)
                {
                    string attrStr = string.Format("[{0},{1}]", attrInfo.name, attrInfo.val);
                    str += attrStr;
                }
                str += string.Format("[初始加密随机数.{0}]", roleAttr.baseData.encryptMultNum);
                PrintUtils.LogError(str);
                if (DebugUtils.IS_DEBUG)
                {
                    NoticeManager.Instance.FloatTipsByString("英雄属性崩了，快看打印");
                }
            }
            int offsetY = BattleDefine.offsetY;
            battleUnionRoleEntity.InitPos(x, offsetY, z);
            int lookOffsetX = 0;
            int lookOffsetZ = 0;
            if (enterDir == EnterDir.up)
            {
                lookOffsetZ = 1000;
            }
            else if (enterDir == EnterDir.down)
            {
                lookOffsetZ = -1000;
            }
            else if (enterDir == EnterDir.left)
            {
                lookOffsetX = -1000;
            }
            else if (enterDir == EnterDir.right)
            {
                lookOffsetX = 0x3e8;
            }
            VInt3 lookDir = VInt3.Pop(x + lookOffsetX, 0, z + lookOffsetZ);
            battleUnionRoleEntity.RotateToPos(lookDir, false, 0f);
            this.battleEntityProxy.AddEntity(entityData.id, battleUnionRoleEntity);
            battleUnionRoleEntity.InitGrid();
            this.battleEntityProxy.AddEntity(entityData.id, battleUnionRoleEntity);
            this.battleChessProxy.SetHeroGrid(unionId, grid);
            this.battleChessProxy.AddPlaceInfoByBattle(grid, unionId, enterDir);

            battleUnionRoleEntity.InitGrid();
            battleUnionRoleEntity.InitSkills(roleAttr.baseData.skills, step);
            battleUnionRoleEntity.ChangeScale(this.battleConfigProxy.Get_BattleData_data_chess_const(10).GetArrayInt()[0] - 1000, new int?(100000), null);
            battleUnionRoleEntity.PlayBattleingPlace(drawSource, 0, 0);
            if (step > 1)
            {
                this.battleChessProxy.GetHeroAttr(unionId).step = step;
            }
            // Unlike PlaceRole, casual grids are not sorted by height here; any type other than 0
            // or highland falls to the assertion and gets no grid entry or AI.
            if (gridAttr.placeType == 0)
            {
                GridCustomParam blockParam = new GridCustomParam();
                blockParam.isBlock = true;
                this.battleLevelProxy.AddPlaceEntity(grid, entityData.id, GridAddType.block_role, blockParam, groupIndex);
                AIBase.Create(AIDefine.NameToId.FloorUnitAi, battleUnionRoleEntity, null, null);
            }
            else if (gridAttr.placeType == PlaceType.highland)
            {
                GridCustomParam highlandParam = new GridCustomParam();
                highlandParam.isBlock = false;
                this.battleLevelProxy.AddPlaceEntity(grid, entityData.id, GridAddType.highland_hero, highlandParam, groupIndex);
                AIBase.Create(AIDefine.NameToId.HighlandUnitAi, battleUnionRoleEntity, null, null);
            }
            else
            {
                AssertExUtils.IsTrue(false, "放置英雄时placeType[{0}]对应的逻辑不存在", gridAttr.placeType);
            }

            List<ScSpecAttr> array = new List<ScSpecAttr>();
            foreach (ScSpecAttr attr in entityData.specialAttr)
            {
                array.Add(attr);
            }
            foreach (ScSpecAttr attr in array)
            {
                this.ExecuteHeroSpecialAttrByPlace(battleUnionRoleEntity, attr, false);
            }
            int[] items = (heroConfig.star_buff.Length >= step) ? heroConfig.star_buff[step - 1] : null;
            if (items != null)
            {
                foreach (int starBuffId in items)
                {
                    BuffBase.Create(starBuffId, battleUnionRoleEntity, null, false);
                }
            }
            if (data.buffId != 0)
            {
                if (data.buffSpecialType != 0)
                {
                    Dictionary<string, object> param = new Dictionary<string, object>()
                {
                    {
                        "buffSpecialType" , data.buffSpecialType
                    },
                    {
                        "buffSpecialValue" , data.buffSpecialValue
                    }
                };
                    BuffBase.Create(data.buffId, battleUnionRoleEntity, param);
                }
                else
                {
                    BuffBase.Create(data.buffId, battleUnionRoleEntity);
                }
            }
            if (data.buffId2 != 0)
            {
                BuffBase.Create(data.buffId2, battleUnionRoleEntity);
            }
            if (step == this.maxHeroStep)
            {
                BuffBase.Create(BuffDefine.HeroMaxStepQualityBuff[heroConfig.quality], battleUnionRoleEntity);
            }
            if (drawSource == HeroSource.RandomMerge)
            {
                this.dicGroupIndexMergeHeroList[groupIndex].Add(heroId);
            }
            if (drawSource == HeroSource.Draw && !this.battleLevelProxy.dicGroupIndexUnlockGrid[groupIndex].ContainsKey(grid))
            {
                this.battleChessProxy.HasNatureByUnionId(unionId, HeroEnum.Nature.ExchangePosToOpenGrid);
            }
            // 放置光环
            if (drawSource == HeroSource.Draw)
            {
                // Same one-shot bonus handling as in PlaceRole, spending the other side's own
                // old-treasure and extra-buff counters.
                if (sucessByProb)
                {
                    freeExtraTresOldData["num"] = ConfigUtils.GetParamInt(freeExtraTresOldData, "num", 0) - 1;
                    foreach (var buffId in ConfigUtils.GetParamIntList(freeExtraTresOldData, "buffIds"))
                    {
                        BuffBase.Create(buffId, battleUnionRoleEntity);
                    }
                    if (ConfigUtils.GetParamInt(freeExtraTresOldData, "num", 0) <= 0)
                    {
                        this.battleHeroEchoAttributeCtrl.ClearFreePlaceHeroExtraOldTresData(groupIndex);
                    }
                }
                else
                {
                    var freeExtraBuffData = this.battleHeroEchoAttributeCtrl.GetFreePlaceHeroExtraBuffIdData(groupIndex);
                    if (freeExtraBuffData != null)
                    {
                        freeExtraBuffData["num"] = ConfigUtils.GetParamInt(freeExtraBuffData, "num", 0) - 1;
                        if (ConfigUtils.GetParamInt(freeExtraBuffData, "num", 0) <= 0)
                        {
                            foreach (var buffId in ConfigUtils.GetParamIntList(freeExtraBuffData, "buffIds"))
                            {
                                BuffBase.Create(buffId, battleUnionRoleEntity);
                            }
                            this.battleHeroEchoAttributeCtrl.ClearFreePlaceHeroExtraBuffIdData(groupIndex);
                        }
                    }
                }
            }

            this.battleEventCtrl.OnCreateUnit(entityData.id, entityData.baseId, groupIndex, EntityType.hero, grid);
            this.battleEventCtrl.OnPlaceHero(entityData.id, entityData.baseId, grid, groupIndex, drawSource, oldHeroId);
            this.battleEventCtrl.OnChangeHeroStep(unionId, groupIndex, 0, step, true, drawSource);
            if (drawSource == HeroSource.Draw)
            {
                this.dicGroupIndexDrawPlaceHeroNum[groupIndex] = this.dicGroupIndexDrawPlaceHeroNum[groupIndex] + 1;
                MultiPlayerOp.Instance.OnPlaceHeroFinish(groupIndex);
                this.battleReportCtrl.AddBuyHeroCount(groupIndex, entityData.baseId);
            }
            // At maxHeroStep this side always queues a SingleRogue action 8 frames ahead;
            // SingleRogue then hands it to the AI because the side is not IsMe.
            if (drawSource == HeroSource.RandomMerge || drawSource == HeroSource.Produce)
            {
                this.dicGroupIndexMergeHeroList[groupIndex].Add(heroId);
                if (step == this.maxHeroStep)
                {
                    SingleRogueFrameAction act = BattleFrameActionData.GetSingleRogue(groupIndex, entityData.baseId);
                    AddLocalFrameAction(BattleDefine.logicFrame + 8, act);
                }
            }
            battleResultProxy.SaveHeroStarDataOnPlaceHero(groupIndex);
            PrintUtils.LogFormat("pk放置格子[{0}]", grid);
        }

        /// <summary>
        /// Removes a placed hero for sale or recall after four checks, each of which only logs and
        /// returns: attr exists, entity exists, entity not dead, hero still valid in the chess
        /// proxy. isRightRow is passed to Disappear, and the recall effect is skipped when
        /// notShowEffect is set.
        /// </summary>
        public void RecallHero(BattleBaseFrameAction _data)
        {
            RecallHeroFrameAction data = _data as RecallHeroFrameAction;
            PrintUtils.LogColorFormat("出售/撤回英雄 heroId[{0}] grid[{1}] groupIndex[{2}] isSell[{3}] showEffect[{4}]", data.heroId, data.grid, data.groupIndex, data.isSell, data.notShowEffect);
            int heroId = data.heroId;
            int groupIndex = data.groupIndex;
            int grid = data.grid;
            bool isSell = data.isSell;
            bool notShowEffect = data.notShowEffect;
            bool isRightRow = data.isRightRow;
            BattleHeroAttr roleAttr = this.battleChessProxy.GetHeroAttr(heroId);
            if (roleAttr == null)
            {
                PrintUtils.LogErrorFormat("出售/撤回英雄时无法找到roleAttr.heroId[{0}] grid[{1}] groupIndex[{2}]", heroId, data.grid, data.groupIndex);
                return;
            }
            BattleHeroEntity heroEntity = (BattleHeroEntity)this.battleEntityProxy.GetEntity(heroId);
            if (heroEntity == null)
            {
                PrintUtils.LogErrorFormat("出售/撤回英雄时无法找到Entity.heroId[{0}] grid[{1}] groupIndex[{2}]", heroId, data.grid, data.groupIndex);
                return;
            }
            if (heroEntity.IsState(EntityState.die))
            {
                PrintUtils.LogColorFormat("出售/撤回英雄时，Entity已是死亡状态.heroId[{0}] grid[{1}] groupIndex[{2}]", heroId, data.grid, data.groupIndex);
                return;
            }
            if (!this.battleChessProxy.IsVaildHero(heroId))
            {
                PrintUtils.LogColorFormat("出售/撤回英雄时，英雄已经是移除状态.heroId[{0}] grid[{1}] groupIndex[{2}]", heroId, data.grid, data.groupIndex);
                return;
            }
            heroEntity.Disappear(isRightRow);
            if (!notShowEffect)
            {
                MapEffect.Instance.ShowHeroRecallEffect(groupIndex, data.grid);
            }
            // The recall-finished UI event is raised only for sales by the local side.
            if (isSell && this.battlePvpProxy.IsMe(groupIndex))
            {
                NotifyEvent("OnRecallHeroFinish", heroId);
            }
            // Reports the step dropping from the entity's current step to 0, with source Unknow.
            this.battleEventCtrl.OnChangeHeroStep(heroId, groupIndex, heroEntity.entityData.step, 0, false, HeroSource.Unknow);
            PrintUtils.Log("撤回操作");
        }

        /// <summary>
        /// Creates the event with the side's groupIndex as its only parameter.
        /// </summary>
        private void CreateEvent(BattleBaseFrameAction _data)
        {
            CreateEventFrameAction data = _data as CreateEventFrameAction;
            Dictionary<string, object> param = new Dictionary<string, object>() {
            {
                "groupIndex" , data.groupIndex
            }
        };
            EventBase.Create(data.eventId, param);
        }

        /// <summary>
        /// Uses a rampart strategy skill. The first RampartSkillInfo with the defenseId decides:
        /// with charges left and no cooldown it spends one charge, restarts the cooldown and takes
        /// its event list; otherwise fullMeet turns false and nothing fires. Example:
        /// needCoolingTime 100 with changeCoolingTime 20 restarts the cooldown at 80. With no
        /// matching entry eventList stays null, so nothing fires either.
        /// </summary>
        private void UseStrategy(BattleBaseFrameAction _data)
        {
            UseStrategyFrameAction data = _data as UseStrategyFrameAction;
            bool fullMeet = true;
            int groupIndex = data.groupIndex;
            int defenseId = data.defenseId;
            int triggerEnergy = 0;
            List<int[]> eventList = null;
            foreach (RampartSkillInfo info in this.battlePvpProxy.dicGroupIndexRampartSkillDatas[groupIndex])
            {
                if (info.defenseId == defenseId)
                {
                    if ((info.num > 0) && (info.coolingTime <= 0))
                    {
                        info.num--;
                        info.coolingTime = info.needCoolingTime - info.changeCoolingTime;
                        triggerEnergy = DefenseData.data_get_defense_base[defenseId].weapon_skin_trigger_energy;
                        eventList = info.eventList;
                        // Only the local side refreshes the rampart skill UI; both sides stop
                        // scanning after the first match.
                        if (!this.battlePvpProxy.IsMe(groupIndex))
                        {
                            break;
                        }
                        NotifyEvent("UpdateRampartSkillItems");
                        break;
                    }
                    fullMeet = false;
                    break;
                }
            }
            if (fullMeet && (eventList != null))
            {
                // Each event list entry is an int array whose index 1 is the event id; every event
                // gets the side and the defenseId.
                foreach (int[] eventItem in eventList)
                {
                    int eventId = eventItem[1];
                    Dictionary<string, object> param = new Dictionary<string, object>() {
                    {
                        "groupIndex" , data.groupIndex
                    },
                    {
                        "defenseId" , defenseId
                    }
                };
                    EventBase.Create(eventId, param);
                }
                PrintUtils.LogColorFormat("defenseId {0} triggerEnergy {1}", defenseId, triggerEnergy);
                this.battleEventCtrl.OnRampartStrategyRel(defenseId, groupIndex, triggerEnergy);
                this.battleReportCtrl.ReportUseDefenseSkill(groupIndex, defenseId);
                FlyRampartSkillData eventData = new FlyRampartSkillData {
                    groupIndex = groupIndex,
                    defenseId = defenseId
                };
                
                this.battleFacade.NotifyEvent("ShowFlyRampartSkillItem", eventData);
            }
            // The AI reset is attempted even when the strategy could not be used.
            this.battleAiCtrl.TryResetAIStatus(groupIndex);
        }

        public void UsePvpBox(BattleBaseFrameAction _data)
        {
            UseBoxFrameAction data = _data as UseBoxFrameAction;
            PrintUtils.LogTable("使用宝箱", data);
        }

        public void ChangeSprint(BattleBaseFrameAction _data)
        {
            SprintClickedFrameAction data = _data as SprintClickedFrameAction;
            PrintUtils.LogTable("修改冲刺状态", data);
            bool isSprint = data.isSprint;
            int groupIndex = data.groupIndex;
        }

        /// <summary>
        /// Shows an emote for whichever side sent it; no battle state changes.
        /// </summary>
        public void UsePvpFace(BattleBaseFrameAction _data)
        {
            UsePvpFaceFrameAction data = _data as UsePvpFaceFrameAction;
            PrintUtils.LogTable("使用表情", data);
            int faceId = data.faceId;
            int groupIndex = data.groupIndex;
            NotifyEvent("ShowFace", groupIndex, faceId);
        }

        /// <summary>
        /// Only the opposing side's box pickups raise a UI event; the local side's own are only
        /// logged.
        /// </summary>
        public void ObtainPvpBox(BattleBaseFrameAction _data)
        {
            ObatinPvpBoxFrameAction data = _data as ObatinPvpBoxFrameAction;
            PrintUtils.LogTable("获得宝箱", data);
            if (data.groupIndex != Facade.GetProxy<BattlePvpProxy>().groupIndex)
            {
                NotifyEvent("OnOppositeObtainBox", data.itemId);
            }
        }

        /// <summary>
        /// Sets the skill level on both the chess attr's skillLevs map and the entity; if either is
        /// missing, neither is changed.
        /// </summary>
        public void UpgradeSkillLevel(BattleBaseFrameAction _data)
        {
            UpgradeSkillLevelFrameAction data = _data as UpgradeSkillLevelFrameAction;
            PrintUtils.LogTable("英雄技能升级", data);
            int heroId = data.heroId;
            int groupIndex = data.groupIndex;
            int skillId = data.skillId;
            int skillLevel = data.skillLevel;
            BattleHeroAttr roleAttr = this.battleChessProxy.GetHeroAttr(heroId);
            BattleHeroEntity heroEntity = (BattleHeroEntity)this.battleEntityProxy.GetEntity(heroId);
            if ((roleAttr != null) && (heroEntity != null))
            {
                roleAttr.skillLevs[skillId] = skillLevel;
                heroEntity.UpgradeSkillLevel(skillId, skillLevel);
            }
            else
            {
                PrintUtils.LogErrorFormat("升级英雄[{0}][{1}]的技能[{2}]到[{3}]级时找不到attr或entity", heroId, groupIndex, skillId, skillLevel);
            }
        }

        /// <summary>
        /// Raises a hero to step. The chess proxy's validity check comes first, so a hero already
        /// removed is skipped even if its attr and entity still exist. The previous step is kept in
        /// entityData.lastStep and passed to OnChangeHeroStep with the action's isPlace flag.
        /// </summary>
        public void UpgradeHero(BattleBaseFrameAction _data)
        {
            UpgradeHeroFrameAction args = _data as UpgradeHeroFrameAction;
            PrintUtils.LogTable("英雄升级", args);
            int heroUnionId = args.heroId;
            int groupIndex = args.groupIndex;
            int step = args.step;
            bool isPlace = args.isPlace;
            BattleHeroAttr heroAttr = this.battleChessProxy.GetHeroAttr(heroUnionId);
            BattleHeroEntity heroEntity = (BattleHeroEntity)this.battleEntityProxy.GetEntity(heroUnionId);
            if (!this.battleChessProxy.IsVaildHero(heroUnionId))
            {
                PrintUtils.LogColorFormat("UpgradeHero时，英雄已经是移除状态.heroId[{0}] step[{1}] groupIndex[{2}]", heroUnionId, step, groupIndex);
            }
            else if ((heroAttr != null) && (heroEntity != null))
            {
                int lastStep = heroAttr.step;
                heroAttr.step = step;
                HeroEntityData entityData = (HeroEntityData)heroEntity.entityData;
                entityData.step = step;
                entityData.lastStep = lastStep;
                // SetHeroAttr runs with true after the new step is written into both the attr and
                // entityData; star visuals, fixed skill levels and the T-pose transform are
                // updated after it.
                this.battleProxy.SetHeroAttr(heroAttr.baseData.id, heroEntity.GetEntityData(), true);
                heroEntity.UpdateStar(step);
                heroEntity.UpgradeFixedSkillLevel(step);
                heroEntity.UpdateTposeTransform();               
                this.battleEventCtrl.OnChangeHeroStep(heroUnionId, groupIndex, lastStep, step, isPlace, HeroSource.Unknow);
            }
            else
            {
                PrintUtils.LogErrorFormat("英雄[{0}]升级到[{1}]时不存在attr[{2}]或Entity", heroUnionId, step, heroAttr);
            }
        }

        /// <summary>
        /// Lowers a hero's star. If the hero is already invalid, the log reads heroAttr.step, or 0
        /// when the attr no longer exists.
        /// </summary>
        public void FallStepHero(BattleBaseFrameAction _data)
        {
            FallStepHeroFrameAction args = _data as FallStepHeroFrameAction;
            PrintUtils.LogTable("英雄降星", args);
            int heroUnionId = args.heroId;
            int groupIndex = args.groupIndex;
            int step = args.step;
            BattleHeroAttr heroAttr = this.battleChessProxy.GetHeroAttr(heroUnionId);
            BattleHeroEntity heroEntity = (BattleHeroEntity)this.battleEntityProxy.GetEntity(heroUnionId);
            if (!this.battleChessProxy.IsVaildHero(heroUnionId))
            {
                PrintUtils.LogColorFormat("FallStepHero时，英雄已经是移除状态.heroId[{0}] step[{1}] groupIndex[{2}]", heroUnionId, heroAttr != null ? heroAttr.step : 0, groupIndex);
            }
            else
            {
                int logStep = 0;
                // Same sequence as UpgradeHero, except that entityData.lastStep and the T-pose
                // transform are left alone and OnChangeHeroStep always gets isPlace false.
                if ((heroAttr != null) && (heroEntity != null))
                {
                    int lastStep = heroAttr.step;
                    heroAttr.step = step;
                    ((HeroEntityData)heroEntity.entityData).step = step;
                    this.battleProxy.SetHeroAttr(heroAttr.baseData.id, heroEntity.GetEntityData(), true);
                    heroEntity.UpdateStar(step);
                    heroEntity.UpgradeFixedSkillLevel(step);
                    this.battleEventCtrl.OnChangeHeroStep(heroUnionId, groupIndex, lastStep, step, false, HeroSource.Unknow);
                }
                else
                {
                    PrintUtils.LogErrorFormat("英雄[{0}]降级到[{1}]时不存在attr[{2}]或Entity", heroUnionId, logStep, heroAttr);
                }
            }
        }

        public void RemoveHeroSkillIntegrate(BattleBaseFrameAction _data)
        {
            RemoveHeroSkillFrameAction args = _data as RemoveHeroSkillFrameAction;
            PrintUtils.LogTable("移除英雄的技能", args);
            int groupIndex = args.groupIndex;
            int skillId = args.skillId;
            int heroUnionId = args.heroId;
            if (this.battleChessProxy.GetHeroAttr(heroUnionId) != null)
            {
                if (this.battleEntityProxy.GetEntity(heroUnionId) == null)
                {
                    PrintUtils.LogErrorFormat("移除英雄[{0}],groupIndex[{1}]技能时不存在英雄Entity，技能id[{2}]", heroUnionId, groupIndex, skillId);
                }
            }
            else
            {
                PrintUtils.LogErrorFormat("移除英雄[{0}],groupIndex[{1}]技能时不存在英雄roleAttr，技能id[{2}]", heroUnionId, groupIndex, skillId);
            }
        }

        public void AppendHeroSkillIntegrate(BattleBaseFrameAction _data)
        {
            AddSkillIntegrateFrameAction args = _data as AddSkillIntegrateFrameAction;
            PrintUtils.LogTable("增加英雄的技能", args);
            int heroUnionId = args.heroId;
            int groupIndex = args.groupIndex;
            int skillId = args.skillId;
            int skillLev = args.skillLev;
            if (this.battleChessProxy.GetHeroAttr(heroUnionId) != null)
            {
                if (this.battleEntityProxy.GetEntity(heroUnionId) == null)
                {
                    PrintUtils.LogErrorFormat("增加英雄[{0}],groupIndex[{1}]技能时不存在英雄Entity，技能id[{2}]", heroUnionId, groupIndex, skillId);
                }
            }
            else
            {
                PrintUtils.LogErrorFormat("增加英雄[{0}],groupIndex[{1}]技能时不存在英雄roleAttr，技能id[{2}]", heroUnionId, groupIndex, skillId);
            }
        }

        /// <summary>
        /// Resolves a drag from lastGrid onto selectGrid into one outcome: merge, clone,
        /// destroy-self by either hero, or a plain exchange. The dragged hero must still be valid
        /// and have an entity; when exchange is not allowed the target must also be valid and
        /// present, while with exchange allowed an empty target grid is accepted.
        /// </summary>
        public void PlaceHeroMoved(BattleBaseFrameAction _data)
        {
            PlaceHeroMovedFrameAction args = _data as PlaceHeroMovedFrameAction;
            int lastGrid = args.lastGrid;
            int selectGrid = args.selectGrid;
            int lastGridHeroUnionId = args.heroId;
            int selectGridUnionHeroId = args.selectGridHeroId;
            int lastGridStep = args.lastGridStep;
            int selectGridStep = args.selectGridStep;
            int groupIndex = args.groupIndex;
            bool allowExchange = args.allowExchange;
            PrintUtils.LogColorFormat("AfterPlaceHeroMoved(lastGrid[{0}],selectGrid[{1}],lastGridHeroUnionId[{2}],selectGridUnionHeroId[{3}],lastGridStep[{4}],selectGridStep[{5}],groupIndex[{6}],allowExchange[{7}])", 
                lastGrid, selectGrid, lastGridHeroUnionId, selectGridUnionHeroId, lastGridStep, selectGridStep, groupIndex, allowExchange);
            if (!this.battleChessProxy.IsVaildHero(lastGridHeroUnionId))
            {
                PrintUtils.LogColorFormat("groupIndex[{0}]在拖动操作执行前因为其他原因导致了被拖动的英雄实体被干没了,拖动操作取消", groupIndex);
            }
            else
            {
                BattleBaseEntity lastGridEntity = this.battleEntityProxy.GetEntity(lastGridHeroUnionId);
                if (lastGridEntity == null)
                {
                    PrintUtils.LogColorFormat("groupIndex[{0}]在拖动操作执行前因为其他原因导致了被拖动的英雄实体被干掉,拖动操作取消", groupIndex);
                }
                else
                {
                    if (!allowExchange && !this.battleChessProxy.IsVaildHero(selectGridUnionHeroId))
                    {
                        PrintUtils.LogColorFormat("groupIndex[{0}]在拖动操作执行前因为其他原因导致了目标的英雄实体被干掉,拖动操作取消", groupIndex);
                    }
                    else
                    {
                        BattleBaseEntity selectGridEntity = this.battleEntityProxy.GetEntity(selectGridUnionHeroId);
                        if ((!allowExchange && (selectGridEntity == null)))
                        {
                            PrintUtils.LogColorFormat("groupIndex[{0}]在拖动操作执行前因为其他原因导致了目标的英雄实体被干掉,拖动操作取消", groupIndex);
                        }
                        else
                        {
                            var lastGridHero = this.battleChessProxy.GetHeroAttr(lastGridHeroUnionId);
                            var selectGridHero = this.battleChessProxy.GetHeroAttr(selectGridUnionHeroId);
                            bool merge = false;
                            bool cloneTarget = false;
                            bool destroySelf = false;
                            Nature nature = Nature.None;
                            bool isOppositeMove = false;
                            // Classification needs both a target attr and entity; with an empty
                            // target only the exchange branch can apply.
                            if (selectGridHero != null && selectGridEntity != null)
                            {
                                bool sameStep = lastGridHero.step == selectGridHero.step;
                                bool sameHero = lastGridHero.baseData.base_id == selectGridHero.baseData.base_id;
                                // With isSameStepMerge off, steps need not match and the pair is
                                // mergeable while the sum of steps stays below maxHeroStep; with
                                // it on, each step must be below maxHeroStep. Example with
                                // maxHeroStep 4: steps 1 and 2 pass the sum rule (3 < 4) but steps
                                // 2 and 2 fail it, while both pairs pass the per-hero rule.
                                if (!BattleDefine.isSameStepMerge)
                                {
                                    sameStep = true;
                                }
                                bool validMerge = false;
                                if (!BattleDefine.isSameStepMerge)
                                {
                                    validMerge = (lastGridHero.step + selectGridHero.step) < this.maxHeroStep;
                                }
                                else
                                {
                                    validMerge = (lastGridHero.step < this.maxHeroStep && selectGridHero.step < this.maxHeroStep);
                                }
                                // Merge needs the same baseId, with baseId 30022 excluded,
                                // matching steps under the current rule and a valid merge.
                                if (sameHero && lastGridHero.baseData.base_id != 30022 && sameStep && validMerge)
                                {
                                    merge = true;
                                }
                                // Clone needs different heroes, so it never coincides with merge.
                                if (this.battleChessProxy.HasNature(lastGridHero, Nature.CloneTarget) && !sameHero && sameStep)
                                {
                                    cloneTarget = true;
                                }
                                // Destroy-self checks run only when neither merge nor clone
                                // applies. Each later match overwrites nature, so with several
                                // natures the last listed one wins, and isOppositeMove, once set
                                // by a phantom-elf target, stays set. The target's
                                // DestroySelfSameHeroIgnoreStar is considered only when nothing on
                                // the dragged side matched, and it makes the move opposite.
                                if (!merge && !cloneTarget)
                                {
                                    if (this.battleChessProxy.HasNature(lastGridHero, Nature.DestroySelf) && sameStep && validMerge)
                                    {
                                        destroySelf = true;
                                        nature = Nature.DestroySelf;
                                    }
                                    if (((BattleHeroEntity)lastGridEntity).IsPhantomElf() && !destroySelf && sameStep && validMerge)
                                    {
                                        destroySelf = true;
                                        nature = Nature.DestroySelf;
                                    }
                                    if (((BattleHeroEntity)selectGridEntity).IsPhantomElf() && !destroySelf && sameStep && validMerge)
                                    {
                                        destroySelf = true;
                                        nature = Nature.DestroySelf;
                                        isOppositeMove = true;
                                    }
                                    if (this.battleChessProxy.HasNature(lastGridHero, Nature.DestroySelfIgnoreMaxStar) && sameStep)
                                    {
                                        destroySelf = true;
                                        nature = Nature.DestroySelfIgnoreMaxStar;
                                    }
                                    if (this.battleChessProxy.HasNature(lastGridHero, Nature.DestroySelfIgnoreStar))
                                    {
                                        destroySelf = true;
                                        nature = Nature.DestroySelfIgnoreStar;
                                    }
                                    if (sameHero && this.battleChessProxy.HasNature(lastGridHero, Nature.DestroySelfSameHeroIgnoreStar))
                                    {
                                        destroySelf = true;
                                        nature = Nature.DestroySelfSameHeroIgnoreStar;
                                    }
                                    if (!destroySelf)
                                    {
                                        if (sameHero && this.battleChessProxy.HasNature(selectGridHero, Nature.DestroySelfSameHeroIgnoreStar))
                                        {
                                            destroySelf = true;
                                            nature = Nature.DestroySelfSameHeroIgnoreStar;
                                            isOppositeMove = true;
                                        }
                                    }
                                }
                            }
                            // Outcome priority is merge, clone, destroy-self by the dragged hero,
                            // destroy-self by the target, then exchange. With none of these and
                            // exchange disallowed, nothing on the board changes.
                            if (merge)
                            {
                                this.MergeUpStar(lastGrid, selectGrid, lastGridHeroUnionId, selectGridUnionHeroId, groupIndex);
                            }
                            else if (cloneTarget)
                            {
                                this.CloneTargetBuff(lastGrid, selectGrid, lastGridHeroUnionId, selectGridUnionHeroId, groupIndex);
                            }
                            else if (destroySelf && !isOppositeMove)
                            {
                                this.DestroySelf(lastGrid, selectGrid, lastGridHeroUnionId, selectGridUnionHeroId, groupIndex, nature);
                            }
                            else if (destroySelf && isOppositeMove)
                            {
                                this.OppositeMoveDestroySelf(lastGrid, selectGrid, lastGridHeroUnionId, selectGridUnionHeroId, groupIndex, nature, false);
                            }
                            else if (allowExchange)
                            {
                                this.ExchangeGrid(lastGrid, selectGrid, lastGridHeroUnionId, selectGridUnionHeroId, groupIndex);
                                // The ExchangePosToOpenGrid nature only produces a log line here.
                                if (this.battleChessProxy.HasNature(lastGridHero, HeroEnum.Nature.ExchangePosToOpenGrid))
                                {
                                    PrintUtils.LogFormat("概率开格子[{0}]", selectGrid);
                                }
                            }
                            // Merge and destroy-self can only be set when selectGridEntity exists,
                            // so the merge event can read both entities' baseId and career.
                            if (merge || destroySelf)
                            {
                                int fromBaseId = lastGridEntity.entityData.baseId;
                                int toBaseId = selectGridEntity.entityData.baseId;
                                int fromSubType = ((HeroInfo)lastGridEntity.GetConfig()).career;
                                int toSubType = ((HeroInfo)selectGridEntity.GetConfig()).career;
                                this.battleEventCtrl.OnHeroMerge(fromBaseId, toBaseId, fromSubType, toSubType, groupIndex, selectGridEntity.entityData.id);
                            }
                            this.battleAiCtrl.TryResetAIStatus(groupIndex);
                            PrintUtils.LogColor("拖放英雄位置结束");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a hidden (inactive) hero entity at the initial hero level for a side, marked
        /// isVirtualHero. It is positioned and rotated like a placed hero and gets skills, special
        /// attributes and star buffs, but it is not bound to a grid in the chess or level proxy and
        /// gets no AI; curGrid is set directly. The caller receives the entity, and OnPlaceHero
        /// reports it with source Virtual.
        /// </summary>
        public BattleHeroEntity CreateVirtualHero(BattleHeroAttr heroAttr, int groupIndex, int grid, bool needDelta)
        {
            HeroInfo heroConfig = this.battleConfigProxy.Get_HeroData_data_get_base(heroAttr.baseData.base_id);
            if (DebugUtils.IS_DEBUG)
            {
                PrintUtils.LogColorFormat("CreateVirtualHero baseId[{0}] groupIndex[{1}] grid[{2}])", heroAttr.baseData.base_id, groupIndex, grid);
            }
            EnterDir enterDir = (groupIndex == 1) ? EnterDir.down : EnterDir.up;
            TinyPos gridPos = this.battleLevelProxy.GetGridPos(grid);
            int x = gridPos.x;
            int z = gridPos.z;
            GridAttrElement gridAttr = this.battleLevelProxy.GetGridAttr(grid, groupIndex);
            bool isFly = false;
            if (gridAttr.placeType == PlaceType.highland)
            {
                isFly = true;
            }
            // Each virtual hero still gets its own union attr and id from CreateHeroAttr, and the
            // entity is registered in the entity proxy under that id at the end.
            BattleHeroAttr battleUnionRoleAttr = this.battleChessProxy.CreateHeroAttr(heroAttr, groupIndex);
            int unionId = battleUnionRoleAttr.unionId;
            int step = this.battlePvpProxy.initHeroLev;
            HeroEntityData entityData = new HeroEntityData();
            entityData.id = unionId;
            entityData.baseId = heroAttr.baseData.base_id;
            entityData.group = EntityGroup.friend;
            entityData.entityType = EntityType.hero;
            entityData.subType = EntitySubType.place_hero;
            entityData.isFly = isFly;
            // Unlike the placement paths, entityData.config and angerTime are set here, and
            // SortSkills runs right after InitSkills.
            entityData.config = heroConfig;
            entityData.attr = EntityData.CreateEntityAttr();
            entityData.specialAttr = new List<ScSpecAttr>();
            entityData.angerTime = 0;
            entityData.lev = heroAttr.baseData.lev;
            entityData.rotateSpeed = new int?(600);
            entityData.genFrame = BattleDefine.logicFrame;
            entityData.placeType = gridAttr.placeType;
            entityData.groupIndex = groupIndex;
            entityData.step = step;
            entityData.isVirtualHero = true;         
            battleUnionRoleAttr.step = 1;
            this.battleProxy.SetHeroAttr(heroAttr.baseData.id, entityData, false);
            BattleHeroEntity battleUnionRoleEntity = new BattleHeroEntity(entityData);
            battleUnionRoleEntity.Create();
            battleUnionRoleEntity.SetActive(false);
            battleUnionRoleEntity.SetMovable(false);
            battleUnionRoleEntity.UpdateStar(step);
            int offsetY = BattleDefine.offsetY;
            // needDelta pushes the entity 3000 units further from x = 0 on its own side; an x of
            // exactly 0 goes to -3000.
            if (needDelta)
            {
                if (x > 0)
                {
                    x += 3000;
                }
                else
                {
                    x -= 3000;
                }
            }
            battleUnionRoleEntity.InitPos(x, offsetY, z);
            battleUnionRoleEntity.curGrid = grid;
            int lookOffsetX = 0;
            int lookOffsetZ = 0;
            if (enterDir == EnterDir.up)
            {
                lookOffsetZ = 1000;
            }
            else if (enterDir == EnterDir.down)
            {
                lookOffsetZ = -1000;
            }
            else if (enterDir == EnterDir.left)
            {
                lookOffsetX = -1000;
            }
            else if (enterDir == EnterDir.right)
            {
                lookOffsetX = 0x3e8;
            }
            VInt3 lookDir = VInt3.Pop(x + lookOffsetX, 0, z + lookOffsetZ);
            battleUnionRoleEntity.RotateToPos(lookDir, false, 0f);
            battleUnionRoleEntity.InitSkills(heroAttr.baseData.skills, step);
            battleUnionRoleEntity.SortSkills();
            List<ScSpecAttr> temp = new List<ScSpecAttr>();
            foreach (ScSpecAttr attr in entityData.specialAttr)
            {
                temp.Add(attr);
            }
            foreach (ScSpecAttr attr in temp)
            {
                this.ExecuteHeroSpecialAttrByPlace(battleUnionRoleEntity, attr, false);
            }
            int[] items = (heroConfig.star_buff.Length >= step) ? heroConfig.star_buff[step - 1] : null;
            if (items != null)
            {
                foreach (int starBuffId in items)
                {
                    BuffBase.Create(starBuffId, battleUnionRoleEntity, null, false);
                }
            }
            this.battleEntityProxy.AddEntity(entityData.id, battleUnionRoleEntity);
            this.battleEventCtrl.OnPlaceHero(entityData.id, entityData.baseId, grid, groupIndex, HeroSource.Virtual, 0);
            return battleUnionRoleEntity;
        }

        /// <summary>
        /// Creates an inactive career strategy entity for the side, with its id generated from
        /// 50001 and the groupIndex.
        /// </summary>
        public BattleCareerStrategyEntity CreateCareerStrategy(int groupIndex, HeroEnum.Career career)
        {
            int id = this.battleUnionIdGenerateCtrl.Generate(50001, groupIndex);
            BattleCareerStrategyEntity strategyEntity = new BattleCareerStrategyEntity(new CareerStrategyEntityData {
                id = id,
                baseId = 0,
                attr = EntityData.CreateEntityAttr(),
                specialAttr = new List<ScSpecAttr>(),
                genFrame = BattleDefine.logicFrame,
                groupIndex = groupIndex,
                career = career
            });
            strategyEntity.Create();
            strategyEntity.SetActive(false);
            return strategyEntity;
        }

        /// <summary>
        /// Merges the dragged hero into the target. The dragged hero disappears first; if the
        /// target is no longer valid the merge ends with only that removal. Otherwise merge extras
        /// are applied and the target's next step is produced either through a merge skill, for
        /// heroes with TriggerSkillBefore, or by replacing the target with a random hero through
        /// ChangeRandomHero.
        /// </summary>
        public void MergeUpStar(int lastGrid, int selectGrid, int lastGridHeroUnionId, int selectGridUnionHeroId, int groupIndex)
        {
            PrintUtils.LogColorFormat("合并升星(lastGrid[{0}],selectGrid[{1}],lastGridHeroUnionId[{2}], selectGridUnionHeroId[{3}], groupIndex[{4}])", new object[] { lastGrid, selectGrid, lastGridHeroUnionId, selectGridUnionHeroId, groupIndex });
            BattleHeroEntity lastGridEntity = (BattleHeroEntity)this.battleEntityProxy.GetEntity(lastGridHeroUnionId);
            if (lastGridEntity != null)
            {
                lastGridEntity.BreakAllSkill(false);
            }
            lastGridEntity.Disappear(false);
            BattleHeroAttr selectGridHero = this.battleChessProxy.GetHeroAttr(selectGridUnionHeroId);
            BattleHeroAttr lastGridHero = this.battleChessProxy.GetHeroAttr(lastGridHeroUnionId);
            if (!this.battleChessProxy.IsVaildHero(selectGridUnionHeroId))
            {
                return;
            }
            this.CheckMergeExtraOperate(selectGridUnionHeroId, lastGridHeroUnionId);
            // The new step is always the target's step plus one, whatever the dragged hero's step;
            // with isSameStepMerge off, a step-1 hero dropped onto a step-2 hero yields step 3.
            int step = selectGridHero.step + 1;
            // TriggerSkillBefore path: the AI registered under id 0x3ed is marked for removal, the
            // entity enters merge_skill state, merge skills are readied at the new step, and a
            // HighlandUnitMergeAi with destroySelf plays the skill while a new random hero is
            // placed on the grid in the same call. Base id 40003 uses skill 40307 and an 8000 tip
            // time instead of 3000.
            if (this.battleChessProxy.HasNature(selectGridHero, Nature.TriggerSkillBefore))
            {
                BattleHeroEntity heroEntity = (BattleHeroEntity)this.battleEntityProxy.GetEntity(selectGridUnionHeroId);
                AIBase heroAi = heroEntity.GetAI(0x3ed);
                if (heroAi != null)
                {
                    heroAi.SetRemove(true);
                }
                heroEntity.SetState(EntityState.merge_skill, null);
                int mergeSkillId = this.TriggerSkill(selectGridUnionHeroId, selectGridHero, step);
                int itemTipTime = 3000;
                if(heroEntity.entityData.baseId == 40003)
                {
                    mergeSkillId = 40307;
                    itemTipTime = 8000;
                }
                AiCreateParam param = new AiCreateParam();
                param.mergeSkillId = mergeSkillId;
                param.grid = selectGrid;
                param.unionId = selectGridUnionHeroId;
                param.lastUnionId = lastGridHeroUnionId;
                param.step = step;
                param.groupIndex = groupIndex;
                param.func = new AICreateFuncParam
                {
                    destroySelf = true,
                    tipTime = itemTipTime
                };
                heroEntity.HideOnMerge();
                AIBase.Create(AIDefine.NameToId.HighlandUnitMergeAi, heroEntity, param, null);
                this.SimpleChangeRandomHero(HeroSource.RandomMerge, selectGrid, step, groupIndex, true, heroEntity.GetEntityData().baseId);
            }
            else
            {
                this.ChangeRandomHero(HeroSource.RandomMerge, selectGrid, selectGridUnionHeroId, step, groupIndex, true);
            }
            // Merge bookkeeping: the guide trigger, the merge count and timestamp for the local
            // side, and the arena AI's merge callback for the other side when that AI is open.
            if (Facade.GetCtrl<PlayerBaseGuideCtrl>().IsInGuiding())
            {
                Facade.GetCtrl<PlayerGuideEventCtrl>().Trigger("BattleEndGuideMergeGrid", lastGrid, selectGrid);
            }
            if (this.battlePvpProxy.IsMe(groupIndex))
            {
                this.battleReportCtrl.AddMergeCount(step);
                lastMergeHeroTime = Utils.GetTimeInMillisecond();
            }
            else
            {
                if (battleAiCtrl.GetIsOpenArenaAi())
                {
                    battleAiCtrl.OnTargetMergeSuccess(step, selectGrid);
                }
            }
        }

        /// <summary>
        /// Merge driven by an effect instead of a drag: no dragged entity is removed, the merge
        /// skill is readied at curStep while the new hero gets nextStep, the buff parameters reach
        /// the new placement, and the skill path uses source Produce. Only the local side's merge
        /// count and timestamp are updated.
        /// </summary>
        public void TriggerMergeSkill(int unionId, int groupIndex, int curStep, int nextStep, int lastHeroId, int buffId, int buffSpecialType, int buffSpecialValue)
        {
            BattleHeroAttr selectGridHero = this.battleChessProxy.GetHeroAttr(unionId);
            if (!this.battleChessProxy.IsVaildHero(unionId))
            {
                return;
            }
            BattleHeroEntity heroEntity = (BattleHeroEntity)this.battleEntityProxy.GetEntity(unionId);
            CheckMergeExtraOperate(unionId, lastHeroId);
            if (this.battleChessProxy.HasNature(selectGridHero, Nature.TriggerSkillBefore))
            {
                AIBase heroAi = heroEntity.GetAI(0x3ed);
                if (heroAi != null)
                {
                    heroAi.SetRemove(true);
                }
                heroEntity.SetState(EntityState.merge_skill, null);
                int mergeSkillId = this.TriggerSkill(unionId, selectGridHero, curStep);
                AiCreateParam param = new AiCreateParam();
                param.mergeSkillId = mergeSkillId;
                param.grid = heroEntity.curGrid;
                param.unionId = unionId;
                param.lastUnionId = lastHeroId;
                param.step = curStep;
                param.groupIndex = groupIndex;
                param.func = new AICreateFuncParam
                {
                    destroySelf = true,
                    tipTime = 3000
                };
                heroEntity.HideOnMerge();
                AIBase.Create(AIDefine.NameToId.HighlandUnitMergeAi, heroEntity, param, null);
                this.SimpleChangeRandomHero(HeroSource.Produce, heroEntity.curGrid, nextStep, groupIndex, true, heroEntity.GetEntityData().baseId, buffId, buffSpecialType, buffSpecialValue);
            }
            else
            {
                this.ChangeRandomHero(HeroSource.RandomMerge, heroEntity.curGrid, unionId, nextStep, groupIndex, true, buffId, buffSpecialType, buffSpecialValue);
            }
            if (Facade.GetProxy<BattlePvpProxy>().IsMe(groupIndex))
            {
                this.battleReportCtrl.AddMergeCount(nextStep);
                lastMergeHeroTime = Utils.GetTimeInMillisecond();
            }
        }

        /// <summary>
        /// Runs an effect on a placed hero, skipped when the entity is gone or marked
        /// disable_be_atk_select. With no hit skills the follow-up is queued for the next frame at
        /// once; otherwise the listed skills are readied at the given step and a
        /// HighlandUnitMergeAi carries the same follow-up settings in its func parameter.
        /// </summary>
        public void TriggerHitSkill(int unionId, int grid, int groupIndex, int[] hitSkills, int step, TriggerHitSkillParam param)
        {
            BattleHeroEntity heroEntity = (BattleHeroEntity)this.battleEntityProxy.GetEntity(unionId);
            if (heroEntity == null)
            {
                return;
            }
            if (heroEntity.IsState(EntityState.disable_be_atk_select))
            {
                return;
            }
            // Immediate path priority is change hero, then fall step, then recall; only the first
            // that is set is queued. isIgnoreSelf picks source RoleChange and forwards buffId2,
            // heroId and the ignore flag; otherwise the source is Change.
            if (hitSkills.Length == 0)
            {
                if (param.changeHero)
                {
                    if (param.isIgnoreSelf)
                    {
                        this.AddRandomChangeHero(unionId, step, grid, groupIndex, HeroSource.RoleChange, param.buffId, param.buffSpecialType, param.buffSpecialValue, param.buffId2, param.heroId, param.isIgnoreSelf);
                        return;
                    }
                    this.AddRandomChangeHero(unionId, step, grid, groupIndex, HeroSource.Change, param.buffId, param.buffSpecialType, param.buffSpecialValue);
                    return;
                }
                if (param.fallStep)
                {
                    // The fallen step is step - param.step. Example: step 3 with param.step 1
                    // becomes 2, placed as the entity's own baseId through AddAssignChangeHero.
                    this.AddAssignChangeHero(groupIndex, unionId, heroEntity.GetEntityData().baseId, (step - param.step), param.buffId, 0, 0, 0, false);
                    return;
                }
                if (param.recallHero)
                {
                    this.AddRecallHero(unionId, grid, groupIndex, false, param.notShowEffect, false);
                }
            }
            else
            {
                int mergeSkillId = 0;
                // Any AI under id 0x3ed is marked for removal before the merge AI is created, as
                // in MergeUpStar and DestroySelf.
                AIBase heroAi = heroEntity.GetAI(0x3ed);
                if (heroAi != null)
                {
                    heroAi.SetRemove(true);
                }
                // Each hit skill is recreated when missing or at a level other than step, then
                // enabled; the last one in the array becomes mergeSkillId for the AI.
                foreach (int hitSkillId in hitSkills)
                {
                    GeometryEntitySkill skillById = heroEntity.GetSkillById(hitSkillId);
                    bool needCreate = false;
                    if (skillById == null)
                    {
                        needCreate = true;
                    }
                    if ((skillById != null) && (skillById.GetSkillLevel() != step))
                    {
                        heroEntity.RemoveSkill(hitSkillId);
                        needCreate = true;
                    }
                    if (needCreate)
                    {
                        skillById = new GeometryEntitySkill(hitSkillId, step, heroEntity);
                        heroEntity.AddSkill(skillById);
                        heroEntity.SortSkills();
                    }
                    skillById.SetCanRel(true, 0);
                    mergeSkillId = hitSkillId;
                }
                AiCreateParam aiParam = new AiCreateParam();
                aiParam.mergeSkillId = mergeSkillId;
                aiParam.grid = grid;
                aiParam.unionId = unionId;
                aiParam.step = step;
                aiParam.groupIndex = groupIndex;
                AICreateFuncParam funcParam = new AICreateFuncParam();
                funcParam.changeHero = param.changeHero;
                funcParam.tipTime = param.tipTime;
                funcParam.fallStep = param.fallStep;
                funcParam.step = param.step;
                funcParam.buffId = param.buffId;
                funcParam.buffSpecialType = param.buffSpecialType;
                funcParam.buffSpecialValue = param.buffSpecialValue;
                funcParam.recallHero = param.recallHero;
                funcParam.notShowEffect = param.notShowEffect;
                funcParam.hideTime = param.hideTime;
                funcParam.isIgnoreSelf = param.isIgnoreSelf;
                funcParam.buffId2 = param.buffId2;
                funcParam.heroId = param.heroId;
                aiParam.func = funcParam;
                AIBase.Create(AIDefine.NameToId.HighlandUnitMergeAi, heroEntity, aiParam, null);
            }
        }

        /// <summary>
        /// Removes the target entity and places a random hero at nextStep on its grid, passing the
        /// removed hero's baseId as oldBaseId. Does nothing if the entity no longer exists.
        /// </summary>
        public void ChangeRandomHero(HeroSource drawSource, int selectGrid, int selectGridUnionHeroId, int nextStep, int groupIndex, bool showAttrTips, int buffId = 0, int buffSpecialType = 0, int buffSpecialValue = 0)
        {
            BattleHeroEntity heroEntity = (BattleHeroEntity)this.battleEntityProxy.GetEntity(selectGridUnionHeroId);
            if (heroEntity == null)
            {
                return;
            }
            heroEntity.Disappear(false);
            this.SimpleChangeRandomHero(drawSource, selectGrid, nextStep, groupIndex, showAttrTips, heroEntity.GetEntityData().baseId, buffId, buffSpecialType, buffSpecialValue);
        }

        /// <summary>
        /// Chooses which hero a merge or change produces on grid and places it through
        /// PlaceRoleIntegrate in this same frame. The pick is decided in order: AI suggestion and
        /// guide override, the keep-same spec arg, steering rules that either name a hero or narrow
        /// the pool, weighted extra probabilities, and finally a uniform pick from the pool.
        /// </summary>
        public void SimpleChangeRandomHero(HeroSource drawSource, int grid, int nextStep, int groupIndex, bool showAttrTips, int oldBaseId = 0, int buffId = 0, int buffSpecialType = 0, int buffSpecialValue = 0)
        {
            List<int> mergeHeroList = null;
            // The local side draws from battleProxy.enterRoleList, any other side from
            // battlePvpProxy.pkRoleList.
            if (groupIndex == this.battlePvpProxy.groupIndex)
            {
                mergeHeroList = this.battleProxy.enterRoleList;
            }
            else
            {
                mergeHeroList = this.battlePvpProxy.pkRoleList;
            }
            // OnMergeRandomHero gives the starting candidate; 0 leaves the choice to the later
            // steps.
            int targetHeroId = this.battleAiCtrl.OnMergeRandomHero(groupIndex, nextStep, null);
            // For group 1 the guide result always replaces the AI suggestion, even when the guide
            // returns 0, which then leaves the pick to later steps.
            if (groupIndex == 1)
            {
                int actGuideHeroId = Facade.GetCtrl<PlayerGuideCtrl>().GetNextAppointMergeHero();
                if (actGuideHeroId != 0)
                {
                    targetHeroId = actGuideHeroId;
                }
                else
                {
                    targetHeroId = Facade.GetCtrl<PlayerGuideCtrl>().GetAppointMergeHeroId();
                }
                if (targetHeroId != 0)
                {
                    PrintUtils.LogColorFormat("指定要合成的英雄[id:{0}]", targetHeroId);
                }
            }
            object specArg = null;
            // Spec arg under this key: for a RandomMerge with a known old baseId and charges left
            // in element.value, the new hero is the old one again and one charge is spent; the
            // rogue tip shows the remaining count and turns grey at 0.
            bool hasSpecArg = this.battlePvpProxy.dicGroupIndexSpecArg[groupIndex].TryGetValue("升星不变", out specArg);
            if ((((oldBaseId != 0) && (drawSource == HeroSource.RandomMerge)) && hasSpecArg))
            {
                RogueElement element = (RogueElement)specArg;
                if (element.value > 0)
                {
                    targetHeroId = oldBaseId;
                    element.value--;
                    if (element.isCountRogueEarning)
                    {
                        this.battleFacade.NotifyEvent("UpdateRogueTipsItem", element.rogueId, new RogueTipsItem { desc = element.value.ToString() + "次", grey = element.value <= 0 });
                    }
                }
            }
            // Spec arg under this key: each RogueElement whose career is 0 or matches the old
            // hero's career adds a random amount between its two aryValue bounds. A non-zero total
            // goes to battleProxy.ChangeExistSp and is shown as floating text at the grid, with
            // positions scaled by 0.001 to world units.
            hasSpecArg = this.battlePvpProxy.dicGroupIndexSpecArg[groupIndex].TryGetValue("合成获得银币", out specArg);
            if (hasSpecArg && ((drawSource == HeroSource.RandomMerge) || (drawSource == HeroSource.Produce)))
            {
                List<RogueElement> list = (List<RogueElement>)specArg;
                int changeSp = 0;
                HeroInfo info = this.battleConfigProxy.Get_HeroData_data_get_base(oldBaseId);
                foreach (RogueElement rogueElement in list)
                {
                    bool careerMatch = true;
                    if ((rogueElement.career != 0) && (info != null))
                    {
                        careerMatch = info.career == rogueElement.career;
                    }
                    if (careerMatch)
                    {
                        int value = BattleHelper.Random(rogueElement.aryValue[0], rogueElement.aryValue[1]);
                        changeSp += value;
                        if (rogueElement.isCountRogueEarning)
                        {
                            Dictionary<string, object> param = new Dictionary<string, object>();
                            param["value"] = value;
                            this.battleRogueCtrl.UpdateRogueEventEarning(rogueElement.rogueId, param);
                        }
                    }
                }
                if (changeSp != 0)
                {
                    TinyPos gridPos = this.battleLevelProxy.GetGridPos(grid);
                    int x = gridPos.x;
                    int z = gridPos.z;
                    this.battleProxy.ChangeExistSp(changeSp);
                    SceneEffect spEffect = new SceneEffect(groupIndex);
                    spEffect.SetLoadedCallback(delegate (GameObject effect, object obj)
                    {
                        string spText = "+" + changeSp.ToString();
                        CustomUnityUtils.SetTextMesh(effect.transform, "texiao/TextMesh", spText);
                    }, null);
                    spEffect.Play(new Vector3(x * 0.001f, BattleDefine.offsetY * 0.001f, z * 0.001f), 910123, 0);
                    EffectManager.Instance.AddHostingEffect(spEffect);
                }
            }
            // Steering, only in single missions or gold dungeons 1 and 2. resetAssignFlag records
            // that a concrete hero was named; once true, the later naming and narrowing rules are
            // skipped.
            if (battleProxy.IsSingleMission() || this.isGoldDungeon1To2)
            {
                bool resetAssignFlag = false;
                // Chapter 3's first three-star and four-star merges: the function flag is sent
                // through MainUIProxy before the board is checked, so it is used up even if base
                // 20013 is not on the board and no hero is named.
                if (!resetAssignFlag && isMission3 && nextStep == 3 && Facade.GetProxy<MainUIProxy>().GetFunctionOpen("mission3FirstMergeThreeStar") != 1)
                {
                    Facade.GetProxy<MainUIProxy>().SendMsg10052("mission3FirstMergeThreeStar", 1);
                    int targetBaseId = 20013;
                    if (battleLiveHeroDataCtrl.GetHeroData(groupIndex, targetBaseId) != null)
                    {
                        targetHeroId = this.battleProxy.GetHeroIdByBaseId(targetBaseId);
                        resetAssignFlag = true;
                    }
                }
                if (!resetAssignFlag && isMission3 && nextStep == 4 && Facade.GetProxy<MainUIProxy>().GetFunctionOpen("mission3FirstMergeFourStar") != 1)
                {
                    Facade.GetProxy<MainUIProxy>().SendMsg10052("mission3FirstMergeFourStar", 1);
                    int targetBaseId = 20013;
                    if (battleLiveHeroDataCtrl.GetHeroData(groupIndex, targetBaseId) != null)
                    {
                        targetHeroId = this.battleProxy.GetHeroIdByBaseId(targetBaseId);
                        resetAssignFlag = true;
                    }
                }
                // Mission 1 two-star sequence: the number of two-star heroes already on the board
                // selects the next assigned baseId. Example: none gives the first, one the second,
                // two the third. The used flag is cleared even when GetHeroIdByBaseId finds no id
                // for that baseId, in which case the pick continues through the later steps.
                if (!resetAssignFlag && nextStep == 2)
                {
                    if (isMission1Assign1TwoStar || isMission1Assign2TwoStar || isMission1Assign3TwoStar)
                    {
                        int totalStarNum = 0;
                        var pair = battleLiveHeroDataCtrl.GetGroupIndexHeroData(groupIndex);
                        foreach (var item in pair)
                        {
                            int starNum2 = item.Value.dicStarHeroNum[nextStep];
                            totalStarNum += starNum2;
                        }
                        bool fix1 = isMission1Assign1TwoStar && totalStarNum == 0;
                        bool fix2 = isMission1Assign2TwoStar && totalStarNum == 1;
                        bool fix3 = isMission1Assign3TwoStar && totalStarNum == 2;
                        int targetBaseId = 0;
                        if (fix1)
                        {
                            targetBaseId = 20011;
                            isMission1Assign1TwoStar = false;
                        }
                        else if (fix2)
                        {
                            targetBaseId = 30003;
                            isMission1Assign2TwoStar = false;
                        }
                        else if (fix3)
                        {
                            targetBaseId = 20012;
                            isMission1Assign3TwoStar = false;
                        }
                        int resetTargetId = battleProxy.GetHeroIdByBaseId(targetBaseId);
                        if (resetTargetId != 0)
                        {
                            targetHeroId = resetTargetId;
                            resetAssignFlag = true;
                        }
                    }

                }
                // Pool-narrowing rules for missions 1 to 5 and gold dungeons 1 to 2. They form one
                // else-if chain, so at most one applies per merge, and each replaces mergeHeroList
                // with a filtered list, falling back to the full pool when the filter leaves
                // nothing.
                if (!resetAssignFlag)
                {
                    if (this.isMission1To5 || this.isGoldDungeon1To2)
                    {
                        // First condition: no two-star heroes yet. Second: exactly three two-star
                        // heroes with at most one of them archer, mage or warrior. Either narrows
                        // the pool to archer, mage and warrior and clears its own flag.
                        if (nextStep == 2 && (this.isMission1To2Assign1TwoStar || this.isMission1To2Assign4TwoStar))
                        {
                            int totalStarNum = 0;
                            int careerStarNum = 0;
                            var pair = battleLiveHeroDataCtrl.GetGroupIndexHeroData(groupIndex);
                            foreach (var item in pair)
                            {
                                BattleLiveHeroElement element = item.Value;
                                int starNum2 = element.dicStarHeroNum[nextStep];
                                totalStarNum += starNum2;
                                Career career = (Career)HeroData.data_get_base[element.baseId].career;
                                if (career == Career.archer || career == Career.mage || career == Career.warrior)
                                {
                                    careerStarNum += starNum2;
                                }
                            }
                            bool fix1 = this.isMission1To2Assign1TwoStar && totalStarNum == 0 && careerStarNum == 0;
                            bool fix2 = this.isMission1To2Assign4TwoStar && totalStarNum == 3 && careerStarNum <= 1;
                            if (fix1 || fix2)
                            {
                                // The filter builds a new list and only reads tempList, so the
                                // proxy's pool list itself is never changed.
                                List<int> tempList = CloneUtils.Copytab(mergeHeroList);
                                mergeHeroList = new List<int>();
                                foreach (int unionId in tempList)
                                {
                                    Career career = (Career)battleProxy.GetRoleAttr(unionId).config.career;
                                    if (career == Career.archer || career == Career.mage || career == Career.warrior)
                                    {
                                        mergeHeroList.Add(unionId);
                                    }
                                }
                                if (mergeHeroList.Count == 0)
                                {
                                    mergeHeroList = tempList;
                                }
                                if (fix1)
                                {
                                    this.isMission1To2Assign1TwoStar = false;
                                }
                                else if (fix2)
                                {
                                    this.isMission1To2Assign4TwoStar = false;
                                }
                            }
                        }
                        else if (nextStep == 2 && this.isMission3Assign1TwoStar)
                        {
                            // Mission 3's first two-star merge is narrowed to controllers, and its
                            // flag is cleared whether or not any controller was in the pool.
                            List<int> tempList = CloneUtils.Copytab(mergeHeroList);
                            mergeHeroList = new List<int>();
                            foreach (int unionId in tempList)
                            {
                                Career career = (Career)battleProxy.GetRoleAttr(unionId).config.career;
                                if (career == Career.controller)
                                {
                                    mergeHeroList.Add(unionId);
                                }
                            }
                            if (mergeHeroList.Count == 0)
                            {
                                mergeHeroList = tempList;
                            }
                            this.isMission3Assign1TwoStar = false;
                        }
                        else if (nextStep == 2 && this.isGoldDungeon1AssignTwoStar)
                        {
                            // Gold dungeon 1: when exactly one two-star hero exists and it is not
                            // a controller, the pool is narrowed to controllers, then to archers
                            // and mages, then left whole. The flag is cleared whenever the total
                            // is 1, even when that two-star is a controller; with other totals it
                            // stays armed.
                            int totalStarNum = 0;
                            int careerStarNum = 0;
                            var pair = battleLiveHeroDataCtrl.GetGroupIndexHeroData(groupIndex);
                            foreach (var item in pair)
                            {
                                BattleLiveHeroElement element = item.Value;
                                int starNum2 = element.dicStarHeroNum[nextStep];
                                totalStarNum += starNum2;
                                Career career = (Career)HeroData.data_get_base[element.baseId].career;
                                if (career == Career.controller)
                                {
                                    careerStarNum += starNum2;
                                }
                            }
                            if (totalStarNum == 1)
                            {
                                if (careerStarNum == 0)
                                {
                                    List<int> tempList = CloneUtils.Copytab(mergeHeroList);
                                    mergeHeroList = new List<int>();
                                    foreach (int unionId in tempList)
                                    {
                                        Career career = (Career)battleProxy.GetRoleAttr(unionId).config.career;
                                        if (career == Career.controller)
                                        {
                                            mergeHeroList.Add(unionId);
                                        }
                                    }
                                    if (mergeHeroList.Count == 0)
                                    {
                                        foreach (int unionId in tempList)
                                        {
                                            Career career = (Career)battleProxy.GetRoleAttr(unionId).config.career;
                                            if (career == Career.archer || career == Career.mage)
                                            {
                                                mergeHeroList.Add(unionId);
                                            }
                                        }
                                    }
                                    if (mergeHeroList.Count == 0)
                                    {
                                        mergeHeroList = tempList;
                                    }
                                }
                                this.isGoldDungeon1AssignTwoStar = false;
                            }
                        }
                        else if (nextStep == 2 && this.isGoldDungeon2AssignTwoStar)
                        {
                            // Gold dungeon 2: same preference order, applied when exactly two
                            // two-star heroes exist and none of them is archer, mage or warrior;
                            // the flag is cleared whenever the total is 2.
                            int totalStarNum = 0;
                            int careerStarNum = 0;
                            var pair = battleLiveHeroDataCtrl.GetGroupIndexHeroData(groupIndex);
                            foreach (var item in pair)
                            {
                                BattleLiveHeroElement element = item.Value;
                                int starNum2 = element.dicStarHeroNum[nextStep];
                                totalStarNum += starNum2;
                                Career career = (Career)HeroData.data_get_base[element.baseId].career;
                                if (career == Career.archer || career == Career.mage || career == Career.warrior)
                                {
                                    careerStarNum += starNum2;
                                }
                            }
                            if (totalStarNum == 2)
                            {
                                if (careerStarNum == 0)
                                {
                                    List<int> tempList = CloneUtils.Copytab(mergeHeroList);
                                    mergeHeroList = new List<int>();
                                    foreach (int unionId in tempList)
                                    {
                                        Career career = (Career)battleProxy.GetRoleAttr(unionId).config.career;
                                        if (career == Career.controller)
                                        {
                                            mergeHeroList.Add(unionId);
                                        }
                                    }
                                    if (mergeHeroList.Count == 0)
                                    {
                                        foreach (int unionId in tempList)
                                        {
                                            Career career = (Career)battleProxy.GetRoleAttr(unionId).config.career;
                                            if (career == Career.archer || career == Career.mage)
                                            {
                                                mergeHeroList.Add(unionId);
                                            }
                                        }
                                    }
                                    if (mergeHeroList.Count == 0)
                                    {
                                        mergeHeroList = tempList;
                                    }
                                }
                                this.isGoldDungeon2AssignTwoStar = false;
                            }
                        }
                        else if (nextStep == 4)
                        {
                            // First four-star: with no four-star hero on the board, support and
                            // controller heroes are removed from the pool, and both four-star
                            // flags are cleared together.
                            if (this.isMission1To5AssignFourStar || this.isGoldDungeon1AssignFourStar)
                            {
                                int totalStarNum = 0;
                                var pair = battleLiveHeroDataCtrl.GetGroupIndexHeroData(groupIndex);
                                foreach (var item in pair)
                                {
                                    BattleLiveHeroElement element = item.Value;
                                    int starNum2 = element.dicStarHeroNum[nextStep];
                                    totalStarNum += starNum2;
                                }
                                if (totalStarNum == 0)
                                {
                                    List<int> tempList = CloneUtils.Copytab(mergeHeroList);
                                    mergeHeroList = new List<int>();
                                    foreach (int unionId in tempList)
                                    {
                                        Career career = (Career)battleProxy.GetRoleAttr(unionId).config.career;
                                        if (career != Career.support && career != Career.controller)
                                        {
                                            mergeHeroList.Add(unionId);
                                        }
                                    }
                                    if (mergeHeroList.Count == 0)
                                    {
                                        mergeHeroList = tempList;
                                    }
                                    this.isMission1To5AssignFourStar = false;
                                    this.isGoldDungeon1AssignFourStar = false;
                                }
                            }
                        }
                    }
                }
                // Three-star rules, counting three-star heroes and those of them that are archer,
                // mage or warrior: the first fires at zero and zero, the second at one and zero,
                // the third at three with at most one. A match narrows the pool to those three
                // careers and clears only the first matching flag.
                if (!resetAssignFlag && nextStep == 3)
                {
                    if (this.isMission1To2Assign1ThreeStar || this.isMissionAssignThreeStar || this.isMission1To2Assign4ThreeStar)
                    {
                        int totalStarNum = 0;
                        int careerStarNum = 0;
                        var pair = battleLiveHeroDataCtrl.GetGroupIndexHeroData(groupIndex);
                        foreach (var item in pair)
                        {
                            BattleLiveHeroElement element = item.Value;
                            int starNum2 = element.dicStarHeroNum[nextStep];
                            totalStarNum += starNum2;
                            Career career = (Career)HeroData.data_get_base[element.baseId].career;
                            if (career == Career.archer || career == Career.mage || career == Career.warrior)
                            {
                                careerStarNum += starNum2;
                            }
                        }
                        bool fix1 = this.isMission1To2Assign1ThreeStar && totalStarNum == 0 && careerStarNum == 0;
                        bool fix2 = this.isMissionAssignThreeStar && totalStarNum == 1 && careerStarNum == 0;
                        bool fix3 = this.isMission1To2Assign4ThreeStar && totalStarNum == 3 && careerStarNum <= 1;
                        if (fix1 || fix2 || fix3)
                        {
                            List<int> tempList = CloneUtils.Copytab(mergeHeroList);
                            mergeHeroList = new List<int>();
                            foreach (int unionId in tempList)
                            {
                                Career career = (Career)battleProxy.GetRoleAttr(unionId).config.career;
                                if (career == Career.archer || career == Career.mage || career == Career.warrior)
                                {
                                    mergeHeroList.Add(unionId);
                                }
                            }
                            if (mergeHeroList.Count == 0)
                            {
                                mergeHeroList = tempList;
                            }
                            if (fix1)
                            {
                                this.isMission1To2Assign1ThreeStar = false;
                            }
                            else if (fix2)
                            {
                                this.isMissionAssignThreeStar = false;
                            }
                            else if (fix3)
                            {
                                this.isMission1To2Assign4ThreeStar = false;
                            }
                        }
                        // Nested under the three-star flags, so it is checked only during a
                        // three-star merge while one of them is still armed: if base 20013 is on
                        // the board, chess constant 301 is added as extra weight for 20013 from
                        // any source (key 0). Both probability flags are cleared even when 20013
                        // is absent.
                        if (!resetAssignFlag && (this.isMission1To5AddHeroMergeProb || this.isGoldDungeon1AddHeroMergeProb))
                        {
                            int prob = BattleData.data_chess_const[301].GetArrayInt()[0];
                            int targetBaseId = 20013;
                            int resetTargetId = this.battleProxy.GetHeroIdByBaseId(targetBaseId);
                            if (battleLiveHeroDataCtrl.GetHeroData(groupIndex, targetBaseId) != null)
                            {
                                this.AddHeroMergeExtraProb(0, targetBaseId, prob, groupIndex);
                            }
                            this.isMission1To5AddHeroMergeProb = false;
                            this.isGoldDungeon1AddHeroMergeProb = false;
                        }
                    }
                }
            }
            // Weighted pick when no hero is named yet and the side has extra probabilities: each
            // pool entry weighs 100 plus its baseId's any-source bonus plus its bonus for
            // oldBaseId. Example: with 50 under key 0 for one baseId and nothing else, that hero
            // weighs 150 and every other weighs 100.
            if (targetHeroId == 0)
            {
                var dicHeroMergeExtraProb = this.dicGroupIndexHeroMergeExtraProb[groupIndex];
                if (dicHeroMergeExtraProb.Count != 0)
                {
                    List<WeightElement> temp = new List<WeightElement>();
                    foreach (int unionId in mergeHeroList)
                    {
                        int initVal = 100;
                        int baseId = this.battleProxy.GetGroupIndexRoleAttr(groupIndex, unionId).baseId;
                        Dictionary<int, int> eachDic;
                        if (dicHeroMergeExtraProb.TryGetValue(baseId, out eachDic))
                        {
                            if (eachDic.ContainsKey(0))
                            {
                                initVal += eachDic[0];
                            }
                            if (eachDic.ContainsKey(oldBaseId))
                            {
                                initVal += eachDic[oldBaseId];
                            }
                        }
                        temp.Add(new WeightElement()
                        {
                            id = unionId,
                            weight = initVal
                        });
                    }
                    // RandByWeight returns the WeightElement drawn, and its id is the pool entry
                    // placed.
                    targetHeroId = BattleHelper.RandByWeight(temp).id;
                }
            }
            // Uniform fallback over the pool, which the steering rules above may have narrowed.
            if (targetHeroId == 0)
            {
                int randomIndex = BattleHelper.RandomHero(0, mergeHeroList.Count - 1);
                targetHeroId = mergeHeroList[randomIndex];
            }
            // The placement runs through PlaceRoleIntegrate synchronously, so the new hero exists
            // before this call returns; show3SkillTips is always true and oldHeroId carries the
            // old baseId.
            if (targetHeroId != 0)
            {
                var data = new PlaceRoleIntegrateFrameAction()
                {
                    groupIndex = groupIndex,
                    heroId = targetHeroId,
                    grid = grid,
                    isPlaceBattleing = true,
                    step = nextStep,
                    drawSource = (int)drawSource,
                    showAttrTips = showAttrTips,
                    show3SkillTips = true,
                    buffId = buffId,
                    buffSpecialType = buffSpecialType,
                    buffSpecialValue = buffSpecialValue,
                    oldHeroId = oldBaseId,
                };
                this.PlaceRoleIntegrate(data);
            }
        }

        private int GetNoobMergeHeroId(int groupIndex)
        {
            int result = 0;
            var arr1 = this.battleConfigProxy.Get_BattleData_data_chess_const(70).GetArrayInt();
            var arr2 = this.battleConfigProxy.Get_BattleData_data_chess_const(72).GetArrayArrayInt();
            var curBattleNum = this.battlePvpProxy.IsMe(groupIndex) ? this.battlePvpProxy.selfBattleNum : this.battlePvpProxy.pkBattleNum;

            // 检测战斗次数是否满足标准
            var isValidCount = false;
            List<int> counterData = null;
            if (battleProxy.battleType == BattleType.pvp && curBattleNum >= arr1[0] && curBattleNum <= arr1[1])
            {
                foreach (var item in arr2)
                {
                    if (curBattleNum >= item[0] && curBattleNum <= item[1])
                    {
                        isValidCount = true;
                        counterData = item;
                        break;
                    }
                }
            }
            if (isValidCount)
            {
                int totalCareerCount = counterData[1];
                int teacherTotalCnt = counterData[2];
                int teacherCareer = counterData[3];
                int guideBaseId = counterData[4];
                int guideTotalCnt = counterData[5];
                var totalHeroNum = this.dicGroupIndexMergeHeroList[groupIndex].Count;
                var remainder = totalHeroNum % totalCareerCount;
                int teacherCount = 0;
                int guideCount = 0;
                for (int i = totalHeroNum - remainder + 1; i <= totalHeroNum; i++)
                {
                    int currentUnionHeroId = this.dicGroupIndexMergeHeroList[groupIndex][i - 1];
                    BattleHeroAttr roleAttr = this.battleProxy.GetRoleAttr(currentUnionHeroId);
                    HeroInfo heroConfig = this.battleConfigProxy.Get_HeroData_data_get_base(roleAttr.baseData.base_id);
                    if (heroConfig.career == teacherCareer)
                    {
                        teacherCount++;
                    }
                    if (heroConfig.id == guideBaseId)
                    {
                        guideCount++;
                    }
                }
                int guideUnionId = 0;
                List<int> teacherList = new List<int>();
                List<int> otherList = new List<int>();
                foreach (int currentUnionHeroId in this.battleProxy.enterRoleList)
                {
                    BattleHeroAttr roleAttr = this.battleProxy.GetRoleAttr(currentUnionHeroId);
                    HeroInfo heroConfig = this.battleConfigProxy.Get_HeroData_data_get_base(roleAttr.baseData.base_id);
                    if (heroConfig.career == teacherCareer)
                    {
                        teacherList.Add(currentUnionHeroId);
                    }
                    else
                    {
                        otherList.Add(currentUnionHeroId);
                    }
                    if (heroConfig.id == guideBaseId)
                    {
                        guideUnionId = currentUnionHeroId;
                    }
                }
                if (teacherTotalCnt == teacherCount)
                {
                    int randomIndex = BattleHelper.Random(0, otherList.Count - 1);
                    result = otherList[randomIndex];
                }
                else if ((totalCareerCount - remainder) <= (teacherTotalCnt - teacherCount))
                {
                    if ((guideUnionId > 0) && ((teacherTotalCnt - teacherCount) <= (guideTotalCnt - guideCount)))
                    {
                        result = guideUnionId;
                    }
                    else
                    {
                        int randomIndex = BattleHelper.Random(0, teacherList.Count - 1);
                        result = teacherList[randomIndex];
                    }
                }
            }
            return result;
        }

        private int CalcAttackCareerHeroId(int groupIndex)
        {
            List<KeyValuePair<int, int>> temps = new List<KeyValuePair<int, int>>();
            if (groupIndex == this.battlePvpProxy.groupIndex)
            {
                foreach (KeyValuePair<int, int> eachInfo in this.battleProxy.dicEnterRoleBaseId)
                {
                    int heroId = eachInfo.Key;
                    int unionId = eachInfo.Value;
                    if (this.battleConfigProxy.Get_HeroData_data_get_base(heroId).career == 1)
                    {
                        temps.Add(new KeyValuePair<int, int>(heroId, unionId));
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<int, int> eachInfo in this.battlePvpProxy.dicPkRoleBaseId)
                {
                    int heroId = eachInfo.Key;
                    int unionId = eachInfo.Value;
                    if (this.battleConfigProxy.Get_HeroData_data_get_base(heroId).career == 1)
                    {
                        temps.Add(new KeyValuePair<int, int>(heroId, unionId));
                    }
                }
            }
            temps.Sort(new IntKeyValueLessComparer());
            if (temps.Count == 0)
            {
                return 0;
            }
            if (BattleHelper.CalcPercent(this.battleConfigProxy.Get_BattleData_data_chess_const(67).GetArrayInt()[0]))
            {
                if (temps.Count == 1)
                {
                    return temps[0].Value;
                }
                else
                {
                    int randomIndex = BattleHelper.Random(0, temps.Count - 1);
                    return temps[randomIndex].Value;
                }
            }
            return 0;
        }

        /// <summary>
        /// For a hero with TriggerSkillBefore, makes sure each merge skill exists at level
        /// nextStep, recreating it when the level differs, and enables it. Returns the last merge
        /// skill id, or 0 when the nature is missing or there are no merge skills.
        /// </summary>
        public int TriggerSkill(int selectGridUnionHeroId, BattleHeroAttr selectHeroAttr, int nextStep)
        {
            int mergeSkillId = 0;
            if (this.battleChessProxy.HasNature(selectHeroAttr, Nature.TriggerSkillBefore))
            {
                BattleHeroEntity heroEntity = (BattleHeroEntity)this.battleEntityProxy.GetEntity(selectGridUnionHeroId);
                List<int> mergeSkillIds = heroEntity.GetMergeSkillIds();
                foreach (int mergeSkillIdTemp in mergeSkillIds)
                {
                    GeometryEntitySkill skillById = heroEntity.GetSkillById(mergeSkillIdTemp);
                    bool needCreate = false;
                    if (skillById == null)
                    {
                        needCreate = true;
                    }
                    if ((skillById != null) && (skillById.GetSkillLevel() != nextStep))
                    {
                        heroEntity.RemoveSkill(mergeSkillIdTemp);
                        needCreate = true;
                    }
                    if (needCreate)
                    {
                        skillById = new GeometryEntitySkill(mergeSkillIdTemp, nextStep, heroEntity);
                        heroEntity.AddSkill(skillById);
                        heroEntity.SortSkills();
                    }
                    skillById.SetCanRel(true, 0);
                    mergeSkillId = mergeSkillIdTemp;
                }
            }
            return mergeSkillId;
        }

        /// <summary>
        /// The dragged hero destroys itself onto the target. Only its first merge skill is used,
        /// readied at the hero's own step. Without one the hero just disappears after an error log;
        /// otherwise its skills are interrupted and HighlandUnitDestroySelfAi receives the skill,
        /// lastGrid and both union ids.
        /// </summary>
        public void DestroySelf(int lastGrid, int selectGrid, int lastGridHeroUnionId, int selectGridUnionHeroId, int groupIndex, HeroEnum.Nature currentNature)
        {
            PrintUtils.LogColorFormat("销毁自己(lastGrid[{0}],selectGrid[{1}],lastGridHeroUnionId[{2}], selectGridUnionHeroId[{3}], groupIndex[{4}], nature[{5}])", new object[] { lastGrid, selectGrid, lastGridHeroUnionId, selectGridUnionHeroId, groupIndex, currentNature });
            BattleHeroEntity heroEntity = (BattleHeroEntity)this.battleEntityProxy.GetEntity(lastGridHeroUnionId);
            AIBase heroAi = heroEntity.GetAI(0x3ed);
            if (heroAi != null)
            {
                heroAi.SetRemove(true);
            }
            int mergeSkillId = 0;
            List<int> mergeSkillIds = heroEntity.GetMergeSkillIds();
            foreach (int mergeSkillIdTemp in mergeSkillIds)
            {
                GeometryEntitySkill skillById = heroEntity.GetSkillById(mergeSkillIdTemp);
                bool needCreate = false;
                if (skillById == null)
                {
                    needCreate = true;
                }
                if ((skillById != null) && (skillById.GetSkillLevel() != heroEntity.GetEntityData().step))
                {
                    heroEntity.RemoveSkill(mergeSkillIdTemp);
                    needCreate = true;
                }
                if (needCreate)
                {
                    skillById = new GeometryEntitySkill(mergeSkillIdTemp, heroEntity.GetEntityData().step, heroEntity);
                    heroEntity.AddSkill(skillById);
                    heroEntity.SortSkills();
                }
                skillById.SetCanRel(true, 0);
                mergeSkillId = mergeSkillIdTemp;
                // The break makes only the first merge skill count, unlike TriggerSkill and
                // CloneTargetBuff, which ready all of them.
                break;
            }
            if (mergeSkillId == 0)
            {
                PrintUtils.LogErrorFormat("DestroySelf时mergeSkillId不存在[baseId.{0}] currentNature.{1}", heroEntity.entityData.baseId, currentNature);
                heroEntity.Disappear(false);
                return;
            }
            heroEntity.BreakAllSkill(false);
            AiCreateParam param = new AiCreateParam();
            param.mergeSkillId = mergeSkillId;
            param.lastGrid = lastGrid;
            param.lastGridUnionHeroId = lastGridHeroUnionId;
            param.selectGridUnionHeroId = selectGridUnionHeroId;
            param.groupIndex = groupIndex;
            AIBase.Create(AIDefine.NameToId.HighlandUnitDestroySelfAi, heroEntity, param, null);
        }

        /// <summary>
        /// Mirror of DestroySelf in which the target hero is the one that destroys itself; its AI
        /// also receives selectGrid, and the isOppositeMove argument only appears in the log.
        /// </summary>
        private void OppositeMoveDestroySelf(int lastGrid, int selectGrid, int lastGridHeroUnionId, int selectGridUnionHeroId, int groupIndex, HeroEnum.Nature currentNature, bool isOppositeMove = false)
        {
            PrintUtils.LogColorFormat("销毁自己(lastGrid[{0}],selectGrid[{1}],lastGridHeroUnionId[{2}], selectGridUnionHeroId[{3}], groupIndex[{4}], nature[{5}] isOppositeMove[{6}])", new object[] { lastGrid, selectGrid, lastGridHeroUnionId, selectGridUnionHeroId, groupIndex, currentNature, isOppositeMove });
            BattleHeroEntity heroEntity = (BattleHeroEntity)this.battleEntityProxy.GetEntity(selectGridUnionHeroId);
            AIBase heroAi = heroEntity.GetAI(0x3ed);
            if (heroAi != null)
            {
                heroAi.SetRemove(true);
            }
            int mergeSkillId = 0;
            List<int> mergeSkillIds = heroEntity.GetMergeSkillIds();
            foreach (int mergeSkillIdTemp in mergeSkillIds)
            {
                GeometryEntitySkill skillById = heroEntity.GetSkillById(mergeSkillIdTemp);
                bool needCreate = false;
                if (skillById == null)
                {
                    needCreate = true;
                }
                if ((skillById != null) && (skillById.GetSkillLevel() != heroEntity.GetEntityData().step))
                {
                    heroEntity.RemoveSkill(mergeSkillIdTemp);
                    needCreate = true;
                }
                if (needCreate)
                {
                    skillById = new GeometryEntitySkill(mergeSkillIdTemp, heroEntity.GetEntityData().step, heroEntity);
                    heroEntity.AddSkill(skillById);
                    heroEntity.SortSkills();
                }
                skillById.SetCanRel(true, 0);
                mergeSkillId = mergeSkillIdTemp;
                break;
            }
            heroEntity.BreakAllSkill(false);
            AiCreateParam param = new AiCreateParam();
            param.mergeSkillId = mergeSkillId;
            param.lastGrid = lastGrid;
            param.selectGrid = selectGrid;
            param.lastGridUnionHeroId = lastGridHeroUnionId;
            param.selectGridUnionHeroId = selectGridUnionHeroId;
            param.groupIndex = groupIndex;
            AIBase.Create(AIDefine.NameToId.HighlandUnitOppositeMoveDestroySelfAi, heroEntity, param, null);
        }

        private void CheckSingleMergeExtraOperate(int lastHeroBaseId, int selectHeroUnionId)
        {
            BattleHeroEntity selectHeroEntity = (BattleHeroEntity)battleEntityProxy.GetEntity(selectHeroUnionId);
            if (selectHeroEntity == null)
            {
                return;
            }
            var selectHeroData = selectHeroEntity.GetEntityData();
            bool isSameHero = selectHeroData.baseId == lastHeroBaseId;
            Action<ScSpecAttr, BattleBaseEntity> create = (eachAttr, entity) =>
            {
                bool seft = eachAttr.way == 15;
                bool others = eachAttr.way == 16 && isSameHero;
                if ((seft || others) && entity.entityData.step >= eachAttr.value)
                {
                    foreach (int buffId in eachAttr.target)
                    {
                        BuffBase.Create(buffId, selectHeroEntity);
                    }
                }
            };
            foreach (var eachAttr in selectHeroData.specialAttr)
            {
                create.Invoke(eachAttr, selectHeroEntity);
            }
        }

        // 合成额外操作
        private void CheckMergeExtraOperate(int selectHeroUnionId, int lastHeroUnionId)
        {
            // Applies merge-time special attributes. way 15 fires for the hero carrying it and way
            // 16 only when both heroes share a baseId; each needs the carrier's step to be at
            // least the attr value, and the buffs always go onto the target hero. Example: value 3
            // on a step-2 carrier does nothing. The dragged hero's attributes are checked only
            // when the two heroes differ, and nothing happens if either entity is gone.
            BattleHeroEntity selectHeroEntity = (BattleHeroEntity)battleEntityProxy.GetEntity(selectHeroUnionId);
            BattleHeroEntity lastHeroEntity = (BattleHeroEntity)battleEntityProxy.GetEntity(lastHeroUnionId);
            if (selectHeroEntity == null || lastHeroEntity == null)
            {
                return;
            }
            var selectHeroData = selectHeroEntity.GetEntityData();
            var lastHeroData = lastHeroEntity.GetEntityData();
            bool isSameHero = selectHeroData.baseId == lastHeroData.baseId;
            Action<ScSpecAttr, BattleBaseEntity> create = (eachAttr, entity) =>
            {
                bool seft = eachAttr.way == 15;
                bool others = eachAttr.way == 16 && isSameHero;
                if ((seft || others) && entity.entityData.step >= eachAttr.value)
                {
                    foreach (int buffId in eachAttr.target)
                    {
                        BuffBase.Create(buffId, selectHeroEntity);
                    }
                }
            };

            foreach (var eachAttr in selectHeroData.specialAttr)
            {
                create.Invoke(eachAttr, selectHeroEntity);
            }
            if (!isSameHero)
            {
                foreach (var eachAttr in lastHeroData.specialAttr)
                {
                    create.Invoke(eachAttr, lastHeroEntity);
                }
            }
        }

        /// <summary>
        /// Interrupts the dragged hero's skills and readies every one of its merge skills at its
        /// own step before the target is checked.
        /// </summary>
        private void CloneTargetBuff(int lastGrid, int selectGrid, int lastGridHeroUnionId, int selectGridUnionHeroId, int groupIndex)
        {
            PrintUtils.LogFormat("克隆对方(lastGrid[{0}],selectGrid[{1}],lastGridHeroUnionId[{2}], selectGridUnionHeroId[{3}], groupIndex[{4}])", new object[] { lastGrid, selectGrid, lastGridHeroUnionId, selectGridUnionHeroId, groupIndex });
            BattleHeroEntity heroEntity = this.battleEntityProxy.GetHeroByUnionId(lastGridHeroUnionId);
            heroEntity.BreakAllSkill(true);
            List<int> mergeSkillIds = heroEntity.GetMergeSkillIds();
            foreach (int eachId in mergeSkillIds)
            {
                GeometryEntitySkill skillById = heroEntity.GetSkillById(eachId);
                bool needCreate = false;
                if (skillById == null)
                {
                    needCreate = true;
                }
                if ((skillById != null) && (skillById.GetSkillLevel() != heroEntity.GetEntityData().step))
                {
                    heroEntity.RemoveSkill(eachId);
                    needCreate = true;
                }
                if (needCreate)
                {
                    skillById = new GeometryEntitySkill(eachId, heroEntity.GetEntityData().step, heroEntity);
                    heroEntity.AddSkill(skillById);
                    heroEntity.SortSkills();
                }
                skillById.SetCanRel(true, 0);
            }
            var selectHero = this.battleChessProxy.GetHeroAttr(selectGridUnionHeroId);
            if (!this.battleChessProxy.IsVaildHero(selectGridUnionHeroId))
            {
                return;
            }
            
            Dictionary<string, object> param = new Dictionary<string, object>();
            param["lastGridHeroUnionId"] = lastGridHeroUnionId;
            param["selectHeroId"] = selectHero.baseData.id;
            param["selectHeroStep"] = selectHero.step;
            param["groupIndex"] = groupIndex;
        }

        /// <summary>
        /// Replaces the hero lastGridHeroUnionId with selectHeroId at selectHeroStep on the same
        /// grid, with source Clone and the given buffs; curGrid is read before Disappear removes
        /// the entity.
        /// </summary>
        public void CloneTarget(int lastGridHeroUnionId, int selectHeroId, int selectHeroStep, int groupIndex, int buffId, int buffSpecialType, int buffSpecialValue, int buffId2)
        {
            PrintUtils.LogColorFormat("克隆对方(lastGridHeroUnionId[{0}], selectHeroId[{1}], groupIndex[{2}])", new object[] { lastGridHeroUnionId, selectHeroId, groupIndex });
            BattleHeroEntity heroEntity = this.battleEntityProxy.GetHeroByUnionId(lastGridHeroUnionId);
            int curGrid = heroEntity.curGrid;
            heroEntity.Disappear(false);
            PlaceRoleIntegrateFrameAction temp = new PlaceRoleIntegrateFrameAction();
            temp.groupIndex = groupIndex;
            temp.heroId = selectHeroId;
            temp.grid = curGrid;
            temp.isPlaceBattleing = true;
            temp.drawSource = (int)HeroSource.Clone;
            temp.step = selectHeroStep;
            temp.buffId = buffId;
            temp.buffSpecialType = buffSpecialType;
            temp.buffSpecialValue = buffSpecialValue;
            temp.buffId2 = buffId2;
            this.PlaceRoleIntegrate(temp);
            this.battleEventCtrl.OnHeroClone(selectHeroId, groupIndex);
        }

        /// <summary>
        /// Swaps or moves heroes between two grids. The union ids on the grids are re-read from the
        /// chess proxy and override the passed ones. Both grid entries are removed and re-added as
        /// non-blocking highland_hero entries: with a target present the chess placements are
        /// swapped and the target goes to lastGrid, otherwise the dragged hero is just moved.
        /// Nothing happens if lastGrid has no entity.
        /// </summary>
        public void ExchangeGrid(int lastGrid, int selectGrid, int lastGridHeroUnionId, int selectGridUnionHeroId, int groupIndex)
        {
            int heroUnionIdByGrid = this.battleChessProxy.GetHeroUnionIdByGrid(lastGrid, groupIndex);
            int selectHeroUnionIdByGrid = this.battleChessProxy.GetHeroUnionIdByGrid(selectGrid, groupIndex);
            if (lastGridHeroUnionId != heroUnionIdByGrid)
            {
                lastGridHeroUnionId = heroUnionIdByGrid;
            }
            if (selectGridUnionHeroId != selectHeroUnionIdByGrid)
            {
                selectGridUnionHeroId = selectHeroUnionIdByGrid;
            }
            BattleBaseEntity entity = this.battleEntityProxy.GetEntity(lastGridHeroUnionId);
            BattleBaseEntity selectEntity = this.battleEntityProxy.GetEntity(selectGridUnionHeroId);
            if (entity == null)
            {
                return;
            }
            this.battleLevelProxy.RemovePlaceEntity(lastGrid, groupIndex);
            this.battleLevelProxy.RemovePlaceEntity(selectGrid, groupIndex);
            if (selectEntity != null)
            {
                this.battleChessProxy.SwapPlaceHeroGrid(lastGrid, selectGrid, groupIndex);
                GridCustomParam param = new GridCustomParam();
                param.isBlock = false;
                this.battleLevelProxy.AddPlaceEntity(lastGrid, selectGridUnionHeroId, GridAddType.highland_hero, param, groupIndex);
            }
            else
            {
                this.battleChessProxy.ChangePlaceHeroGrid(lastGridHeroUnionId, selectGrid);
            }
            GridCustomParam lastHeroParam = new GridCustomParam();
            lastHeroParam.isBlock = false;
            this.battleLevelProxy.AddPlaceEntity(selectGrid, lastGridHeroUnionId, GridAddType.highland_hero, lastHeroParam, groupIndex);
            int heroId = (entity != null) ? entity.entityData.baseId : 0;
            int selectHeroId = (selectEntity != null) ? selectEntity.entityData.baseId : 0;
            int entityId = (entity != null) ? entity.entityData.id : 0;
            int selectEntityId = (selectEntity != null) ? selectEntity.entityData.id : 0;
            // Heroes with base ids 10004 or 20004 have all their skills interrupted when swapped.
            Dictionary<int, bool> dictionary = new Dictionary<int, bool>() { 
            { 
                10004,
                true
            },
            { 
                20004,
                true
            }
        };
            if ((entity != null) && dictionary.ContainsKey(entity.entityData.baseId))
            {
                entity.BreakAllSkill(true);
            }
            if ((selectEntity != null) && dictionary.ContainsKey(selectEntity.entityData.baseId))
            {
                selectEntity.BreakAllSkill(true);
            }
            this.battleEventCtrl.OnExchangeGrid(entityId, heroId, selectEntityId, selectHeroId, lastGrid, selectGrid, groupIndex);
            // The local side's remaining exchange count in the UI drops by one.
            if (this.battlePvpProxy.IsMe(groupIndex))
            {
                NotifyEvent("ChangeAllowExchangeNum", -1);
            }
            if (Facade.GetCtrl<PlayerGuideCtrl>().IsInGuiding())
            {
                Facade.GetCtrl<PlayerGuideEventCtrl>().Trigger("BattleEndGuideExchangeHero", lastGrid, selectGrid);
            }
        }

        /// <summary>
        /// In guides and in skill preview the unit is created through the guide variant instead.
        /// </summary>
        public void CreateOppositeUnit(BattleBaseFrameAction _data)
        {
            CreateOppositeUnitFrameAction args = _data as CreateOppositeUnitFrameAction;
            if (Facade.GetCtrl<PlayerGuideCtrl>().IsInGuiding() || BattleDefine.isHeroSkillPreview)
            {
                battlePvpCtrl.CreateGuideOppositeUnit(args);
            }
            else
            {
                battlePvpCtrl.CreateOppositeUnit(args);
            }
        }

        /// <summary>
        /// Opens or clears a grid. A scene object strategy or a barrier on the grid is destroyed;
        /// otherwise a locked grid is unlocked with a new hero platform. The tail refreshes monster
        /// lines in PvP or single mode and, unless isSpec, uses up one openable-grid count; the
        /// early returns for an already unlocked grid or a blocked path skip that tail.
        /// </summary>
        private void OpenGrid(BattleBaseFrameAction _data)
        {
            // Orders open-grid rewards by quality through SortBigThan before they are rolled.
            int Sorter(OpenGridWeightElement x1, OpenGridWeightElement x2)
            {
                return AlgoUtils.SortBigThan(x1.quality, x2.quality);
            }
            OpenGridFrameAction data = _data as OpenGridFrameAction;
            PrintUtils.LogTable("帧同步开格子", data);
            int grid = data.grid;
            int groupIndex = data.groupIndex;
            bool isSpec = data.isSpec;
            int rogueId = data.rogueId;
            int rogueIndex = data.rogueIndex;
            bool isMe = this.battlePvpProxy.IsMe(groupIndex);
            BattleStrategyEntity sceneObjectStrategyEntity = this.battleChessProxy.GetSceneObjectStrategyEntityByGrid(grid, groupIndex);
            BattleStrategyEntity barrierStrategyEntity = this.battleChessProxy.GetBarrierStrategyEntityByGrid(grid, groupIndex);
            BattleStrategyEntity rampartStrategyEntity = this.battleChessProxy.GetRampartStrategyEntityByGrid(grid, groupIndex);
            if (sceneObjectStrategyEntity != null)
            {
                // The scene object's strategy events are re-enabled and made visible before it
                // dies; only this branch plays the break-build animation.
                foreach (EventBase strategyEvent in sceneObjectStrategyEntity.strategyEvents)
                {
                    strategyEvent.SetStopUpdate(false);
                    strategyEvent.SetEnable(true);
                    strategyEvent.SetEffectActive(true);
                }
                sceneObjectStrategyEntity.Die();
                MapEffect.Instance.ShowOpenCellEffect(groupIndex, grid);
                sceneObjectStrategyEntity.ShowBreakBuild();
                int soundId = 20001;
                if (battlePvpProxy.IsPlaySound(groupIndex, soundId))
                {
                    CSSoundManager.Instance.PlaySkill(soundId, false, false, false);
                }
            }
            else if (barrierStrategyEntity != null)
            {
                barrierStrategyEntity.Die();
                MapEffect.Instance.ShowOpenCellEffect(groupIndex, grid);
                int soundId = 20001;
                if (battlePvpProxy.IsPlaySound(groupIndex, soundId))
                {
                    CSSoundManager.Instance.PlaySkill(soundId, false, false, false);
                }
                // Clearing a barrier makes the grid walkable for PvP movement, zeroes its barrier
                // entry and marks the side's route as changed.
                this.battleLevelProxy.SetDicPvpCanMoveGrids(groupIndex, grid, true);
                this.battleLevelProxy.SetDicBarrierGrids(groupIndex, grid, 0);
                this.battlePvpProxy.SetChangeLine(groupIndex);
                this.battleEventCtrl.OnHitBarrier(grid, groupIndex);
            }
            else
            {
                // Unlocking stops if the grid is already unlocked, or if HasPath reports that
                // unlocking it would leave no path; only the local side sees the tip.
                if (this.battleLevelProxy.dicGroupIndexUnlockGrid[groupIndex].ContainsKey(grid))
                {
                    PrintUtils.LogColorFormat("格子[{0}]已解锁", grid);
                    return;
                }
                else if (!this.battlePvpProxy.HasPath(groupIndex, grid))
                {
                    if (this.battlePvpProxy.IsMe(groupIndex))
                    {
                        NoticeManager.Instance.FloatTipsByString("不能把路堵死");
                    }
                    return;
                }
                GridAttrElement gridAttr = this.battleLevelProxy.GetGridAttr(grid, groupIndex);
                // A summoned unit standing on the grid is killed through DieHandle before the
                // platform is built.
                if (gridAttr.placeEntityId > 0)
                {
                    BattleBaseEntity entity = this.battleEntityProxy.GetEntity(gridAttr.placeEntityId);
                    // 格子上有怪，开格子要删掉
                    if (entity.IsSummonUnit())
                    {
                        this.battleCtrl.DieHandle(entity);
                    }
                }
                if(rampartStrategyEntity != null)
                {
                    rampartStrategyEntity.Die();
                }
                // The platform strategy gets buff 210008, and the grid is flagged unlocked and
                // platform-ready before the open-grid events fire.
                BattleStrategyEntity platformEntity = this.battleCtrl.CreateStrategy<BattleStrategyEntity>(this.battleEnterCtrl.heroPlatformStrategyId, grid, null, null, groupIndex);
                this.battleChessProxy.AppendHeroPlatformStrategy(groupIndex, platformEntity);
                BuffBase.Create(210008, platformEntity);
                this.battleLevelProxy.SetGridUnlockFlag(groupIndex, grid, true);
                this.battleLevelProxy.SetHeroPlatformState(grid, true, groupIndex);
                this.battleEventCtrl.OnOpenGrid(grid, groupIndex);
                MultiPlayerOp.Instance.OnOpenGridSuccess(groupIndex, grid);
                if (isMe)
                {
                    NotifyEvent("OnOpenGridSuccess", grid);
                    this.battleReportCtrl.AddOpenGridCount(1);
                }

                object specArg = null;
                bool hasSpecArg = this.battlePvpProxy.dicGroupIndexSpecArg[groupIndex].TryGetValue("开格子", out specArg);
                // Open-grid spec arg, checked for keys 1 and 2: while the key's count is above 0,
                // its list is sorted by quality and the first entry whose percentage roll passes
                // creates its events with the grid, platform entity and side, and one count is
                // spent. At most one entry fires per key per opening.
                if (hasSpecArg)
                {
                    var dicGroupIndexOpenGridNum = (Dictionary<int, SpecArgOpenGridParam>)specArg;
                    for (int i = 1; i <= 2; i++)
                    {
                        SpecArgOpenGridParam param;
                        if (dicGroupIndexOpenGridNum.TryGetValue(i, out param))
                        {
                            if (param.数量 > 0)
                            {
                                param.list.Sort(Sorter);
                                foreach (var randomParam in param.list)
                                {
                                    if (BattleHelper.ProbPctValue(randomParam.weight))
                                    {
                                        if (randomParam.eventIds != null)
                                        {
                                            foreach (var eventId in randomParam.eventIds)
                                            {
                                                EventBase.Create(eventId, new Dictionary<string, object>() {
                                                    {
                                                        "grid", grid
                                                    },
                                                    {
                                                        "entity", platformEntity
                                                    },
                                                    {
                                                        "groupIndex", groupIndex
                                                    }
                                                });
                                            }
                                        }
                                        param.数量 = param.数量 - 1;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (battleProxy.IsPvp() || battleProxy.IsSingleMode())
            {
                battleLevelProxy.RefreshMonsterLine(groupIndex);
            }

            if(!isSpec)
            {
                battleLevelProxy.ChangeCanOpenGridNum(groupIndex, -1);
            }
        }

        /// <summary>
        /// Replaces a placed hero with a random one at the action's step. The grid comes from the
        /// placement record and overrides the action's grid. With isIgnoreSelf the
        /// random_change_hero state is cleared and one occurrence of heroId, searched from the end,
        /// is removed from the list Copytab returned, so that entry cannot be drawn.
        /// </summary>
        public void RandomChangeHero(BattleBaseFrameAction _data)
        {
            RandomChangeHeroFrameAction args = _data as RandomChangeHeroFrameAction;
            PrintUtils.LogTable("英雄随机变成同星英雄", args);
            int lastHeroUnitId = args.unionId;
            int heroId = args.heroId;
            int groupIndex = args.groupIndex;
            int step = args.step;
            int grid = args.grid;
            ReadyPlaceElement element = this.battleChessProxy.GetPlaceInfo(lastHeroUnitId);
            if (element == null)
            {
                return;
            }
            if (grid != element.grid)
            {
                grid = element.grid;
            }
            BattleHeroEntity entity = (BattleHeroEntity)this.battleEntityProxy.GetEntity(lastHeroUnitId);
            if (args.isIgnoreSelf)
            {
                entity.ClearState(EntityState.random_change_hero);
            }
            entity.Disappear(false);
            List<int> heroList = null;
            if (groupIndex == this.battlePvpProxy.groupIndex)
            {
                heroList = this.battleProxy.enterRoleList;
            }
            else
            {
                heroList = this.battlePvpProxy.pkRoleList;
            }
            if (args.isIgnoreSelf)
            {
                heroList = CloneUtils.Copytab(heroList);
                for (int i = heroList.Count - 1; i >= 0; i--)
                {
                    if (heroList[i] == heroId)
                    {
                        heroList.RemoveAt(i);
                        break;
                    }
                }
            }
            int randomIndex = BattleHelper.RandomHero(0, heroList.Count - 1);
            int unionId = heroList[randomIndex];
            // A pool entry of 0 places nothing.
            if (unionId != 0)
            {
                // drawSource comes from the action, unlike AssignChangeHero, which always uses 2.
                var data = new PlaceRoleIntegrateFrameAction()
                {
                    groupIndex = groupIndex,
                    heroId = unionId,
                    grid = grid,
                    isPlaceBattleing = true,
                    step = step,
                    drawSource = args.drawSource,                    
                    buffId = args.buffId,
                    buffSpecialType = args.buffSpecialType,
                    buffSpecialValue = args.buffSpecialValue,
                    buffId2 = args.buffId2,
                };
                this.PlaceRoleIntegrate(data);
            }
        }

        /// <summary>
        /// Summons units onto the other side: group 1's summon lands on group 2 and the reverse.
        /// lineId is 8 when the target is group 1 and 3 otherwise; in PvE or single mode that
        /// value, being 8 or 3, is never 1, so it becomes 3. The level factors default to 100 and 0
        /// without a summon config and otherwise use the PvP or PvE columns. num units are queued
        /// for the next frame; num 0 queues none.
        /// </summary>
        public void SummonMonster(BattleBaseFrameAction _data)
        {
            SummonMonsterFrameAction data = _data as SummonMonsterFrameAction;
            PrintUtils.LogTable("召唤怪物", data);
            int groupIndex = data.groupIndex == 1 ? 2 : 1;
            int round = this.battlePvpProxy.round;
            int gateId = this.battlePvpProxy.curGateId;
            int lineId = groupIndex == 1 ? 8 : 3;
            int gridIndex = 1;
            if (this.battleProxy.IsPve() || this.battleProxy.IsSingle())
            {
                lineId = lineId == 1 ? 4 : 3;
                gridIndex = 1;
            }
            var configData = this.battleConfigProxy.GetBattleData_data_get_summon(Define.ConfigKey(data.baseId, 1));
            int relatedLevFactor = 100;
            int relatedLevFixValue = 0;
            int relatedLevAtkFactor = 100;
            int relatedLevAtkFixValue = 0;
            if (configData != null)
            {
                bool isPvp = this.battleProxy.IsPvp();
                relatedLevFactor = isPvp ? configData.pvp_factor : configData.pve_factor;
                relatedLevFixValue = isPvp ? configData.pvp_fix_value : configData.pve_fix_value;
                relatedLevAtkFactor = isPvp ? configData.pvp_atk_factor : configData.pve_atk_factor;
                relatedLevAtkFixValue = isPvp ? configData.pvp_atk_fix_value : configData.pve_atk_fix_value;
            }
            
            var param = new CreateOppositeUnitFrameAction() { round = round, gateId = gateId, baseId = data.baseId, lineId = lineId, groupIndex = groupIndex, gridIndex = gridIndex,
                hasTransmitEffect = true, relatedLevFactor = relatedLevFactor, relatedLevFixValue = relatedLevFixValue, step = 0, relatedLevAtkFactor = relatedLevAtkFactor, relatedLevAtkFixValue = relatedLevAtkFixValue
            };
            for (int i = 1; i <= data.num; i++)
            {
                AddCreateOppositeUnit(param);
            }
        }

        /// <summary>
        /// Swaps main slot lastRoleIndex with sub slot newRoleIndex for a side. Ids, attr maps and
        /// the baseId map are exchanged, the outgoing hero is marked canReplace false, and
        /// roleHeroList keeps main slots from index 0 and sub slots from index 5. Every valid
        /// on-board copy of the outgoing hero is then queued to become the incoming hero at the
        /// same step.
        /// </summary>
        private void ReplaceHeroGlobal(BattleBaseFrameAction _data)
        {
            ReplaceHeroGlobalFrameAction realData = (ReplaceHeroGlobalFrameAction)_data;
            int groupIndex = realData.groupIndex;
            int lastRoleIndex = realData.lastRoleIndex;
            int newRoleIndex = realData.newRoleIndex;
            List<int> targetRoleList = null;
            Dictionary<int, BattleHeroAttr> targetRoleAttr = null;
            List<int> targetSubRoleList = null;
            Dictionary<int, BattleHeroAttr> targetSubRoleAttr = null;
            Dictionary<int, int> targetRoleBaseId = null;
            if (groupIndex == this.battlePvpProxy.groupIndex)
            {
                targetRoleList = this.battleProxy.enterRoleList;
                targetRoleAttr = this.battleProxy.enterRoleAttr;
                targetSubRoleList = this.battleProxy.enterRoleSubList;
                targetSubRoleAttr = this.battleProxy.enterRoleSubAttr;
                targetRoleBaseId = this.battleProxy.dicEnterRoleBaseId;
            }
            else
            {
                targetRoleList = this.battlePvpProxy.pkRoleList;
                targetRoleAttr = this.battlePvpProxy.pkRoleAttr;
                targetSubRoleList = this.battlePvpProxy.pkRoleSubList;
                targetSubRoleAttr = this.battlePvpProxy.pkRoleSubAttr;
                targetRoleBaseId = this.battlePvpProxy.dicPkRoleBaseId;
            }
            // The assignments below depend on order: idx1's attr is copied to the sub map and read
            // for its baseId before it leaves the main map, and idx2's main entry is written
            // before roleHeroList reads it. Example: lastRoleIndex 1 and newRoleIndex 0 put the
            // sub hero in main slot 1 and the old main hero in roleHeroList slot 5.
            int idx1 = targetRoleList[lastRoleIndex];
            int idx2 = targetSubRoleList[newRoleIndex];
            targetRoleList[lastRoleIndex] = idx2;
            targetSubRoleList[newRoleIndex] = idx1;
            targetRoleAttr[idx2] = targetSubRoleAttr[idx2];
            targetSubRoleAttr[idx1] = targetRoleAttr[idx1];
            targetRoleBaseId.Remove(targetRoleAttr[idx1].baseData.base_id);
            targetRoleBaseId[targetRoleAttr[idx2].baseData.base_id] = idx2;
            targetSubRoleAttr[idx1].canReplace = false;
            targetRoleAttr.Remove(idx1);
            targetSubRoleAttr.Remove(idx2);
            this.battlePvpProxy.roleHeroList[groupIndex][lastRoleIndex] = targetRoleAttr[idx2].baseData;
            this.battlePvpProxy.roleHeroList[groupIndex][newRoleIndex + 5] = targetSubRoleAttr[idx1].baseData;
            this.battlePvpProxy.SyncRoleHeroList();
            if (groupIndex == this.battlePvpProxy.groupIndex)
            {
                NotifyEvent("ReplaceHeroSuccess", lastRoleIndex, newRoleIndex);
            }
            var targetBaseId = targetSubRoleAttr[idx1].baseData.base_id;
            var heroList = FindHeroEntityPool.Get();
            this.battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heroList, 0, false); 
            foreach(var item in heroList)
            {
                if(battleChessProxy.IsVaildHero(item.entityData.id) && item.entityData.baseId == targetBaseId)
                {
                    // idx2 is the incoming hero's id; isPlaceBattleing is true for these
                    // replacements.
                    this.AddAssignChangeHero(groupIndex, item.entityData.id, idx2, item.entityData.step, 0, 0, 0, 0, true);
                }
            }
            FindHeroEntityPool.Release(heroList);
            targetRoleList = null;
            targetRoleAttr = null;
            targetSubRoleList = null;
            targetSubRoleAttr = null;
        }

        /// <summary>
        /// Replaces a placed hero with targetHeroId at targetStep on the grid from its placement
        /// record; drawSource is the number 2, and the buffs and isPlaceBattleing come from the
        /// action. Returns if the hero has no placement record.
        /// </summary>
        private void AssignChangeHero(BattleBaseFrameAction _data)
        {
            AssignChangeHeroFrameAction data = _data as AssignChangeHeroFrameAction;
            int groupIndex = data.groupIndex;
            int lastHeroUnionId = data.lastHeroUnitId;
            ReadyPlaceElement info = this.battleChessProxy.GetPlaceInfo(lastHeroUnionId);
            if (info == null)
            {
                return;
            }
            int grid = info.grid;
            BattleHeroEntity entity = (BattleHeroEntity)this.battleEntityProxy.GetEntity(lastHeroUnionId);
            entity.Disappear(false);
            PlaceRoleIntegrateFrameAction _temp = new PlaceRoleIntegrateFrameAction() {
                groupIndex = groupIndex,
                heroId = data.targetHeroId,
                grid = grid,
                isPlaceBattleing = data.isPlaceBattleing,
                step = data.targetStep,
                drawSource = 2,
                buffId = data.buffId,
                buffSpecialType = data.buffSpecialType,
                buffSpecialValue = data.buffSpecialValue,
                buffId2 = data.buffId2,
            };
            this.PlaceRoleIntegrate(_temp);
        }

        /// <summary>
        /// Creates one monster for a side on the next frame: lineId is the side's changed line with
        /// 4 as default, the level comes from the action, and a missing unit config is asserted.
        /// </summary>
        private void ManualCreateMonster(BattleBaseFrameAction _data)
        {
            ManualCreateMonsterFrameAction args = _data as ManualCreateMonsterFrameAction;
            PrintUtils.LogTable("测试木桩手动发怪", _data);
            int groupIndex = args.groupIndex;
            int round = this.battlePvpProxy.round;
            int gateId = this.battlePvpProxy.curGateId;
            int lineId = this.battlePvpProxy.GetChangeLine(groupIndex, 4);
            UnitInfo info = this.battleConfigProxy.Get_UnitData_data_unit_data(args.baseId);
            AssertExUtils.IsNotNull(info, "无法根据[{0}]找到UnitData", new object[] { args.baseId });
            var unitType = info.unit_category_type;
            var param = new CreateOppositeUnitFrameAction() {
                round = round, gateId = gateId, baseId = args.baseId, lineId = lineId, groupIndex = groupIndex, gridIndex = 1,
                hasTransmitEffect = false, level = args.lev
            };
            AddCreateOppositeUnit(param);
        }

        /// <summary>
        /// Only raises OnEndSinglePrepare; nothing in the action is read.
        /// </summary>
        private void EndSinglePrepare(BattleBaseFrameAction data)
        {
            this.NotifyEvent("OnEndSinglePrepare");
        }

        /// <summary>
        /// Applies a chosen rogue. For normal picks, selectIndex must be 0 or one past the waiting
        /// list's count, otherwise the action is dropped outside replays. A rogue already taken
        /// can_select_num times, and at least once, is refused: normal and multiple picks report
        /// the selection as finished and clear the wait flag, other types refresh the display.
        /// </summary>
        private void UseRogue(BattleBaseFrameAction _data)
        {
            UseRogueFrameAction args = _data as UseRogueFrameAction;
            int groupIndex = args.groupIndex;
            int rogueId = args.rogueId;
            UseRogueType type = (UseRogueType)args.type;
            RogueInfo info = this.battleRogueCtrl.GetRogueConfig(rogueId);
            var selectIndex = args.selectIndex;
            var aryWaitSelect = this.battleRogueCtrl.dicGroupIndexSelectRogueIdList[groupIndex];
            if (type == UseRogueType.normal)
            {
                // Example: with two rogues waiting, only selectIndex 0 or 3 is accepted.
                if (selectIndex != 0 && selectIndex != aryWaitSelect.Count + 1)
                {
                    if (!BattleDefine.isReplayBattle)
                    {
                        return;
                    }
                }
            }
            UseRogueData rogueData = MultiPlayerOp.Instance.GetHeroUseRogueData(groupIndex, rogueId);
            // Example: can_select_num 1 with one earlier use refuses the pick; with no earlier use
            // data the pick goes through.
            if (rogueData != null && rogueData.num >= info.can_select_num)
            {
                if (rogueData.num > 0)
                {
                    if (DebugUtils.IS_DEBUG)
                    {
                        PrintUtils.LogErrorFormat("肉鸽超过上限了还在收到帧操作[肉鸽ID:{0}][当前数量:{1}]", rogueId, rogueData.num);
                    }
                    if (type == UseRogueType.normal || type == UseRogueType.multiple)
                    {
                        NotifyEvent("SelectRogueSuccess", rogueId, groupIndex, type, false);
                        this.battleRogueCtrl.isWaitSelectRogue = false;
                    }
                    else
                    {
                        NotifyEvent("RefreshRogueShow", groupIndex);
                    }
                    return;
                }
            }
            // Success path: records the pick and fires every level event with the side and rogue
            // id, marking earnings for counting only for the local side when is_count_earning is
            // 1.
            battleRogueCtrl.UseRogueSuccess(rogueId, args.rogueIndex, groupIndex, type, args.multipleSelectNum, selectIndex);
            foreach (int eventId in info.level_event_id)
            {
                var isCountRogueEarning = this.battlePvpProxy.IsMe(groupIndex) && info.is_count_earning == 1;
                Dictionary<string, object> param = new Dictionary<string, object>()
                {
                    {
                        "groupIndex", groupIndex
                    },
                    {
                        "rogueId", rogueId
                    },
                    {
                        "isCountRogueEarning", isCountRogueEarning
                    }
                };
                EventBase.Create(eventId, param);
            }

            // Picks made through the old-treasure option also fire the side's stored extra events
            // once, after which they are cleared.
            if (args.useOldTreasureSelectRogue == 1)
            {
                var extraData = this.battleHeroEchoAttributeCtrl.GetMgicalTvChooseRogueEvents(groupIndex);
                if(extraData != null)
                {
                    foreach(var eventId in ConfigUtils.GetParamIntList(extraData, "events"))
                    {
                        EventBase.Create(eventId, new Dictionary<string, object>()
                        {
                            {"groupIndex", groupIndex },
                            {"rogueId", rogueId }
                        });
                    }
                    this.battleHeroEchoAttributeCtrl.ClearMgicalTvChooseRogueEvents(groupIndex);
                }
            }
            // When the side has special attribute 4046, UseSingleRogue also runs for it after each
            // accepted pick.
            if (this.battleHeroEchoAttributeCtrl.IsExistSpecAttr(4046, groupIndex))
            {
                this.battleHeroEchoAttributeCtrl.UseSingleRogue(groupIndex);
            }
            // Replays past frame 20 charge the rogue price and count the purchase here.
            if (BattleDefine.isReplayBattle && BattleDefine.logicFrame > 20)
            {
                battleProxy.ChangeExistSp(-battleProxy.GetBuyRoguePrice());
                battleProxy.AddRogueBuyCount();
                NotifyEvent("SetBuyRogueText");
            }
            battleAiCtrl.TryResetAIStatus(groupIndex);
        }

        /// <summary>
        /// Forwards the side and assignHeroId to the rogue controller's next multiple roll.
        /// </summary>
        private void NextMultipleRogue(BattleBaseFrameAction _data)
        {
            NextMultipleRogueFrameAction args = _data as NextMultipleRogueFrameAction;
            battleRogueCtrl.NextFrameMultipleRandomRogue(args.groupIndex, args.assignHeroId);
        }

        /// <summary>
        /// The action's contents are ignored; the refresh always passes 0 and false.
        /// </summary>
        private void RefreshRogue(BattleBaseFrameAction _data)
        {
            battleRogueCtrl.RefreshSingleRandomRogue(0, false);
        }

        /// <summary>
        /// Rogue grant after a max-step merge. The other side goes straight to the AI, with SP from
        /// NextBDSp when that side has AI run data and 0 otherwise. For the local side the action
        /// waits in aryWaitSingleRogueData while a selection or initial grant is pending; otherwise
        /// it rolls num rogues all of the given star, or a single rogue.
        /// </summary>
        private void SingleRogue(BattleBaseFrameAction _data)
        {
            SingleRogueFrameAction args = _data as SingleRogueFrameAction;
            if (!battlePvpProxy.IsMe(args.groupIndex))
            {
                battleAiCtrl.UseSpecHeroRogue(args.groupIndex, args.heroId, battleAiCtrl.runDataList.TryGetValue(args.groupIndex, out var aiRunData) ? battleAiCtrl.NextBDSp(aiRunData) : 0);
                return;
            }
            if (battleRogueCtrl.isWaitSelectRogue || battleRogueCtrl.isWaitInitialGetRogue)
            {
                aryWaitSingleRogueData.Add(args);
                return;
            }
            if (args.isMultiple)
            {
                // Example: num 3 and star 2 give the array [2, 2, 2].
                int[] parr = new int[args.num];
                for (int i = 0; i < args.num; i++)
                {
                    parr[i] = args.star;
                }
                battleRogueCtrl.MultipleRandomRogue(args.groupIndex, args.heroId, args.num, parr);
            }
            else
            {
                battleRogueCtrl.SingleRandomRogue(args.groupIndex, args.heroId, args.desc);
            }
        }

        /// <summary>
        /// Moves the oldest waiting action back into the local queue 6 frames ahead, one per call,
        /// and only when no selection or initial grant is pending.
        /// </summary>
        public void CheckWaitSingleRogue()
        {
            if (aryWaitSingleRogueData.Count == 0)
            {
                return;
            }
            if (battleRogueCtrl.isWaitSelectRogue)
            {
                return;
            }
            if (battleRogueCtrl.isWaitInitialGetRogue)
            {
                return;
            }
            SingleRogueFrameAction action = aryWaitSingleRogueData[0];
            aryWaitSingleRogueData.RemoveAt(0);
            battleFrameActionCtrl.AddLocalFrameAction(BattleDefine.logicFrame + 6, action);
        }

        /// <summary>
        /// Only the local side's refresh count is synced.
        /// </summary>
        private void SyncRogueRefreshNum(BattleBaseFrameAction _data)
        {
            SyncRogueRefreshNumFrameAction args = _data as SyncRogueRefreshNumFrameAction;
            if (battlePvpProxy.IsMe(args.groupIndex))
            {
                battleRogueCtrl.refreshNum = args.num;
            }
        }

        /// <summary>
        /// Three picks, repeats allowed, from the local side's enterRoleList; Random(1, Count) is
        /// shifted down by one to index the list. The draws happen before the IsMe check, so they
        /// are made for either side, but only the local side shows them.
        /// </summary>
        private void DrawFetchHero(BattleBaseFrameAction _data)
        {
            DrawFetchHeroFrameAction args = _data as DrawFetchHeroFrameAction;
            List<int> enterRoleList = this.battleProxy.enterRoleList;
            List<int> fetchList = new List<int>();
            for (int i = 1; i <= 3; i++)
            {
                int randomIndex = BattleHelper.Random(1, enterRoleList.Count);
                int unionId = enterRoleList[randomIndex - 1];
                fetchList.Add(unionId);
            }
            if (!this.battlePvpProxy.IsMe(args.groupIndex))
            {
                return;
            }
            this.battleFacade.NotifyEvent("OnDrawFetchHero", fetchList);
        }

        /// <summary>
        /// Forwards order, baseId and start and end positions unchanged.
        /// </summary>
        private void CreateMainUIManualUnit(BattleBaseFrameAction _data)
        {
            CreateMainuiManualUnitFrameAction args = _data as CreateMainuiManualUnitFrameAction;
            this.battlePvpCtrl.CreateMainUIManualUnit(args.order, args.baseId, args.initPosX, args.initPosZ, args.endPosX, args.endPosZ);
        }

        /// <summary>
        /// Adds buff 210072 to the entity named by the action; a missing entity is only logged.
        /// </summary>
        private void BigLottery(BattleBaseFrameAction _data)
        {
            var args = _data as BigLotteryFrameAction;
            var groupIndex = args.groupIndex;
            var entityId  = args.entityId;
            var entity = this.battleEntityProxy.GetEntity(entityId);
            if(entity != null)
            {
                BuffBase.Create(210072, entity);
            } else
            {
                PrintUtils.LogError("为啥Boss宝箱机关entity不存在？");
            }
        }

        /// <summary>
        /// Forwards the side, round and rogue id to BattlePvpRogueCtrl.UseRogue, looked up on the
        /// facade on each call.
        /// </summary>
        private void UsePvpRogue(BattleBaseFrameAction _data)
        {
            var args = _data as UsePvpRogueFrameAction;
            var groupIndex = args.groupIndex;
            var rogueId = args.rogueId;
            var round = args.round;
            var ctrl = Facade.GetCtrl<BattlePvpRogueCtrl>();
            ctrl.UseRogue(groupIndex, round, rogueId);
        }

        /// <summary>
        /// Skill-driven hero change: when both caster and target exist, a role strategy caster
        /// plays its skin skill through AI 1016, the target loses all debuffs and enters
        /// random_change_hero state, the skill is released at the target and the action's buff is
        /// added to it.
        /// </summary>
        private void UseSkillChangeHero(BattleBaseFrameAction _data)
        {
            SkillRandomChangeHeroFrameAction data = _data as SkillRandomChangeHeroFrameAction;
            PrintUtils.LogTable("BattleFrameActionCtrl:UseSkillChangeHero", data);
            int targetId = data.targetId;
            BattleBaseEntity ins = battleEntityProxy.GetEntity(data.relId);
            if (ins != null)
            {
                BattleBaseEntity target = battleEntityProxy.GetEntity(targetId);
                if (target != null)
                {
                    if (ins.IsRoleStrategy())
                    {
                        RoleStrategyAi aRSStrike = (RoleStrategyAi)ins.GetAI(1016);
                        if (aRSStrike != null)
                        {
                            aRSStrike.PlayElvesSkinSkill();
                        }
                    }      
                    target.RemoveAllDebuff();
                    target.SetState(EntityState.random_change_hero, null);
                    var skill = ins.GetSkillById(data.skillId);
                    battleTowerCtrl.ChangeTowerInheritData(data.skillId, 1);
                    List<int> args = new List<int>();
                    args.Add(targetId);
                    skill.Release(args);
                    BuffBase.Create(data.targetBuffId, target, null);
                }
            }
        }

        /// <summary>
        /// Applies one special attribute when a hero is placed, by its way code: 58 swaps a skill,
        /// 19 adds buffs, 45 and 53 add damage attributes, 30 changes skill crit spend unless
        /// ignoreSkill, and 65 changes an extra damage factor; other codes do nothing.
        /// </summary>
        public void ExecuteHeroSpecialAttrByPlace(BattleBaseEntity entity, ScSpecAttr eachAttr, bool ignoreSkill = false)
        {
            if (eachAttr.way == 58)
            {
                // way 58: target[0] names the skill to remove, value the skill to add, and args[0]
                // its level, with 0 or no args meaning the hero's current step.
                int removeSkillId = eachAttr.target.Length > 0 ? eachAttr.target[0] : 0;
                int skillId = eachAttr.value;
                int lev = eachAttr.args.Count > 0 ? eachAttr.args[0] : 0;
                if (removeSkillId != 0 && entity.GetSkillById(removeSkillId) != null)
                {
                    entity.RemoveSkill(removeSkillId);
                }
                if(lev == 0)
                {
                    lev = entity.entityData.step;
                }
                if (skillId != 0)
                {
                    GeometryEntitySkill skillById = entity.GetSkillById(skillId);
                    if (skillById != null && skillById.skillLev != lev)
                    {
                        entity.RemoveSkill(skillId);
                    }
                    skillById = new GeometryEntitySkill(skillId, lev, entity);
                    entity.AddSkill(skillById);
                    entity.SortSkills();
                }
            }
            else if (eachAttr.way == 19)
            {
                if (eachAttr.value == 0)
                {
                    PrintUtils.LogTable("上场添加buff数值不存在", eachAttr);
                }
                // way 19: with args present the buffs apply only when the hero's step is listed.
                // Example: args [2, 4] on a step-3 hero adds nothing. Each buff gets addNum set to
                // the value.
                bool valid =  true;
                if (eachAttr.args != null && eachAttr.args.Count > 0)
                {
                    valid = false;
                    foreach (int liftTimeStep in eachAttr.args)
                    {
                        if (liftTimeStep == entity.entityData.step)
                        {
                            valid = true;
                            break;
                        }
                    }
                }
                if (valid)
                {
                    foreach (int buffId in eachAttr.target)
                    {
                        BuffBase.Create(buffId, entity, new Dictionary<string, object> { ["addNum"] = eachAttr.value }, false);
                    }
                }               
            }
            else if (eachAttr.way == 45)
            {
                // way 45 and way 53 add value once to total_dmg_increase and dmg_increase
                // respectively.
                entity.ChangeAttr(Attr.total_dmg_increase, eachAttr.value);
            }
            else if (eachAttr.way == 53)
            {
                entity.ChangeAttr(Attr.dmg_increase, eachAttr.value);
            }
            else if (eachAttr.way == 30 && !ignoreSkill)
            {
                foreach (int skillId in eachAttr.target)
                {
                    entity.ChangeSkillSpendCrit(skillId, eachAttr.value);
                }
            } else if(eachAttr.way == 65)
            {
                entity.ChangeHeroExtraDmgFactor(eachAttr.value);
            }
        }

        /// <summary>
        /// Uses a mount skill once: the first matching mount with charges has its num set to 0, and
        /// nothing happens without one. Each skill of the mount skin is enabled on the side's role
        /// strategy entity, and type-100 skills that can release pick targets around that entity,
        /// preferring elites and bosses, then release when targets exist or the skill needs none.
        /// </summary>
        private void UseMount(BattleBaseFrameAction _data)
        {
            UseMountFrameAction data = _data as UseMountFrameAction;
            PrintUtils.LogTable("BattleFrameActionCtrl:UseMount", data);
            int groupIndex = data.groupIndex;
            int mountId = data.mountId;
            List<GroupIndexMountSkillInfo> mountData = battlePvpProxy.dicGroupIndexMountSkillDatas[groupIndex];
            bool isUse = false;

            foreach (var item in mountData)
            {
                if (item.id == mountId && item.num > 0)
                {
                    isUse = true;

                    item.num = 0;
                    break;
                }
            }
            if (!isUse)
            {
                return;
            }
            this.battleTowerCtrl.ChangeTowerInheritData(mountId, 1);
            var ins = battleChessProxy.GetRoleStrategyEntity(groupIndex);
            foreach (var skillInfo in SkinData.data_get_mount_skin[Define.ConfigKey(mountId, 1)].skill)
            {
                int skillID = skillInfo[0];
                GeometryEntitySkill skill = ins.GetSkillById(skillID);
                if (skill != null)
                {
                    skill.SetCanRel(true, 0);
                    if (skill.GetBaseConfig().skill_type == 100 && skill.CanRelease())
                    {
                        FindData findData = FindDataPool.Get();
                        findData.rangeParam = skill.GetAtkRange();
                        findData.baseConfig = skill.GetBaseConfig();
                        findData.levConfig = skill.GetConfig();
                        findData.SetEntity(ins);
                        findData.dmgRange = skill.GetDmgRange();
                        findData.skill = skill;
                        findData.targetNum = skill.GetTargetNum(new bool?(true));
                        findData.priorityEliteAndBoss = true;
                        VInt3 pos = ins.GetPos();
                        // centerGrid is the strategy entity's current position converted back to a
                        // grid.
                        findData.centerGrid = this.battleLevelProxy.PosToGrid(pos.x, pos.z);
                        List<int> relEntity = GeometrySkillSelector.SkillFirstFindEntity(findData);
                        if (relEntity.Count > 0 || skill.IsNotTargetRelease())
                        {
                            skill.Release(relEntity);
                        }
                    }
                }
            }
            NotifyEvent("OnUseMountSkillSuccess", mountId, groupIndex);
            battleReportCtrl.ReportUseMountSkill(groupIndex, mountId);
            battleAiCtrl.TryResetAIStatus(groupIndex);
        }

        /// <summary>
        /// Adds probValue to the extra merge weight for targetHeroId coming from lastHeroId,
        /// creating entries as needed; repeated calls accumulate. Example: two calls with 50 leave
        /// 100. lastHeroId 0 applies to every source in SimpleChangeRandomHero.
        /// </summary>
        public void AddHeroMergeExtraProb(int lastHeroId, int targetHeroId, int probValue, int groupIndex)
        {
            Dictionary<int, int> eachDic;
            if(!dicGroupIndexHeroMergeExtraProb[groupIndex].TryGetValue(targetHeroId, out eachDic))
            {
                eachDic = new Dictionary<int, int>();
                dicGroupIndexHeroMergeExtraProb[groupIndex][targetHeroId] = eachDic;
            }
            if (eachDic.ContainsKey(lastHeroId))
            {
                eachDic[lastHeroId] = eachDic[lastHeroId] + probValue;
            }
            else
            {
                eachDic[lastHeroId] = probValue;
            }
        }

        /// <summary>
        /// Releases skillId from relEntityId at targetEntityId; skipped silently when the caster or
        /// the skill no longer exists.
        /// </summary>
        public void DelayRelSkill(BattleBaseFrameAction _data)
        {
            var args = (DelayRelSkillFrameAction)_data;
            var groupIndex = args.groupIndex;
            var skillId = args.skillId;
            var relEntityId = args.relEntityId;
            var targetEntityId = args.targetEntityId;
            
            var relEntity = battleEntityProxy.GetEntity(relEntityId);
            var skill = relEntity != null ? relEntity.GetSkillById(skillId) : null;
            if(skill != null)
            {
                skill.SetCanRel(true, 0);
                skill.Release(new List<int> { targetEntityId }); 
            }
        }

        /**
         * 增加place_role_integrate帧操作，下一帧操作
         */
        public void AddPlaceRoleIntegrateAction(int grid, int heroId, int groupIndex, bool isPlaceBattleing, BattleDefine.HeroSource drawSource, int heroItemIndex = 0, int step = 0, bool isSuitableHeroStar = false)
        {
            PlaceRoleIntegrateFrameAction data = BattleFrameActionData.GetPlaceRoleIntegrateData(grid, heroId, groupIndex, isPlaceBattleing, drawSource, heroItemIndex, step, isSuitableHeroStar);
            AddLocalFrameAction(BattleDefine.logicFrame + 1, data);
        }

        /**
         * 增加place_role帧操作，下一帧操作
         */
        public void AddPlaceRoleAction(int grid, int heroId, int groupIndex, bool isPlaceBattleing, BattleDefine.HeroSource drawSource, int step)
        {
            PlaceRoleIntegrateFrameAction data = BattleFrameActionData.GetPlaceRoleData(grid, heroId, groupIndex, isPlaceBattleing, drawSource, step);
            AddLocalFrameAction(BattleDefine.logicFrame + 1, data);
        }

        /**
         * 增加place_pk_role帧操作，下一帧操作
         */
        public void AddPlacePkRoleAction(int grid, int heroId, int groupIndex, bool isPlaceBattleing, BattleDefine.HeroSource drawSource)
        {
            PlaceRoleIntegrateFrameAction data = BattleFrameActionData.GetPlacePkRoleData(grid, heroId, groupIndex, isPlaceBattleing, drawSource);
            AddLocalFrameAction(BattleDefine.logicFrame + 1, data);
        }

        /**
         * 增加recall_hero帧操作，下一帧操作
         */
        public void AddRecallHero(int unionId, int grid, int groupIndex, bool isSell = false, bool notShowEffect = false, bool isRightRow = false)
        {
            RecallHeroFrameAction data = BattleFrameActionData.GetRecallHeroData(unionId, grid, groupIndex, isSell, notShowEffect, isRightRow);
            AddLocalFrameAction(BattleDefine.logicFrame + 1, data);
        }

        /// <summary>
        /// Built directly rather than through BattleFrameActionData, so frameAction is set here to
        /// reach DelayRelSkill through the handles table; it runs 3 frames ahead.
        /// </summary>
        public void AddDelayRelSkill(int groupIndex, int skillId, int relEntityId, int targetEntityId)
        {
            DelayRelSkillFrameAction data = new DelayRelSkillFrameAction();
            data.frameAction = FrameAction.delay_rel_skill;
            data.groupIndex = groupIndex;
            data.skillId = skillId;
            data.relEntityId = relEntityId;
            data.targetEntityId = targetEntityId;
            AddLocalFrameAction(BattleDefine.logicFrame + 3, data);
        }

        /**
         * 增加upgrade_skill_level帧操作，下一帧操作
         */
        public void AddUpgradeSkillLevel(int heroId, int skillId, int skillLevel, int groupIndex)
        {
            UpgradeSkillLevelFrameAction data = BattleFrameActionData.GetUpgradeSkillLevelData(heroId, skillId, skillLevel, groupIndex);
            AddLocalFrameAction(BattleDefine.logicFrame + 1, data);
        }

        /**
         * 增加upgrade_hero帧操作，下一帧操作
         */
        public void AddUpgradeHero(int unionId, int step, int groupIndex)
        {
            UpgradeHeroFrameAction data = BattleFrameActionData.GetUpgradeHeroData(unionId, step, groupIndex);
            AddLocalFrameAction(BattleDefine.logicFrame + 1, data);
        }

        /**
         * 增加fall_step_hero帧操作，下一帧操作
         */
        public void AddFallStepHero(int unionId, int step, int groupIndex)
        {
            FallStepHeroFrameAction data = BattleFrameActionData.GetFallStepHeroData(unionId, step, groupIndex);
            AddLocalFrameAction(BattleDefine.logicFrame + 1, data);
        }

        /**
         * 增加place_hero_moved帧操作，下一帧操作
         */
        public void AddPlaceHeroMoved(int lastGrid, int selectGrid, int lastGridHeroId, int selectGridHeroId, int groupIndex, bool allowExchange)
        {
            PlaceHeroMovedFrameAction data = BattleFrameActionData.GetPlaceHeroMovedData(lastGrid, selectGrid, lastGridHeroId, selectGridHeroId, groupIndex, allowExchange);
            AddLocalFrameAction(BattleDefine.logicFrame + 1, data);
        }

        /**
         * 增加create_opposite_unit帧操作，下一帧操作
         */
        public void AddCreateOppositeUnit(CreateOppositeUnitFrameAction param)
        {
            CreateOppositeUnitFrameAction data = BattleFrameActionData.GetCreateOppositeUnitData(param);
            AddLocalFrameAction(BattleDefine.logicFrame + 1, data);
        }

        /**
        * 增加create_mainui_manual_unit帧操作，生成主界面怪物
        */
        public void AddCreateMainUIManualUnit(int frame, int order, int baseId, int initPosX, int initPosZ, int endPosX, int endPosZ)
        {
            CreateMainuiManualUnitFrameAction param = BattleFrameActionData.GetCreateMainUIManualUnit(order, baseId, initPosX, initPosZ, endPosX, endPosZ);
            // frame is an offset from the current logic frame, not an absolute frame number.
            AddLocalFrameAction(BattleDefine.logicFrame + frame, param);
        }

        /**
         * 增加random_change_hero帧操作，下一帧操作
         */
        public void AddRandomChangeHero(int unionId, int step, int grid, int groupIndex, BattleDefine.HeroSource drawSource, int buffId = 0, int buffSpecialType = 0, int buffSpecialValue = 0, int buffId2 = 0, int heroId = 0, bool isIgnoreSelf = false)
        {
            RandomChangeHeroFrameAction data = BattleFrameActionData.GetRandomChangeHero(unionId, step, grid, groupIndex, drawSource, buffId, buffSpecialType, buffSpecialValue, buffId2, heroId, isIgnoreSelf);
            AddLocalFrameAction(BattleDefine.logicFrame + 1, data);
        }

        /**
        * 增加use_pvp_box帧操作，下一帧操作
        */
        public void AddUsePvpBox(int boxId, int groupIndex, Vector3 dragPos)
        {
            UseBoxFrameAction data = BattleFrameActionData.GetUsePvpBoxData(boxId, groupIndex, dragPos);
            AddLocalFrameAction(BattleDefine.logicFrame + 1, data);
        }

        public void AddReplaceHeroGlobal(int groupIndex, int lastRoleIndex, int newRoleIndex)
        {
            ReplaceHeroGlobalFrameAction data = BattleFrameActionData.GetReplaceHeroGlobalData(groupIndex, lastRoleIndex, newRoleIndex);
            AddLocalFrameAction(BattleDefine.logicFrame + 1, data);
        }

        public void AddEndSinglePrepare()
        {
            EndSinglePrepareFrameAction data = BattleFrameActionData.GetEndSinglePrepareData();
            AddLocalFrameAction(BattleDefine.logicFrame + 1, data);
        }

        public void AddAssignChangeHero(int groupIndex, int lastHeroUnitId, int targetHeroId, int targetStep, int buffId, int buffSpecialType, int buffSpecialValue, int buffId2, bool isPlaceBattleing)
        {
            AssignChangeHeroFrameAction data = BattleFrameActionData.GetAssignChangeHero(groupIndex, lastHeroUnitId, targetHeroId, targetStep, buffId, buffSpecialType, buffSpecialValue, buffId2, isPlaceBattleing);
            // isRealOp is passed explicitly as false, the same as the default.
            AddLocalFrameAction(BattleDefine.logicFrame + 1, data, false);
        }

        public void AddOpenGrid(int grid, int unlockSpend, int groupIndex, bool isSpec, int rogueId = 0, int rogueIndex = 0)
        {
            OpenGridFrameAction data = BattleFrameActionData.GetOpenGridData(grid, unlockSpend, groupIndex, isSpec, rogueId, rogueIndex);
            AddLocalFrameAction(BattleDefine.logicFrame + 1, data);
        }

        public void AddUseRogue(int rogueId, int rogueIndex, int groupIndex, BattleDefine.UseRogueType type)
        {
            UseRogueFrameAction data = BattleFrameActionData.GetUseRogue(rogueId, rogueIndex, groupIndex, (int)type);
            AddLocalFrameAction(BattleDefine.logicFrame + 1, data);
        }

        public void AddSingleRogue(int groupIndex, int heroId = 0, int num = 0, int star = 0, bool isMultiple = false)
        {
            SingleRogueFrameAction data = BattleFrameActionData.GetSingleRogue(groupIndex, heroId, num, star, isMultiple);
            AddLocalFrameAction(BattleDefine.logicFrame + 1, data);
        }

        public void AddDrawFetchHero(int groupIndex)
        {
            DrawFetchHeroFrameAction data = BattleFrameActionData.GetDrawFetchHero(groupIndex);
            AddLocalFrameAction(BattleDefine.logicFrame + 1, data);
        }

        public void AddSyncRogueRefreshNum(int groupIndex, int num)
        {
            SyncRogueRefreshNumFrameAction data = BattleFrameActionData.GetSyncRogueRefreshNum(groupIndex, num);
            AddLocalFrameAction(BattleDefine.logicFrame + 1, data);
        }

        public void AddUsePvpRogue(int groupIndex, int round, int rogueId)
        {
            UsePvpRogueFrameAction data = BattleFrameActionData.GetUsePvpRogue(groupIndex, round, rogueId);
            AddLocalFrameAction(BattleDefine.logicFrame + 1, data);
        }
    }
}
