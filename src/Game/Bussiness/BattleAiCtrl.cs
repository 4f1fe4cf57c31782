/*
 * Runs the computer-controlled players of a two-group battle, keeping one BattleAiRunElement per
 * group (1 or 2) in runDataList, built by SetData and then updated by battle callbacks such as
 * SetAiHeroGrid, AddSp and ChangeFreeDrawNum. In rule mode Update calls Run, which fires due
 * queued operations and, every fifth frame, tries a summon, a rogue pick and a mount or strategy
 * skill. Variants are chosen by name through the handler dictionaries filled by OnInitComplete. In
 * model mode, InitAiRequestData selects an AIModel, UpdateRunNewAI sends requests when per-group
 * countdowns expire, and ExecuteDecision applies the model's command.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Game.Bussiness;
using Game.BussinessData;
using Game.Logic;
using LuaInterface;
using UnityEngine;
using Unity.Mathematics;
using DG.Tweening;

namespace Game.Bussiness
{
    // 战斗ai
    public class BattleAiCtrl : Controller
    {
        /// <summary>
        /// OneBasedList is read from index 1 throughout this class: RequestType[1] is "state",
        /// RequestType[2] is "bd" and RequestType[3] is "result", while RequestEndResultType[2] and
        /// [3] are "win" and "lose". The request builders and senders compare their type argument
        /// against these entries, so reordering a list changes which branch a request takes.
        /// </summary>
        public static OneBasedList<string> RequestCommand = new OneBasedList<string> { "no_action", "buy_hero", "merge_hero", "buy_bd", "choose_bd", "active_skill" };
        public static OneBasedList<string> RequestType = new OneBasedList<string> { "state", "bd", "result" };
        public static OneBasedList<string> RequestEndResultType = new OneBasedList<string> { "none", "win", "lose" };
        /// <summary>
        /// Field names for the per-region monster counts. GetBuildRequestArenaAiData writes each
        /// count from the level proxy under reportArenaMonsterKey[regionKey], so the region keys it
        /// receives are expected to fall between 1 and 6.
        /// </summary>
        public static OneBasedList<string> reportArenaMonsterKey = new OneBasedList<string> {"grid_1_monsters", "grid_2_monsters", "grid_3_monsters", "grid_4_monsters", "grid_5_monsters", "grid_6_monsters"};

        // key=车库类型id，对应的是ai请求的网络地址
        public static Dictionary<int, string> aiTypeOfOnlineUrl = new Dictionary<int, string>()
        {
            { 1, "http://203.0.113.10:8089/demo_url" },
            { 2, "http://203.0.113.10:8090/demo_url" },
            { 3, "http://203.0.113.10:8091/demo_url" },
        };

        // key=挂件id, value=使用优先级
        public static Dictionary<int, int> relMountPrioritys = new Dictionary<int, int>()
        {
            { 20001, 1 },
            { 20002, 2 },
        };

        private bool AIDebug = false;
        // key=ai等级, value={操作序号=操作类型}
        private Dictionary<int, Dictionary<int, int>> preOpData = null;
        /// <summary>
        /// Gates the Debug helper and is set through SetAiDebug. When false, Debug returns before
        /// joining any arguments, so debug calls cost little in normal play.
        /// </summary>
        private bool isDebug = false;
        /// <summary>
        /// Collaborators resolved from the facade by OnLuaReload, which OnInitialize calls. The
        /// methods below use them without null checks, so they are only usable once initialization
        /// has run.
        /// </summary>
        private BattleFrameActionCtrl battleFrameActionCtrl = null;
        private PlayerGuideCtrl playerGuideCtrl = null;
        private BattleRogueCtrl battleRogueCtrl = null;
        private BattleLiveHeroDataCtrl battleLiveHeroDataCtrl = null;
        private BattleEnterCtrl battleEnterCtrl = null;
        private BattleAiBotCtrl battleAiBotCtrl = null;
        private BattleReportCtrl battleReportCtrl = null;
        private BattlePvpCtrl battlePvpCtrl = null;
        private BattleProxy battleProxy = null;
        private BattlePvpProxy battlePvpProxy = null;
        private BattleLevelProxy battleLevelProxy = null;
        private BattleEntityProxy battleEntityProxy = null;
        private BattleConfigProxy battleConfigProxy = null;
        private BattleChessProxy battleChessProxy = null;
        private HeroProxy heroProxy = null;
        private BattleDataProxy battleDataProxy;
        private BattleHeroEchoAttributeCtrl battleHeroEchoAttributeCtrl;
        private BattleFacade battleFacade;
        /// <summary>
        /// Summon price table, read from chess const 201 on the first NextDrawSp call and then
        /// kept. Entry n is the price after n paid summons, and the last entry is reused once the
        /// summon count passes the end of the table.
        /// </summary>
        private List<int> spCostL = null;
        /// <summary>
        /// Shared game context; its LuaState creates every LuaTable this class hands to the local
        /// model or sends to the server.
        /// </summary>
        private Game.Logic.GameContext ctx = Game.Logic.GameContext.GetInstance();

        // baseId:starFactor   struct: SLFloat data
        private Dictionary<int, float> starFactor = new Dictionary<int, float>();
        // floor:bdFactor   struct: SLFloat data
        private Dictionary<int, float> bdFactor = new Dictionary<int, float>();
        // baseId:factor   struct: SLFloat data
        private Dictionary<int, float> heroFactor = new Dictionary<int, float>();
        /// <summary>
        /// Filled once in SetData from the hero factor table: a key exists for every configured
        /// hero, and its value is true when the row marks it as an output hero. OnMergeRandomHero
        /// and BDRand test only whether the key exists, while the merge and rogue-weight code also
        /// reads the value.
        /// </summary>
        private Dictionary<int, bool> isOutputHero = new Dictionary<int, bool>();
        /// <summary>
        /// Per-hero summon cap from the same factor table. InitRunData copies it into
        /// runData.dicHeroFixNum through the indexer, so every lineup hero needs a row here.
        /// </summary>
        private Dictionary<int, int> heroNumMax = new Dictionary<int, int>();

        /// <summary>
        /// Master switch for the rule AI: Update and the state mutators return early while it is
        /// false. ResetData turns it back on, Switch flips it and SetEnabled sets it.
        /// </summary>
        private bool isRunning = true;
        /// <summary>
        /// Per-group AI state keyed by group index 1 or 2. Most methods index it directly, so
        /// SetData must have created the entry for a group before anything refers to that group.
        /// </summary>
        public Dictionary<int, BattleAiRunElement> runDataList = new Dictionary<int, BattleAiRunElement>();

        // key=BattleAiDefine.AiOp, value=opHandle
        private Dictionary<BattleAiDefine.AiOp, Action<BattleAiOp>> handles = new Dictionary<BattleAiDefine.AiOp, Action<BattleAiOp>>();
        // 存储肉鸽条件判断的函数  key=命题, value=function(struct:RogueInfo data, struct:Var data, struct:BattleAiRunElement runData) 
        private Dictionary<string, Func<RogueInfo, Dictionary<string, DynamicValueInfo>, BattleAiRunElement, bool>> rogueCondHandles = new Dictionary<string, Func<RogueInfo, Dictionary<string, DynamicValueInfo>, BattleAiRunElement, bool>>();
        // 存储精力消耗策略的函数  key=策略名, value=function(groupIndex, struct:BattleAiRunElement runData)
        private Dictionary<string, Func<int, BattleAiRunElement, bool>> spCostHandles = new Dictionary<string, Func<int, BattleAiRunElement, bool>>();
        /// <summary>
        /// Rogue-pick strategies M1 to M3 keyed by robotConfig.bd_select. DoUseRogue calls the
        /// configured one with the rogue price and a filtered copy of the rogue pool, and the
        /// strategy applies the pick and updates the run data itself.
        /// </summary>
        private Dictionary<string, Func<int, BattleAiRunElement, int, List<BattleAiRoguePool>, bool>> bdSelectHandles = new Dictionary<string, Func<int, BattleAiRunElement, int, List<BattleAiRoguePool>, bool>>();
        /// <summary>
        /// Merge strategies N1 to N3 keyed by robotConfig.merge_select. FixTimeMerge uses them in
        /// place of IntelligenceMerge when a name is configured; an unknown name makes FixTimeMerge
        /// return false.
        /// </summary>
        private Dictionary<string, Func<int, BattleAiRunElement, bool>> mergeSelectHandles = new Dictionary<string, Func<int, BattleAiRunElement, bool>>();
        // 表情
        private List<int> faceList = new List<int>();
        /// <summary>
        /// Makes CheckChangeRobotAttr apply the robot damage bonus at most once; InitData clears it
        /// at the start of each setup.
        /// </summary>
        private bool isCheckChangeRobotAttr = false;
        /// <summary>
        /// When set, CheckChangeRobotAttr runs even if the old-model path has not enabled attribute
        /// changes.
        /// </summary>
        public bool isGMOpenOldAI = false;
        public int aiType;
        public bool isGmOpenTargetAI = false;

        /// <summary>
        /// Countdown loaded into dicCurDelayActionEndRequest after an AI action. UpdateRunNewAI
        /// subtracts each update's delta and sends the next request once the value drops below
        /// zero: with a delta of 33, the value 198 expires on the seventh update (198 − 7 × 33 =
        /// −33).
        /// </summary>
        private int delayActionEndRequest = 198;

        // -----------新ai车库 start---------------
        private bool isOverRougeCheck = false;                                              // 是否检查暴狗数据
        /// <summary>
        /// Set by ReSetInitReAiquestData so that the first UpdateRunNewAI sends one request for
        /// each side before any countdown exists; it is cleared on that first use.
        /// </summary>
        private bool isNeedFirstRequestAi = false;                                          // 是否发送开局ai请求数据
        private int? beginGridCount = null;                                                 // 开局时除去叠格部分格子数
        /// <summary>
        /// Unlocked grid count recorded per group the first time a request is built. max_grid
        /// reports this value plus the maximum number of grids that can still be opened.
        /// </summary>
        private Dictionary<int, int> dicBeginGridCount = new Dictionary<int, int>();        // key=策略组id, value=开局时除去叠格部分格子数
        /// <summary>
        /// Per-group map from board grid to the entity id standing there, refreshed from live
        /// entities by GetHeroDataRequestList. ExecuteDecision and DoAIActionUseActiveSkill use it
        /// to turn the grid numbers a model returns into entity ids for frame actions.
        /// </summary>
        private Dictionary<int, Dictionary<int, int>> gridUnionHerIdDic = new Dictionary<int, Dictionary<int, int>>() // key=策略组id，key=格子id，value=英雄唯一id记录
        {
            {1, new Dictionary<int, int>() },
            {2, new Dictionary<int, int>() }
        };
        public bool isGmOpenSelfAI = false;                                                        // 是否gm强制手动打开
        /// <summary>
        /// True while the model AI is active: Update then calls UpdateRunNewAI and skips the rule
        /// AI. ReSetInitReAiquestData turns it on; ClearArenaRequestData, a failed model load and a
        /// predict_error decision turn it off.
        /// </summary>
        private bool isOpenArenaAI = false;                                                 // 是否开启输赢进入下一关限制战力AI
        /// <summary>
        /// Set when the model answers predict_error, just before ExecuteDecision falls back to the
        /// old model path.
        /// </summary>
        private bool aiPredictError = false;                                                // 预测是否出错
        private bool isAIBuyingRogue = false;                                               // ai是否购买暴狗中
        /// <summary>
        /// One-shot monster-count triggers used by CheckMonsterChangeRequestAI. They are shared by
        /// both groups rather than kept per group, and ClearArenaRequestData clears them.
        /// </summary>
        private bool isOver10Request = false;                                               // 英雄数量是否超10
        private bool isOver20Request = false;                                               // 英雄数量是否超20
        /// <summary>
        /// True from the moment a rogue choice list is sent for a group until
        /// DoAIActionSelectRougue handles the answer. While true, sp and monster changes do not
        /// schedule new requests for that group.
        /// </summary>
        private Dictionary<int, bool> dicIsAIBuyingRogue = new Dictionary<int, bool>()      // key=策略组id，value=是否购买暴狗中
        {
            {1, false },
            {2, false }
        };
        /// <summary>
        /// Request state per group: requesting while a request is out, do_action while an action
        /// taken from a decision is in progress, none when idle. UpdateRunNewAI fires an expired
        /// countdown only when the group is none, and the change checks also wait for none.
        /// </summary>
        private Dictionary<int, BattleAiDefine.RequestStatus> dicIsRequestAIing = new Dictionary<int, BattleAiDefine.RequestStatus>()      // key=策略组id，value=是否有发送新AI请求中
        {
            { 1, BattleAiDefine.RequestStatus.none},
            { 2, BattleAiDefine.RequestStatus.none}
        };
        /// <summary>
        /// One reusable Lua table per group. Each build overwrites its fields and returns the same
        /// table, so a caller holding an earlier result sees it change.
        /// </summary>
        private Dictionary<int, LuaTable> requestData = null;                               // key=策略组id，value=ai决策上传数据
        /// <summary>
        /// Rogues already chosen per group, appended by AddSelectedRogueData while the model AI is
        /// on, and sent as bd_list or selected_bd.
        /// </summary>
        private Dictionary<int, List<LuaTable>> dicSelectedBd = null;                       // key=策略组id，value=已经选过的暴狗数据集合
        private LuaTable arySelectedBdList = null;                                          // 已经选过的暴狗数据集合
        /// <summary>
        /// Cached per-group hero state tables. GetHeroDataRequestList rebuilds an entry only while
        /// the live hero data reports its step list as dirty and otherwise returns the cached
        /// table.
        /// </summary>
        private Dictionary<int, LuaTable> aryHeroDataList = null;                           // key=策略组id，value=英雄状态数据
        /// <summary>
        /// Cached per-group merge options, rebuilt by GetAIMergeHeroReportList when the step list
        /// is dirty.
        /// </summary>
        private Dictionary<int, List<LuaTable>> aryCanMergeHeroList;                        // key=策略组id，value=当前可合并的英雄列表
        
        /// <summary>
        /// Set from aiTypeOfOnlineUrl[aiUrlType] in ReSetInitReAiquestData; both HTTP senders begin
        /// their request URL with it.
        /// </summary>
        private string arenaAiRequestUrl = null;                                            // ai请求地址

        /// <summary>
        /// Set to 40003 by ReSetInitReAiquestData. GetAIMergeHeroReportList treats entities with
        /// this base id and angelNature 4 as merge partners for any hero of the same step.
        /// </summary>
        private int angelBaseId;                                                            // 天使赤鸾的基表id

        /// <summary>
        /// Decides which sides the model drives. Update runs the rule AI for group 2 only under
        /// TargetOldSelfNone or TargetOldSelfNew, UpdateReqestSelfAI acts only under
        /// TargetOldSelfNew or TargetNewSelfNew, and UpdateReqestTargetAI only under
        /// TargetNewSelfNone or TargetNewSelfNew.
        /// </summary>
        public BattleAiDefine.AIModel curAIModel = BattleAiDefine.AIModel.None;             // 当前是哪种新AI模型
        /// <summary>
        /// Transport for each side's model: Online and OnlineV2 go over HTTP, Offline runs a local
        /// model through a BattleAiBotCtrl. Under OnlineV2 the state and rogue lists use separate
        /// senders.
        /// </summary>
        public BattleAiDefine.AINewModelType curSelfNewModelType = BattleAiDefine.AINewModelType.None;    // 自己用的新ai模式，True用户端
        public BattleAiDefine.AINewModelType curTargetNewModelType = BattleAiDefine.AINewModelType.None;  // 对手用的的新ai模式，True用户端
        /// <summary>
        /// Key into aiTypeOfOnlineUrl. ClearArenaRequestData resets it to 1 and the HTTP debug path
        /// in InitAiModel sets 3.
        /// </summary>
        public int aiUrlType;                                                               // 车库ai用户端类型，对应aiTypeOfOnlineUrl中的key

        /// <summary>
        /// Enables merge-weight corrections: OnMergeRandomHero returns 0 unless it is set.
        /// ReSetInitReAiquestData and the old-model branch of InitAiModel set it.
        /// </summary>
        private bool isCheatingArenaAI;                                                     // 是否开启车库ai
        /// <summary>
        /// Local model runners for the player's side and the opponent, fetched in
        /// ReSetInitReAiquestData when that side's model type is Offline. RequestOfflineModel picks
        /// one by IsMe, and ClearArenaRequestData calls DeleteMe on each and drops the reference.
        /// </summary>
        private BattleAiBotCtrl myBattleBotAICtr;                                                     // 我方ai模拟运行对局全局
        private BattleAiBotCtrl targetBattleBotAICtr;                                               // 对方ai模拟运行对局全局

        /// <summary>
        /// Choice list last sent to a model for each group. While an entry exists,
        /// DoAIActionBuyRougue does nothing; DoAIActionSelectRougue looks the answer up in it and
        /// removes it on success.
        /// </summary>
        private Dictionary<int, LuaTable> dicSendAiRougueList = null;                       // key=策略组id, 已发送过的ai可buff列表
        /// <summary>
        /// Set only by InitMinePvpRequestData and cleared by ClearArenaRequestData.
        /// </summary>
        private bool isAutoHostingAI = false;                                               // 是否是取消托管timer检测类型ai，true使用，没有双人托管概念不需要考虑
        private bool isOpenTargetNewAI;                                                     // 是否打开新版对方ai
        /// <summary>
        /// Per-group cache of summed damage-increase attributes by career, built once per group by
        /// GetAIHeroDmgIncrease and reset by ClearArenaRequestData and ReSetInitReAiquestData.
        /// </summary>
        private Dictionary<int, Dictionary<HeroEnum.Career, float>> dicCareerDmgIncreaseList = null; // key=策略组id，value=装备职业增伤列表
        /// <summary>
        /// Lets CheckChangeRobotAttr apply its bonus. The old-model branch of InitAiModel sets it
        /// and the new-model branch clears it.
        /// </summary>
        private bool isCheatingAttrChangeArenaAI;                                           // 是否开启车库车手及肉鸽永久修改属性ai
        // -----------新ai车库 end---------------

        public BattleAiCtrl(Facade facade) : base(facade)
        {
        }

        // ----------------- 挂机 begin ---------------

        // 每帧执行ai决策运算
        // :param delta
        // :return
        public void Update(int delta)
        {
            // Nothing runs outside battle, while the controller is switched off, or during a rest
            // round.
            if (!this.battleProxy.isBattle)
            {
                return;
            }

            if (!this.isRunning)
            {
                return;
            }

            // 如果阻滞则不执行
            if (this.battlePvpProxy.IsRestRound())
            {
                return;
            }

            int frame = BattleDefine.logicFrame;

            // ---------------车库测试 start---------------
            // 开启车库ai
            if (isOpenArenaAI && BarracudaModel.Loaded)
            {
                // Model-driven requests start even before frame 5, but only once the Barracuda
                // model reports it has loaded, which also holds for the HTTP model types.
                UpdateRunNewAI(delta);
            }
            // ---------------车库测试   end---------------

            if (frame < 5)
            {
                return;
            }

            // The rule AI runs only while the model AI is off. In the Special run type both groups
            // are driven; otherwise only group 2, and only against a robot under an old-target
            // model.
            if (!isOpenArenaAI)
            {
                if (BattleDefine.RUN_TYPE == BattleDefine.RunType.Special)
                {
                    this.Run(1);
                    this.Run(2);
                }
                else
                {
                    if (this.battlePvpProxy.isRobot && (curAIModel == BattleAiDefine.AIModel.TargetOldSelfNone || curAIModel == BattleAiDefine.AIModel.TargetOldSelfNew))
                    {
                        this.Run(2);
                    }
                }
            }
        }

        // 设置ai英雄格子
        // :param unionId Number  1~
        // :param grid Number
        // :return
        public void SetAiHeroGrid(int unionId, int grid, int groupIndex, int step, int baseId)
        {
            if (!this.isRunning)
            {
                return;
            }

            // A hero that moves is registered again, so its previous entry is removed first;
            // without this the list would hold two grids for one unionId.
            this.RemoveAiHeroGrid(unionId, groupIndex);
            BattleAiRunElement runData = this.runDataList[groupIndex];

            // The hero's attack distance is stored with the grid entry, so the base id must exist
            // in the hero config.
            Game.BussinessData.HeroInfo heroConfig = battleConfigProxy.Get_HeroData_data_get_base(baseId);
            // emplace
            runData.dicHeroGrids.Add(
                new BattleAiHeroGrid()
                {
                    atkDis = heroConfig.atk_dis,
                    unionId = unionId,
                    baseId = baseId,
                    grid = grid,
                    step = step,
                    isUse = false,
                    updateFrame = BattleDefine.logicFrame
                });
            // Group 2 sorts with SortLessThan on grid and group 1 with SortBigThan, giving the two
            // sides opposite scan orders. MergeStepData and SBMerge take the first matching pair
            // in list order, so this order decides which copies are merged.
            if (groupIndex == 2)
            {
                runData.dicHeroGrids.Sort(delegate (BattleAiHeroGrid a, BattleAiHeroGrid b) { return AlgoUtils.SortLessThan(a.grid, b.grid); });
            }
            else
            {
                runData.dicHeroGrids.Sort(delegate (BattleAiHeroGrid a, BattleAiHeroGrid b) { return AlgoUtils.SortBigThan(a.grid, b.grid); });
            }
            this.Debug(groupIndex, "设置英雄:", grid, unionId, runData.dicHeroGrids.Count);
        }

        // 移除ai英雄格子
        // :param unionId Number 1~
        // :return
        public void RemoveAiHeroGrid(int unionId, int groupIndex)
        {
            if (!this.isRunning)
            {
                return;
            }

            BattleAiRunElement runData = this.runDataList[groupIndex];
            // Only the first entry with this unionId is removed; the break also keeps the index
            // loop valid after RemoveAt.
            for (int i = 0; i < runData.dicHeroGrids.Count; i++)
            {
                BattleAiHeroGrid v = runData.dicHeroGrids[i];
                if (v.unionId == unionId)
                {
                    runData.dicHeroGrids.RemoveAt(i);
                    this.Debug(groupIndex, "移除英雄:", v.grid, v.unionId, runData.dicHeroGrids.Count);
                    break;
                }
            }
        }

        // 获取策略行动组精力
        public int GetSp(int groupIndex)
        {
            // Uses the dictionary indexer, so it throws KeyNotFoundException if the group has no
            // run data.
            return this.runDataList[groupIndex].sp;
        }

        // 设置策略行动组精力
        // :param groupIndex
        // :param value
        // :return
        public void AddSp(int groupIndex, int value)
        {
            if (!this.isRunning)
            {
                return;
            }

            // 单机模式两侧同时增加
            if (battleProxy.IsPve())
            {
                this.runDataList[1].sp += value;
                this.runDataList[2].sp += value;
                return;
            }

            Debug(groupIndex, "获得sp:", value);
            this.runDataList[groupIndex].sp += value;
            // After the change, the model AI may schedule a request, for example when the new sp
            // covers the next summon or rogue.
            CheckSpChangeRequestAI(groupIndex);
        }

        /// <summary>
        /// Same effect as AddSp without the debug log; a negative value lowers sp and can still
        /// trigger the request check.
        /// </summary>
        public void ChangeSp(int groupIndex, int value)
        {
            if (!this.isRunning)
            {
                return;
            }

            // 单机模式两侧同时增加
            if (battleProxy.IsPve())
            {
                this.runDataList[1].sp += value;
                this.runDataList[2].sp += value;
                return;
            }

            this.runDataList[groupIndex].sp += value;
            CheckSpChangeRequestAI(groupIndex);
        }

        // 更改免费招募数量
        // :param groupIndex
        // :param num
        // :return
        public void ChangeFreeDrawNum(int groupIndex, int num)
        {
            if (!this.isRunning)
            {
                return;
            }

            BattleAiRunElement runData = this.runDataList[groupIndex];
            // A null count is read as 0, so the first call turns both counts from null into num.
            // From then on NextDrawSp charges nothing while freeDrawNum is above zero and shifts
            // later prices by freeDrawNumMax. Example: null and num 2 give freeDrawNum 2 and
            // freeDrawNumMax 2.
            runData.freeDrawNum = runData.freeDrawNum.GetValueOrDefault() + num;
            runData.freeDrawNumMax = runData.freeDrawNumMax.GetValueOrDefault() + num;
        }

        public void ChangeHeroFixNum(int groupIndex, int baseId, int num)
        {
            if (!this.isRunning)
            {
                return;
            }

            BattleAiRunElement runData = this.runDataList[groupIndex];
            // Overwrites the cap for this hero. A cap of 0 or less turns off the cap checks in
            // MergeFixedNumHero and OnMergeRandomHero.
            runData.dicHeroFixNum[baseId] = num;
        }

        // 修正合成的某个星级英雄
        public int OnMergeRandomHero(int groupIndex, int step, int? fixCount)
        {
            // Chooses which hero base id a summon or merge should produce at a given star step, or
            // returns 0 to leave the normal choice alone. It returns 0 when the controller is off,
            // the group has no live AI or merge strategy, or weight corrections are disabled.
            if (!this.isRunning)
            {
                return 0;
            }

            BattleAiRunElement runData = this.runDataList[groupIndex];
            if (!runData.runAi)
            {
                return 0;
            }

            if (runData.mergeStrategyId == 0)
            {
                return 0;
            }

            if (!isCheatingArenaAI)
            {
                return 0;
            }

            // The per-step correction counter reads 0 when missing, though InitRunData seeds steps
            // 1 to 4 with 1. A given fixCount replaces it, so DoFectch, which passes 1, reads the
            // first row each time.
            int curStarMergeCount;
            runData.dicMergeStarCount.TryGetValue(step, out curStarMergeCount);
            if (fixCount != null)
            {
                curStarMergeCount = (int)fixCount;
            }
            
            // Weight rows are keyed as step × 10000 + count, matching star × 10000 + merge_index
            // in InitRunData: step 1 with count 1 reads key 10001, count 2 reads 10002. Without a
            // row for the key nothing is chosen and 0 is returned.
            int mergeIndex = step * 10000 + curStarMergeCount;
            List<BattleAiBdRandWeightItem> weightConfig;
            if (runData.dicHeroMergeWeight.TryGetValue(mergeIndex, out weightConfig))
            {
                // The counter advances before the choice is made, so the next call at this step
                // reads the following row.
                runData.dicMergeStarCount[step] = curStarMergeCount + 1;
                
                Dictionary<int, int> dicSelectValue;
                List<BattleAiRoguePool> selectValueList;
                GetSelectValue(groupIndex, runData, out dicSelectValue, out selectValueList);
                // Scores from GetSelectValue are sorted with SortBigThan so that the loop below
                // meets higher-scoring heroes first.
                selectValueList.Sort(delegate (BattleAiRoguePool x, BattleAiRoguePool y) { return AlgoUtils.SortBigThan(x.selectValue, y.selectValue); });

                // The high and low heroes fixed at setup are kept; the loop only fills a slot that
                // is still null.
                int? hightBaseId = runData.hightBaseId;
                int? lowBaseId = runData.lowBaseId;
                
                List<int> otherHeroList = new List<int>();
                // 获取最高分数和次高分数的英雄
                foreach (BattleAiRoguePool single in selectValueList)
                {
                    int heroId = single.heroId;
                    bool isAdd = true;
                    bool dicIsOutputHero;
                    // A hero found in isOutputHero, whatever its value, fills the high slot, then
                    // the low slot if it differs from the high one. Every other hero, including
                    // any met after both slots are filled, goes to otherHeroList.
                    if (isOutputHero.TryGetValue(heroId, out dicIsOutputHero))
                    {
                        if (hightBaseId == null)
                        {
                            hightBaseId = heroId;
                            isAdd = false;
                        }
                        else if (lowBaseId == null)
                        {
                            if (heroId != hightBaseId)
                            {
                                lowBaseId = heroId;
                                isAdd = false;
                            }
                        }
                    }
                    if (isAdd)
                    {
                        otherHeroList.Add(heroId);
                    }
                }

                // 有英雄上限则抑制
                List<BattleAiBdRandWeightItem> aryWeight = new List<BattleAiBdRandWeightItem>();
                // Row entries are index 1 for the high hero, 2 for the low hero and 3 for any
                // other. When the hero has a positive cap and already has that many live copies,
                // its weight is scaled by heroMergeDecayFactor on a copy so the config row stays
                // intact: weight 600 with factor 0.5 becomes 300.
                if (hightBaseId != null)
                {
                    BattleAiBdRandWeightItem weightData = weightConfig[0];
                    if (runData.dicHeroFixNum[(int)hightBaseId] > 0 && battleLiveHeroDataCtrl.GetHeroData(groupIndex, (int)hightBaseId).heroCount >= runData.dicHeroFixNum[(int)hightBaseId])
                    {
                        weightData = CloneUtils.Copytab<BattleAiBdRandWeightItem>(weightConfig[0]);
                        weightData.weight = IntMath.Divide((int)(weightData.weight * runData.heroMergeDecayFactor), 1);
                    }
                    aryWeight.Add(weightData);
                }
                // 次高分英雄，有英雄上限则抑制
                if (lowBaseId != null)
                {
                    // The low hero gets the same cap damping, using the second row of the weight
                    // config.
                    BattleAiBdRandWeightItem weightData = weightConfig[1];
                    if (runData.dicHeroFixNum[(int)lowBaseId] > 0 && battleLiveHeroDataCtrl.GetHeroData(groupIndex, (int)lowBaseId).heroCount >= runData.dicHeroFixNum[(int)lowBaseId])
                    {
                        weightData = CloneUtils.Copytab<BattleAiBdRandWeightItem>(weightConfig[1]);
                        weightData.weight = IntMath.Divide((int)(weightData.weight * runData.heroMergeDecayFactor), 1);
                    }
                    aryWeight.Add(weightData);
                }
                // The other row is added in every case, so a draw can fall through to a uniform
                // pick from otherHeroList.
                aryWeight.Add(weightConfig[2]);

                // RandByWeight uses this group's seeded generator. Index 1 and 2 return the high
                // or low hero; anything else picks uniformly from otherHeroList over the inclusive
                // range 0 to Count − 1.
                BattleAiBdRandWeightItem tempData = (BattleAiBdRandWeightItem)this.RandByWeight(groupIndex, aryWeight);
                int? selectGrid = null;
                if (tempData.index== 1)
                {
                    selectGrid = hightBaseId;
                }
                else if (tempData.index == 2)
                {
                    selectGrid = lowBaseId;
                }
                else
                {
                    int randomIndex = this.Random(groupIndex, 0, otherHeroList.Count - 1);
                    selectGrid = otherHeroList[randomIndex];
                }

                // The three weights are read only for the log line; a missing entry prints as 0.
                int weight1 = (aryWeight.Count > 0) ? aryWeight[0].weight : 0;
                int weight2 = (aryWeight.Count > 1) ? aryWeight[1].weight : 0;
                int weight3 = (aryWeight.Count > 2) ? aryWeight[2].weight : 0;
                PrintUtils.LogFormat( "[groupIndex:{0}], 合成英雄修正:{1}, 权重:{2} {3} {4}", groupIndex, selectGrid, weight1, weight2, weight3);
                return (int)selectGrid;
            }
            return 0;
        }

        // 检查策略是否需要马上执行策略
        // :return
        public void NotifyCheck()
        {
            if (!this.isRunning)
            {
                return;
            }

            // Merge checks run only under the old-target models, the ones where the rule AI drives
            // group 2; both groups are checked.
            if (curAIModel != BattleAiDefine.AIModel.TargetOldSelfNone && curAIModel != BattleAiDefine.AIModel.TargetOldSelfNew)
            {
                return;
            }

            this.FixTimeMerge(1);
            this.FixTimeMerge(2);
        }

        // 检查策略是否需要马上执行策略
        // :param groupIndex Number 组策id
        // :return
        public bool FixTimeMerge(int groupIndex)
        {
            BattleAiRunElement runData = this.runDataList[groupIndex];
            if (!runData.runAi)
            {
                return false;
            }

            // Throttle: a new check needs checkMergeInterval frames since the last one.
            // InitRunData sets the interval to 0, so by default every call passes.
            if (BattleDefine.logicFrame < runData.lastCheckMerge + runData.checkMergeInterval)
            {
                return false;
            }

            runData.lastCheckMerge = BattleDefine.logicFrame;

            // A configured merge_select name picks an N strategy, and an unknown name returns
            // false rather than falling back. Without a name, IntelligenceMerge runs its fixed
            // priority chain.
            if (runData.robotConfig != null && runData.robotConfig.merge_select != null)
            {
                Func<int, BattleAiRunElement, bool> func;
                return this.mergeSelectHandles.TryGetValue(runData.robotConfig.merge_select, out func) && func.Invoke(groupIndex, runData);
            }
            else
            {
                return this.IntelligenceMerge(groupIndex, runData);
            }
        }

        // 重置状态
        public override void OnClear()
        {
            // Clearing drops run data and all model-driven request state through ResetData.
            this.ResetData();
        }

        public override void OnInitialize()
        {
            this.OnLuaReload();
        }

        public override void OnLuaReload()
        {
            // Called on initialize and on every Lua reload: the frame-action, guide, rogue and
            // live-hero controllers and all proxies are fetched again, while the other controllers
            // and the battle facade are fetched only if still null.
            this.battleFrameActionCtrl = Facade.GetCtrl<BattleFrameActionCtrl>();
            this.playerGuideCtrl = Facade.GetCtrl<PlayerGuideCtrl>();
            this.battleRogueCtrl = Facade.GetCtrl<BattleRogueCtrl>();
            this.battleLiveHeroDataCtrl = Facade.GetCtrl<BattleLiveHeroDataCtrl>();

            if (this.battleEnterCtrl == null)
            {
                this.battleEnterCtrl = Facade.GetCtrl<BattleEnterCtrl>();
            }
            if (this.battleHeroEchoAttributeCtrl == null)
            {
                this.battleHeroEchoAttributeCtrl = Facade.GetCtrl<BattleHeroEchoAttributeCtrl>();
            }

            if (this.battleAiBotCtrl == null)
            {
                this.battleAiBotCtrl = Facade.GetCtrl<BattleAiBotCtrl>();
            }
            if (this.battleReportCtrl == null)
            {
                this.battleReportCtrl = Facade.GetCtrl<BattleReportCtrl>();
            }
            if (this.battlePvpCtrl == null)
            {
                this.battlePvpCtrl = Facade.GetCtrl<BattlePvpCtrl>();
            }
            this.battleProxy = Facade.GetProxy<BattleProxy>();
            this.battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            this.battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();
            this.battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
            this.battleConfigProxy = Facade.GetProxy<BattleConfigProxy>();
            this.battleChessProxy = Facade.GetProxy<BattleChessProxy>();
            if (this.battleFacade == null)
            {
                this.battleFacade = Facade.GetFacade<BattleFacade>();
            }
            this.battleDataProxy = Facade.GetProxy<BattleDataProxy>();
        }

        // 初始化完成
        public override void OnInitComplete()
        {
            // Op handlers used by CheckAiOp, keyed by the op kind stored in each queued
            // BattleAiOp.
            this.handles[BattleAiDefine.AiOp.use_pvp_face] = this.UsePvpFace;
            this.handles[BattleAiDefine.AiOp.first_merge] = this.OnFirstMerge;
            this.handles[BattleAiDefine.AiOp.wait_merge] = this.OnWaitMerge;

            // Rogue precondition checks keyed by the condition name stored under "条件" in each
            // rogue's precondition list. CheckRoguePreCondition indexes this map directly, so a
            // condition name not registered here throws.
            rogueCondHandles["已选择肉鸽"] = CheckSelectRogue;
            rogueCondHandles["未选择肉鸽"] = CheckNotSelectRogue;
            rogueCondHandles["已选择某个肉鸽"] = CheckSelectSomeRogue;
            rogueCondHandles["未选择某个肉鸽"] = CheckNotSelectSomeRogue;
            rogueCondHandles["英雄突破阶数"] = CheckHeroBreakStep;
            rogueCondHandles["存在属性英雄"] = ExistAttributeHero;
            rogueCondHandles["存在英雄"] = ExistHero;
            rogueCondHandles["存在某个英雄"] = ExistSomeHero;
            rogueCondHandles["存在派系英雄"] = ExistFactionalHero;
            rogueCondHandles["存在某个派系英雄"] = ExistSomeFactionalHero;
            rogueCondHandles["主线关卡进度"] = CheckMissionProgress;
            rogueCondHandles["肉鸽个数"] = CheckRogueNum;
            rogueCondHandles["职业肉鸽个数"] = CheckCareerRogueNum;
            rogueCondHandles["基地血量百分比"] = CheckStationHp;
            rogueCondHandles["玩法战斗类型"] = CheckBattleType;
            rogueCondHandles["存在图腾"] = ExistGem;
            rogueCondHandles["不存在图腾"] = NotExistGem;

            // Strategy names from robot config rows map to the methods below: sp_cost to K1 to K3,
            // bd_select to M1 to M3, merge_select to N1 to N3.
            spCostHandles["K1"] = K1;
            spCostHandles["K2"] = K2;
            spCostHandles["K3"] = K3;

            bdSelectHandles["M1"] = M1;
            bdSelectHandles["M2"] = M2;
            bdSelectHandles["M3"] = M3;

            mergeSelectHandles["N1"] = N1;
            mergeSelectHandles["N2"] = N2;
            mergeSelectHandles["N3"] = N3;

            // Every battle chat face id is collected here; UsePvpFace picks a random index into
            // this list.
            foreach (var pair in DT.ChatFaceData.data_get_battle_chat_face)
            {
                faceList.Add(pair.Value.face_id);
            }
        }

         // 初始化数据
        public void InitData()
        {
            // 重置机器人属性修正检查
            isCheckChangeRobotAttr = false;
            // Mine PvP gets the fixed offline-opponent setup; every other battle goes through the
            // arena model selection.
            if (battleProxy.IsMinePvp())   //普通赛馆
            {
                InitMinePvpRequestData();
            }
            else
            {
                InitAiRequestData();
            }
        }

        // 更改机器人属性修正
        public void CheckChangeRobotAttr()
        {
            // Runs only when one of the two flags allows it, and at most once per InitData.
            if (isGMOpenOldAI || isCheatingAttrChangeArenaAI)
            {
                if (isCheckChangeRobotAttr == false)
                {
                    isCheckChangeRobotAttr = true;
                    BattleAiRunElement runDataLeft = this.runDataList[1];
                    // The bonus applies only when group 1's dan exceeds 6.
                    if (runDataLeft.dan > 6)
                    {
                        // The bonus starts at 50 and grows when group 2 has less power than group
                        // 1: gap = (fc2 − fc1) × 1000 / fc1, and a negative gap adds floor(−gap /
                        // 3). Example: fc1 10000 and fc2 8500 give a gap of −150 and a bonus of 50
                        // + 50 = 100. A stronger group 2 keeps 50.
                        int offsetFc = this.runDataList[2].fc - runDataLeft.fc;
                        
                        int _factor = 50;
                        int _otherFactor = offsetFc * 1000 / runDataLeft.fc;
                        if (_otherFactor < 0)
                        {
                            _factor += (int)math.floor(-_otherFactor / 3f);
                        }
                        this.Debug(2, "机器人增伤千分比:", _factor);
                        battleHeroEchoAttributeCtrl.ChangeSpecAttr(9000, 1, _factor);
                    }
                }
            }
        }
        
        // 重置数据
        public override void ResetData()
        {
            // Run data is dropped entirely, so SetData must run again for each group before the AI
            // is used; model request state is cleared as well.
            this.isRunning = true;
            this.runDataList.Clear();
            this.ClearArenaRequestData();
        }

        // 设置数据
        public void SetData(ScArenaRoleInfo data)
        {
            // Config tables are copied into lookup dictionaries on the first call only, and later
            // calls reuse them. Duplicate keys in those tables would make Add throw.
            if (this.preOpData == null)
            {
                this.preOpData = new Dictionary<int, Dictionary<int, int>>();
                foreach (var pair in DT.RobotAiData.data_pre_op)
                {
                    List<RobotAiPreOp> preOp = pair.Value;
                    Dictionary<int, int> row2data = new Dictionary<int, int>();
                    foreach (var v2 in preOp)
                    {
                        row2data[v2.op] = v2.op_type;
                    }
                    this.preOpData.Add(pair.Key, row2data);
                }

                foreach (var pair in DT.RobotAiData.data_star_factor)
                {
                    this.starFactor.Add(pair.Value.star, pair.Value.factor);
                }

                foreach (var pair in DT.RobotAiData.data_bd_floor_factor)
                {
                    this.bdFactor.Add(pair.Value.floor, pair.Value.factor);
                }

                foreach (var pair in DT.RobotAiData.data_hero_factor)
                {
                    this.heroFactor.Add(pair.Value.base_id, pair.Value.factor);
                    this.isOutputHero.Add(pair.Value.base_id, pair.Value.is_mvp_hero == 1);
                    this.heroNumMax.Add(pair.Value.base_id, pair.Value.hero_max);
                }
            }

            // During skill preview no run data is created, so runDataList gets no entry for this
            // group.
            if (BattleDefine.isHeroSkillPreview)
            {
                return;
            }

            List<int> heroIds = new List<int>();
            List<int> heroBaseIds = new List<int>();
            // 排除英雄额外信息
            for (int i = 0; i < data.hero_list.Count; i++)
            {
                if (i < 5)
                {
                    ScArenaHeroInfo hero = data.hero_list[i];
                    heroIds.Add(hero.id);
                    heroBaseIds.Add(hero.base_id);
                }
            }

            // Replaces any run data already stored for this group.
            this.runDataList[data.index] = this.InitRunData(data, heroIds, heroBaseIds);
        }

        private BattleAiRunElement InitRunData(ScArenaRoleInfo data, List<int> heroIds, List<int> heroBaseIds)
        {
            // 初始化策略行动依赖数据
            int index = data.index;
            int level = data.lev;
            // A summon limit of 0 means no practical limit, so 9999 is used.
            int summonLimit = data.summon_limit != 0 ? data.summon_limit : 9999;
            int strategyId = data.strategy_id;
            int mergeStrategyId = 0;
            // The merge strategy id arrives as the extra argument with key 1; the first such entry
            // wins.
            foreach (var v in data.extra_args)
            {
                if (v.key == 1)
                {
                    mergeStrategyId = v.val;
                    break;
                }
            }
            // Either strategy id marks the new battle type and forces level 4. Only a level-3 role
            // without strategy ids reaches the next branch, which sets the strategy to 1.
            bool isNewBattleType = strategyId > 0 || mergeStrategyId > 0;
            if (isNewBattleType)
            {
                level = 4;
            }

            if (level == 3)
            {
                strategyId = 1;
            }

            List<int> placeGrids = this.battleLevelProxy.GetHighlandGridListByGroupIndex(index);

            BattleAiRunElement runData = new BattleAiRunElement();
            runData.groupIndex = index;
            runData.seed = data.ai_seed;
            // Seeded generator for this group. Every Random and RandByWeight call for the group
            // draws from it, so the AI's choices follow from the seed and the order of calls.
            runData.random = new SRandom((ulong)data.ai_seed);
            runData.aiLevel = level;
            // Starting sp is the first integer of chess const 204.
            runData.sp = DT.BattleData.data_chess_const[204].GetArrayInt()[0];

            runData.summonNum = 0;
            runData.dicHeroGrids = new List<BattleAiHeroGrid>();
            runData.lastSummon = 0;
            runData.lastMockery = 0;
            // Configured intervals are multiplied by 16 before being compared with logic-frame
            // differences.
            runData.summonInterval = data.summon_interval * 16;
            runData.summonMax = summonLimit;
            runData.placeGrids = placeGrids;
            runData.heroList = heroIds;
            runData.serverHeroList = data.hero_list;
            runData.heroBaseIds = heroBaseIds;
            runData.firstThreeHero = new List<int>();
            runData.mergeNum = 0;
            runData.lastMerge = 0;
            runData.opList = new List<BattleAiOp>();
            // One-based queues: summonQueue[summonNum + 1] is the next scripted summon.
            runData.summonQueue = new OneBasedList<int>(data.summon_queue);
            runData.mergeQueue = new OneBasedList<int>(data.merge_queue);
            runData.mergeInterval = data.merge_interval * 16;
            runData.checkMergeInterval = 0;
            runData.lastCheckMerge = 0;
            runData.lastUseMount = 0;
            runData.lastStrategy = 0;
            // Off by default; it is switched on near the end only for real hosting.
            runData.runAi = false;

            runData.strategyId = strategyId;
            runData.mergeStrategyId = mergeStrategyId;

            // 出场ai
            runData.fc = data.fc;
            runData.dan = data.dan;

            // 策略规则
            bool robotHasConfig = DT.RobotAiData.data_ai_level.TryGetValue(level, out runData.robotConfig);

            // ai层数
            runData.opCount = 0;
            runData.dicHeroFixNum = new Dictionary<int, int>();
            // mvp英雄id
            runData.mvpHero = 0;
            // The first mvp guess is the lineup hero with the largest hero factor above 0; ties
            // keep the earlier hero, and with no such hero mvpHero stays 0.
            float maxFactor = 0;
            foreach (int baseId in heroBaseIds)
            {
                if (heroFactor.ContainsKey(baseId) && heroFactor[baseId] > maxFactor)
                {
                    maxFactor = heroFactor[baseId];
                    runData.mvpHero = baseId;
                }
                // 获取英雄数量上限
                runData.dicHeroFixNum[baseId] = heroNumMax[baseId];
            }

            if (robotHasConfig)
            {
                runData.dicHeroCanMerge = new Dictionary<int, bool>();

                // 波动范围
                int fc = 0;
                // fc is fixed at 0 and every draw is at least 1, so each hero gets false; the
                // draws still advance the seeded sequence.
                if (!isNewBattleType)
                {
                    foreach (int baseId in heroBaseIds)
                    {
                        int rand = runData.random.Range(1, 100);
                        runData.dicHeroCanMerge[baseId] = rand <= fc;
                    }
                }

                // 设置最高输出的两个英雄
                List<BattleAiKeyVal> scoreList = new List<BattleAiKeyVal>();
                // 随机结果-优先判定输出卡
                foreach (ScBaseAttr single in data.hero_score_list)
                {
                    BattleAiKeyVal node = new BattleAiKeyVal() { key = single.key, val = single.val };
                    if (isOutputHero.ContainsKey(single.key) && isOutputHero[single.key] == true)
                    {
                        node.val = node.val + 1;
                    }
                    scoreList.Add(node);
                }
                scoreList.Sort(delegate (BattleAiKeyVal a, BattleAiKeyVal b) { return AlgoUtils.SortBigThan(a.val, b.val); });
                int? firstValue = null;
                int? secondValue = null;
                // First pass: the two best-scoring output heroes whose score is not 0. The second
                // pass fills any slot still empty from output heroes in score order, zero scores
                // included.
                foreach (BattleAiKeyVal single in scoreList)
                {
                    if (isOutputHero.ContainsKey(single.key) && isOutputHero[single.key] && single.val != 0)
                    {
                        if (firstValue == null)
                        {
                            firstValue = single.key;
                        }
                        else if (secondValue == null)
                        {
                            secondValue = single.key;
                        }
                    }
                }
                foreach (BattleAiKeyVal single in scoreList)
                {
                    if (isOutputHero.ContainsKey(single.key) && isOutputHero[single.key])
                    {
                        if (firstValue == null)
                        {
                            firstValue = single.key;
                        }
                        else if (secondValue == null)
                        {
                            secondValue = single.key;
                        }
                    }
                }

                runData.hightBaseId = firstValue;
                runData.lowBaseId = secondValue;

                // When a high hero was found it becomes the mvp, replacing the factor-based guess.
                if (firstValue != null)
                {
                    runData.mvpHero = (int)firstValue;
                }

                // 封赐赤兔
                runData.isBaoFengMvpHero = runData.mvpHero == 30039;
                // isFengFaCombine holds when the mvp and the low hero are 30039 and 30038 in
                // either order; BDRand reads it at level 4.
                runData.isFengFaCombine = (runData.mvpHero == 30039 & secondValue == 30038) || (runData.mvpHero == 30038 & secondValue == 30039);

                // 优先级为1，2，3
                runData.isMvpHeroFirstMerge = runData.mvpHero == 40001 || runData.mvpHero == 20016 || runData.mvpHero == 30037;
                // isMvpHeroFirstMerge enables forced merges in IsForceMergeOutput and
                // IsForceMergeMvpHero; isZhaoYunMvpHero enables ProbChangeZhaoYunDragon.
                runData.isZhaoYunMvpHero = runData.mvpHero == 30037;
            }

            //  权重差异需要
            RobotAiBDRandWeightConfig[] configArray;
            // One row of three weights per rogue purchase, in config order: index 1 weights the
            // high hero's rogues, 2 the low hero's, 3 the rest. BDRand reads row min(rogueCount +
            // 1, rows) − 1.
            if (strategyId > 0 && DT.RobotAiData.data_bd_rand_weight.TryGetValue(strategyId, out configArray))
            {
                runData.bdRandConfig = new List<List<BattleAiBdRandWeightItem>>();
                foreach (RobotAiBDRandWeightConfig single in configArray)
                {
                    List<BattleAiBdRandWeightItem> item = new List<BattleAiBdRandWeightItem>();
                    item.Add(new BattleAiBdRandWeightItem() { index = 1, weight = single.high_weight });
                    item.Add(new BattleAiBdRandWeightItem() { index = 2, weight = single.low_weight });
                    item.Add(new BattleAiBdRandWeightItem() { index = 3, weight = single.other_weight });
                    runData.bdRandConfig.Add(item);
                }
            }

            RobotAiMergeWeightConfig[] mergeConfigArray;
            // Merge weights are keyed by star × 10000 + merge_index. The decay factor table is
            // indexed directly, so it must hold the same strategy id. Each step's correction
            // counter starts at 1.
            if (mergeStrategyId > 0 && DT.RobotAiData.data_hero_merge_weight.TryGetValue(mergeStrategyId, out mergeConfigArray))
            {
                runData.heroMergeDecayFactor = DT.RobotAiData.data_merge_decay_factor[mergeStrategyId].decay_factor;
                runData.dicHeroMergeWeight = new Dictionary<int, List<BattleAiBdRandWeightItem>>();
                runData.dicMergeStarCount = new Dictionary<int, int>() { { 1, 1 }, { 2, 1 }, { 3, 1 }, { 4, 1 } };

                foreach (RobotAiMergeWeightConfig single in mergeConfigArray)
                {
                    int star = single.star;
                    int mergeIndex = single.merge_index;

                    List<BattleAiBdRandWeightItem> item = new List<BattleAiBdRandWeightItem>();
                    item.Add(new BattleAiBdRandWeightItem() { index = 1, weight = single.high_weight });
                    item.Add(new BattleAiBdRandWeightItem() { index = 2, weight = single.low_weight });
                    item.Add(new BattleAiBdRandWeightItem() { index = 3, weight = single.other_weight });
                    int uniqueId = star * 10000 + mergeIndex;
                    runData.dicHeroMergeWeight.Add(uniqueId, item);
                }
            }

            // 可选择肉鸽的池子
            List<BattleAiRoguePool> roguePoolData = new List<BattleAiRoguePool>();
            // Pool order sets each entry's 1-based index: public rogues sorted by id first, then
            // each lineup hero's rogues, then the summoner's. This index is what UseRogue
            // receives.
            runData.roguePoolData = roguePoolData;
            // 肉鸽序列
            runData.buyRogueSequenceData = DT.BattleData.data_chess_const[206].GetArrayArrayInt()[0];
            // 已经选择肉鸽数量
            runData.rogueCount = 0;
            // mvp英雄肉鸽数量
            runData.mvpHeroRogueCount = 0;
            // 上一次使用肉鸽时间点
            runData.lastUseRogue = 0;
            // 使用肉鸽间隔
            runData.useRogueInterval = 30;
            // 已经选择过的肉鸽id  knv:knv
            runData.dicRogueCount = new Dictionary<int, int>();

            // 肉鸽权重正常
            List<RogueInfo> publicRogueData = new List<RogueInfo>();
            foreach (var pair in DT.RogueData.data_rogue_data)
            {
                RogueInfo rogueData = pair.Value;
                // 公开肉鸽，非特殊职业
                if (rogueData.tag == 6)
                {
                    publicRogueData.Add(rogueData);
                }
            }
            // 公开肉鸽排序
            publicRogueData.Sort(delegate (RogueInfo x1, RogueInfo x2) { return AlgoUtils.SortLessThan(x1.rogue_id, x2.rogue_id); });
            // 公开肉鸽加到池子里
            foreach (RogueInfo rogueData in publicRogueData)
            {
                // Public rogues get isHeroRogue true but heroId 0, so BDRand files them in its
                // other bucket, and M2 and M3 give them the fixed non-hero score.
                roguePoolData.Add(new BattleAiRoguePool() { rogueId = rogueData.rogue_id, weight=rogueData.robot_weight, index = roguePoolData.Count + 1, canSelectNum=rogueData.can_select_num, isUltimateSkill= rogueData.is_ultimate_skill, isHeroRogue = true });
            }
            // 英雄相关肉鸽
            foreach (int heroId in heroBaseIds)
            {
                RogueInfo[] rogueList;
                if (DT.RogueData.data_hero_id_to_rogue_data.TryGetValue(heroId, out rogueList))
                {
                    foreach (RogueInfo rogueData in rogueList)
                    {
                        // Hero rogues carry the hero's base id, which M2 and M3 use to look up
                        // that hero's score.
                        roguePoolData.Add(new BattleAiRoguePool() { rogueId = rogueData.rogue_id, heroId = heroId, weight = rogueData.robot_weight, index = roguePoolData.Count + 1, canSelectNum = rogueData.can_select_num, isHeroRogue = true });
                    }
                }
            }
            // 当前召唤师肉鸽
            if (DT.RogueData.data_hero_id_to_rogue_data.TryGetValue(this.battleEnterCtrl.roleStrategyId, out RogueInfo[] rogueListRole))
            {
                foreach (RogueInfo rogueData in rogueListRole)
                {
                    // Summoner rogues come from the current role strategy id and are marked as
                    // non-hero rogues.
                    roguePoolData.Add(new BattleAiRoguePool() { rogueId = rogueData.rogue_id, weight = rogueData.robot_weight, index = roguePoolData.Count + 1, canSelectNum = rogueData.can_select_num, isHeroRogue = false });
                }
            }

            // Counts heroes by damage-type name and by career name in one map: two heroes of one
            // career give that career name a count of 2. ExistFactionalHero and
            // ExistSomeFactionalHero read it.
            Dictionary<string, int> factionCount = new Dictionary<string, int>();
            runData.dicFactionCount = factionCount;
            foreach (int baseId in heroBaseIds)
            {
                HeroInfo heroData = this.battleConfigProxy.Get_HeroData_data_get_base(baseId);
                BattleDefine.HeroDmgType dmgType = (BattleDefine.HeroDmgType)heroData.main_attr_type;
                int career = heroData.career;
                string dmgName = BattleDefine.HeroDmgTypeToName[dmgType];
                int tempCount;
                factionCount.TryGetValue(dmgName, out tempCount);
                factionCount[dmgName] = tempCount + 1;
                string careerName = HeroEnum.CareerName[career];
                int tempCount2;
                factionCount.TryGetValue(careerName, out tempCount2);
                factionCount[careerName] = tempCount2 + 1;
            }

            // 是否真正挂机
            if (data.token == 2 && !this.battleProxy.IsSingleMode())
            {
                // Only token 2 outside single mode enables the AI; otherwise Run, CheckAiOp,
                // FixTimeMerge and OnMergeRandomHero return early for this group.
                runData.runAi = true;
            }

            if (runData.runAi)
            {
                PrintUtils.LogColorFormat(
                    "AI参数 groupIndex:{0}, level:{1}, strategyId:{2}, mergeStrategyId:{3}, hightBaseId:{4}, lowBaseId:{5}",
                    index,
                    level,
                    strategyId,
                    mergeStrategyId,
                    runData.hightBaseId,
                    runData.lowBaseId);
            }

            return runData;
        }
        
        // 开启挂机总控
        public void Switch()
        {
            // Flips the master switch used by Update and the state mutators.
            this.isRunning = !this.isRunning;
        }

        // 设置敌方是否ai运行
        public void SetEnabled(bool flag)
        {
            this.isRunning = flag;
        }

        // 设置Ai能力
        // :param num Number 不小于1
        // :return
        public void SetSummonMax(int num)
        {
            // Applies to group 2 only; 0 or less restores the 9999 default.
            BattleAiRunElement runData = this.runDataList[2];
            if (num > 0)
            {
                runData.summonMax = num;
            }
            else
            {
                runData.summonMax = 9999;
            }
        }

        // 设置Ai测试模式
        public void SetAiDebug(bool flag)
        {
            this.isDebug = flag;
        }

        // 添加发送表情操作
        public void AddUsePvpFace(int index)
        {
            int groupIndex = 2;
            // Draws 1 to 500 and drops the request on 50 or below, so about one request in ten is
            // skipped.
            int rand = this.Random(groupIndex, 1, 500);
            if (rand <= 50)
            {
                return;
            }

            BattleAiRunElement runData = this.runDataList[groupIndex];
            // The face is sent 15, 30 or 45 frames later through the op queue. The given index is
            // stored as faceIndex, but UsePvpFace draws its own random face when the op runs.
            rand = this.Random(groupIndex, 1, 3);
            BattleAiOp opData = new BattleAiOp() { opIndex = BattleAiDefine.AiOp.use_pvp_face, faceIndex = index, groupIndex = groupIndex, execFrame = BattleDefine.logicFrame + rand * 15 };
            runData.opList.Add(opData);
        }

        // 发送表情
        public void UsePvpFace(BattleAiOp opData)
        {
            // Uniform index over faceList, inclusive range 0 to Count − 1.
            int index = this.Random(opData.groupIndex, 0, faceList.Count - 1);
            UsePvpFaceFrameAction frameAction = new UsePvpFaceFrameAction() { faceId = faceList[index], groupIndex = opData.groupIndex };
            this.battleFrameActionCtrl.UsePvpFace(frameAction);
        }

        // 选择指定英雄的肉鸽
        public void UseSpecHeroRogue(int groupIndex, int baseId, int costSp)
        {
            // Only the PvP opponent group 2 takes part, and only when its sp covers costSp.
            if (!this.battleProxy.IsPvp() || groupIndex != 2)
            {
                return;
            }

            BattleAiRunElement runData = this.runDataList[groupIndex];
            if (costSp > runData.sp)
            {
                return;
            }

            // Under the model AI the choice is handed to the model: a three-rogue list for this
            // hero is sent and the answer comes back through DoAIActionSelectRougue.
            if (GetIsOpenArenaAi())
            {
                OnSelectBeginRogue(groupIndex, baseId, costSp);
                return;
            }

            // Works on a copy, so zeroing weights here leaves runData.roguePoolData untouched. A
            // rogue is excluded when its preconditions fail or it has already been used
            // canSelectNum times.
            List<BattleAiRoguePool> tempRoguePoolData = CloneUtils.Copytab<BattleAiRoguePool>(runData.roguePoolData);
            // key=英雄id, value=英雄肉鸽列表
            FifoMap<int, List<BattleAiRoguePool>> heroRoguePool = new FifoMap<int, List<BattleAiRoguePool>>();
            List<BattleAiRoguePool> otherRoguePool = new List<BattleAiRoguePool>();
            // 排除不能使用肉鸽和已摇过肉鸽数量超过上限
            foreach (BattleAiRoguePool v in tempRoguePoolData)
            {
                int rogueId = v.rogueId;
                RogueInfo rogueInfo = this.battleRogueCtrl.GetRogueConfig(rogueId);
                UseRogueData _useRogueData = MultiPlayerOp.Instance.GetHeroUseRogueData(groupIndex, rogueId);
                int curNomUseCount = _useRogueData == null ? 0 : _useRogueData.num;
                if (!this.CheckRoguePreCondition(rogueInfo, runData) || curNomUseCount >= v.canSelectNum)
                {
                    v.weight = 0;
                }

                int heroId = rogueInfo.hero_id;
                if (heroId == baseId && v.weight != 0)
                {
                    List<BattleAiRoguePool> heroRogueList = heroRoguePool.Get(heroId);
                    if (heroRogueList != null)
                    {
                        heroRogueList.Add(v);
                    }
                    else
                    {
                        heroRoguePool.PushBack(heroId, new List<BattleAiRoguePool>() { v });
                    }
                }
                else if (v.weight != 0)
                {
                    otherRoguePool.Add(v);
                }
            }

            // With baseId 0, rogues whose config hero_id is 0 land in heroRoguePool and the rest
            // in otherRoguePool, so the pick comes from hero-bound rogues. With any other id it
            // comes from that hero's rogues, and the method returns when there are none.
            List<BattleAiRoguePool> usedData = baseId != 0 ? heroRoguePool.Get(baseId) : otherRoguePool;
            if (usedData == null)
            {
                return;
            }

            BattleAiRoguePool selectRogue = (BattleAiRoguePool)this.RandByWeight(groupIndex, usedData);
            if (selectRogue == null)
            {
                return;
            }

            // The pick is applied and recorded in lastUseRogue and dicRogueCount.
            battleRogueCtrl.UseRogue(selectRogue.rogueId, selectRogue.index, groupIndex, BattleDefine.UseRogueType.normal);
            runData.lastUseRogue = BattleDefine.logicFrame;
            int tempCount = 0;
            if (runData.dicRogueCount.ContainsKey(selectRogue.rogueId))
            {
                tempCount = runData.dicRogueCount[selectRogue.rogueId];
            }
            runData.dicRogueCount[selectRogue.rogueId] = tempCount + 1;
        }

        // 使用肉鸽
        public bool UseRogue(int groupIndex, BattleAiRunElement runData)
        {
            // Robots with a bd_select strategy buy rogues through DoUseRogue from the K strategies
            // instead.
            if (runData.robotConfig != null && runData.robotConfig.bd_select != null)
            {
                return false;
            }

            // Once no eligible rogue remains, rogueIsFinish stops further attempts for the rest of
            // the battle.
            if (runData.rogueIsFinish)
            {
                return false;
            }

            // After frame 45 a cooldown of useRogueInterval (30) frames applies; during the first
            // 45 frames only the summon-count and sp checks limit picks.
            if (BattleDefine.logicFrame > 45 && BattleDefine.logicFrame - runData.lastUseRogue < runData.useRogueInterval)
            {
                return false;
            }

            // At least five summons must have happened before any rogue is bought.
            if (runData.summonNum < 5)
            {
                return false;
            }

            // Price of the next rogue from the purchase sequence; see NextBDSp.
            int costSp = this.NextBDSp(runData);
            if (costSp > runData.sp)
            {
                return false;
            }

            // Same eligibility filter as UseSpecHeroRogue, applied to a copy of the pool.
            List<BattleAiRoguePool> tempRoguePoolData = CloneUtils.Copytab<BattleAiRoguePool>(runData.roguePoolData);
            // key=英雄id, value=英雄肉鸽列表
            FifoMap<int, List<BattleAiRoguePool>> heroRoguePool = new FifoMap<int, List<BattleAiRoguePool>>();
            List<BattleAiRogueWeight> heroWeightList = new List<BattleAiRogueWeight>();
            // 排除不能使用肉鸽和已摇过肉鸽数量超过上限
            foreach (BattleAiRoguePool v in tempRoguePoolData)
            {
                int rogueId = v.rogueId;
                RogueInfo rogueInfo = this.battleRogueCtrl.GetRogueConfig(rogueId);
                UseRogueData _useRogueData = MultiPlayerOp.Instance.GetHeroUseRogueData(groupIndex, rogueId);
                int curNomUseCount = _useRogueData == null ? 0 : _useRogueData.num;
                if (!this.CheckRoguePreCondition(rogueInfo, runData) || curNomUseCount >= v.canSelectNum)
                {
                    v.weight = 0;
                }

                int heroId = rogueInfo.hero_id;
                if (v.weight != 0)
                {
                    List<BattleAiRoguePool> heroRogueList = heroRoguePool.Get(heroId);
                    // 输出英雄的肉鸽权重更高
                    if (isOutputHero.ContainsKey(heroId) && isOutputHero[heroId])
                    {
                        if (runData.mvpHero == heroId)
                        {
                            heroWeightList.Add(new BattleAiRogueWeight() { heroId = heroId, weight = 5000 });
                        }
                        else if (runData.mvpHero != 0)
                        {
                            heroWeightList.Add(new BattleAiRogueWeight() { heroId = heroId, weight = 5000 });
                        }
                        else
                        {
                            heroWeightList.Add(new BattleAiRogueWeight() { heroId = heroId, weight = 100 });
                        }
                    }
                    else
                    {
                        heroWeightList.Add(new BattleAiRogueWeight() { heroId = heroId, weight = 10 });
                    }

                    if (heroRogueList != null)
                    {
                        heroRogueList.Add(v);
                    }
                    else
                    {
                        heroRoguePool.PushBack(heroId, new List<BattleAiRoguePool>() { v });
                    }
                }
            }

            // No eligible rogue left: the flag ends rogue buying for this group.
            if (heroWeightList.Count == 0)
            {
                runData.rogueIsFinish = true;
                return false;
            }

            // Two-stage pick: first a hero by summed weight, then one of that hero's rogues by
            // rogue weight.
            BattleAiRogueWeight heroWeight = (BattleAiRogueWeight)this.RandByWeight(groupIndex, heroWeightList);
            if (heroWeight == null)
            {
                return false;
            }

            List<BattleAiRoguePool> usedData = heroRoguePool.Get(heroWeight.heroId);
            BattleAiRoguePool selectRogue = (BattleAiRoguePool)this.RandByWeight(groupIndex, usedData);
            if (selectRogue == null)
            {
                return false;
            }

            battleRogueCtrl.UseRogue(selectRogue.rogueId, selectRogue.index, groupIndex, BattleDefine.UseRogueType.normal);
            runData.lastUseRogue = BattleDefine.logicFrame;
            // Only a successful pick spends sp and advances the purchase count that NextBDSp
            // reads.
            runData.sp -= costSp;
            runData.rogueCount++;
            int tempCount = 0;
            if (runData.dicRogueCount.ContainsKey(selectRogue.rogueId))
            {
                tempCount = runData.dicRogueCount[selectRogue.rogueId];
            }
            runData.dicRogueCount[selectRogue.rogueId] = tempCount + 1;
            return true;
        }

        // 检查肉鸽前置条件
        public bool CheckRoguePreCondition(RogueInfo rogueConfig, BattleAiRunElement runData)
        {
            // All conditions must pass; evaluation continues past a failure, and an empty list
            // passes. Each entry names its check under "条件".
            bool isPass = true;
            foreach (Dictionary<string, DynamicValueInfo> conditionParam in rogueConfig.precondition)
            {
                string condition = ConfigUtils.GetParamString(conditionParam, "条件");
                if (!this.rogueCondHandles[condition].Invoke(rogueConfig, conditionParam, runData))
                {
                    isPass = false;
                }
            }
            return isPass;
        }

        // 已选择全部肉鸽
        public bool CheckSelectRogue(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam, BattleAiRunElement runData)
        {
            // Passes only when every listed id has been chosen; an empty list passes.
            bool isPass = true;
            foreach (int rogueId in ConfigUtils.GetParamIntArray(conditionParam, "肉鸽ID"))
            {
                if (!runData.dicRogueCount.ContainsKey(rogueId))
                {
                    isPass = false;
                    break;
                }
            }
            return isPass;
        }

        // 未选择任何肉鸽
        public bool CheckNotSelectRogue(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam, BattleAiRunElement runData)
        {
            // Passes only when none of the listed ids has been chosen; an empty list passes.
            bool isPass = true;
            foreach (int rogueId in ConfigUtils.GetParamIntArray(conditionParam, "肉鸽ID"))
            {
                if (runData.dicRogueCount.ContainsKey(rogueId))
                {
                    isPass = false;
                    break;
                }
            }
            return isPass;
        }

        // 已选择其中某个肉鸽
        public bool CheckSelectSomeRogue(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam, BattleAiRunElement runData)
        {
            // Passes when at least one listed id has been chosen; an empty list fails.
            bool isPass = false;
            foreach (int rogueId in ConfigUtils.GetParamIntArray(conditionParam, "肉鸽ID"))
            {
                if (runData.dicRogueCount.ContainsKey(rogueId))
                {
                    isPass = true;
                    break;
                }
            }
            return isPass;
        }

        /// <summary>
        /// Passes when at least one listed id has not been chosen yet; an empty list fails.
        /// </summary>
        public bool CheckNotSelectSomeRogue(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam, BattleAiRunElement runData)
        {
            bool isPass = false;
            foreach (int rogueId in ConfigUtils.GetParamIntArray(conditionParam, "肉鸽ID"))
            {
                if (!runData.dicRogueCount.ContainsKey(rogueId))
                {
                    isPass = true;
                    break;
                }
            }
            return isPass;
        }

        // 英雄突破阶数
        public bool CheckHeroBreakStep(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam, BattleAiRunElement runData)
        {
            // Uses the rogue's own hero_id and compares that hero's break step; a hero with no
            // attribute entry fails.
            BattleHeroAttr heroAttr = this.battlePvpProxy.GetRoleAttrByBaseId(rogueConfig.hero_id);
            if (heroAttr == null)
            {
                return false;
            }
            int value = ConfigUtils.GetParamInt(conditionParam, "数值", 0);
            string judgeType = ConfigUtils.GetParamString(conditionParam, "判断");
            return this.JudgeValue(heroAttr.baseData.step, value, judgeType);
        }

        // 存在属性英雄
        public bool ExistAttributeHero(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam, BattleAiRunElement runData)
        {
            // The damage type name is looked up through the indexer, so an unknown name throws.
            // Any entry of pkRoleAttr with that main attribute type passes, whichever group
            // runData belongs to.
            BattleDefine.HeroDmgType dmgType = BattleDefine.HeroDmgNameToType[ConfigUtils.GetParamString(conditionParam, "属性")];
            foreach (var pair in this.battlePvpProxy.pkRoleAttr)
            {
                BattleHeroAttr heroAttr = pair.Value;
                if (DT.HeroData.data_get_base[heroAttr.baseData.base_id].main_attr_type == (int)dmgType)
                {
                    return true;
                }
            }
            return false;
        }

        // 存在派系英雄
        private bool ExistFactionalHero(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam, BattleAiRunElement runData)
        {
            // A faction missing from the map counts as 0 before the comparison.
            string faction = ConfigUtils.GetParamString(conditionParam, "派系");
            int count;
            runData.dicFactionCount.TryGetValue(faction, out count);
            return this.JudgeValue(count, ConfigUtils.GetParamInt(conditionParam, "数值", 0), ConfigUtils.GetParamString(conditionParam, "判断"));
        }

        // 存在某个派系英雄
        private bool ExistSomeFactionalHero(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam, BattleAiRunElement runData)
        {
            bool isPass = false;
            foreach (string faction in ConfigUtils.GetParamStringArray(conditionParam, "派系列表"))
            {
                int count;
                if (runData.dicFactionCount.TryGetValue(faction, out count) && count > 0)
                {
                    isPass = true;
                    break;
                }
            }
            return isPass;
        }

        // 主线关卡进度
        private bool CheckMissionProgress(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam, BattleAiRunElement runData)
        {
            // Compares the latest chapter reported by the dungeon proxy.
            int chapter = Facade.GetProxy<DungeonProxy>().GetLastestChapter();
            return this.JudgeValue(chapter, ConfigUtils.GetParamInt(conditionParam, "数值", 0), ConfigUtils.GetParamString(conditionParam, "判断"));
        }

        // 基地血量百分比
        private bool CheckStationHp(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam, BattleAiRunElement runData)
        {
            long life = this.battlePvpProxy.GetLife(runData.groupIndex);
            long maxLife = this.battlePvpProxy.GetMaxLife(runData.groupIndex);
            // Integer percent: a life of 4500 out of 10000 compares as 45.
            return this.JudgeValue(IntMath.Divide(life * 100L, maxLife), ConfigUtils.GetParamInt(conditionParam, "数值", 0), ConfigUtils.GetParamString(conditionParam, "判断"));
        }

        // 玩法战斗类型
        private bool CheckBattleType(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam, BattleAiRunElement runData)
        {
            // Passes when the configured mode equals the current battle type.
            return ConfigUtils.GetParamInt(conditionParam, "模式", 0) == (int)this.battleProxy.battleType;
        }

        // 肉鸽个数
        private bool CheckRogueNum(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam, BattleAiRunElement runData)
        {
            // Compares runData.rogueCount, which the purchase paths raise.
            return this.JudgeValue(runData.rogueCount, ConfigUtils.GetParamInt(conditionParam, "数值", 0), ConfigUtils.GetParamString(conditionParam, "判断"));
        }

        // 公开肉鸽个数
        private bool CheckCareerRogueNum(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam, BattleAiRunElement runData)
        {
            // Sums the pick counts of chosen rogues tagged 6, the tag InitRunData uses for public
            // rogues: one such rogue picked twice counts 2.
            int count = 0;
            foreach (var pair in runData.dicRogueCount)
            {
                int rogueId = pair.Key;
                int num = pair.Value;
                RogueInfo rogueData;
                if (DT.RogueData.data_rogue_data.TryGetValue(rogueId, out rogueData) && rogueData.tag == 6)
                {
                    count += num;
                }
            }
            return this.JudgeValue(count, ConfigUtils.GetParamInt(conditionParam, "数值", 0), ConfigUtils.GetParamString(conditionParam, "判断"));
        }

        // 存在图腾
        private bool ExistGem(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam, BattleAiRunElement runData)
        {
            int gemId = ConfigUtils.GetParamInt(conditionParam, "图腾ID", 0);
            // Checks a single gem id for this group; a missing parameter reads as 0.
            return this.battleDataProxy.ExistGemId(runData.groupIndex, gemId);
        }

        // 不存在图腾
        private bool NotExistGem(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam, BattleAiRunElement runData)
        {
            // Fails as soon as any listed gem exists for this group; an empty list passes.
            List<int> gemIds = ConfigUtils.GetParamIntArray(conditionParam, "图腾IDS");
            bool isPass = true;
            foreach (int gemId in gemIds)
            {
                if (this.battleDataProxy.ExistGemId(runData.groupIndex, gemId))
                {
                    isPass = false;
                    break;
                }
            }
            return isPass;
        }

        // 存在英雄
        private bool ExistHero(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam, BattleAiRunElement runData)
        {
            // Checks a single hero id; a missing parameter reads as 0.
            int heroId = ConfigUtils.GetParamInt(conditionParam, "英雄ID", 0);
            return this.battlePvpProxy.GetRoleAttrByBaseId(heroId) != null;
        }

        // 存在某个英雄
        private bool ExistSomeHero(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam, BattleAiRunElement runData)
        {
            // Passes when any listed hero has an attribute entry.
            bool isPass = false;
            foreach (int heroId in ConfigUtils.GetParamIntArray(conditionParam, "英雄ID"))
            {
                if (this.battlePvpProxy.GetRoleAttrByBaseId(heroId) != null)
                {
                    isPass = true;
                    break;
                }
            }
            return isPass;
        }

        // 数值比较
        public bool JudgeValue(long value1, long value2, string judgeType)
        {
            // Comparison names are matched exactly; an unknown name triggers an assertion and
            // returns false.
            if (judgeType.Equals("大于"))
            {
                return value1 > value2;
            }
            if (judgeType.Equals("大于等于"))
            {
                return value1 >= value2;
            }
            if (judgeType.Equals("小于"))
            {
                return value1 < value2;
            }
            if (judgeType.Equals("小于等于"))
            {
                return value1 <= value2;
            }
            if (judgeType.Equals("等于"))
            {
                return value1 == value2;
            }
            AssertExUtils.IsTrue(false, "肉鸽前置条件判断方式不存在[judgeType:%s]", new object[] { judgeType });
            return false;
        }

        // 智能合成
        public bool IntelligenceMerge(int groupIndex, BattleAiRunElement runData)
        {
            // Fixed priority: capped heroes first, then non-output heroes, then output heroes,
            // then the mvp. The first strategy that queues a merge ends the chain.
            if (this.MergeFixedNumHero(groupIndex, runData))
            {
                return true;
            }
            if (this.MergeNormal(groupIndex, runData))
            {
                return true;
            }
            if (this.MergeOutput(groupIndex, runData))
            {
                return true;
            }
            if (this.MergeMvpHero(groupIndex, runData))
            {
                return true;
            }
            return false;
        }

        // 超过数量上限的英雄优先合成
        private bool MergeFixedNumHero(int groupIndex, BattleAiRunElement runData)
        {
            foreach (int baseId in runData.heroBaseIds)
            {
                // Only heroes with a positive cap and more live copies than the cap are merged
                // here.
                if (runData.dicHeroFixNum[baseId] > 0)
                {
                    BattleLiveHeroElement liveHeroData = this.battleLiveHeroDataCtrl.GetHeroData(groupIndex, baseId);
                    if (liveHeroData.heroCount > runData.dicHeroFixNum[baseId])
                    {
                        // Steps run from 1 upward; steps 1 and 2 need two copies and step 3 needs
                        // three. Step 4 and above are never merged here.
                        for (int step = 1; step <= liveHeroData.dicStarHeroNum.Count; step++)
                        {
                            int num = liveHeroData.dicStarHeroNum[step];
                            if ((num >= 2 && step < 3) || (step == 3 && num >= 3))
                            {
                                bool isMerge = this.MergeStepData(groupIndex, runData, baseId, step);
                                if (isMerge)
                                {
                                    return isMerge;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        // 合成非输出英雄
        public bool MergeNormal(int groupIndex, BattleAiRunElement runData)
        {
            foreach (int baseId in runData.heroBaseIds)
            {
                bool isOutput;
                isOutputHero.TryGetValue(baseId, out isOutput);
                // Non-output heroes other than the mvp merge any step with two copies, lowest step
                // first.
                if (!isOutput && runData.mvpHero != baseId)
                {
                    BattleLiveHeroElement liveHeroData = this.battleLiveHeroDataCtrl.GetHeroData(groupIndex, baseId);
                    for (int step = 1; step <= liveHeroData.dicStarHeroNum.Count; step++)
                    {
                        if (liveHeroData.dicStarHeroNum[step] >= 2)
                        {
                            bool isMerge = this.MergeStepData(groupIndex, runData, baseId, step);
                            if (isMerge)
                            {
                                return isMerge;
                            }
                        }
                    }
                }
            }
            return false;
        }

        // 合成输出英雄
        public bool MergeOutput(int groupIndex, BattleAiRunElement runData)
        {
            int gridCount = this.battleChessProxy.dicOpenedHeroPlatformStrategy[groupIndex].Count;
            int nextDrawSp = this.NextDrawSp(runData);
            // In forced mode merges follow plain copy counts; see IsForceMergeOutput.
            bool isForceMerge = this.IsForceMergeOutput(groupIndex, runData);
            foreach (int baseId in runData.heroBaseIds)
            {
                if (isOutputHero.ContainsKey(baseId) && isOutputHero[baseId] && runData.mvpHero != baseId)
                {
                    BattleLiveHeroElement liveHeroData = this.battleLiveHeroDataCtrl.GetHeroData(groupIndex, baseId);
                    for (int step = 1; step <= liveHeroData.dicStarHeroNum.Count; step++)
                    {
                        int num = liveHeroData.dicStarHeroNum[step];
                        bool isCanMerge = false;
                        if (isForceMerge)
                        {
                            isCanMerge = (step == 1 && num >= 2) || (step == 2 && num >= 2) || (step == 3 && num >= 3);
                        }
                        else
                        {
                            // 是否存在更高星级
                            bool hasHigherStep = false;
                            // Looks for any copy at a higher step, up to step 4.
                            for (int higherStep = step + 1; higherStep <= 4; higherStep++)
                            {
                                if (liveHeroData.dicStarHeroNum[higherStep] > 0)
                                {
                                    hasHigherStep = true;
                                    break;
                                }
                            }
                            // 精力足够召唤且棋盘已满
                            bool isFullAndSpEnough = runData.sp >= nextDrawSp && runData.dicHeroGrids.Count >= gridCount;
                            // Unforced, a merge needs a full board and sp for the next summon,
                            // plus: step 1 with 3 copies, or 2 when a higher step exists; step 2
                            // with 2 copies and a higher step; step 3 with 3 copies. Example: two
                            // 1-star copies and one 2-star copy on a full board with sp 40 against
                            // a price of 30 merge the 1-stars.
                            isCanMerge = (step == 1 && ((num >= 2 && hasHigherStep) || num >= 3) && isFullAndSpEnough)
                                || (step == 2 && num >= 2 && hasHigherStep && isFullAndSpEnough)
                                || (step == 3 && num >= 3 && isFullAndSpEnough);
                        }

                        if (isCanMerge)
                        {
                            bool isMerge = this.MergeStepData(groupIndex, runData, baseId, step);
                            if (isMerge)
                            {
                                return isMerge;
                            }
                        }
                    }
                }
            }
            return false;
        }

        // 合成mvp英雄
        public bool MergeMvpHero(int groupIndex, BattleAiRunElement runData)
        {
            int gridCount = this.battleChessProxy.dicOpenedHeroPlatformStrategy[groupIndex].Count;
            int nextDrawSp = this.NextDrawSp(runData);
            // The mvp has its own thresholds and forced check; see IsForceMergeMvpHero.
            bool isForceMerge = this.IsForceMergeMvpHero(groupIndex, runData);
            foreach (int baseId in runData.heroBaseIds)
            {
                if (runData.mvpHero == baseId)
                {
                    BattleLiveHeroElement liveHeroData = this.battleLiveHeroDataCtrl.GetHeroData(groupIndex, baseId);
                    for (int step = 1; step <= liveHeroData.dicStarHeroNum.Count; step++)
                    {
                        int num = liveHeroData.dicStarHeroNum[step];
                        bool isCanMerge = false;
                        if (isForceMerge)
                        {
                            isCanMerge = (step == 1 && num >= 2) || (step == 2 && num >= 2) || (step == 3 && num >= 3);
                        }
                        else
                        {
                            // 是否存在更高星级
                            bool hasHigherStep = false;
                            for (int higherStep = step + 1; higherStep <= 4; higherStep++)
                            {
                                if (liveHeroData.dicStarHeroNum[higherStep] > 0)
                                {
                                    hasHigherStep = true;
                                    break;
                                }
                            }
                            bool isFull = runData.dicHeroGrids.Count >= gridCount;
                            // Unforced thresholds on a full board scale with the next summon
                            // price: step 1 needs 2 copies and sp of at least twice the price;
                            // step 2 needs 4 copies, a higher step and sp of at least the price;
                            // step 3 needs 2 copies, a higher step and sp of at least three times
                            // the price. With price 30 a step-1 merge needs sp 60.
                            isCanMerge = (step == 1 && num >= 2 && runData.sp >= 2 * nextDrawSp && isFull)
                                || (step == 2 && num >= 4 && hasHigherStep && runData.sp >= nextDrawSp && isFull)
                                || (step == 3 && num >= 2 && hasHigherStep && runData.sp >= 3 * nextDrawSp && isFull);
                        }

                        if (isCanMerge)
                        {
                            bool isMerge = this.MergeStepData(groupIndex, runData, baseId, step);
                            if (isMerge)
                            {
                                return isMerge;
                            }
                        }
                    }
                }
            }
            return false;
        }

        // 波动合成：同英雄同星级直接合成
        public bool SBMerge(int groupIndex, BattleAiRunElement runData)
        {
            // Merges the first free pair of the same hero and step found in list order, queuing
            // the move 20 frames later and marking both grids busy; lastMerge is pushed 30 frames
            // ahead.
            foreach (BattleAiHeroGrid fromV in runData.dicHeroGrids)
            {
                if (this.CheckIsUse(fromV))
                {
                    foreach (BattleAiHeroGrid v in runData.dicHeroGrids)
                    {
                        if (this.CheckIsUse(v) && fromV.unionId != v.unionId && v.step == fromV.step && v.baseId == fromV.baseId)
                        {
                            BattleAiOp opData = new BattleAiOp() { opIndex = BattleAiDefine.AiOp.first_merge, fromGrid = fromV.grid, fromEntityId = fromV.unionId, toGrid = v.grid, toEntityId = v.unionId, groupIndex = groupIndex, execFrame = BattleDefine.logicFrame + 20 };
                            runData.opList.Add(opData);
                            runData.lastMerge = BattleDefine.logicFrame + 30;
                            fromV.isUse = true;
                            fromV.updateFrame = BattleDefine.logicFrame;
                            v.isUse = true;
                            v.updateFrame = BattleDefine.logicFrame;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        // 输出英雄是否强制合成
        public bool IsForceMergeOutput(int groupIndex, BattleAiRunElement runData)
        {
            // Forced when the mvp is a first-merge hero at level 4 and has no step-4 copy yet.
            if (runData.isMvpHeroFirstMerge && runData.aiLevel == 4 && !(this.battleLiveHeroDataCtrl.GetHeroData(groupIndex, runData.mvpHero).dicStarHeroNum[4] > 0))
            {
                return true;
            }
            return false;
        }

        // mvp英雄是否强制合成
        public bool IsForceMergeMvpHero(int groupIndex, BattleAiRunElement runData)
        {
            if (runData.isMvpHeroFirstMerge && runData.aiLevel == 4)
            {
                BattleLiveHeroElement liveHeroData = this.battleLiveHeroDataCtrl.GetHeroData(groupIndex, runData.mvpHero);
                bool hasMaxStep = liveHeroData.dicStarHeroNum[4] > 0;
                int step3Num = liveHeroData.dicStarHeroNum[3];
                // Forced only while the mvp has no step-4 copy and holds at least three step-3
                // copies.
                if (!hasMaxStep && step3Num > 2)
                {
                    return true;
                }
            }
            return false;
        }

        // 概率将目标替换为星级最高的mvp英雄
        public void ProbChangeZhaoYunDragon(List<int> rangeEntitys)
        {
            int groupIndex = 2;
            BattleAiRunElement runData = this.runDataList[groupIndex];
            // Group 2 only, at level 4 with the flagged mvp, and with an 80 percent chance per
            // call.
            if (runData.isZhaoYunMvpHero && runData.aiLevel == 4 && BattleHelper.ProbPctValue(80))
            {
                int entityId = 0;
                int maxStep = 0;
                List<BattleHeroEntity> findHeroList = FindHeroEntityPool.Get();
                this.battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, findHeroList);
                // Keeps the highest-step entity with the mvp's base id; on equal steps the first
                // one found wins.
                foreach (BattleHeroEntity single in findHeroList)
                {
                    EntityData entityData = single.entityData;
                    if (entityData.step > maxStep && entityData.baseId == runData.mvpHero)
                    {
                        maxStep = entityData.step;
                        entityId = entityData.id;
                    }
                }
                FindHeroEntityPool.Release(findHeroList);

                if (entityId > 0)
                {
                    // Overwrites the first target in place, so rangeEntitys must hold at least one
                    // element.
                    rangeEntitys[0] = entityId;
                }
            }
        }

        // 执行挂机策略
        public bool Run(int groupIndex)
        {
            BattleAiRunElement runData = this.runDataList[groupIndex];
            if (!runData.runAi)
            {
                return false;
            }

            int frame = BattleDefine.logicFrame;
            // Due ops are checked every frame; new decisions are made only on frames divisible by
            // 5.
            this.CheckAiOp(groupIndex);
            if (frame % 5 != 0)
            {
                return false;
            }

            // Order of attempts: summon, then rogue, then mount or strategy. A successful summon
            // or rogue pick ends this turn.
            if (this.Summon(groupIndex, runData))
            {
                return true;
            }

            if (this.UseRogue(groupIndex, runData))
            {
                return true;
            }

            this.UseMountAndStrategy(groupIndex, runData);
            return false;
        }

        // 执行到时的ai操作
        public bool CheckAiOp(int groupIndex)
        {
            BattleAiRunElement runData = this.runDataList[groupIndex];
            bool isExec = false;
            if (!runData.runAi)
            {
                return isExec;
            }

            // Runs at most one due op per call, the first in queue order; the break after RemoveAt
            // keeps the index loop valid. The handler table is indexed directly, so every queued
            // op kind needs a handler.
            for (int i = 0; i < runData.opList.Count; i++)
            {
                BattleAiOp opData = runData.opList[i];
                if (BattleDefine.logicFrame >= opData.execFrame)
                {
                    this.handles[opData.opIndex].Invoke(opData);
                    runData.opList.RemoveAt(i);
                    isExec = true;
                    break;
                }
            }
            return isExec;
        }

        // 使用挂件和圣物
        private bool UseMountAndStrategy(int groupIndex, BattleAiRunElement runData)
        {
            // No mounts or strategies before frame 500.
            if (BattleDefine.logicFrame < 500)
            {
                return false;
            }

            // 挂件
            if (BattleDefine.logicFrame - runData.lastUseMount >= 150)
            {
                List<GroupIndexMountSkillInfo> mountSkillDatas = this.battlePvpProxy.dicGroupIndexMountSkillDatas[groupIndex];
                int useMountId = 0;
                foreach (GroupIndexMountSkillInfo v in mountSkillDatas)
                {
                    bool canUse = true;
                    // 血量高于90%时不使用
                    if (v.id == 20001)
                    {
                        long life = this.battlePvpProxy.GetLife(groupIndex);
                        long maxLife = this.battlePvpProxy.GetMaxLife(groupIndex);
                        canUse = canUse && !(life > BattleHelper.CalPctValue(maxLife, 90));
                    }
                    // 血量高于95%时不使用
                    if (v.id == 20002)
                    {
                        long life = this.battlePvpProxy.GetLife(groupIndex);
                        long maxLife = this.battlePvpProxy.GetMaxLife(groupIndex);
                        canUse = canUse && !(life > BattleHelper.CalPctValue(maxLife, 95));
                    }

                    if (v.num > 0 && canUse)
                    {
                        if (useMountId > 0)
                        {
                            // 选择优先级更高的挂件
                            if (relMountPrioritys.ContainsKey(v.id) && relMountPrioritys.ContainsKey(useMountId) && relMountPrioritys[v.id] > relMountPrioritys[useMountId])
                            {
                                useMountId = v.id;
                            }
                        }
                        else
                        {
                            useMountId = v.id;
                        }
                    }
                }

                if (useMountId > 0)
                {
                    // The cooldown starts and the use is sent as a common op for this group.
                    runData.lastUseMount = BattleDefine.logicFrame;
                    UseMountFrameAction frameAction = BattleFrameActionData.GetUseMount(groupIndex, useMountId);
                    this.battlePvpProxy.SendMyCommonOp(frameAction);
                    return true;
                }
            }

            // 圣物
            if (BattleDefine.logicFrame - runData.lastStrategy >= 50)
            {
                foreach (RampartSkillInfo v in this.battlePvpProxy.dicGroupIndexRampartSkillDatas[groupIndex])
                {
                    if (v.num > 0 && v.coolingTime <= 0)
                    {
                        runData.lastStrategy = BattleDefine.logicFrame;
                        UseStrategyFrameAction frameAction = BattleFrameActionData.GetUseStrategy(v.defenseId, groupIndex);
                        this.battlePvpProxy.SendMyCommonOp(frameAction);
                        return true;
                    }
                }
            }

            return false;
        }

        // 召唤操作
        public bool Summon(int groupIndex, BattleAiRunElement runData)
        {
            // With an sp_cost strategy configured, nothing is summoned during the first 30 frames,
            // and afterwards the named K strategy decides. An unknown name falls through to the
            // default summon below.
            if (runData.robotConfig != null && runData.robotConfig.sp_cost != null)
            {
                if (BattleDefine.logicFrame <= 30)
                {
                    return false;
                }
                
                Func<int, BattleAiRunElement, bool> func;
                if (this.spCostHandles.TryGetValue(runData.robotConfig.sp_cost, out func))
                {
                    return func.Invoke(groupIndex, runData);
                }
            }

            // Default path: stop at the summon cap, and after frame 45 respect the summon
            // cooldown.
            if (runData.summonNum >= runData.summonMax)
            {
                return false;
            }

            if (BattleDefine.logicFrame > 45 && BattleDefine.logicFrame - runData.lastSummon < runData.summonInterval)
            {
                return false;
            }

            int spendSp = this.NextDrawSp(runData);
            int heroBaseId = 0;

            // One-based queue: after 2 summons the third queued base id is used. A queued 0 or an
            // exhausted queue falls back to random summoning.
            if (runData.summonQueue.Count >= runData.summonNum + 1)
            {
                heroBaseId = runData.summonQueue[runData.summonNum + 1];
            }
            if (heroBaseId != 0)
            {
                // A random placeable grid, 0 when none exists; the grid is checked again for an
                // existing placement before paying.
                int targetGrid = this.RandomAvailableGrid(groupIndex, runData.placeGrids);
                // 召唤检查
                if (runData.sp >= spendSp && targetGrid != 0 && !battleChessProxy.ExistPlaceInfoByGrid(targetGrid, groupIndex))
                {
                    runData.sp = runData.sp - spendSp;
                    runData.summonNum = runData.summonNum + 1;
                    runData.lastSummon = BattleDefine.logicFrame;
                    if (runData.freeDrawNum != null)
                    {
                        runData.freeDrawNum = runData.freeDrawNum - 1;
                    }
                    this.battleFrameActionCtrl.AddPlaceRoleIntegrateAction(targetGrid, heroBaseId, groupIndex, true, BattleDefine.HeroSource.Draw);
                    PrintUtils.LogFormat("[groupIndex:{0}] 上阵英雄:{1}", groupIndex, targetGrid);
                    return true;
                }
            }
            else
            {
                // 随机召唤英雄
                List<int> validGrids = new List<int>();
                foreach (int grid in runData.placeGrids)
                {
                    if (this.battleLevelProxy.CanPlaceGrid(BattleDefine.PlaceType.highland, grid, groupIndex))
                    {
                        validGrids.Add(grid);
                    }
                }
                return this.DoFectch(runData, groupIndex, spendSp, validGrids);
            }
            return false;
        }
        /// <summary>
        /// 随机取一个英雄放置或替换到空位置
        /// </summary>
        public bool DoFectch(BattleAiRunElement runData, int groupIndex, int spendSp, List<int> validGrids)
        {
            if (validGrids.Count > 0)
            {
                // Random(1, Count) − 1 gives a 0-based index into validGrids.
                int randomIndex = (Random(groupIndex, 1, validGrids.Count) - 1);
                int targetGrid = validGrids[randomIndex];
                int heroBaseId = 0;

                // 列表里随机召唤英雄
                if(runData.aiLevel == 4)
                {
                    heroBaseId = this.OnMergeRandomHero(groupIndex, 1, 1);
                }
                
                if (heroBaseId == 0)
                {
                    heroBaseId = this.RandHero(runData, groupIndex);
                }

                // Grid and hero are drawn before the sp check, so a failed check still consumes
                // random draws.
                if (runData.sp >= spendSp)
                {
                    this.battleFrameActionCtrl.AddPlaceRoleIntegrateAction(targetGrid, heroBaseId, groupIndex, true, BattleDefine.HeroSource.Draw);
                    
                    runData.sp = runData.sp - spendSp;
                    runData.summonNum = runData.summonNum + 1;
                    runData.lastSummon = BattleDefine.logicFrame;
                    if (runData.freeDrawNum != null)
                    {
                        runData.freeDrawNum = runData.freeDrawNum - 1;
                    }
                    this.Debug(groupIndex, "上阵英雄:", targetGrid);
                    return true;
                }
            }

            return false;
        }

        // 随机英雄
        public int RandHero(BattleAiRunElement runData, int groupIndex)
        {
            // Queued heroes come first. After more than three summons, or with a single hero, the
            // pick is uniform. Early on, with three or more heroes, a draw equal to either of the
            // first two recorded picks is redrawn recursively; accepted picks are appended to
            // firstThreeHero.
            if (runData.summonQueue.Count >= runData.summonNum + 1)
            {
                return runData.summonQueue[runData.summonNum + 1];
            }
            else if (runData.summonNum > 3 || runData.heroList.Count == 1)
            {
                int index = Random(groupIndex, 0, runData.heroList.Count - 1);
                return runData.heroList[index];
            }
            else
            {
                int index = Random(groupIndex, 0, runData.heroList.Count - 1);
                int heroId = runData.heroList[index];
                if (runData.heroList.Count >= 3)
                {
                    // 前三个英雄不随出英雄
                    if ((runData.firstThreeHero.Count > 0 && runData.firstThreeHero[0] == heroId) || (runData.firstThreeHero.Count > 1 && runData.firstThreeHero[1] == heroId))
                    {
                        return RandHero(runData, groupIndex);
                    }
                    else
                    {
                        runData.firstThreeHero.Add(heroId);
                        return heroId;
                    }
                }
                else
                {
                    return heroId;
                }
            }
        }

        // 随机可用格子
        // :param groupIndex
        // :param allGrids
        // :return 格子id
        public int RandomAvailableGrid(int groupIndex, List<int> allGrids)
        {
            // Returns a uniformly chosen placeable grid, or 0 when none is free.
            List<int> validGrids = new List<int>();
            foreach (int grid in allGrids)
            {
                if (this.battleLevelProxy.CanPlaceGrid(BattleDefine.PlaceType.highland, grid, groupIndex))
                {
                    validGrids.Add(grid);
                }
            }

            if (validGrids.Count > 0)
            {
                int randomIndex = this.Random(groupIndex, 0, validGrids.Count - 1);
                return validGrids[randomIndex];
            }

            return 0;
        }

        // 下一次召唤消耗
        // :param runData
        // :return
        public int NextDrawSp(BattleAiRunElement runData)
        {
            // Loaded lazily on the first call and then reused.
            if (this.spCostL == null)
            {
                this.spCostL = DT.BattleData.data_chess_const[201].GetArrayArrayInt()[0];
            }

            int cost = 0;
            int summonNum = runData.summonNum;
            // With free draws granted, the cost is 0 while any remain; afterwards the index is
            // shifted back by the number granted. Example: 2 free draws, 3 summons done and the
            // table [10, 20, 30, 40] give index 1 and cost 20.
            if (runData.freeDrawNum != null)
            {
                if (runData.freeDrawNum > 0)
                {
                    return cost;
                }
                summonNum = runData.summonNum - (int)runData.freeDrawNumMax;
            }
            
            // The bounds check uses the raw summon count: once it reaches the table length the
            // last price is charged. Without free draws, summon 0 costs the first entry and summon
            // 7 of a 5-entry table costs the last.
            if (runData.summonNum >= this.spCostL.Count)
            {
                cost = this.spCostL[this.spCostL.Count - 1];
            }
            else
            {
                cost = this.spCostL[summonNum];
            }

            return cost;
        }

        // 距离下次购买肉鸽消耗
        public int NextBDSp(BattleAiRunElement runData)
        {
            // Price of the next rogue: rogueCount 0 reads the first entry, and any count past the
            // sequence reads the last.
            int index = runData.rogueCount + 1;
            if (index > runData.buyRogueSequenceData.Count)
            {
                index = runData.buyRogueSequenceData.Count;
            }

            return runData.buyRogueSequenceData[index - 1];
        }

        // 嘲讽
        public bool FacialMockery(int groupIndex, BattleAiRunElement runData)
        {
            // No taunting in PvE. After a 300-frame cooldown, a taunt face is queued when the
            // opposing group has at least 20 attackable monsters.
            if (battleProxy.IsPve())
            {
                return false;
            }

            if (BattleDefine.logicFrame - runData.lastMockery < 300)
            {
                return false;
            }

            int targetGroupIndex = this.GetOppositeGroupIndex(groupIndex);
            int monsterNum = Facade.GetCtrl<BattleMonsterGridCtrl>().GetCanAttackMonsterNum(targetGroupIndex);
            if (monsterNum >= 20)
            {
                int index = this.Random(groupIndex, 0, faceList.Count - 1);
                runData.lastMockery = BattleDefine.logicFrame;
                // 发送嘲讽表情
                this.AddUsePvpFace(index);
            }
            // Returns true once the cooldown has passed, whether or not a face was queued;
            // lastMockery moves only when one is.
            return true;
        }

        // 随机一个范围内的值
        public int Random(int groupIndex, int min, int max)
        {
            // max is inclusive for callers: Random(g, 1, 3) passes 1 and 4 to Range, and Random(g,
            // 0, list.Count − 1) indexes a list.
            BattleAiRunElement runData = this.runDataList[groupIndex];
            return runData.random.Range(min, max + 1);
        }

        // 随机一个权重
        public BattleAiBaseWeight RandByWeight(int groupIndex, IEnumerable<BattleAiBaseWeight> aryWeight)
        {
            // Roulette pick: weights 600, 300 and 100 total 1000, and a draw of 750 skips the
            // first (750 − 600 = 150) and lands on the second. A zero total returns null. The
            // sequence is enumerated twice, so it must yield the same items both times.
            int totalWeight = 0;
            BattleAiBaseWeight val = null;
            foreach (BattleAiBaseWeight v in aryWeight)
            {
                totalWeight += v.weight;
            }
            if (totalWeight == 0)
            {
                return null;
            }

            int pot = this.Random(groupIndex, 1, totalWeight);
            foreach (BattleAiBaseWeight v in aryWeight)
            {
                if (pot <= v.weight)
                {
                    val = v;
                    break;
                }
                else
                {
                    pot -= v.weight;
                }
            }
            return val;
        }

        // 获取对立面策略
        // :return
        public int GetOppositeGroupIndex(int groupIndex)
        {
            // Any group other than 1 maps to 1.
            if (groupIndex == 1)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }

        public void OnFirstMerge(BattleAiOp opData)
        {
            // Only the source entity is checked for validity before the move is sent, with
            // allowExchange taken from the op.
            if (battleChessProxy.IsVaildHero(opData.fromEntityId))
            {
                this.battleFrameActionCtrl.AddPlaceHeroMoved(opData.fromGrid, opData.toGrid, opData.fromEntityId, opData.toEntityId, opData.groupIndex, opData.allowExchange);
                this.Debug(opData.groupIndex, "合并英雄:", opData.fromGrid, opData.toGrid);
            }
        }

        public void OnWaitMerge(BattleAiOp opData)
        {
            // Resolves the unit standing on fromGrid when the op runs, the last matching entry
            // winning, and moves it only if it and the target are still valid; exchange is not
            // allowed.
            BattleAiRunElement runData = this.runDataList[opData.groupIndex];
            int fromId = 0;
            foreach (BattleAiHeroGrid v in runData.dicHeroGrids)
            {
                if (opData.fromGrid == v.grid)
                {
                    fromId = v.unionId;
                }
            }
            if (fromId != 0)
            {
                if (battleChessProxy.IsVaildHero(fromId) && battleChessProxy.IsVaildHero(opData.toEntityId))
                {
                    this.battleFrameActionCtrl.AddPlaceHeroMoved(opData.fromGrid, opData.toGrid, fromId, opData.toEntityId, opData.groupIndex, false);
                    this.Debug(opData.groupIndex, "合并英雄:", opData.fromGrid, opData.toGrid);
                }
            }
        }

        // 调试代码
        // :param args
        // :return
        public void Debug(int groupIndex, params object[] args)
        {
            // Logs only in debug mode, prefixed by side.
            if (!this.isDebug)
            {
                return;
            }
            if(groupIndex == 1)
            {
                PrintUtils.LogColor("1p debug:" + string.Join(",", args));
                return;
            }
            PrintUtils.LogColor("2p debug:" + string.Join(",", args));
        }

        // 检查灰掉时是否可用
        // :param fromV
        // :return
        public bool CheckIsUse(BattleAiHeroGrid fromV)
        {
            // A busy grid frees itself 66 frames after it was marked; the check clears the flag as
            // a side effect.
            if (!fromV.isUse)
            {
                return true;
            }

            if (BattleDefine.logicFrame >= fromV.updateFrame + 66)
            {
                fromV.isUse = false;
                return true;
            }

            return false;
        }

        public bool MergeStepData(int groupIndex, BattleAiRunElement runData, int baseId, int step)
        {
            // Pairs two different free and valid units with the same base id and step, in list
            // order, and queues a merge 20 frames ahead. Both are marked busy so later checks skip
            // them until CheckIsUse frees them.
            foreach (BattleAiHeroGrid fromV in runData.dicHeroGrids)
            {
                bool useFrom = this.CheckIsUse(fromV) && this.battleChessProxy.IsVaildHero(fromV.unionId);
                if (step == fromV.step && useFrom && fromV.baseId == baseId)
                {
                    foreach (BattleAiHeroGrid v in runData.dicHeroGrids)
                    {
                        bool useTo = this.CheckIsUse(v) && this.battleChessProxy.IsVaildHero(v.unionId);
                        if (v.unionId != fromV.unionId && step == v.step && useTo && v.baseId == baseId)
                        {
                            BattleAiOp opData = new BattleAiOp() { opIndex = BattleAiDefine.AiOp.first_merge, fromGrid = fromV.grid, fromEntityId = fromV.unionId, toGrid = v.grid, toEntityId = v.unionId, groupIndex = groupIndex, execFrame = BattleDefine.logicFrame + 20 };
                            runData.opList.Add(opData);
                            runData.lastMerge = BattleDefine.logicFrame + 20;
                            fromV.isUse = true;
                            fromV.updateFrame = BattleDefine.logicFrame;
                            v.isUse = true;
                            v.updateFrame = BattleDefine.logicFrame;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        // 随机执行召唤或肉鸽逻辑
        public bool K1(int groupIndex, BattleAiRunElement runData)
        {
            // Decides between summoning and buying a rogue on each turn; each action must pass its
            // own cap, cooldown, sp and space checks.
            int nextDrawSp = this.NextDrawSp(runData);

            // 空位数量
            List<int> validGrids = new List<int>();
            foreach (int grid in runData.placeGrids)
            {
                if (this.battleLevelProxy.CanPlaceGrid(BattleDefine.PlaceType.highland, grid, groupIndex))
                {
                    validGrids.Add(grid);
                }
            }

            // 下次购买肉鸽消耗
            int nextBDSp = this.NextBDSp(runData);

            // true可以购买英雄
            // a=英雄数量小于最大值
            // b=距离上次召唤时间大于冷却间隔
            // c=精力大于购买下一个的消耗
            // d=己方棋盘上是否有空位
            bool a = runData.summonNum < runData.summonMax;
            bool b = BattleDefine.logicFrame - runData.lastSummon >= runData.summonInterval;
            bool c = runData.sp >= nextDrawSp;
            bool d = validGrids.Count > 0;
            bool doSummon = a && b && c && d;

            // true可以购买肉鸽
            // a=未完成选择肉鸽
            // b=召唤英雄数量大于4个
            // c=距离上次使用肉鸽时间大于冷却间隔
            // d=精力是否大于等于距离下次购买肉鸽帐次
            bool a_doUseRogue = !runData.rogueIsFinish;
            // c_doUseRogue is true while the rogue cooldown is still running, hence its negation
            // below; more than four summons are also required.
            bool b_doUseRogue = runData.summonNum > 4;
            bool c_doUseRogue = BattleDefine.logicFrame - runData.lastUseRogue < runData.useRogueInterval;
            bool d_doUseRogue = nextBDSp <= runData.sp;
            bool doUseRogue = a_doUseRogue && d_doUseRogue && b_doUseRogue && !c_doUseRogue;

            // When both actions are allowed a fair draw of 1 or 2 picks one; otherwise whichever
            // is allowed runs.
            int randomIndex = Random(groupIndex, 1, 2);
            // 都可以，随机执行
            if (doSummon && doUseRogue && randomIndex == 1)
            {
                return DoFectch(runData, groupIndex, nextDrawSp, validGrids);
            }
            else if (doSummon && doUseRogue && randomIndex == 2)
            {
                return DoUseRogue(runData, groupIndex, nextBDSp);
            }
            // 召唤可以-肉鸽不可以
            else if (doSummon && !doUseRogue)
            {
                return DoFectch(runData, groupIndex, nextDrawSp, validGrids);
            }
            // 召唤不可以-肉鸽可以
            else if (!doSummon && doUseRogue)
            {
                return DoUseRogue(runData, groupIndex, nextBDSp);
            }

            return false;
        }

        /// <summary>
        /// Same eligibility as K1, but when both actions are allowed the cheaper one runs, ties
        /// going to the summon: a summon price of 40 against a rogue price of 60 summons.
        /// </summary>
        public bool K2(int groupIndex, BattleAiRunElement runData)
        {
            int nextDrawSp = this.NextDrawSp(runData);

            // 空位数量
            List<int> validGrids = new List<int>();
            foreach (int grid in runData.placeGrids)
            {
                if (this.battleLevelProxy.CanPlaceGrid(BattleDefine.PlaceType.highland, grid, groupIndex))
                {
                    validGrids.Add(grid);
                }
            }

            // 下次购买肉鸽消耗
            int nextBDSp = this.NextBDSp(runData);

            // true可以购买英雄
            // a=英雄数量小于最大值
            // b=距离上次召唤时间大于冷却间隔
            // c=精力大于购买下一个的消耗
            // d=己方棋盘上是否有空位
            bool a = runData.summonNum < runData.summonMax;
            bool b = BattleDefine.logicFrame - runData.lastSummon >= runData.summonInterval;
            bool c = runData.sp >= nextDrawSp;
            bool d = validGrids.Count > 0;
            bool doSummon = a && b && c && d;

            // true可以购买肉鸽
            // a=未完成选择肉鸽
            // b=召唤英雄数量大于4个
            // c=距离上次使用肉鸽时间大于冷却间隔
            // d=精力是否大于等于距离下次购买肉鸽帐次
            bool a_doUseRogue = !runData.rogueIsFinish;
            bool b_doUseRogue = runData.summonNum > 4;
            bool c_doUseRogue = BattleDefine.logicFrame - runData.lastUseRogue < runData.useRogueInterval;
            bool d_doUseRogue = nextBDSp <= runData.sp;
            bool doUseRogue = a_doUseRogue && d_doUseRogue && b_doUseRogue && !c_doUseRogue;

            // 都可以
            if (doSummon && doUseRogue && nextDrawSp <= nextBDSp)
            {
                return DoFectch(runData, groupIndex, nextDrawSp, validGrids);
            }
            else if (doSummon && doUseRogue && nextDrawSp > nextBDSp)
            {
                return DoUseRogue(runData, groupIndex, nextBDSp);
            }
            // 召唤可以-肉鸽不可以
            else if (doSummon && !doUseRogue)
            {
                return DoFectch(runData, groupIndex, nextDrawSp, validGrids);
            }
            // 召唤不可以-肉鸽可以
            else if (!doSummon && doUseRogue)
            {
                return DoUseRogue(runData, groupIndex, nextBDSp);
            }

            return false;
        }

        /// <summary>
        /// Follows a configured opening sequence filled by SetData: preOpData[aiLevel][opCount + 1]
        /// gives 1 for summon or 2 for rogue. Example: {1: 1, 2: 1, 3: 2} summons twice, then buys
        /// a rogue. With no row for the next step nothing happens.
        /// </summary>
        public bool K3(int groupIndex, BattleAiRunElement runData)
        {
            // 操作顺序数值
            int layerCount = runData.opCount + 1;
            int opData = 0;
            bool hasPreOp = this.preOpData.TryGetValue(runData.aiLevel, out Dictionary<int, int> row2data);
            bool hasOp = false;
            if (hasPreOp)
            {
                hasOp = row2data.TryGetValue(layerCount, out opData);
            }
            bool isValidOp = hasPreOp && hasOp;

            if (isValidOp && opData == 1)
            {
                int nextDrawSp = this.NextDrawSp(runData);

                // 空位数量
                List<int> validGrids = new List<int>();
                foreach (int grid in runData.placeGrids)
                {
                    if (this.battleLevelProxy.CanPlaceGrid(BattleDefine.PlaceType.highland, grid, groupIndex))
                    {
                        validGrids.Add(grid);
                    }
                }

                // true可以购买英雄
                // a=英雄数量小于最大值
                // b=距离上次召唤时间大于冷却间隔
                // c=精力大于购买下一个的消耗
                // d=己方棋盘上是否有空位
                bool a = runData.summonNum < runData.summonMax;
                bool b = BattleDefine.logicFrame - runData.lastSummon >= runData.summonInterval;
                bool c = runData.sp >= nextDrawSp;
                bool d = validGrids.Count > 0;
                bool doSummon = a && b && c && d;
                if (doSummon)
                {
                    // opCount advances only on the two main paths, so the fallback below repeats
                    // the same step on the next turn.
                    runData.opCount = runData.opCount + 1;
                    return DoFectch(runData, groupIndex, nextDrawSp, validGrids);
                }
                else
                {
                    // 本来需求是添加一次合成行为
                    int nextBDSp = this.NextBDSp(runData);
                    // 精力足够购买下一个肉鸽
                    // 没有空格子可用
                    // 距离上次召唤时间大于冷却间隔
                    if (runData.sp >= nextBDSp && validGrids.Count == 0 && BattleDefine.logicFrame - runData.lastSummon >= runData.summonInterval)
                    {
                        bool isMerge = false;
                        foreach (int heroBaseId in runData.heroBaseIds)
                        {
                            BattleLiveHeroElement liveHeroData = battleLiveHeroDataCtrl.GetHeroData(groupIndex, heroBaseId);

                            // 先查找是否有当前英雄可以合成
                            for (int i = 0; i < liveHeroData.dicStarHeroNum.Count; i++)
                            {
                                if (liveHeroData.dicStarHeroNum[i + 1] >= 2 && i < 2)
                                {
                                    // 可合成则直接返回
                                    isMerge = this.MergeStepData(groupIndex, runData, heroBaseId, i + 1);
                                    if (isMerge)
                                    {
                                        return isMerge;
                                    }
                                }
                            }
                        }
                        bool a_doUseRogue = !runData.rogueIsFinish;
                        bool b_doUseRogue = nextBDSp <= runData.sp;
                        bool c_doUseRogue = BattleDefine.logicFrame - runData.lastUseRogue < runData.useRogueInterval;
                        bool doUseRogue = a_doUseRogue && b_doUseRogue && !c_doUseRogue;
                        if (doUseRogue)
                        {
                            // The rogue result is not returned; the method returns false after
                            // this branch.
                            this.DoUseRogue(runData, groupIndex, nextBDSp);
                        }
                    }
                }
            }
            else if (isValidOp && opData == 2)
            {
                int nextBDSp = this.NextBDSp(runData);
                // true可以购买肉鸽
                // a=未完成选择肉鸽
                // b=距离上次使用肉鸽时间大于冷却间隔
                // c=精力是否大于等于距离下次购买肉鸽帐次
                bool a_doUseRogue = !runData.rogueIsFinish;
                // b_doUseRogue here means the rogue cooldown is still running.
                bool b_doUseRogue = BattleDefine.logicFrame - runData.lastUseRogue < runData.useRogueInterval;
                bool c_doUseRogue = nextBDSp <= runData.sp;
                bool doUseRogue = a_doUseRogue && c_doUseRogue && !b_doUseRogue;
                if (doUseRogue)
                {
                    runData.opCount = runData.opCount + 1;
                    return DoUseRogue(runData, groupIndex, nextBDSp);
                }
            }
            
            return false;
        }

        public BattleAiBaseWeight BDRand(int groupIndex, BattleAiRunElement runData, List<BattleAiRoguePool> tempRoguePoolData, Dictionary<int, int> dicSelectValue, List<BattleAiRoguePool> selectValueList)
        {
            // Strategy 0 means a plain weighted pick over the pool.
            if (runData.strategyId == 0)
            {
                return RandByWeight(groupIndex, tempRoguePoolData);
            }
            else
            {
                // 当前肉鸽次数对应的权重配置
                int nextRogueCount = Mathf.Min(runData.rogueCount + 1, runData.bdRandConfig.Count) - 1;
                // Row index is min(rogueCount + 1, rows) − 1: with 5 rows, rogueCount 0 reads row
                // 0 and rogueCount 7 reads row 4.
                List<BattleAiBdRandWeightItem> currentWeight = runData.bdRandConfig[nextRogueCount];
                selectValueList.Sort(delegate (BattleAiRoguePool x, BattleAiRoguePool y) { return AlgoUtils.SortBigThan(x.selectValue, y.selectValue); });

                // The setup high and low heroes are kept, and gaps are filled from the scores as
                // in OnMergeRandomHero.
                int? hightBaseId = runData.hightBaseId;
                int? lowBaseId = runData.lowBaseId;
                // 获取最高分数和次高分数的英雄
                foreach (BattleAiRoguePool single in selectValueList)
                {
                    bool dicIsOutputHero;
                    if (isOutputHero.TryGetValue(single.heroId, out dicIsOutputHero))
                    {
                        if (hightBaseId == null)
                        {
                            hightBaseId = single.heroId;
                        }
                        else if (lowBaseId == null)
                        {
                            if (single.heroId != hightBaseId)
                            {
                                lowBaseId = single.heroId;
                            }
                        }
                    }
                }

                // 获得最高优先级的
                List<BattleAiRoguePool> andStoneData = new List<BattleAiRoguePool>();
                List<BattleAiRoguePool> heightStoneData = new List<BattleAiRoguePool>();
                List<BattleAiRoguePool> otherStoneData = new List<BattleAiRoguePool>();

                // Buckets: under the mvp combination at level 4, rogue 3003961 has its weight
                // multiplied by 10 and joins all three buckets; hero rogues go to the high, low or
                // other bucket by hero; non-hero rogues go to other. Weight changes land on the
                // caller's pool copy.
                foreach (BattleAiRoguePool single in tempRoguePoolData)
                {
                    // 封赐赤兔-锋发哈利优先级很高
                    if (runData.isFengFaCombine && runData.aiLevel == 4 && single.weight > 0 && single.rogueId == 3003961)
                    {
                        single.weight = single.weight * 10;
                        andStoneData.Add(single);
                        heightStoneData.Add(single);
                        otherStoneData.Add(single);
                    }
                    else if (single.isHeroRogue && single.weight > 0)
                    {
                        if (single.heroId == hightBaseId)
                        {
                            andStoneData.Add(single);
                        }
                        else if (single.heroId == lowBaseId)
                        {
                            heightStoneData.Add(single);
                        }
                        else
                        {
                            otherStoneData.Add(single);
                        }
                    }
                    else if (single.weight > 0)
                    {
                        otherStoneData.Add(single);
                    }
                }

                // Bucket weights come from the row. The high and low entries are added only when
                // their bucket is non-empty, the other entry in every case. At level 4, after more
                // than 8 mvp rogues, the high weight is cut to a tenth on a copy.
                List<BattleAiBdRandWeightItem> aryWeight = new List<BattleAiBdRandWeightItem>();
                if (andStoneData.Count > 0)
                {
                    BattleAiBdRandWeightItem weightData = currentWeight[0];
                    if (runData.aiLevel == 4 && runData.mvpHeroRogueCount > 8)
                    {
                        weightData = CloneUtils.Copytab<BattleAiBdRandWeightItem>(currentWeight[0]);
                        weightData.weight = IntMath.Divide(weightData.weight, 10);
                    }
                    aryWeight.Add(weightData);
                }
                if (heightStoneData.Count > 0)
                {
                    aryWeight.Add(currentWeight[1]);
                }
                aryWeight.Add(currentWeight[2]);
                BattleAiBdRandWeightItem tempData = (BattleAiBdRandWeightItem)this.RandByWeight(groupIndex, aryWeight);

                List<BattleAiRoguePool> usedData = otherStoneData;
                // An empty other bucket makes the final pick return null.
                if (tempData.index == 1)
                {
                    usedData = andStoneData;
                }
                else if (tempData.index == 2)
                {
                    usedData = heightStoneData;
                }
                return RandByWeight(groupIndex, usedData);
            }
        }

        public bool M1(int groupIndex, BattleAiRunElement runData, int costSp, List<BattleAiRoguePool> tempRoguePoolData)
        {
            // 完全随机
            BattleAiRoguePool rogueInfo = (BattleAiRoguePool)RandByWeight(groupIndex, tempRoguePoolData);
            if (rogueInfo == null)
            {
                return false;
            }
            battleRogueCtrl.UseRogue(rogueInfo.rogueId, rogueInfo.index, groupIndex, BattleDefine.UseRogueType.normal);

            runData.lastUseRogue = BattleDefine.logicFrame;
            runData.sp = runData.sp - costSp;
            runData.rogueCount = runData.rogueCount + 1;
            int tempCount;
            runData.dicRogueCount.TryGetValue(rogueInfo.rogueId, out tempCount);
            runData.dicRogueCount[rogueInfo.rogueId] = tempCount + 1;

            return true;
        }

        public bool M2(int groupIndex, BattleAiRunElement runData, int costSp, List<BattleAiRoguePool> tempRoguePoolData)
        {
            // 槽位差异化
            Dictionary<int, int> dicSelectValue;
            List<BattleAiRoguePool> selectValueList;
            // Scores each lineup hero with GetSelectValue, draws up to three rogues and applies
            // the one whose hero scores highest.
            GetSelectValue(groupIndex, runData, out dicSelectValue, out selectValueList);


            List<BattleAiRoguePool> selectRogueValueList = new List<BattleAiRoguePool>();
            for (int i = 1; i <= 3; i++)
            {
                // 差异化随机
                BattleAiRoguePool rogueInfo = (BattleAiRoguePool)this.BDRand(groupIndex, runData, tempRoguePoolData, dicSelectValue, selectValueList);
                // Zeroing the drawn entry's weight in the pool copy keeps later draws from
                // repeating it. Non-hero rogues get the fixed score 10000.
                if (rogueInfo != null)
                {
                    int selectValue = 10000;
                    if (rogueInfo.heroId != 0)
                    {
                        selectValue = dicSelectValue[rogueInfo.heroId];
                    }
                    BattleAiRoguePool node = new BattleAiRoguePool();
                    node.selectValue = selectValue;
                    node.heroId = rogueInfo.heroId;
                    node.rogueId = rogueInfo.rogueId;
                    node.index = rogueInfo.index;
                    selectRogueValueList.Add(node);
                    rogueInfo.weight = 0;
                }
            }

            selectRogueValueList.Sort(delegate (BattleAiRoguePool x, BattleAiRoguePool y) { return AlgoUtils.SortBigThan(x.selectValue, y.selectValue); });

            if (selectRogueValueList.Count <= 0)
            {
                return false;
            }

            // The highest-scoring of the drawn rogues is applied.
            BattleAiRoguePool selectRogue = selectRogueValueList[0];
            battleRogueCtrl.UseRogue(selectRogue.rogueId, selectRogue.index, groupIndex, BattleDefine.UseRogueType.normal);

            runData.lastUseRogue = BattleDefine.logicFrame;
            runData.sp = runData.sp - costSp;
            runData.rogueCount = runData.rogueCount + 1;
            int tempCount;
            runData.dicRogueCount.TryGetValue(selectRogue.rogueId, out tempCount);
            runData.dicRogueCount[selectRogue.rogueId] = tempCount + 1;
            return true;
        }

        public bool M3(int groupIndex, BattleAiRunElement runData, int costSp, List<BattleAiRoguePool> tempRoguePoolData)
        {
            // 肉鸽id-选择价值
            Dictionary<int, int> dicSelectValue = new Dictionary<int, int>();
            List<BattleAiRoguePool> selectValueList = new List<BattleAiRoguePool>();
            // 计算出存在的英雄的基础得分
            foreach (int baseId in runData.heroBaseIds)
            {
                int heroRogueCount = MultiPlayerOp.Instance.GetHeroRogueCount(groupIndex, baseId);
                float _factor;
                if (!bdFactor.TryGetValue(heroRogueCount, out _factor))
                {
                    _factor = 0;
                }

                float tempScore;
                if (!heroFactor.TryGetValue(baseId, out tempScore))
                {
                    tempScore = 0;
                }
                dicSelectValue[baseId] = (int)tempScore * 1000000 + (int)_factor * 1000;
                selectValueList.Add(new BattleAiRoguePool() { heroId = baseId, selectValue = dicSelectValue[baseId] });
            }

            BattleAiRoguePool selectRogueInfo = null;
            // Level 3: draw up to three rogues, sort them by score (non-hero rogues score
            // 1000000), then prefer the first with isUltimateSkill set.
            if (runData.aiLevel == 3)
            {
                List<BattleAiRoguePool> selectRogueValueList = new List<BattleAiRoguePool>();
                for (int i = 1; i <= 3; i++)
                {
                    // 差异化随机
                    BattleAiRoguePool rogueInfo = (BattleAiRoguePool)this.BDRand(groupIndex, runData, tempRoguePoolData, dicSelectValue, selectValueList);
                    if (rogueInfo != null)
                    {
                        int selectValue = 1000000;
                        if (rogueInfo.heroId != 0)
                        {
                            selectValue = dicSelectValue[rogueInfo.heroId];
                        }
                        BattleAiRoguePool node = new BattleAiRoguePool();
                        node.selectValue = selectValue;
                        node.heroId = rogueInfo.heroId;
                        node.rogueId = rogueInfo.rogueId;
                        node.rogueIndex = rogueInfo.index;
                        node.isUltimateSkill = rogueInfo.isUltimateSkill;
                        selectRogueValueList.Add(node);
                        rogueInfo.weight = 0;
                    }
                }

                selectRogueValueList.Sort(delegate (BattleAiRoguePool a, BattleAiRoguePool b) {
                    int result;
                    result = AlgoUtils.SortBigThan(a.selectValue, b.selectValue);
                    return result;
                });
                PrintUtils.LogTable("selectRogueData", selectRogueValueList);
                if (selectRogueValueList.Count <= 0)
                {
                    return false;
                }

                selectRogueInfo = selectRogueValueList[0];
                foreach (BattleAiRoguePool single in selectRogueValueList)
                {
                    if (single.isUltimateSkill != 0)
                    {
                        selectRogueInfo = single;
                        break;
                    }
                }
            }

            // Level 4: one BDRand pick. Picks for the high hero raise mvpHeroRogueCount, which
            // BDRand uses to damp that bucket.
            if (runData.aiLevel == 4)
            {
                BattleAiRoguePool rogueInfo = (BattleAiRoguePool)this.BDRand(groupIndex, runData, tempRoguePoolData, dicSelectValue, selectValueList);
                selectRogueInfo = new BattleAiRoguePool() { heroId = rogueInfo.heroId, rogueId = rogueInfo.rogueId, rogueIndex = rogueInfo.index };

                if (rogueInfo.heroId != 0)
                {
                    if (runData.hightBaseId != 0)
                    {
                        if (runData.hightBaseId == rogueInfo.heroId)
                        {
                            runData.mvpHeroRogueCount = runData.mvpHeroRogueCount + 1;
                        }
                    }
                }
            }

            // Uses rogueIndex, which both level branches copy from the pool index.
            battleRogueCtrl.UseRogue(selectRogueInfo.rogueId, selectRogueInfo.rogueIndex, groupIndex, BattleDefine.UseRogueType.normal);

            runData.lastUseRogue = BattleDefine.logicFrame;
            runData.sp = runData.sp - costSp;
            runData.rogueCount = runData.rogueCount + 1;
            int tempCount;
            runData.dicRogueCount.TryGetValue(selectRogueInfo.rogueId, out tempCount);
            runData.dicRogueCount[selectRogueInfo.rogueId] = tempCount + 1;
            return true;
        }

        /// <summary>
        /// Uses SBMerge, which merges any free matching pair without score checks.
        /// </summary>
        public bool N1(int groupIndex, BattleAiRunElement runData)
        {
            // 波动合成
            return this.SBMerge(groupIndex, runData);
        }

        public bool N2(int groupIndex, BattleAiRunElement runData)
        {
            // 按照分数合成-分数低的先合
            Dictionary<int, int> dicSelectValue;
            List<BattleAiRoguePool> selectValueList;
            GetSelectValue(groupIndex, runData, out dicSelectValue, out selectValueList);
            // Ascending scores: the lowest-scoring hero with a mergeable step merges first.
            selectValueList.Sort(delegate (BattleAiRoguePool x, BattleAiRoguePool y) { return AlgoUtils.SortLessThan(x.selectValue, y.selectValue); });

            foreach (BattleAiRoguePool v in selectValueList)
            {
                BattleLiveHeroElement liveHeroData = this.battleLiveHeroDataCtrl.GetHeroData(groupIndex, v.heroId);
                for (int i = 1; i <= liveHeroData.dicStarHeroNum.Count; i++)
                {
                    if (liveHeroData.dicStarHeroNum[i] >= 2)
                    {
                        bool isMerge = this.MergeStepData(groupIndex, runData, v.heroId, i);
                        if (isMerge)
                        {
                            return isMerge;
                        }
                    }
                }
            }
            return false;
        }

        public bool N3(int groupIndex, BattleAiRunElement runData)
        {
            // 强制合成
            int nextDrawSp = NextDrawSp(runData);
            int nextBd = NextBDSp(runData);
            // Merges when sp covers a summon but not a rogue, or is at least twice the rogue
            // price. With summon 30 and rogue 50: sp 40 merges, sp 60 does not, sp 100 does.
            if ((runData.sp >= nextDrawSp && runData.sp < nextBd) || (runData.sp >= (nextBd * 2)))
            {
                return this.IntelligenceMerge(groupIndex, runData);
            }
            return false;
        }

        public void GetSelectValue(int groupIndex, BattleAiRunElement runData, out Dictionary<int, int> dicSelectValue, out List<BattleAiRoguePool> selectValueList)
        {
            dicSelectValue = new Dictionary<int, int>();
            selectValueList = new List<BattleAiRoguePool>();
            // 更具当前召唤数量选择权重
            foreach (int baseId in runData.heroBaseIds)
            {
                BattleLiveHeroElement liveHeroData = this.battleLiveHeroDataCtrl.GetHeroData(groupIndex, baseId);
                float tempScore = 0;
                for (int i = 1; i <= liveHeroData.dicStarHeroNum.Count; i++)
                {
                    int num = liveHeroData.dicStarHeroNum[i];
                    tempScore = tempScore + starFactor[i] * num;
                }

                // 获得暴狗次数
                int heroRogueCount = MultiPlayerOp.Instance.GetHeroRogueCount(groupIndex, baseId);
                float bdModify, heroModify;
                bdFactor.TryGetValue(heroRogueCount, out bdModify);
                heroFactor.TryGetValue(baseId, out heroModify);

                dicSelectValue[baseId] = (int)(tempScore * (1 + bdModify) * heroModify * 100);

                selectValueList.Add(new BattleAiRoguePool() { heroId = baseId, selectValue = dicSelectValue[baseId] });
            }
        }

        public bool DoUseRogue(BattleAiRunElement runData, int groupIndex, int costSp)
        {
            // Filters a pool copy and records remaining picks on it: canSelectNum 3 with 1 use
            // leaves 2. Returns false when nothing is eligible; otherwise calls the bd_select
            // strategy, which must be configured.
            List<BattleAiRoguePool> tempRoguePoolData = CloneUtils.Copytab<BattleAiRoguePool>(runData.roguePoolData);
            bool hasAnyOption = false;
            // 排除不能使用肉鸽和已摇过肉鸽数量超过上限
            foreach (BattleAiRoguePool v in tempRoguePoolData)
            {
                int rogueId = v.rogueId;
                RogueInfo rogueInfo = this.battleRogueCtrl.GetRogueConfig(rogueId);
                UseRogueData _useRogueData = MultiPlayerOp.Instance.GetHeroUseRogueData(groupIndex, rogueId);
                int curNomUseCount = _useRogueData == null ? 0 : _useRogueData.num;
                int _selectNum = v.canSelectNum - curNomUseCount;
                v.canSelectNum = _selectNum;
                // 肉鸽前置条件-不满足则删除
                if (!this.CheckRoguePreCondition(rogueInfo, runData) || _selectNum <= 0)
                {
                    v.weight = 0;
                }
                if (v.weight != 0)
                {
                    hasAnyOption = true;
                }
            }

            if (!hasAnyOption)
            {
                return false;
            }

            return this.bdSelectHandles[runData.robotConfig.bd_select].Invoke(groupIndex, runData, costSp, tempRoguePoolData);
        }

        // ---------------------------- 挂机 end ---------------

        // ---------------------------- 车库逻辑 start ---------------

        /// <summary>
        /// 清除ai数据
        /// </summary>
        public void ClearArenaRequestData()
        {
            // Resets model selection, releases the bot controllers and recreates per-group request
            // state; ReSetInitReAiquestData fills the containers left null here.
            curAIModel = BattleAiDefine.AIModel.None;
            curSelfNewModelType = BattleAiDefine.AINewModelType.None;
            curTargetNewModelType = BattleAiDefine.AINewModelType.None;
            aiUrlType = 1;

            if (isOpenArenaAI)
            {
                isOpenArenaAI = false;
            }
            if (myBattleBotAICtr != null)
            {
                myBattleBotAICtr.DeleteMe();
                myBattleBotAICtr = null;
            }
            if (targetBattleBotAICtr != null)
            {
                targetBattleBotAICtr.DeleteMe();
                targetBattleBotAICtr = null;
            }

            gridUnionHerIdDic = new Dictionary<int, Dictionary<int, int>>()
            {
                {1, new Dictionary<int, int>() },
                {2, new Dictionary<int, int>() }
            };
            dicSendAiRougueList = null;
            dicIsAIBuyingRogue = new Dictionary<int, bool>
            {
                {1, false },
                {2, false }
            };
            dicIsRequestAIing = new Dictionary<int, BattleAiDefine.RequestStatus>
            {
                { 1, BattleAiDefine.RequestStatus.none},
                { 2, BattleAiDefine.RequestStatus.none}
            };
            requestData = new Dictionary<int, LuaTable>()
            {
                { 1, ctx.LuaState.NewTable() },
                { 2, ctx.LuaState.NewTable() }
            };

            dicSelectedBd = null;
            aryHeroDataList = null;
            dicBeginGridCount = null;
            dicCurDelayActionEndRequest = new Dictionary<int, int>
            {
                { 1, 0 },
                { 2, 0 }
            };
            aryCanMergeHeroList = new Dictionary<int, List<LuaTable>>();
            dicCareerDmgIncreaseList = new Dictionary<int, Dictionary<HeroEnum.Career, float>>();
            isAutoHostingAI = false;
            isOpenTargetNewAI = false;

            isOver10Request = false;
            isOver20Request = false;
        }

        /// <summary>
        /// Per-group countdown before the next model request: a present key means a request is
        /// pending, −1 fires on the next update, and UpdateRunNewAI removes the key when it fires.
        /// </summary>
        private Dictionary<int, int> dicCurDelayActionEndRequest = new Dictionary<int, int>();  // 当前ai对局最后一次完成操作的时间-组，每组只保留最高值
        /// <summary>
        /// 初始化赛馆每日惊喜请求数据
        /// </summary>
        public void InitMinePvpRequestData()
        {
            // Mine PvP: the opponent is set to the local model, and setup continues through
            // ReSetInitReAiquestData.
            isAutoHostingAI = true;
            curAIModel = BattleAiDefine.AIModel.TargetNewSelfNone;
            curTargetNewModelType = BattleAiDefine.AINewModelType.Offline;
            this.ReSetInitReAiquestData();
        }

        /// <summary>
        /// 初始化ai数据
        /// </summary>
        public void InitAiRequestData()
        {
            // Applies only to arena PvP, cross PvP, or a single mission with the debug mission
            // flag outside skill preview (&& binds before ||).
            if (battleProxy.IsArenaPvp() || BattleDefine.isDebugOpenMissionAi && !BattleDefine.isHeroSkillPreview && battleProxy.IsSingleMission() || battleProxy.IsCrossPvp())
            {
                isOpenArenaAI = false;
                aiPredictError = false;
                RoleInfo roleInfo = RoleManager.Instance.RoleData;

                // 玩家账号是否满足ai条件
                bool isOpenAiModel = false;
                Debug(2, "玩家平台", roleInfo.platform);

                // 读取本地策划配置控制，开启ai规则
                LuaTable battleHelperTab = ctx.LuaState.GetTable("BattleHelper", true);
                if (battleHelperTab != null)
                {
                    var method = battleHelperTab.GetLuaFunction("OpenCSArenaAI");
                    if (method != null)
                    {
                        isOpenAiModel = method.Invoke<int, bool>(runDataList[1].dan);
                    }
                }

                // 策划配置允许使用新的ai模型，开始初始化AI资源
                if (isOpenAiModel)
                {
                    // If the model load reports failure, the callback turns the model AI off and
                    // reruns InitAiModel(false), which may happen after the InitAiModel call
                    // below.
                    bool inited = BarracudaModel.Init();
                    if (inited)
                    {
                        BarracudaModel.Load((success) =>
                        {
                            if (!success)
                            {
                                isOpenAiModel = false;
                                this.isOpenArenaAI = false;
                                this.InitAiModel(isOpenAiModel);
                            }

                        });
                    }
                    else
                    {
                        isOpenAiModel = false;
                    }
                }

                // 初始化并储存目前开启AI类型
                this.InitAiModel(isOpenAiModel);
            }
        }
        // 初始化模型类型
        private void InitAiModel(bool isOpenAiModel)
        {
            // 测试车库ai
            if (BattleDefine.isDebugOpenHttpArenaAi)
            {
                // Debug flags take precedence: the HTTP debug mode drives the player's side
                // through OnlineV2 with URL type 3 and the opponent locally.
                curAIModel = BattleAiDefine.AIModel.TargetNewSelfNew;
                curSelfNewModelType = BattleAiDefine.AINewModelType.OnlineV2;
                curTargetNewModelType = BattleAiDefine.AINewModelType.Offline;
                aiUrlType = 3;
                isOpenAiModel = false;
            }
            else if (BattleDefine.isDebugOpenMissionAi || BattleDefine.isDebugOpenAutoArenaAi)
            {
                curAIModel = BattleAiDefine.AIModel.TargetNewSelfNew;
                curSelfNewModelType = BattleAiDefine.AINewModelType.Offline;
                curTargetNewModelType = battleProxy.IsArenaPvp() ? BattleAiDefine.AINewModelType.Offline : BattleAiDefine.AINewModelType.None;
                isOpenAiModel = false;
            }
            else if (isOpenAiModel)
            {
                curAIModel = BattleAiDefine.AIModel.TargetNewSelfNone;
                curTargetNewModelType = BattleAiDefine.AINewModelType.Offline;
            }

            // 满足指定账号联网策略ai
            if (isOpenAiModel || BattleDefine.isDebugOpenHttpArenaAi || BattleDefine.isDebugOpenMissionAi || BattleDefine.isDebugOpenAutoArenaAi)
            {
                this.Debug(2, "开启新AI模型:");
                this.isCheatingAttrChangeArenaAI = false;
                this.ReSetInitReAiquestData();
            }
            else
            {
                // 账号是否开启ai车库老策略-write
                RoleInfo roleInfo = RoleManager.Instance.RoleData;
                if (roleInfo.platform != "dev")
                {
                    curAIModel = BattleAiDefine.AIModel.TargetOldSelfNone;
                    this.Debug(2, "开启旧AI模型:", roleInfo.platform);
                    this.isCheatingAttrChangeArenaAI = true;
                    this.isCheatingArenaAI = true;
                    CheckChangeRobotAttr();
                }
                else
                {
                    this.Debug(2, "dev账号gm手动开启对应AI模型:", roleInfo.platform);
                }
            }
        }

        /// <summary>
        /// 重置初始ai数据
        /// </summary>
        public void ReSetInitReAiquestData()
        {
            // isOverRougeCheck starts true, so sp changes do not trigger rogue requests until
            // ResetSpOverState clears it.
            this.isOverRougeCheck = true;
            this.isNeedFirstRequestAi = true;
            gridUnionHerIdDic = new Dictionary<int, Dictionary<int, int>>()
                {
                    {1, new Dictionary<int, int>() },
                    {2, new Dictionary<int, int>() }
                };
            // aiUrlType must be a key of aiTypeOfOnlineUrl.
            this.arenaAiRequestUrl = aiTypeOfOnlineUrl[this.aiUrlType];
            this.angelBaseId = 40003;
            this.isOpenArenaAI = true;
            this.isCheatingArenaAI = true;
            if (curSelfNewModelType == BattleAiDefine.AINewModelType.Offline)
            {
                myBattleBotAICtr = Facade.GetCtrl<BattleAiBotCtrl>();
            }
            if (curTargetNewModelType == BattleAiDefine.AINewModelType.Offline)
            {
                targetBattleBotAICtr = Facade.GetCtrl<BattleAiBotCtrl>();
            }
            dicIsAIBuyingRogue = new Dictionary<int, bool>
            {
                {1, false },
                {2, false }
            };
            dicIsRequestAIing = new Dictionary<int, BattleAiDefine.RequestStatus>
            {
                { 1, BattleAiDefine.RequestStatus.none},
                { 2, BattleAiDefine.RequestStatus.none}
            };
            requestData = new Dictionary<int, LuaTable>()
                {
                    { 1, ctx.LuaState.NewTable() },
                    { 2, ctx.LuaState.NewTable() }
                };
            dicSelectedBd = new Dictionary<int, List<LuaTable>>()
                {
                    { 1, new List<LuaTable>() },
                    { 2, new List<LuaTable>()}
                 };
            aryHeroDataList = new Dictionary<int, LuaTable>()
                {
                    { 1, ctx.LuaState.NewTable() },
                    { 2, ctx.LuaState.NewTable() }
                };
            dicBeginGridCount = new Dictionary<int, int>();
            dicCurDelayActionEndRequest = new Dictionary<int, int>
            {
                { 1, 0 },
                { 2, 0 }
            };
            dicSendAiRougueList = new Dictionary<int, LuaTable>();
            aryCanMergeHeroList = new Dictionary<int, List<LuaTable>>();
            dicCareerDmgIncreaseList = new Dictionary<int, Dictionary<HeroEnum.Career, float>>();

            // 如果是自动，update逻辑滞后20帧，操作行为也滞后20帧，需要重新修正一下机器人英雄数值，否则数值修正时机会很滞后。
            if (curAIModel == BattleAiDefine.AIModel.TargetNewSelfNone)
            {
                CheckChangeRobotAttr();
            }
        }

        /// <summary>
        /// update 更新ai
        /// </summary>
        /// <param name="delta"></param>
        public void UpdateRunNewAI(int delta)
        {
            if (!isOpenArenaAI)
            {
                return;
            }

            // First request for both sides, sent once per setup.
            if (isNeedFirstRequestAi)
            {
                isNeedFirstRequestAi = false;
                this.UpdateReqestSelfAI();
                this.UpdateReqestTargetAI();
            }

            // 延迟操作
            int targetGroupIndex = 2;
            // Group 2's countdown is handled before group 1's. Each update subtracts delta; when
            // the value is below zero and the group is idle, the key is removed and a request
            // sent. While the group is busy the key stays and keeps counting down.
            if (dicCurDelayActionEndRequest.ContainsKey(targetGroupIndex))
            {
                dicCurDelayActionEndRequest[targetGroupIndex] -= delta;
                if (dicCurDelayActionEndRequest[targetGroupIndex] < 0 && dicIsRequestAIing[targetGroupIndex] == BattleAiDefine.RequestStatus.none)
                {
                    dicCurDelayActionEndRequest.Remove(targetGroupIndex);
                    // 对方操作完成允许对方进行操作
                    this.UpdateReqestTargetAI();
                }
            }

            targetGroupIndex = 1;
            if (dicCurDelayActionEndRequest.ContainsKey(targetGroupIndex))
            {
                dicCurDelayActionEndRequest[targetGroupIndex] -= delta;
                if (dicCurDelayActionEndRequest[targetGroupIndex] < 0 && dicIsRequestAIing[targetGroupIndex] == BattleAiDefine.RequestStatus.none)
                {
                    dicCurDelayActionEndRequest.Remove(targetGroupIndex);
                    // 我方操作完成允许我方进行操作
                    this.UpdateReqestSelfAI();
                }
            }
        }

        /// <summary>
        /// 更新我方ai操作
        /// GropIndex = 1
        /// </summary>
        public void UpdateReqestSelfAI(LuaTable requestData = null, string requestType = null, string resultType = null)
        {
            // 判断自己存在何种ai类型
            if (curAIModel == BattleAiDefine.AIModel.TargetOldSelfNew || curAIModel == BattleAiDefine.AIModel.TargetNewSelfNew)
            {
                // The requestData parameter shadows the field: when given, it is sent as is, for
                // example a rogue choice list; otherwise a state table is built. OnlineV2 uses the
                // bd sender for a given table and the fight sender otherwise.
                if (curSelfNewModelType == BattleAiDefine.AINewModelType.Online)
                {
                    LuaTable buildRequestDatas = requestData ?? this.GetBuildRequestArenaAiData(RequestType[1], resultType, 1);
                    this.HttpRequestArenaData(buildRequestDatas, requestType ?? RequestType[1], resultType, 1);
                }
                else if (curSelfNewModelType == BattleAiDefine.AINewModelType.Offline)
                {
                    LuaTable buildRequestDatas = requestData ?? this.GetBuildRequestArenaAiData(RequestType[1], resultType, 1);
                    this.RequestOfflineModel(buildRequestDatas, requestType ?? RequestType[1], resultType, 1);
                }
                else if (curSelfNewModelType == BattleAiDefine.AINewModelType.OnlineV2)
                {
                    if (requestData != null)
                    {
                        this.RequestServerArenaAIBdData(requestData, requestType ?? RequestType[1], resultType, 1);
                    }
                    else
                    {
                        this.RequestServerArenaAIFightData(requestType ?? RequestType[1], resultType, 1);
                    }
                }
            }
        }

        /// <summary>
        /// 更新对手ai操作
        /// GropIndex = 2
        /// </summary>
        public void UpdateReqestTargetAI(LuaTable requestData = null, string requestType = null, string resultType = null)
        {
            // 判断对手存在何种ai类型
            if (curAIModel == BattleAiDefine.AIModel.TargetNewSelfNone || curAIModel == BattleAiDefine.AIModel.TargetNewSelfNew)
            {
                // Mirror of UpdateReqestSelfAI for group 2 under the new-target models.
                if (curTargetNewModelType == BattleAiDefine.AINewModelType.Online)
                {
                    LuaTable buildRequestDatas = requestData ?? this.GetBuildRequestArenaAiData(RequestType[1], resultType, 2);
                    this.HttpRequestArenaData(buildRequestDatas, requestType ?? RequestType[1], resultType, 2);
                }
                else if (curTargetNewModelType == BattleAiDefine.AINewModelType.Offline)
                {
                    LuaTable buildRequestDatas = requestData ?? this.GetBuildRequestArenaAiData(RequestType[1], resultType, 2);
                    this.RequestOfflineModel(buildRequestDatas, requestType ?? RequestType[1], resultType, 2);
                }
                else if (curTargetNewModelType == BattleAiDefine.AINewModelType.OnlineV2)
                {
                    if (requestData != null)
                    {
                        this.RequestServerArenaAIBdData(requestData, requestType ?? RequestType[1], resultType, 2);
                    }
                    else
                    {
                        this.RequestServerArenaAIFightData(requestType ?? RequestType[1], resultType, 2);
                    }
                }
            }
        }

        /// <summary>
        /// 获得构建数据
        /// </summary>
        /// <param name="requestType"></param>
        /// <param name="resultType"></param>
        /// <param name="groupIndex"></param>
        /// <returns></returns>
        public LuaTable GetBuildRequestArenaAiData(string requestType, string resultType, int groupIndex)
        {
            if (!isOpenArenaAI)
            {
                return null;
            }
            // isMe marks the player's own group: its sp, prices, life and shield come from the
            // player proxies, while the other group's come from its run data.
            bool isMe = battlePvpProxy.IsMe(groupIndex);

            // 我方ai决策运算 
            LuaTable aryData = this.requestData[groupIndex];
            // 当前英雄状态
            LuaTable stateHeroDataArrary = this.GetHeroDataRequestList(groupIndex, out int useGridCount);
            aryData["hero_data"] = stateHeroDataArrary;

            // 玩家数据
            RoleInfo roleInfo = RoleManager.Instance.RoleData;
            aryData["chr_id"] = roleInfo.id;
            aryData["server_id"] = roleInfo.zone_id;
            aryData["platform"] = roleInfo.platform;
            BattleAiRunElement runDataOfAi = this.runDataList[groupIndex];
            aryData["gold"] = isMe ? battleProxy.GetExistSp() : runDataOfAi.sp;
            aryData["round"] = battlePvpProxy.curGateId;
            if (isMe)
            {
                this.SetLuaTableInt(aryData, "hp", battlePvpProxy.GetSelfLife());
                this.SetLuaTableInt(aryData, "shield", battlePvpProxy.GetSelfShield());
                aryData["hero_cost"] = battleProxy.GetNextDrawSp();
                aryData["bd_cost"] = battleProxy.GetBuyRoguePrice();
            }
            else
            {
                this.SetLuaTableInt(aryData, "hp", battlePvpProxy.GetEnemyLife());
                this.SetLuaTableInt(aryData, "shield", battlePvpProxy.GetEnemyShield());
                aryData["hero_cost"] = this.NextDrawSp(runDataOfAi);
                aryData["bd_cost"] = this.NextBDSp(runDataOfAi);
            }
            this.SetLuaTableInt(aryData, "max_hp", battlePvpProxy.GetMaxLife(groupIndex));
            aryData["defend"] = battleHeroEchoAttributeCtrl.GetSpecAttr(1034, groupIndex);
            aryData["grid"] = this.battleLevelProxy.GetGridUnlockCount(groupIndex);
            // The first build records the unlocked grid count, and later builds reuse it in
            // max_grid.
            if (!dicBeginGridCount.ContainsKey(groupIndex))
            {
                dicBeginGridCount[groupIndex] = this.battleLevelProxy.GetGridUnlockCount(groupIndex);
            }
            // use_grid is the length of the hero state table.
            aryData["use_grid"] = stateHeroDataArrary.Length;
            aryData["max_grid"] = MultiPlayerOp.Instance.GetMaxOpenGridCount() + dicBeginGridCount[groupIndex];

            // 怪物数量：在三个怪物区域上的怪物
            Dictionary<int, int> arenaAiRequestCount = isMe ? this.battleLevelProxy.GetArenaReportCount() : this.battleLevelProxy.GetArenaAiRequestCount();
            int totalMonsters = 0;
            foreach (var pair in arenaAiRequestCount)
            {
                int key = pair.Key;
                int value = pair.Value;
                aryData[reportArenaMonsterKey[key]] = value;
                totalMonsters += value;
            }
            aryData["total_monsters"] = totalMonsters;
            // Both operands are integers, so the division truncates before scaling: 25 monsters
            // over 3 regions give 8.
            aryData["monster_density"] = Mathf.Floor(totalMonsters / arenaAiRequestCount.Count * 10) / 10;
            // Sent as an empty table.
            aryData["mergeable_heroes"] = ctx.LuaState.NewTable();

            // 已经选择过的肉鸽
            LuaTable bdListData = ctx.LuaState.NewTable();
            // bd_list and active_skill are 1-based Lua arrays, while equipment is keyed by career
            // name.
            for (int i = 0; i < dicSelectedBd[groupIndex].Count; i++)
            {
                bdListData[i + 1] = dicSelectedBd[groupIndex][i];
            }
            aryData["bd_list"] = bdListData;
            LuaTable dicDmgIncrease = ctx.LuaState.NewTable();
            foreach (var pair in GetAIHeroDmgIncrease(groupIndex))
            {
                dicDmgIncrease[pair.Key.ToString()] = pair.Value;
            }
            aryData["equipment"] = dicDmgIncrease;

            List<LuaTable> aryActiveSkillDatas = GetAIActiveSkillData(groupIndex);
            LuaTable tableActiveSkillDatas = ctx.LuaState.NewTable();
            for (int i = 0; i < aryActiveSkillDatas.Count; i++)
            {
                tableActiveSkillDatas[i + 1] = aryActiveSkillDatas[i];
            }
            aryData["active_skill"] = tableActiveSkillDatas;

            aryData["main_c_id"] = runDataOfAi.mvpHero;
            return aryData;
        }

        /// <summary>
        /// 请求新的本地AI模型
        /// </summary>
        public void RequestOfflineModel(LuaTable data, string dataType, string resultType, int groupIndex)
        {
            // Wraps the payload by type: bd sends it as bd_list, result adds the result string,
            // anything else sends it as data.
            LuaTable aryData = ctx.LuaState.NewTable();
            aryData["data_type"] = dataType;
            if (dataType == RequestType[2])
            {
                aryData["bd_list"] = data;
            }
            else if (dataType == RequestType[3])
            {
                aryData["result"] = resultType;
                aryData["data"] = data;
            }
            else
            {
                aryData["data"] = data;
            }
            
            PrintUtils.Log("RequestOfflineModel");

            // Runs only once the model has loaded; the decision is made and applied synchronously
            // with the runner for the requesting side.
            if (BarracudaModel.Loaded)
            {
                BattleAiBotCtrl aiBattle = (battlePvpProxy.IsMe(groupIndex)) ? this.myBattleBotAICtr : this.targetBattleBotAICtr;
                AIDecision decision = aiBattle.MakeAIDecision(aryData);
                ExecuteDecision(decision, groupIndex);
            }
        }

        /// <summary>
        /// 请求aiSever
        /// </summary>
        /// <param name="data"></param>
        /// <param name="groupIndex"></param>
        public void HttpRequestArenaData(LuaTable data, string dataType, string resultType, int groupIndex)
        {
            if (!isOpenArenaAI)
            {
                return;
            }

            // Builds the URL with the JSON payload appended directly to the query string, marks
            // the group as requesting, then sends.
            string requestDataJson = BattleReportCtrl.ReportToJson(data);
            StringBuilder sb = new StringBuilder();
            sb.Append(arenaAiRequestUrl);
            sb.Append("?data_type=" + dataType);
            if (dataType == RequestType[2])
            {
                sb.Append("&bd_list=" + requestDataJson);
            }
            else if (dataType == RequestType[3])
            {
                sb.Append("&result=" + resultType);
                sb.Append("&data=" + requestDataJson);
            }
            else
            {
                sb.Append("&data=" + requestDataJson);
            }
            
            HttpClient httpClient = new HttpClient();
            string url = sb.ToString();
            SetRequestStatus(groupIndex, BattleAiDefine.RequestStatus.requesting);
            httpClient.SendRequest(url, (json) =>
            {
                OnSuccessCallback(json);
            }, (text) =>
            {
                OnFailureCallback(text);
            });
        }

        public void OnSuccessCallback(string str)
        {
        }

        public void OnFailureCallback(string text)
        {
        }
        /// <summary>
        /// 执行AI结果
        /// </summary>
        /// <param name="data"></param>
        /// <param name="groupIndex"></param>
        public void ExecuteDecision(AIDecision data, int groupIndex)
        {
            // 召唤英雄
            AIDecision.ActCommand actType = data.act_command;

            UnityEngine.Debug.Log(string.Format("预测结果: {0}", actType));

            // Action commands mark the group busy and start the action-end countdown; buy_bd
            // leaves status handling to DoAIActionBuyRougue. merge_hero looks up both grids in
            // gridUnionHerIdDic directly, so they must have been reported. predict_error switches
            // to the old model, and anything else returns the group to idle.
            switch (actType)
            {
                case AIDecision.ActCommand.buy_hero:
                    SetRequestStatus(groupIndex, BattleAiDefine.RequestStatus.do_action);
                    this.DoAIActionSummon(groupIndex);
                    dicCurDelayActionEndRequest[groupIndex] = delayActionEndRequest;
                    break;
                case AIDecision.ActCommand.merge_hero:
                    SetRequestStatus(groupIndex, BattleAiDefine.RequestStatus.do_action);
                    int mergerStart = data.merge_start;
                    int mergerEnd = data.merge_end;
                    battleFrameActionCtrl.AddPlaceHeroMoved(mergerStart, mergerEnd, gridUnionHerIdDic[groupIndex][mergerStart], gridUnionHerIdDic[groupIndex][mergerEnd], groupIndex, false);
                    dicCurDelayActionEndRequest[groupIndex] = delayActionEndRequest;
                    break;
                case AIDecision.ActCommand.buy_bd:
                    DoAIActionBuyRougue(groupIndex);
                    break;
                case AIDecision.ActCommand.choose_bd:
                    SetRequestStatus(groupIndex, BattleAiDefine.RequestStatus.do_action);
                    DoAIActionSelectRougue(data, groupIndex);
                    dicCurDelayActionEndRequest[groupIndex] = delayActionEndRequest;
                    break;
                case AIDecision.ActCommand.active_skill:
                    SetRequestStatus(groupIndex, BattleAiDefine.RequestStatus.do_action);
                    DoAIActionUseActiveSkill(data, groupIndex);
                    dicCurDelayActionEndRequest[groupIndex] = delayActionEndRequest;
                    break;
                case AIDecision.ActCommand.predict_error:
                    PrintUtils.LogError("ai 预测错误，回退到决策树");
                    aiPredictError = true;
                    this.isOpenArenaAI = false;
                    this.InitAiModel(false);
                    break;
                default:
                    this.SetRequestStatus(groupIndex, BattleAiDefine.RequestStatus.none);
                    if (!string.IsNullOrWhiteSpace(data.error))
                    {
                        UnityEngine.Debug.Log("预测 no_action.error = " + data.error);
                    }

                    break;
            }
        }
        /// <summary>
        /// 对局结束
        /// </summary>
        /// <param name="result"></param>
        public void AreanPvpEndReport(BattleDefine.BattleResult result)
        {
            if (isOpenArenaAI)
            {
                if (curAIModel == BattleAiDefine.AIModel.TargetNewSelfNone || curAIModel == BattleAiDefine.AIModel.TargetNewSelfNew)
                {
                    // Any result other than win is reported as lose. The report goes to the
                    // player's side when it uses OnlineV2, otherwise to the target side.
                    string resultTypeStr = "";
                    if (result == BattleDefine.BattleResult.win)
                    {
                        resultTypeStr = RequestEndResultType[2];
                    }
                    else if (result == BattleDefine.BattleResult.lose)
                    {
                        resultTypeStr = RequestEndResultType[3];
                    }
                    else
                    {
                        resultTypeStr = RequestEndResultType[3];
                    }

                    if (curSelfNewModelType == BattleAiDefine.AINewModelType.OnlineV2)
                    {
                        this.UpdateReqestSelfAI(null, RequestType[3], resultTypeStr);
                    }
                    else
                    {
                        this.UpdateReqestTargetAI(null, RequestType[3], resultTypeStr);
                    }
                }
            }
        }
        /// <summary>
        /// 执行ai购买肉鸽操作
        /// </summary>
        /// <param name="groupIndex"></param>
        public void DoAIActionBuyRougue(int groupIndex)
        {
            // A choice list still pending for this group blocks another purchase.
            if (dicSendAiRougueList.ContainsKey(groupIndex))
            {
                return;
            }

            BattleAiRunElement runData = runDataList[groupIndex];
            bool isMe = battlePvpProxy.IsMe(groupIndex);
            int _curBdSp = isMe ? battleProxy.GetBuyRoguePrice() : this.NextBDSp(runData);

            // Player group: a rogue is bought through frame actions and the player's sp. AI group:
            // a choice list is sent to the model and run data sp is spent. Both count the
            // purchase.
            if ((isMe ? battleProxy.GetExistSp() : runData.sp) >= _curBdSp)
            {
                if (isMe)
                {
                    SetRequestStatus(groupIndex, BattleAiDefine.RequestStatus.do_action);
                    battleFrameActionCtrl.AddSingleRogue(battlePvpProxy.groupIndex, 0, 0);
                    battleProxy.AddRogueBuyCount();
                    battleFacade.NotifyEvent("SetBuyRogueText");
                    battleProxy.ChangeExistSp(-this.NextBDSp(runData));

                    if (!BattleDefine.isDebugOpenAutoArenaAi && !BattleDefine.isDebugOpenMissionAi)
                    {
                        battleReportCtrl.AddRogueBuyCount();
                    }
                }
                else
                {
                    dicSendAiRougueList[groupIndex] = GetAiActionRougueList();
                    dicIsAIBuyingRogue[groupIndex] = true;
                    UpdateReqestTargetAI(dicSendAiRougueList[groupIndex], RequestType[2]);
                    runData.sp = runData.sp - this.NextBDSp(runData);
                }

                runData.rogueCount = runData.rogueCount + 1;
            }
            else
            {
                // Not enough sp: the group returns to idle.
                SetRequestStatus(groupIndex, BattleAiDefine.RequestStatus.none);
                PrintUtils.LogError("ai not enough buy bd");
            }
        }

        /// <summary>
        /// 合成成功目标ai操作
        /// </summary>
        /// <param name="step"></param>
        /// <param name="selectGrid"></param>
        public void OnTargetMergeSuccess(int step, int selectGrid)
        {
        }

        /// <summary>
        /// 执行ai选择大冒险开局肉鸽操作
        /// </summary>
        /// <param name="groupIndex"></param>
        private void OnSelectBeginRogue(int groupIndex, int baseId, int costSp)
        {
            // Begin-round choice: a list of up to three weighted draws from this hero's rogues is
            // sent to the model.
            BattleAiRunElement runData = runDataList[groupIndex];

            dicSendAiRougueList[groupIndex] = GetAiActionRougueList(baseId, true);
            dicIsAIBuyingRogue[groupIndex] = true;
            UpdateReqestTargetAI(dicSendAiRougueList[groupIndex], RequestType[2]);
        }

        /// <summary>
        /// ai选择后任意升星时，进行一次随肉鸽测试
        /// </summary>
        /// <param name="rogueDataList">3个肉鸽</param>
        /// <param name="groupIndex"></param>
        public void DoAIActionUpStarAutoBuyRougue(List<RoguePoolElement> rogueDataList, int groupIndex)
        {
            // Builds a 1-based choice table from the offered rogues. Non-hero rogues use the
            // special career map, and when the map has no entry TryGetValue sets attrId to 0.
            SetRequestStatus(groupIndex, BattleAiDefine.RequestStatus.do_action);
            // 选择肉鸽
            dicSendAiRougueList[groupIndex] = ctx.LuaState.NewTable();
            int index = 1;
            foreach (RoguePoolElement rogue in rogueDataList)
            {
                LuaTable selectRogUeData = ctx.LuaState.NewTable();
                selectRogUeData["bd_id"] = rogue.rogueId;
                RogueInfo rogueData = battleRogueCtrl.GetRogueConfig(rogue.rogueId);
                int attrId = rogueData.hero_id != 0 ? rogueData.hero_id : -1;
                if (attrId <= 0)
                {
                    BattleDefine.SpecialRogueId2Career.TryGetValue(rogue.rogueId, out attrId);
                }
                selectRogUeData["bd_hero"] = attrId;
                selectRogUeData["index"] = rogue.rogueIndex;
                dicSendAiRougueList[groupIndex][index] = selectRogUeData;
                index++;
            }

            dicIsAIBuyingRogue[groupIndex] = true;
            this.UpdateReqestSelfAI(dicSendAiRougueList[groupIndex], RequestType[2]);
        }

        /// <summary>
        /// 构建上报状态英雄数据
        /// </summary>
        /// <param name="groupIndex"></param>
        /// <returns></returns>
        public LuaTable GetHeroDataRequestList(int groupIndex, out int count)
        {
            //返回英雄格子数量
            count = 0;
            // 数据表，存储在策略组自己的ai数据表中
            if (this.battleLiveHeroDataCtrl.GetIsHeroStepListDirty(groupIndex))
            {
                // Rebuilt only while the step list is dirty; the flag is cleared in
                // GetAIMergeHeroReportList, not here. When clean, count stays 0 and the cached
                // table is returned.
                aryHeroDataList[groupIndex] = ctx.LuaState.NewTable();
                // 英雄列表，英雄基础数据副本 obj4
                List<BattleHeroEntity> findHeroList = FindHeroEntityPool.Get();
                this.battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, findHeroList);
                
                // 当前ai使用的英雄数据
                List<ScArenaHeroInfo> myHeroData = this.runDataList[groupIndex].serverHeroList;

                // count doubles as the next 1-based key, so after n heroes it holds n + 1.
                count = 1;
                foreach (BattleHeroEntity single in findHeroList)
                {
                    EntityData entityData = single.entityData;
                    LuaTable aryHeroStateData = ctx.LuaState.NewTable();
                    // hero_level defaults to 1 and is taken from the first server hero with the
                    // same base id.
                    aryHeroStateData["hero_level"] = 1;
                    foreach (var v in myHeroData)
                    {
                        if (v.base_id == entityData.baseId)
                        {
                            aryHeroStateData["hero_level"] = v.lev;
                            break;
                        }
                    }

                    aryHeroStateData["hero_id"] = entityData.baseId;
                    aryHeroStateData["hero_star"] = entityData.step;
                    aryHeroStateData["hero_position"] = single.curGrid;

                    // 天使是否为自然分支
                    if (entityData.baseId == 40003)
                    {
                        // For base id 40003, args_angel reports whether angelNature is 4.
                        int nature = single.GetEntityData().angelNature;
                        aryHeroStateData["args_angel"] = nature == 4;
                    }
                    else
                    {
                        aryHeroStateData["args_angel"] = false;
                    }

                    // Grid entries are overwritten per live hero but never cleared, so a grid
                    // emptied since the last rebuild keeps its old id.
                    gridUnionHerIdDic[groupIndex][single.curGrid] = entityData.id;
                    HeroInfo configData = single.GetConfigData();
                    string dmgKey = this.GetAIHeroDmgIncreaseAttrName(configData.career);
                    // hero_bonus is the hero's total of its career's damage-increase attribute.
                    aryHeroStateData["hero_bonus"] = single.GetTotalAttr(dmgKey);
                    aryHeroDataList[groupIndex][count] = aryHeroStateData;
                    count = count + 1;
                }

                FindHeroEntityPool.Release(findHeroList);
            }

            return aryHeroDataList[groupIndex];
        }

        /// <summary>
        /// 初始化上报肉鸽数据
        /// </summary>
        /// <param name="rougueId"></param>
        public void UpdateInitRogueData(int groupIndex, int rougueId)
        {
            // Counts a rogue as chosen so precondition checks see it.
            BattleAiRunElement runData = runDataList[groupIndex];

            int old;
            runData.dicRogueCount.TryGetValue(rougueId, out old);
            runData.dicRogueCount[rougueId] = old + 1;
        }

        /// <summary>
        /// 执行对应ai选择肉鸽操作
        /// </summary>
        /// <param name="data">正式ai数据</param>
        /// <param name="groupIndex">战斗组</param>
        public void DoAIActionSelectRougue(AIDecision data, int groupIndex)
        {
            // The buying flag is cleared before any validation.
            dicIsAIBuyingRogue[groupIndex] = false;

            // 提前返回
            if (!dicSendAiRougueList.ContainsKey(groupIndex))
            {
                PrintUtils.LogColor("ai action error not sendAiRougueList");
                return;
            }
            // 选择id
            int? rougueIndex = null;
            int bdId = data.bd_id;

            // Finds the answered bd_id in the sent list and takes its pool index; a missing bd_id
            // reads as −1.
            for (int index = 1; index <= dicSendAiRougueList[groupIndex].Length; index++)
            {
                LuaTable v = (LuaTable)dicSendAiRougueList[groupIndex][index];
                int rogueBdId = Convert.ToInt32(v["bd_id"] ?? -1);
                if (rogueBdId >= 0 && rogueBdId == bdId)
                {
                    rougueIndex = Convert.ToInt32(v["index"]);
                    break;
                }
            }

            if (rougueIndex != null)
            {
                // Applies the pick, records it, may clear isOverRougeCheck through
                // ResetSpOverState, and drops the sent list so another purchase can start; the
                // debug mission mode also resumes the battle.
                battleRogueCtrl.UseRogue(bdId, (int)rougueIndex, groupIndex, BattleDefine.UseRogueType.normal);
                BattleAiRunElement runData = this.runDataList[groupIndex];
                runData.lastUseRogue = BattleDefine.logicFrame;
                int old;
                runData.dicRogueCount.TryGetValue(bdId, out old);
                runData.dicRogueCount[bdId] = old + 1;
                this.ResetSpOverState(groupIndex);

                dicSendAiRougueList.Remove(groupIndex);

                if (BattleDefine.isDebugOpenMissionAi)
                {
                    this.battlePvpCtrl.PauseBattle(false);
                }
            }
            else
            {
                PrintUtils.LogColor("ai action error not rougueIndex");
            }
        }

        /// <summary>
        /// 添加我方选择上轮次肉鸽数据
        /// </summary>
        /// <param name="rougeId"></param>
        public void AddSelectedRogueData(int groupIndex, int rougeId)
        {
            // Recorded only while the model AI is on; bd_hero is −1 for rogues without a hero.
            if (isOpenArenaAI)
            {
                LuaTable aryData = ctx.LuaState.NewTable();
                RogueInfo rogueData = battleRogueCtrl.GetRogueConfig(rougeId);
                aryData["bd_id"] = rougeId;
                aryData["bd_hero"] = rogueData.hero_id != 0 ? rogueData.hero_id : -1;
                dicSelectedBd[groupIndex].Add(aryData);
            }
        }
        /// <summary>
        /// 构建编队
        /// </summary>
        /// <param name="assignHeroId"></param>
        /// <param name="isBeginRound"></param>
        /// <returns></returns>
        public LuaTable GetAiActionRougueList(int assignHeroId = -1, bool isBeginRound = false)
        {
            // 默认为对手组
            int groupIndex = 2;
            // Builds for group 2. Each pool entry is filtered by preconditions, use counts and,
            // when assignHeroId is 0 or more, by hero; only rogues whose config hero_id is
            // non-zero are listed.
            BattleAiRunElement runData = this.runDataList[groupIndex];

            // 排除不能使用肉鸽和已摇过肉鸽数量超过上限
            List<BattleAiRoguePool> tempRoguePoolData = CloneUtils.Copytab<BattleAiRoguePool>(runData.roguePoolData);
            List<BattleAiRoguePool> tempData = new List<BattleAiRoguePool>();
            LuaTable rdata = ctx.LuaState.NewTable();

            int tableIndex = 1;
            foreach (BattleAiRoguePool v in tempRoguePoolData)
            {
                int rogueId = v.rogueId;
                RogueInfo rogueInfo = battleRogueCtrl.GetRogueConfig(rogueId);
                UseRogueData _useRogueData = MultiPlayerOp.Instance.GetHeroUseRogueData(groupIndex, rogueId);
                int curNomUseCount = _useRogueData == null ? 0 : _useRogueData.num;

                // 肉鸽前置条件-不满足则删除
                if (!this.CheckRoguePreCondition(rogueInfo, runData) || curNomUseCount >= v.canSelectNum)
                {
                    v.weight = 0;
                }

                int heroId = rogueInfo.hero_id;
                if (assignHeroId >= 0 && assignHeroId != heroId)
                {
                    v.weight = 0;
                }

                // 只保留有效的英雄肉鸽
                if (heroId != 0 && v.weight != 0)
                {
                    // 开局时需要获取一个池子的非英雄暴狗和英雄暴狗
                    if (isBeginRound)
                    {
                        tempData.Add(v);
                    }
                    LuaTable tempRogueData = ctx.LuaState.NewTable();
                    tempRogueData["bd_id"] = rogueId;
                    // Negative hero ids are replaced through the special career map when it holds
                    // the rogue.
                    if (heroId <= 0 && BattleDefine.SpecialRogueId2Career.ContainsKey(rogueId))
                    {
                        heroId = BattleDefine.SpecialRogueId2Career[rogueId];
                    }
                    tempRogueData["bd_hero"] = heroId;
                    tempRogueData["index"] = v.index;
                    // This table is filled from key 1. The begin-round branch below replaces it
                    // with keys 1 to 3.
                    rdata[tableIndex] = tempRogueData;
                    tableIndex++;
                }
            }

            // 开局随机选出3个肉鸽 knv:结构{id=rogueId, hero=base_id}
            if (isBeginRound)
            {
                // Begin round: the list is replaced by up to three weighted draws from the
                // eligible entries. Weights are not zeroed between draws, so one rogue can appear
                // twice. Non-hero rogues must be in the special career map.
                rdata = ctx.LuaState.NewTable();
                // 获得暴狗数据
                for (int i = 1; i <= 3; i++)
                {
                    BattleAiRoguePool selectRogueInfo = (BattleAiRoguePool)RandByWeight(groupIndex, tempData);
                    if (selectRogueInfo != null)
                    {
                        LuaTable tempRogueData = ctx.LuaState.NewTable();
                        tempRogueData["bd_id"] = selectRogueInfo.rogueId;
                        RogueInfo rogueConfig = battleRogueCtrl.GetRogueConfig(selectRogueInfo.rogueId);
                        int heroId = rogueConfig.hero_id == 0 ? -1 : rogueConfig.hero_id;
                        if (heroId <= 0)
                        {
                            heroId = BattleDefine.SpecialRogueId2Career[selectRogueInfo.rogueId];
                        }
                        tempRogueData["bd_hero"] = heroId;
                        tempRogueData["index"] = selectRogueInfo.index;
                        rdata[i] = tempRogueData;
                    }
                }
            }

            return rdata;
        }

        /// <summary>
        /// 执行ai召唤操作
        /// </summary>
        /// <param name="groupIndex"></param>
        public void DoAIActionSummon(int groupIndex)
        {
            // Picks a random free grid and hero, then checks sp: the player's pool for the
            // player's group, run data for the AI group.
            BattleAiRunElement runData = runDataList[groupIndex];
            bool isMe = battlePvpProxy.IsMe(groupIndex);
            int costSp = isMe ? battleProxy.GetNextDrawSp() : this.NextDrawSp(runData);

            // 空位数量
            List<int> validGrids = new List<int>();
            foreach (int grid in runData.placeGrids)
            {
                if (this.battleLevelProxy.CanPlaceGrid(BattleDefine.PlaceType.highland, grid, groupIndex))
                {
                    validGrids.Add(grid);
                }
            }

            if (validGrids.Count > 0)
            {
                // 随机空位置
                int randomIndex = this.Random(groupIndex, 0, validGrids.Count - 1);
                int targetGrid = validGrids[randomIndex];
                // 随机英雄
                int heroBaseId = this.RandHero(runData, groupIndex);
                // 精力足够购买
                if ((isMe ? battleProxy.GetExistSp() : runData.sp) >= costSp)
                {
                    this.battleFrameActionCtrl.AddPlaceRoleIntegrateAction(targetGrid, heroBaseId, groupIndex, true, BattleDefine.HeroSource.Draw);
                    // 己方玩家则消耗己方购买精力
                    if (isMe)
                    {
                        // The player's sp or free draw is spent only when the model drives the
                        // player's side.
                        if (GetIsOpenSelfArenaAi())
                        {
                            if (battleProxy.GetFreeDrawNum() > 0)
                            {
                                // 免费召唤减少免费次数
                                battleProxy.ChangeFreeDrawNum(-1);
                            }
                            else
                            {
                                // 直接扣精力
                                battleProxy.ChangeExistSp(-costSp);
                                battleReportCtrl.AddSpUseData(costSp, 0);
                                battleProxy.AddNextDrawSp();
                            }
                        }
                    }
                    else
                    {
                        // AI group bookkeeping matches a normal summon.
                        runData.sp = runData.sp - costSp;
                        runData.summonNum = runData.summonNum + 1;
                        if (runData.freeDrawNum != null)
                        {
                            runData.freeDrawNum = runData.freeDrawNum - 1;
                        }
                        runData.lastSummon = BattleDefine.logicFrame;
                    }
					// May clear isOverRougeCheck when the remaining sp is below the rogue price.
					ResetSpOverState(groupIndex);
                }
                else
                {
                    // Not enough sp or no free grid: the group returns to idle.
                    this.SetRequestStatus(groupIndex, BattleAiDefine.RequestStatus.none);
                }
            }
            else
            {
                this.SetRequestStatus(groupIndex, BattleAiDefine.RequestStatus.none);
            }
        }

        /// <summary>
        /// 对方开始暴狗后，精力恢复到允许购买暴狗，状态发生变化
        /// </summary>
        /// <param name="groupIndex"></param>
        public void ResetSpOverState(int groupIndex)
        {
            BattleAiRunElement runData = runDataList[groupIndex];
            int curSp = battlePvpProxy.IsMe(groupIndex) ? battleProxy.GetExistSp() : runData.sp;
            // 精力不足购买肉鸽时重置检查状态
            if (this.NextBDSp(runData) > curSp)
            {
                isOverRougeCheck = false;
            }
        }

        /// <summary>
        /// 精力变化请求ai
        /// </summary>
        /// <param name="groupIndex"></param>
        public void CheckSpChangeRequestAI(int groupIndex)
        {
            // Only model-driven groups qualify: both under TargetNewSelfNew, the opponent under
            // TargetNewSelfNone, the player under TargetOldSelfNew. Nothing is scheduled while a
            // rogue choice or request is pending.
            bool isMe = battlePvpProxy.IsMe(groupIndex);
            if (curAIModel == BattleAiDefine.AIModel.TargetNewSelfNew
                || (curAIModel == BattleAiDefine.AIModel.TargetNewSelfNone && !isMe)
                || (curAIModel == BattleAiDefine.AIModel.TargetOldSelfNew && isMe))
            {
                if (dicIsAIBuyingRogue[groupIndex] || dicIsRequestAIing[groupIndex] != BattleAiDefine.RequestStatus.none)
                {
                    return;
                }
                BattleAiRunElement runData = runDataList[groupIndex];
                int curSp = isMe ? battleProxy.GetExistSp() : runData.sp;
                int nextDrawSp = isMe ? battleProxy.GetNextDrawSp() : this.NextDrawSp(runData);
                // 精力足够招募英雄，延迟请求ai
                if (curSp >= nextDrawSp)
                {
                    // When sp covers a summon, the countdown starts unless one is already running,
                    // so repeated sp ticks do not restart it.
                    if (!dicCurDelayActionEndRequest.ContainsKey(groupIndex))
                    {
                        // 延迟发送请求
                        dicCurDelayActionEndRequest[groupIndex] = delayActionEndRequest;
                    }
                    return;
                }

                // 英雄招募数量超过限制后，不主动检查暴狗数量，暴狗购入价格可给命令使用
                if (isOverRougeCheck)
                {
                    // While the flag is set, rogue affordability is not checked again.
                    return;
                }

                // When sp covers a rogue but not a summon, the flag is set and the request fires
                // on the next update. Example: sp 50, summon 60, rogue 45.
                int nextBdSp = isMe ? battleProxy.GetBuyRoguePrice() : this.NextBDSp(runData);

                // 精力控制暴狗购买逻辑
                if (curSp >= nextBdSp)
                {
                    isOverRougeCheck = true;
                    // 玩家精力够购买暴狗，开始请求请求ai决策
                    dicCurDelayActionEndRequest[groupIndex] = -1;
                }
            }
        }

        /// <summary>
        /// 检查怪物数量变化请求ai
        /// </summary>
        /// <param name="groupIndex"></param>
        public void CheckMonsterChangeRequestAI(int groupIndex)
        {
            // Stops once both thresholds have fired.
            if (!this.isOpenArenaAI || (isOver10Request && isOver20Request))
            {
                return;
            }

            bool isMe = battlePvpProxy.IsMe(groupIndex);
            if (curAIModel == BattleAiDefine.AIModel.TargetNewSelfNew
                || (curAIModel == BattleAiDefine.AIModel.TargetNewSelfNone && !isMe)
                || (curAIModel == BattleAiDefine.AIModel.TargetOldSelfNew && isMe))
            {
                if (dicIsAIBuyingRogue[groupIndex] || dicIsRequestAIing[groupIndex] != BattleAiDefine.RequestStatus.none)
                {
                    return;
                }

                // 玩家己方怪物数量变化请求ai，【怪物数量为有效怪】
                int curMonsterCount = battleEntityProxy.GetMonsterCountByGroupIndex(groupIndex);
                //已经开启了两次ai-采集了两次数据则不考虑
                if (!isOver10Request && curMonsterCount > 10)
                {
                    // Each threshold fires once, with the request on the next update; a count of
                    // 25 trips only the 10 flag on this call and the 20 flag on a later call.
                    dicCurDelayActionEndRequest[groupIndex] = -1;
                    isOver10Request = true;
                    return;
                }
                else if (!isOver20Request && curMonsterCount > 20)
                {
                    dicCurDelayActionEndRequest[groupIndex] = -1;
                    isOver20Request = true;
                    return;
                }
            }
        }

        public bool GetIsOpenArenaAi()
        {
            return this.isOpenArenaAI;
        }

        public bool GetIsOpenSelfArenaAi()
        {
            // True when the model AI is on and drives the player's side.
            return this.isOpenArenaAI && (curAIModel == BattleAiDefine.AIModel.TargetOldSelfNew || curAIModel == BattleAiDefine.AIModel.TargetNewSelfNew);
        }

        /// <summary>
        /// 获取m2策略肉鸽列表
        /// </summary>
        /// <param name="groupIndex"></param>
        public List<BattleAiRoguePool> GetM2RogueList(int groupIndex, BattleAiRunElement runData, List<BattleAiRoguePool> tempRoguePoolData)
        {
            // Same draws as M2 without applying any: up to three rogues, highest score first.
            Dictionary<int, int> dicSelectValue;
            List<BattleAiRoguePool> selectValueList;
            GetSelectValue(groupIndex, runData, out dicSelectValue, out selectValueList);

            // 差异化随机3个肉鸽
            List<BattleAiRoguePool> selectRogueValueList = new List<BattleAiRoguePool>();
            for (int i = 1; i <= 3; i++)
            {
                // 差异化随机
                BattleAiRoguePool rogueInfo = (BattleAiRoguePool)this.BDRand(groupIndex, runData, tempRoguePoolData, dicSelectValue, selectValueList);
                if (rogueInfo != null) {
                    int selectValue = 10000;
                    if (rogueInfo.heroId != 0) {
                        selectValue = dicSelectValue[rogueInfo.heroId];
                    }
                    BattleAiRoguePool node = new BattleAiRoguePool() {
                        selectValue = selectValue,
                        heroId = rogueInfo.heroId,
                        rogueId = rogueInfo.rogueId,
                        rogueIndex = rogueInfo.index
                    };
                    selectRogueValueList.Add(node);
                    rogueInfo.weight = 0;
                }
            }

            selectRogueValueList.Sort(delegate (BattleAiRoguePool a, BattleAiRoguePool b) { return AlgoUtils.SortBigThan(a.selectValue, b.selectValue); });

            return selectRogueValueList;
        }

        /// <summary>
        /// 获取m3策略肉鸽列表
        /// </summary>
        /// <param name="groupIndex"></param>
        public List<BattleAiRoguePool> GetM3RogueList(int groupIndex, BattleAiRunElement runData, List<BattleAiRoguePool> tempRoguePoolData)
        {
            // 肉鸽id-选择价值
            var dicSelectValue = new Dictionary<int, int>();
            // Scores as in M3, with the same truncating casts.
            List<BattleAiRoguePool> selectValueList = new List<BattleAiRoguePool>();
            // 计算出存在的英雄的基础得分
            foreach (int baseId in runData.heroBaseIds)
            {
                int heroRogueCount = MultiPlayerOp.Instance.GetHeroRogueCount(groupIndex, baseId);
                float _factor;
                if (!bdFactor.TryGetValue(heroRogueCount, out _factor))
                {
                    _factor = 0;
                }

                float tempScore;
                if (!heroFactor.TryGetValue(baseId, out tempScore))
                {
                    tempScore = 0;
                }
                dicSelectValue[baseId] = (int)(tempScore) * 1000000 + (int)(_factor) * 1000;
                selectValueList.Add(new BattleAiRoguePool() { heroId = baseId, selectValue = dicSelectValue[baseId] });
            }

            List<BattleAiRoguePool> selectRogueValueList = new List<BattleAiRoguePool>();
            // Level 3 draws up to three distinct rogues and sorts them by score.
            if (runData.aiLevel == 3)
            {
                for (int i = 1; i <= 3; i++)
                {
                    // 差异化随机
                    BattleAiRoguePool rogueInfo = (BattleAiRoguePool)this.BDRand(groupIndex, runData, tempRoguePoolData, dicSelectValue, selectValueList);
                    if (rogueInfo != null)
                    {
                        int selectValue = 1000000;
                        if (rogueInfo.heroId != 0)
                        {
                            selectValue = dicSelectValue[rogueInfo.heroId];
                        }
                        BattleAiRoguePool node = new BattleAiRoguePool()
                        {
                            selectValue = selectValue,
                            heroId = rogueInfo.heroId,
                            rogueId = rogueInfo.rogueId,
                            rogueIndex = rogueInfo.index,
                            isUltimateSkill = rogueInfo.isUltimateSkill
                        };
                        selectRogueValueList.Add(node);
                        rogueInfo.weight = 0;
                    }
                }

                selectRogueValueList.Sort(delegate (BattleAiRoguePool a, BattleAiRoguePool b) { return AlgoUtils.SortBigThan(a.selectValue, b.selectValue); });
            }
            else if (runData.aiLevel == 4)
            {
                // Level 4 draws twice without zeroing weights, so both entries can be the same
                // rogue and the second may be null; the pool entries themselves are returned.
                // Picks for the high hero raise mvpHeroRogueCount.
                BattleAiRoguePool rogueInfo = (BattleAiRoguePool)this.BDRand(groupIndex, runData, tempRoguePoolData, dicSelectValue, selectValueList);
                if (rogueInfo.heroId != 0 && runData.hightBaseId != null)
                {
                    if (runData.hightBaseId == rogueInfo.heroId)
                    {
                        runData.mvpHeroRogueCount = runData.mvpHeroRogueCount + 1;
                    }
                }
                selectRogueValueList.Add(rogueInfo);

                for (int i = 1; i < 2; i++)
                {
                    var selectRogueData = (BattleAiRoguePool)this.BDRand(groupIndex, runData, tempRoguePoolData, dicSelectValue, selectValueList);
                    selectRogueValueList.Add(selectRogueData);
                }
            }

            return selectRogueValueList;
        }

        /// <summary>
        /// M4 构建可合成英雄格子子表选项
        /// </summary>
        /// <returns></returns>
        public List<LuaTable> GetAIMergeHeroReportList(int groupIndex)
        {
            // Rebuilt only when the step list is dirty, which also clears the flag; otherwise the
            // cached list is returned.
            if (this.battleLiveHeroDataCtrl.GetIsHeroStepListDirty(groupIndex))
            {
                // 清除脏标记
                this.battleLiveHeroDataCtrl.SetIsHeroStepListDirty(groupIndex, false);
                // 英雄按星级分组的列表
                var heroLListStepSort = this.battleLiveHeroDataCtrl.GetDicStepHeroListByGroupIndex(groupIndex);
                // No step data: an empty list is returned and the cache is left as it was.
                if (heroLListStepSort == null)
                {
                    return new List<LuaTable>();
                }
                
                aryCanMergeHeroList[groupIndex] = new List<LuaTable>();
                // 放置天使的位置  k=step v={grid}
                Dictionary<int, List<int>> angelAllStepUnionList = new Dictionary<int, List<int>>();
                int optionId = 1;
                // 遍历天使的星级
                if (heroLListStepSort.ContainsKey(angelBaseId))
                {
                    // Collects grids of angel entities with nature 4 at steps below 4, grouped by
                    // step.
                    foreach (var pair in heroLListStepSort[angelBaseId])
                    {
                        int step = pair.Key;
                        PrimitiveFifoMap<int, int> stepData = pair.Value;
                        if (step < 4)
                        {
                            foreach (var node in stepData.Items())
                            {
                                BattleHeroEntity heroEntity = (BattleHeroEntity)this.battleEntityProxy.GetEntity(node.Value);
                                if (heroEntity.GetEntityData().angelNature == 4)
                                {
                                    //k  step v {grid}
                                    if (!angelAllStepUnionList.ContainsKey(step))
                                    {
                                        angelAllStepUnionList[step] = new List<int>();
                                    }
                                    angelAllStepUnionList[step].Add(heroEntity.curGrid);
                                }
                            }
                        }
                    }
                }

                // Options at steps below 4: every ordered pair of copies of one hero at one step,
                // so three copies give six options, plus each non-angel copy paired with every
                // collected angel grid of its step. option_id counts up from 1.
                foreach (var pair in heroLListStepSort)
                {
                    int heroId = pair.Key;
                    Dictionary<int, PrimitiveFifoMap<int, int>> singleHeroData = pair.Value;
                    foreach (var v in singleHeroData)
                    {
                        int step = v.Key;
                        PrimitiveFifoMap<int, int> stepData = v.Value;
                        int count = stepData.Count;
                        if (step < 4)
                        {
                            // 英雄可合成+天使格子数量有内容
                            if (count > 1 || angelAllStepUnionList.ContainsKey(step))
                            {
                                foreach (var node in stepData.Items())
                                {
                                    // 两个或以上作为合成选项
                                    var soureEntity = this.battleEntityProxy.GetEntity(node.Value);
                                    if (count > 1)
                                    {
                                        foreach (var targetNode in stepData.Items())
                                        {
                                            if (node.Value != targetNode.Value)
                                            {
                                                var costEntity = this.battleEntityProxy.GetEntity(targetNode.Value);
                                                LuaTable heroMap = ctx.LuaState.NewTable();
                                                heroMap["option_id"] = optionId;
                                                heroMap["hero_id"] = heroId;
                                                heroMap["step"] = step;
                                                heroMap["source_hero_grid"] = soureEntity.curGrid;
                                                heroMap["cost_hero_grid"] = costEntity.curGrid;
                                                aryCanMergeHeroList[groupIndex].Add(heroMap);
                                                optionId = optionId + 1;
                                            }
                                        }
                                    }
                                    // 其他英雄和天使为合成选项
                                    if (angelAllStepUnionList.ContainsKey(step) && heroId != angelBaseId)
                                    {
                                        foreach (var selectGrid in angelAllStepUnionList[step])
                                        {
                                            LuaTable heroMap = ctx.LuaState.NewTable();
                                            heroMap["option_id"] = optionId;
                                            heroMap["hero_id"] = heroId;
                                            heroMap["step"] = step;
                                            heroMap["source_hero_grid"] = soureEntity.curGrid;
                                            heroMap["cost_hero_grid"] = selectGrid;
                                            aryCanMergeHeroList[groupIndex].Add(heroMap);
                                            optionId = optionId + 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (aryCanMergeHeroList == null)
            {
                return new List<LuaTable>();
            }

            return aryCanMergeHeroList[groupIndex];
        }

        /// <summary>
        ///  获取职业增伤属性名
        /// </summary>
        /// <param name="career"></param>
        public string GetAIHeroDmgIncreaseAttrName(int career)
        {
            // Maps a career to its damage-increase attribute and that attribute's name; an
            // unmapped career throws.
            var dmgAttr = BattleAiDefine.CareerDmgIncreaseDic[career];
            return KvData.AttrIdToName[(int)dmgAttr];
        }
        public KvData.AttrNameToId GetAIHeroDmgIncreaseAttr(int career)
        {
            return BattleAiDefine.CareerDmgIncreaseDic[career];
        }

        // 获取各职业装备增伤
        public Dictionary<HeroEnum.Career, float> GetAIHeroDmgIncrease(int groupIndex)
        {
            // Built once per group: for careers 1 to 7, sums every echo attribute matching that
            // career's damage-increase attribute, each value divided by 1000 in integer
            // arithmetic, so 1500 adds 1.
            if (!dicCareerDmgIncreaseList.ContainsKey(groupIndex))
            {
                dicCareerDmgIncreaseList[groupIndex] = new Dictionary<HeroEnum.Career, float>();
                for (int i = 0; i < 7; i++)
                {
                    var tempCareer = (HeroEnum.Career)(i + 1);
                    dicCareerDmgIncreaseList[groupIndex][tempCareer] = 0;
                    foreach (var attr in battlePvpProxy.dicGroupIndexEchoAttrList[groupIndex])
                    {
                        var attrId = attr.name;
                        if (this.GetAIHeroDmgIncreaseAttr((int)tempCareer) == (KvData.AttrNameToId)attrId)
                        {
                            int attrKey = attr.val;
                            dicCareerDmgIncreaseList[groupIndex][tempCareer] += (attrKey / 1000);
                        }
                    }
                }
            }

            return dicCareerDmgIncreaseList[groupIndex];
        }
        public void RequestServerArenaAIFightData(string requestType, string resultType, int groupIndex)
        {
            if (!isOpenArenaAI)
            {
                return;
            }

            // Fills state_data and, once per request table, static_data, then sends them as JSON
            // strings nested in one HTTP request.
            LuaTable aryData = this.requestData[groupIndex];

            // 状态数据
            object temp = aryData["state_data"];
            LuaTable aryStateData;
            if (temp == null)
            {
                aryStateData = ctx.LuaState.NewTable();
                aryData["state_data"] = aryStateData;
            }
            else
            {
                aryStateData = (LuaTable)temp;
            }

            aryStateData["hero_data"] = BattleReportCtrl.ReportToJson(this.GetHeroDataRequestList(groupIndex, out int usedGridCount));
            aryStateData["result"] = "playing";
            BattleAiRunElement runData = this.runDataList[groupIndex];
            if (battlePvpProxy.IsMe(groupIndex))
            {
                aryStateData["gold"] = this.battleProxy.GetExistSp();
                this.SetLuaTableInt(aryStateData, "hp", this.battlePvpProxy.GetSelfLife());
                this.SetLuaTableInt(aryStateData, "shield", this.battlePvpProxy.GetSelfShield());
                aryStateData["hero_cost"] = this.battleProxy.GetNextDrawSp();
                aryStateData["bd_cost"] = this.battleProxy.GetBuyRoguePrice();
            }
            else
            {
                aryStateData["gold"] = runData.sp;
                this.SetLuaTableInt(aryStateData, "hp", this.battlePvpProxy.GetEnemyLife());
                this.SetLuaTableInt(aryStateData, "shield", this.battlePvpProxy.GetEnemyShield());
                aryStateData["hero_cost"] = this.NextDrawSp(runData);
                aryStateData["bd_cost"] = this.NextBDSp(runData);
            }

            this.SetLuaTableInt(aryStateData, "max_hp", this.battlePvpProxy.GetMaxLife(groupIndex));
            aryStateData["defend"] = battleHeroEchoAttributeCtrl.GetSpecAttr(1034, groupIndex);
            aryStateData["grid"] = this.battleLevelProxy.GetGridUnlockCount(groupIndex);
            aryStateData["use_grid"] = usedGridCount;

            if (!dicBeginGridCount.ContainsKey(groupIndex))
            {
                dicBeginGridCount[groupIndex] = this.battleLevelProxy.GetGridUnlockCount(groupIndex);
            }

            aryStateData["max_grid"] = MultiPlayerOp.Instance.GetMaxOpenGridCount() + dicBeginGridCount[groupIndex];

            // 怪物数量：在三个怪物区域上的怪物
            Dictionary<int, int> arenaAiRequestCount = this.battlePvpProxy.IsMe(groupIndex) ? this.battleLevelProxy.GetArenaReportCount() : this.battleLevelProxy.GetArenaAiRequestCount();
            int totalMonsters = 0;
            foreach (var pair in arenaAiRequestCount)
            {
                totalMonsters += pair.Value;
            }
            aryStateData["monsters"] = totalMonsters;

            // 挂件数据
            List<LuaTable> aryActiveSkillDatas = GetAIActiveSkillData(groupIndex);
            LuaTable tableActiveSkillDatas = ctx.LuaState.NewTable();
            for (int i = 0; i < aryActiveSkillDatas.Count; i++)
            {
                // active_skill is keyed by 0-based index strings here, unlike the 1-based keys in
                // GetBuildRequestArenaAiData.
                tableActiveSkillDatas[i.ToString()] = aryActiveSkillDatas[i];
            }
            aryData["active_skill"] = tableActiveSkillDatas;

            // 已经选择过的肉鸽
            LuaTable aryRougeIndex = ctx.LuaState.NewTable();
            for (int i = 0; i < dicSelectedBd[groupIndex].Count; i++)
            {
                aryRougeIndex[i + 1] = dicSelectedBd[groupIndex][i];
            }
            aryStateData["selected_bd"] = aryRougeIndex;

            // 可变静态数据仅上传一次
            aryData["state_data"] = aryStateData;
            // static_data is filled only when absent, so team, power and equipment keep their
            // first values until the request table is recreated.
            if (aryData["static_data"] == null)
            {
                LuaTable aryStaticData = ctx.LuaState.NewTable();
                aryStaticData["team"] = runData.heroBaseIds;
                LuaTable dicDmgIncrease = ctx.LuaState.NewTable();
                foreach (var pair in this.GetAIHeroDmgIncrease(groupIndex))
                {
                    dicDmgIncrease[pair.Key.ToString()] = pair.Value;
                }
                aryStaticData["equipment"] = dicDmgIncrease;
                aryStaticData["main_c_id"] = runData.mvpHero;
                aryStaticData["power"] = runData.fc;
                aryStaticData["target_power"] = this.runDataList[2].fc;
                aryData["static_data"] = BattleReportCtrl.ReportToJson(aryStaticData);
            }

            aryData["code"] = 1;
            aryData["command"] = requestType;
            aryData["uuid"] = this.battleProxy.enterData.uuid;
            // 数据结构
            StringBuilder sb = new StringBuilder();
            sb.Append(arenaAiRequestUrl);
            // bd requests get no data here; rogue lists go through RequestServerArenaAIBdData.
            if (requestType == RequestType[2])
                PrintUtils.LogError("肉鸽不走这个http");
            else
            {
                // For a result request the end state replaces playing.
                if (requestType == RequestType[3])
                {
                    if (resultType == RequestEndResultType[2])
                    {
                        aryStateData["result"] = "win";
                    }
                    else if (resultType == RequestEndResultType[3])
                    {
                        aryStateData["result"] = "lose";
                    }
                    else
                    {
                        aryStateData["result"] = "playing";
                    }

                }
                aryData["state_data"] = BattleReportCtrl.ReportToJson(aryStateData);
                PrintUtils.LogTable("requestData", aryData);
                string requestDataJson = BattleReportCtrl.ReportToJson(aryData);
                sb.Append("&data=" + requestDataJson);
            }

            // 请求AI动作

            HttpClient httpClient = new HttpClient();
            string url = sb.ToString();
            this.SetRequestStatus(groupIndex, BattleAiDefine.RequestStatus.requesting);
            httpClient.SendRequest(url, (json) =>
            {
                OnSuccessCallback(json);
            }, (text) =>
            {
                OnFailureCallback(text);
            });
        }
        public void RequestServerArenaAIBdData(LuaTable data, string dataType, string resultType, int groupIndex)
        {
            if (!isOpenArenaAI)
            {
                return;
            }

            // 数据结构
            StringBuilder sb = new StringBuilder();
            // Sends the choice list as a JSON string inside a JSON payload with the same code and
            // uuid fields.
            sb.Append(arenaAiRequestUrl);
            LuaTable aryData = ctx.LuaState.NewTable();
            aryData["code"] = 1;
            aryData["command"] = dataType;
            aryData["bd_list"] = BattleReportCtrl.ReportToJson(data);
            aryData["uuid"] = this.battleProxy.enterData.uuid;
            string requestDataJson = BattleReportCtrl.ReportToJson(aryData);
            sb.Append("&data=" + requestDataJson);

            // 请求AI动作
            HttpClient httpClient = new HttpClient();
            string url = sb.ToString();
            this.SetRequestStatus(groupIndex, BattleAiDefine.RequestStatus.requesting);
            httpClient.SendRequest(url, (json) =>
            {
                OnSuccessCallback(json);
            }, (text) =>
            {
                OnFailureCallback(text);
            });
        }

        public void TryResetAIStatus(int groupIndex)
        {
            // Only a do_action status is cleared; a request still out is left alone.
            if (this.isOpenArenaAI)
            {
                if (this.dicIsRequestAIing[groupIndex] == BattleAiDefine.RequestStatus.do_action)
                {
                    this.SetRequestStatus(groupIndex, BattleAiDefine.RequestStatus.none);
                }
            }
        }

        /// <summary>
        /// 设置状态
        /// </summary>
        /// <param name="groupIndex"></param>
        /// <param name="status"></param>
        public void SetRequestStatus(int groupIndex, BattleAiDefine.RequestStatus status)
        {
            dicIsRequestAIing[groupIndex] = status;
        }

        /// <summary>
        /// 获取临时游击队，挂件，圣物等参数
        /// </summary>
        public List<LuaTable> GetAIActiveSkillData(int groupIndex)
        {
            // Mounts are type 4, and only the first with charges is marked available; strategies
            // with charges and no cooldown are type 5; a hero-swap skill with changes left is type
            // 6 with its remaining count and step limit. Missing proxy data yields an empty list.
            List<LuaTable> aryActiveSkillDatas = new List<LuaTable>();

            // 挂件数据 obj1={[1]={obj2={id=1, num=1}}}
            List<GroupIndexMountSkillInfo> mountSkillDatas = battlePvpProxy?.dicGroupIndexMountSkillDatas != null && battlePvpProxy.dicGroupIndexMountSkillDatas.ContainsKey(groupIndex) ? battlePvpProxy.dicGroupIndexMountSkillDatas[groupIndex] : null;
            bool skillAvailable = true;
            if (mountSkillDatas != null)
            {
                foreach (var v in mountSkillDatas)
                {
                    if (v.num > 0)
                    {
                        LuaTable activeDataData = ctx.LuaState.NewTable();
                        activeDataData["skill_type"] = 4;
                        activeDataData["skill_id"] = v.id;
                        activeDataData["skill_available"] = skillAvailable;

                        skillAvailable = false;
                        aryActiveSkillDatas.Add(activeDataData);
                    }
                }
            }

            // 圣物数据 obj1={[1]={obj2={defenseId=1, num=1}}}
            List<RampartSkillInfo> rampartSkillDatas = battlePvpProxy?.dicGroupIndexRampartSkillDatas != null && battlePvpProxy.dicGroupIndexRampartSkillDatas.ContainsKey(groupIndex) ? battlePvpProxy.dicGroupIndexRampartSkillDatas[groupIndex] : null;
            if (rampartSkillDatas != null)
            {
                foreach (var v in rampartSkillDatas)
                {
                    if (v.num > 0 && v.coolingTime <= 0)
                    {
                        LuaTable activeDataData = ctx.LuaState.NewTable();
                        activeDataData["skill_type"] = 5;
                        activeDataData["skill_id"] = v.defenseId;
                        activeDataData["skill_available"] = true;
                        aryActiveSkillDatas.Add(activeDataData);
                    }
                }
            }

            var skillRandomChangeHeroElem = battleHeroEchoAttributeCtrl?.GetSkillRandomChangeHeroElem(groupIndex);
            // 我方或敌方有技能效果的时候，加技能数据
            if (skillRandomChangeHeroElem != null)
            {
                var changeTimes = ConfigUtils.GetParamInt(skillRandomChangeHeroElem, "changeTimes", 0);

                // 如果交换技能次数有剩余
                if (changeTimes > 0)
                {
                    LuaTable activeDataData = ctx.LuaState.NewTable();
                    activeDataData["skill_type"] = 6;
                    activeDataData["skill_id"] = ConfigUtils.GetParamInt(skillRandomChangeHeroElem, "skillId", 0);
                    activeDataData["skill_available"] = true;

                    LuaTable aryTrigBase = ctx.LuaState.NewTable();

                    // 剩余交换次数，给AI参考
                    aryTrigBase["changeTimes"] = changeTimes;
                    // 英雄的step条件，AI应该看的上去，给AI参考
                    aryTrigBase["limitStep"] = ConfigUtils.GetParamInt(skillRandomChangeHeroElem, "limitStep", 0);

                    activeDataData["skill_args"] = aryTrigBase;
                    aryActiveSkillDatas.Add(activeDataData);
                }
            }

            return aryActiveSkillDatas;
        }

        /// <summary>
        /// 执行ai使用小鸟、临时游击队、挂件、圣物等操作
        /// </summary>
        /// <param name="groupIndex"></param>
        public void DoAIActionUseActiveSkill(AIDecision skillData, int groupIndex)
        {
            // Ai返回选择技能
            var useSkillType = skillData.skill_type;

            // Types match GetAIActiveSkillData: 4 mount, 5 strategy, 6 hero swap.
            if (useSkillType == 4)
            {
                UseMountFrameAction frameAction = BattleFrameActionData.GetUseMount(groupIndex, skillData.skill_id);
                this.battlePvpProxy.SendMyCommonOp(frameAction);
            }
            else if (useSkillType == 5)
            {
                UseStrategyFrameAction frameAction = BattleFrameActionData.GetUseStrategy(skillData.skill_id, groupIndex);
                this.battlePvpProxy.SendMyCommonOp(frameAction);
            }
            else if (useSkillType == 6)
            {
                var skillRandomChangeHeroElem = battleHeroEchoAttributeCtrl?.GetSkillRandomChangeHeroElem(groupIndex);
                if (skillRandomChangeHeroElem != null)
                {
                    var changeTimes = ConfigUtils.GetParamInt(skillRandomChangeHeroElem, "changeTimes", 0);
                    
                    // 如果交换技能次数有剩余
                    if (changeTimes > 0)
                    {
                        BattleRoleStrategyEntity strategyEntity = this.battleChessProxy.GetRoleStrategyEntity(groupIndex);
                        if (strategyEntity != null)
                        {
                            // The model's grid is turned into an entity id through
                            // gridUnionHerIdDic; an unknown grid sends 0.
                            int grid = skillData.skill_pos;
                            int unionId = 0;
                            if (this.gridUnionHerIdDic.TryGetValue(groupIndex, out Dictionary<int, int> dic))
                            {
                                if (dic != null)
                                {
                                    if (dic.TryGetValue(grid, out int firstUnionId))
                                    {
                                        unionId = firstUnionId;
                                    }
                                }
                            }

                            int skillId = ConfigUtils.GetParamInt(skillRandomChangeHeroElem, "skillId", 0);
                            int targetBuffId = ConfigUtils.GetParamInt(skillRandomChangeHeroElem, "targetBuffId", 0);

                            // 调用技能交换
                            SkillRandomChangeHeroFrameAction frameAction = BattleFrameActionData.GetSkillRandomChangeHero(groupIndex, strategyEntity.entityData.id, unionId, skillId, targetBuffId);
                            // After sending, the local remaining-change count is decremented.
                            this.battlePvpProxy.SendMyCommonOp(frameAction);

                            // 修改我方ai技能次数
                            skillRandomChangeHeroElem["changeTimes"] = changeTimes - 1;
                        }
                    }
                }
            }

            // Returns the group to idle if it was marked as acting.
            TryResetAIStatus(groupIndex);
        }

        private void SetLuaTableInt(LuaTable table, string key, long value)
        {
            // On PC the value is cast to int, which in an unchecked context wraps values outside
            // the int range; elsewhere the long is stored.
            if (BaseUtils.IsPc())
            {
                table[key] = (int)value;
            }
            else
            {
                table[key] = value;
            }
        }

        /// <summary>
        /// Integer-key variant of the same conversion.
        /// </summary>
        private void SetLuaTableInt(LuaTable table, int key, long value)
        {
            if (BaseUtils.IsPc())
            {
                table[key] = (int)value;
            }
            else
            {
                table[key] = value;
            }
        }

        public Dictionary<int, List<LuaTable>> GetSelectedBd()
        {
            return dicSelectedBd;
        }
        // ---------------------------- 车库逻辑 end ---------------
    }
}
