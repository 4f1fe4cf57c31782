/*
 * Builds a battle from the server's enter data and drives it until players can act. EnterBattle
 * resets the global battle flags and seeds the shared random generators from the battle seed. It
 * then initialises the dependent controllers and proxies, rolls one barrier store, and calls
 * LoadBattleIntergate, which places strategies, starts the scene load and sets
 * BattleDefine.isInitIntergate. EnterComplete runs from LoadBattleIntergate when the scene flag is
 * already set, and from OnLoadedSceneAssest. It schedules LastEnterComplete on a short timer to
 * start operation and music. OnBeginRunLogic, called from outside, creates king, rampart, hero,
 * level, server and common events. ResetData clears the per-battle collections.
 */
using UnityEngine;
using Game.BussinessData;
using Game.Logic;
using System.Collections.Generic;

namespace Game.Bussiness
{
    //进入战斗的流程与逻辑
    public class BattleEnterCtrl : Controller
    {
        // 以下变量不需要在 ResetData 方法中初始化
        // 因为他们是在 OnLuaReload 方法中初始化的
        protected static BattleLevelProxy battleLevelProxy;
        /// <summary>
        /// All of these references are static, so every instance and subclass shares them.
        /// OnLuaReload only fills entries that are still null, so the first resolved controller or
        /// proxy stays in place across later reloads.
        /// </summary>
        protected static BattleProxy battleProxy;
        protected static BattlePreLoadCtrl battlePreLoadCtrl;
        protected static BattleErrorCtrl battleErrorCtrl;
        protected static BattleOverCtrl battleOverCtrl;
        protected static LoginProxy loginProxy;
        protected static BattleTickCtrl battleTickCtrl;
        protected static BattleResultProxy battleResultProxy;
        protected static BattleMonsterSpecTypeCtrl battleMonsterSpecTypeCtrl;
        protected static BattleMonsterCopSpecTypeCtrl battleMonsterCopSpecTypeCtrl;
        protected static BattleHeroSpecialAttributeCtrl battleHeroSpecialAttributeCtrl;
        protected static BattleLiveHeroDataCtrl battleLiveHeroDataCtrl;
        protected static BattleAtkRangeCtrl battleAtkRangeCtrl;
        protected static BattleGridActionCtrl battleGridActionCtrl;
        protected static BattlePvpRogueCtrl battlePvpRogueCtrl;
        protected static BattleHeroEchoAttributeCtrl battleHeroEchoAttributeCtrl;
        protected static BattleAttrChangeCtrl battleAttrChangeCtrl;
        protected static BattlePvpProxy battlePvpProxy;
        protected static BattleRogueCtrl battleRogueCtrl;
        protected static BattleFrameActionCtrl battleFrameActionCtrl;
        protected static BattleConfigProxy battleConfigProxy;
        protected static BattleChessProxy battleChessProxy;
        protected static BattleCtrl battleCtrl;
        protected static BattleEventCtrl battleEventCtrl;
        protected static BattleSceneProxy battleSceneProxy;
        /// <summary>
        /// Unlike the other shared references, this one is reassigned on every OnLuaReload call,
        /// not only when it is null.
        /// </summary>
        protected static BattleProfilerCtrl battleProfilerCtrl;
        protected static BattleEntityProxy battleEntityProxy;
        protected static BattleGuildChallengeCtrl battleGuildChallengeCtrl;
        protected static BattleTowerCtrl battleTowerCtrl;
        protected static BattleReportCtrl battleReportCtrl;
        protected static BattleTemplateCtrl battleTemplateCtrl;
        protected static BattleDataProxy battleDataProxy;
        protected static BattleAiCtrl battleAiCtrl;
        //永恒祭坛最后一层随机数
        private int pvpRandomStoreId = 0;
        //场景资源id
        private int sceneResourceId = 0;

        //最后一种进入战斗计时器
        private TimerAction lastEnterCompleteTimer;

        /// <summary>
        /// Created in EnterBattle with a wait of 5, or 10 on web builds, to call
        /// OnCheckEnterBattle. StopCheckEnterBattle removes it and sets it back to null.
        /// </summary>
        private TimerAction checkEnterBattleTimer;

        /// <summary>
        /// Cleared together with checkEnterBattleTimer by StopCheckEnterBattle; each timer is
        /// nulled after removal, so calling the stop method again does nothing.
        /// </summary>
        private TimerAction checkTimeoutTimer;

        /// <summary>
        /// Taken from data.battle_seed by an int cast. It seeds the three SRandom generators and is
        /// passed to BaseUtils.SetRandomseedByParam before each placement step, with
        /// battleProxy.miscSeed restored afterwards.
        /// </summary>
        private int battleSeed = 0;

        /// <summary>
        /// Ring position in the debug preview pool. ShowDebugGeometryRangePreview advances it after
        /// each shown preview and wraps it to 0 once it reaches the pool size, so with 10 slots the
        /// index after 9 is 0.
        /// </summary>
        private int debugGeometryRangePreviewIndex;

        /// <summary>
        /// These mode flags are cached from battleProxy at the start of each LoadBattleIntergate
        /// call. ResetData does not touch them, so between battles they hold the previous battle's
        /// values.
        /// </summary>
        private bool isPvp;
        private bool isSingle;
        private bool isCooperate;
        private bool isSingleGuildChallenge;
        private bool isSingleWeekChallenge;
        private bool isSingleTower;
        private bool isSingleChristmasChallenge;

        /// <summary>
        /// Fallback role-strategy grids per groupIndex, used by GetRoleStrategyGrid only when the
        /// rolled barrier store did not place the role strategy. The pvp, single and gold-dungeon
        /// tables map both groups to 133.
        /// </summary>
        private Dictionary<int, int> dicGroupIndexPvpStrategyGrid = new Dictionary<int, int>
        {
            { 1, 133 },
            { 2, 133 }
        };

        private Dictionary<int, int> dicGroupIndexSingleStrategyGrid = new Dictionary<int, int>
        {
            { 1, 133 },
            { 2, 133 }
        };

        /// <summary>
        /// Cooperate is the only mode whose two groups get different default role grids, 255 and
        /// 263. Any groupIndex other than 1 or 2 makes the dictionary indexer in
        /// GetRoleStrategyGrid throw.
        /// </summary>
        private Dictionary<int, int> dicGroupIndexCooperateStrategyGrid = new Dictionary<int, int>
        {
            { 1, 255 },
            { 2, 263 }
        };

        private Dictionary<int, int> dicGroupIndexSingleGoldDungeonStrategyGrid = new Dictionary<int, int>
        {
            { 1, 133 },
            { 2, 133 }
        };

        /// <summary>
        /// 城墙策略数据id 
        /// </summary>
        private int rampartId = 40001;
        /// <summary>
        /// roleId
        /// </summary>
        public int roleStrategyId = 50001;
        /// <summary>
        /// 英雄基座id 
        /// </summary>
        public int heroPlatformStrategyId = BattleDefine.CommonStrategyIds.heroPlatform;

        public int defaultDefenseId = 80000;
        /// <summary>
        /// 记录所有事件
        /// </summary>
        private List<EventBase> aryEvents = new List<EventBase>();
        /// <summary>
        /// 记录预设被占领grid
        /// </summary>
        public Dictionary<int, int> dicGridPreHeroPlatformGroupIndex = new Dictionary<int, int>();

        /// <summary>
        /// 记录预设RoleStrategy grid
        /// </summary>
        private Dictionary<int, int> dicGroupIndexConfigStrategyGrid = new Dictionary<int, int>();

        /// <summary>
        /// 随机库策略信息
        /// </summary>
        private List<StrategyParam> randomStoreStrategyDatas = new List<StrategyParam>();

        /// <summary>
        /// 英雄Pvp随机事件
        /// <para>groupIndex,根策略id,事件</para>
        /// </summary>
        public Dictionary<int, Dictionary<int, List<EventBase>>> dicGroupIndexHeroBaseIdEvents = new Dictionary<int, Dictionary<int, List<EventBase>>>
        {
            { 1, new Dictionary<int,List<EventBase>>() },
            { 2, new Dictionary<int,List<EventBase>>() },
        };

        /// <summary>
        /// 记录关卡模型
        /// </summary>
        private Dictionary<int, BattleStrategyEntity> gateStrategy = new Dictionary<int, BattleStrategyEntity>();

        /// <summary>
        /// Emptied at the end of EnterBattle and again in ResetData.
        /// </summary>
        private HashSet<string> battlePreloadResourcePaths = new HashSet<string>();

        /// <summary>
        /// Emptied during EnterBattle setup, again after LoadBattleIntergate returns, and in
        /// ResetData.
        /// </summary>
        private HashSet<int> loadedModelList = new HashSet<int>();
        /// <summary>
        /// 配置表id缓存
        /// </summary>
        private Dictionary<string, EnterConfigType> dicBaseIdBattlePreloadResourceData = new Dictionary<string, EnterConfigType>();

        /// <summary>
        /// Set to true by CreateRampartStrategy for every defense skill it processes. It is
        /// therefore true once any role has at least one def_skill, and it stays false in hero
        /// skill preview. ResetData sets it back to false.
        /// </summary>
        public bool isExistDefense = false;

        /// <summary>
        /// Millisecond timestamp taken at the end of LoadBattleIntergate, after EnterComplete may
        /// already have run.
        /// </summary>
        public long enterBattleTime;

        /// <summary>
        /// Parallel to aryDebugGeometryRangePreviewTimer below, index for index. OnBattleNodeLoaded
        /// fills both with 10 entries, the timer list with nulls, only in debug builds and only
        /// while they are empty.
        /// </summary>
        private List<PlaceGeometryRangePreview> aryDebugGeometryRangePreview = new List<PlaceGeometryRangePreview>();

        /// <summary>
        /// Holds each debug preview slot's pending close timer, so reusing a slot cancels the
        /// earlier close before scheduling a new one.
        /// </summary>
        private List<TimerAction> aryDebugGeometryRangePreviewTimer = new List<TimerAction>();

        /// <summary>
        /// Arguments of the last shown debug preview. A call repeating all four values is dropped
        /// without using a slot.
        /// </summary>
        private GeometryRangePreviewParam lastDebugGeometryRangePreviewParam = new GeometryRangePreviewParam();

        /// <summary>
        /// 合作家园城墙id
        /// </summary>
        public int cooperateRampartId = 60007;
        /// <summary>
        /// Together with cooperateRampartId, these four base ids mark the rampart that
        /// CreatePrePvpStrategy stores in cooperateRampartEntity rather than in gateStrategy.
        /// </summary>
        public int cooperateRampartId1 = 60008;
        public int cooperateRampartId2 = 60009;
        public int cooperateRampartId3 = 60010;


        /// <summary>
        /// 合作世界城墙Boss战策略实例
        /// </summary>
        public BattleStrategyEntity cooperateRampartEntity;

        /// <summary>
        /// Only forwards the facade. The shared references are resolved later in OnInitialize
        /// through OnLuaReload.
        /// </summary>
        public BattleEnterCtrl(Facade facade) : base(facade)
        {
        }

        /// <summary>
        /// Resolves every shared proxy and controller from the Facade. Each assignment either uses
        /// ?? or an explicit null check, so a reference obtained once is kept across reloads.
        /// </summary>
        public override void OnLuaReload()
        {
            battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
            loginProxy = loginProxy ?? Facade.GetProxy<LoginProxy>();
            battleResultProxy = battleResultProxy ?? Facade.GetProxy<BattleResultProxy>();
            battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();


            battlePreLoadCtrl = battlePreLoadCtrl ?? Facade.GetCtrl<BattlePreLoadCtrl>();
            battleErrorCtrl = battleErrorCtrl ?? Facade.GetCtrl<BattleErrorCtrl>();
            battleOverCtrl = battleOverCtrl ?? Facade.GetCtrl<BattleOverCtrl>();
            battleTickCtrl = battleTickCtrl ?? Facade.GetCtrl<BattleTickCtrl>();
            battleMonsterSpecTypeCtrl = battleMonsterSpecTypeCtrl ?? Facade.GetCtrl<BattleMonsterSpecTypeCtrl>();
            battleMonsterCopSpecTypeCtrl = battleMonsterCopSpecTypeCtrl ?? Facade.GetCtrl<BattleMonsterCopSpecTypeCtrl>();
            battleLiveHeroDataCtrl = battleLiveHeroDataCtrl ?? Facade.GetCtrl<BattleLiveHeroDataCtrl>();
            battleAtkRangeCtrl = battleAtkRangeCtrl ?? Facade.GetCtrl<BattleAtkRangeCtrl>();
            battleGridActionCtrl = battleGridActionCtrl ?? Facade.GetCtrl<BattleGridActionCtrl>();
            battleHeroSpecialAttributeCtrl = battleHeroSpecialAttributeCtrl ?? Facade.GetCtrl<BattleHeroSpecialAttributeCtrl>();
            battleHeroEchoAttributeCtrl = battleHeroEchoAttributeCtrl ?? Facade.GetCtrl<BattleHeroEchoAttributeCtrl>();
            battleAttrChangeCtrl = battleAttrChangeCtrl ?? Facade.GetCtrl<BattleAttrChangeCtrl>();
            battleRogueCtrl = battleRogueCtrl ?? Facade.GetCtrl<BattleRogueCtrl>();
            battleFrameActionCtrl = battleFrameActionCtrl ?? Facade.GetCtrl<BattleFrameActionCtrl>();

            battleConfigProxy = battleConfigProxy ?? Facade.GetProxy<BattleConfigProxy>();
            battleChessProxy = battleChessProxy ?? Facade.GetProxy<BattleChessProxy>();
            battleCtrl = battleCtrl ?? Facade.GetCtrl<BattleCtrl>();
            battleEventCtrl = battleEventCtrl ?? Facade.GetCtrl<BattleEventCtrl>();
            battleSceneProxy = battleSceneProxy ?? Facade.GetProxy<BattleSceneProxy>();
            // Fetched unconditionally, so a reload always picks up the facade's current profiler
            // controller.
            battleProfilerCtrl = Facade.GetCtrl<BattleProfilerCtrl>();
            if (battleGuildChallengeCtrl == null)
            {
                battleGuildChallengeCtrl = Facade.GetCtrl<BattleGuildChallengeCtrl>();
            }
            if (battlePvpRogueCtrl == null)
            {
                battlePvpRogueCtrl = Facade.GetCtrl<BattlePvpRogueCtrl>();
            }
            if (battleTowerCtrl == null)
            {
                battleTowerCtrl = Facade.GetCtrl<BattleTowerCtrl>();
            }
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
            if (battleReportCtrl == null)
            {
                battleReportCtrl = Facade.GetCtrl<BattleReportCtrl>();
            }
            if (battleTemplateCtrl == null)
            {
                battleTemplateCtrl = Facade.GetCtrl<BattleTemplateCtrl>();
            }
            if (battleDataProxy == null)
            {
                battleDataProxy = Facade.GetProxy<BattleDataProxy>();
            }
            if (battleAiCtrl == null)
            {
                battleAiCtrl = Facade.GetCtrl<BattleAiCtrl>();
            }
        }

        protected override void __delete()
        {

        }

        /// <summary>
        /// Runs OnLuaReload at initialisation so the static references exist before EnterBattle or
        /// any other method dereferences them.
        /// </summary>
        public override void OnInitialize()
        {
            OnLuaReload();
        }

        void LoadCache()
        {
            battlePreLoadCtrl.LoadCache();
        }

        void __initCtrl()
        {

        }

        /// <summary>
        /// Clearing the controller runs the same per-battle reset as ResetData.
        /// </summary>
        public override void OnClear()
        {
            ResetData();
        }

        /// <summary>
        /// Clears per-battle state: the random store id and cached scene resource id go back to 0,
        /// and the collected events are flagged and dropped. The preload, platform, store, model
        /// and config-grid collections are emptied, and the pending LastEnterComplete timer is
        /// cancelled. gateStrategy is cleared separately at the start of CreatePrePvpStrategy.
        /// </summary>
        public override void ResetData()
        {
            pvpRandomStoreId = 0;
            sceneResourceId = 0;
            // Each recorded event is flagged with SetRemove(true) before the list is emptied; null
            // entries are skipped.
            foreach (var item in aryEvents)
            {
                if (item != null)
                {
                    item.SetRemove(true);
                }
            }
            aryEvents.Clear();
            battlePreloadResourcePaths.Clear();
            dicGridPreHeroPlatformGroupIndex.Clear();
            randomStoreStrategyDatas.Clear();
            loadedModelList.Clear();
            dicGroupIndexConfigStrategyGrid.Clear();
            // Recreated rather than cleared, so keys 1 and 2 exist again for CreateHeroEvent. Any
            // caller still holding the old dictionary keeps the old contents.
            dicGroupIndexHeroBaseIdEvents = new Dictionary<int, Dictionary<int, List<EventBase>>>
            {
                { 1, new Dictionary<int,List<EventBase>>() },
                { 2, new Dictionary<int,List<EventBase>>() },
            };
            dicBaseIdBattlePreloadResourceData.Clear();
            // Cancels a LastEnterComplete still waiting on its timer, so it does not fire after
            // the reset.
            RemoveLastEnterCompleteTimer();
            isExistDefense = false;
        }


        /// <summary>
        /// Removes the timer only when one is held and then nulls the field, so repeated calls are
        /// harmless.
        /// </summary>
        void RemoveLastEnterCompleteTimer()
        {
            if (lastEnterCompleteTimer != null)
            {
                TimerManager.Instance.RemoveTimer(lastEnterCompleteTimer);
                lastEnterCompleteTimer = null;
            }
        }

        public void StopCheckEnterBattle()
        {
            if (checkEnterBattleTimer != null)
            {
                TimerManager.Instance.RemoveTimer(checkEnterBattleTimer);
                checkEnterBattleTimer = null;
            }
            if (checkTimeoutTimer != null)
            {
                TimerManager.Instance.RemoveTimer(checkTimeoutTimer);
                checkTimeoutTimer = null;
            }
        }

        /// <summary>
        /// Timer callback that reports a fatal battle error with the Timeout reason through
        /// battleErrorCtrl.
        /// </summary>
        private void OnEnterTimeout(object obj)
        {
            battleErrorCtrl.BattleFatalError("进入战斗超时", Game.Bussiness.BattleDefine.ErrorReson.Timeout);
        }

        /// <summary>
        /// Timer callback that asks battlePvpProxy to send SendMsg16503.
        /// </summary>
        private void OnCheckEnterBattle(object obj)
        {
            battlePvpProxy.SendMsg16503();
        }

        /// <summary>
        /// Entry point for a battle start message. It prepares global state and seeds, guards
        /// against a repeat start or a prior error, and initialises the subsystems. It rolls the
        /// random barrier store and then hands over to LoadBattleIntergate. Everything after the
        /// type check runs inside a try, so any exception is logged and not rethrown.
        /// </summary>
        public void EnterBattle(Sc16502 data)
        {
            // Runs before the try, so type 2 enables battleAiCtrl even if the later setup fails.
            if (data.type == 2)
            {
                // 自动跟随
                battleAiCtrl.SetEnabled(true);
            }
            // Both readiness flags are cleared so that only this battle's integration and scene
            // load can later satisfy the check that triggers EnterComplete.
            BattleDefine.isInitIntergate = false;
            BattleDefine.isInitScene = false;
            try
            {
                CSOnlineHotFixUtils.Instance.DoHotFix();
                DT.ReParseServerData();
                Facade.GetProxy<LoginProxy>().ResetBackgroudCheckTime();
                // Web builds get a wait of 10 for the check timer, other platforms 5.
                int waitTime = BaseUtils.IsWeb() ? 10 : 5;
                // The check timer starts before the duplicate-battle and overError guards below,
                // so it is already running when either guard returns early.
                checkEnterBattleTimer = TimerManager.Instance.AddTimer(1, waitTime, OnCheckEnterBattle);
                // Cooperate and EasterEgg battles on iPhone players get a fixed frame rate of 30
                // through WxGameHelper. Every other case goes through FPSManager.OnEnterBattle.
                if ((data.type == (int)BattleDefine.BattleType.cooperate || data.type == (int)BattleDefine.BattleType.EasterEgg) && BaseUtils.IsIPhonePlayer())
                {
                    WxGameHelper.SetFrameRate(30);
                }
                else
                {
                    FPSManager.Instance.OnEnterBattle();
                }
                MonsterEntityTopContainer.Initialize(BattleDefine.entityCamera, 113, true);
                // Resets the Unity time scale to 1 so a speed change left from earlier play does
                // not carry into this battle.
                Time.timeScale = 1;
                // battleProxy.isBattle is set to true in LoadBattleIntergate. If it is still true
                // here, the previous battle never finished, so the player is warned, that battle
                // is ended with OverBattle(false), and no new setup happens.
                if (battleProxy.isBattle)
                {
                    NoticeManager.Instance.FloatTipsByString("重复发起战斗,请尝试重新进入~");
                    battleOverCtrl.OverBattle(false);
                    return;
                }

                // A prior battle that ended with overError blocks entry completely. The player
                // sees a confirm dialog and an error is logged, with no further setup.
                if (battleOverCtrl.overError)
                {
                    NoticeConfirmData tokenData = new NoticeConfirmData();
                    tokenData.type = ConfirmData.Style.Sure;
                    tokenData.content = T.TI18N("存在战斗异常,请重启游戏~");
                    tokenData.cancelLabel = T.TI18N("确 定");
                    NoticeManager.Instance.ConfirmTips(tokenData);
                    PrintUtils.LogError($"加个打印看堆栈，什么情况下会进来这里");
                    return;
                }

                // Starts the stopwatch that EnterComplete stops to log how long entry took.
                CustomUnityUtils.WatchStart();
                BattleDefine.logicFrame = 0;
                battleTickCtrl.runError = false;
                battleProxy.InitPreData(data);
                MemoryCollector.Instance.BeginCollector();
                // The seed is truncated to int and then cast to ulong for SRandom. A negative int
                // is sign-extended into a large ulong, and the same value is used consistently.
                battleSeed = (int)data.battle_seed;
                // The three generators get the same seed, so they start with identical sequences
                // but advance independently as each is drawn from. With a seed of 5, the first
                // draw from random and from heroRandom is the same number.
                BattleDefine.random = new SRandom((ulong)battleSeed);
                BattleDefine.rogueRandom = new SRandom((ulong)battleSeed);
                BattleDefine.heroRandom = new SRandom((ulong)battleSeed);
                PrintUtils.LogColorFormat($"data.battle_seed.{data.battle_seed}, misc_seed.{data.misc_seed}");
                // Derived mode switches. Simulation is on for single mode or pvp, multi-gen units
                // only for the single gold dungeon, and direct-fast plus separate-frame only for
                // cooperate. The pool, last-boss and frame-unload switches are always off at
                // entry.
                BattleDefine.isSimulateBattle = battleProxy.IsSingleMode() || battleProxy.IsPvp();
                BattleDefine.isUseMultiGenUnit = battleProxy.IsSingleGoldDungeon();
                BattleDefine.isDirectFast = battleProxy.IsCooperate();
                BattleDefine.isUseVIntPool = false;
                BattleDefine.isInLastBoss = false;
                BattleDefine.isSeparateFrame = battleProxy.IsCooperate();
                BattleDefine.isUseFrameUnload = false;
                PrintUtils.LogColorFormat($"关卡id:{battleProxy.levelId}");
                battleLiveHeroDataCtrl.Initialize();
                battlePvpProxy.InitPreData(data);
                battleLevelProxy.ReadConfig(battleProxy.editorConfig);
                battleMonsterSpecTypeCtrl.Initialize();
                battleMonsterCopSpecTypeCtrl.Initialize();
                battleAtkRangeCtrl.Initialize();
                battleGridActionCtrl.Initialize();
                MultiPlayerOp.Instance.Initialize();
                loadedModelList.Clear();
                // Exactly one unit queue is created, chosen by isUseMultiGenUnit, which was set
                // just above from IsSingleGoldDungeon.
                if (BattleDefine.isUseMultiGenUnit)
                {
                    MultiGenUnitQueue.Create();
                    MultiGenUnitQueue.Instance.Initialize();
                }
                else
                {
                    GenUnitQueue.Create();
                    GenUnitQueue.Instance.Initialize();
                }
                GenUnitIndexCreator.Create();
                // An exception in any InitData call is logged and entry continues. The InitData
                // calls after the failing one in this block are then not run for this battle.
                try
                {
                    battleProxy.InitData();
                    battleHeroEchoAttributeCtrl.InitData();
                    battleAttrChangeCtrl.InitData();
                    battlePvpProxy.InitData(data);
                    Facade.GetCtrl<BattleUnionIdGenerateCtrl>().InitData();
                    battleChessProxy.InitData();
                    battleRogueCtrl.InitData();
                    battlePvpRogueCtrl.InitData();
                    battleFrameActionCtrl.InitData();
                    battleGuildChallengeCtrl.InitData();
                    Facade.GetCtrl<BattleChristmasChallengeCtrl>().InitData();
                    Facade.GetCtrl<BattleHitResultCtrl>().InitData();
                    battleReportCtrl.InitData();
                }
                catch (System.Exception e)
                {
                    PrintUtils.LogError("EnterBattle时InitData发生错误" + e.Message);
                    Debug.LogException(e);
                }
                // The store pick and the barrier picks below run between reseeding with battleSeed
                // and reseeding with battleProxy.miscSeed.
                BaseUtils.SetRandomseedByParam(battleSeed);
                int[] randStoreIds = battleProxy.config.rand_barrier_id;
                // UnityEngine.Random.Range with int arguments excludes the upper bound, so three
                // store ids give an index from 0 to 2. With no ids the assert fires,
                // pvpRandomStoreId keeps its current value, and that value is used for the
                // data_barriers lookup.
                if (randStoreIds.Length >= 1)
                {
                    //随机库的选择
                    int randomStoreIndex = UnityEngine.Random.Range(0, randStoreIds.Length);
                    pvpRandomStoreId = randStoreIds[randomStoreIndex];
                }
                else
                {
                    //pvp至少要有一个随机库
                    AssertExUtils.IsTrue(false, $"无法获取到pvp随机库id");
                }
                //根据pvp随机库偶随机策略id
                var arr = DT.LevelData.data_barriers[pvpRandomStoreId];

                // Each barrier entry with candidates rolls one strategy id. A hero-platform id
                // records grid to groupIndex for InitDefaultUnlockGrid, the role strategy id
                // records groupIndex to grid for GetRoleStrategyGrid, and any other id is queued
                // as an enemy strategy at scale 1. Example: candidates [A, heroPlatform] rolled at
                // index 1 map the grid and queue nothing.
                foreach (var item in arr)
                {
                    if (item.barriers.Length == 0)
                    {
                        continue;
                    }
                    int index = UnityEngine.Random.Range(0, item.barriers.Length);
                    int strategyId = item.barriers[index];
                    if (strategyId == BattleDefine.CommonStrategyIds.heroPlatform)
                    {
                        // Later entries for the same grid overwrite earlier ones; the role-grid
                        // record below behaves the same per groupIndex.
                        dicGridPreHeroPlatformGroupIndex[item.grid] = item.groupIndex;
                        continue;
                    }
                    if (strategyId == roleStrategyId)
                    {
                        dicGroupIndexConfigStrategyGrid[item.groupIndex] = item.grid;
                        continue;
                    }
                    StrategyParam param = new StrategyParam { baseId = strategyId, grid = item.grid, groupIndex = item.groupIndex, scale = 1, group = BattleDefine.EntityGroup.enemy };
                    randomStoreStrategyDatas.Add(param);
                }
                BaseUtils.SetRandomseedByParam(battleProxy.miscSeed);
                MapEffect.Instance.CreateSlotsIcon();
                // The local frame file is only ensured on non-web builds.
                if (!BaseUtils.IsWeb())
                {
                    BattleFrameOpUtils.MakesureLocalFrameFile();
                }

                if (Facade.GetCtrl<PlayerBaseGuideCtrl>().IsInGuiding())
                {
                    Facade.GetFacade<CommonFacade>().OnBlackViewCompleted();
                }
                // Has its own try so that a failure during integration still lets the preload
                // clearing and the chat notification after it run.
                try
                {
                    LoadBattleIntergate(data);
                }
                catch (System.Exception ex)
                {
                    Debug.LogException(ex);
                    PrintUtils.LogErrorFormat("LoadBattleIntergate时出现异常[message:{0}]", ex.Message);
                }
                battlePreloadResourcePaths.Clear();
                loadedModelList.Clear();
                Facade.GetProxy<ChatProxy>().BattleEnterChatFun();
            }
            catch (System.Exception e)
            {
                PrintUtils.LogErrorFormat("EnterBattle时出现异常[message:{0}]", e.Message);
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Brings the battle into the scene. It sets up the camera and starts the scene load, marks
        /// the battle as running and caches the mode flags. It then orients the second group's
        /// nodes, places strategies, applies echo attributes, builds the battle node and main
        /// panel, and starts the connection tick. Strategies are placed before CreateEchoAction and
        /// InitFinalData.
        /// </summary>
        private void LoadBattleIntergate(Sc16502 data)
        {
            CameraUtils.InitStack(-10f, 150f);
            CameraUtils.ClearCameraMask();
            BattleDefine.isOpenSort = true;
            LoadBattleScene();
            // Set right after the scene load is requested. OnBattleNodeLoaded, which runs later in
            // this method, returns early without it, and EnterBattle's duplicate guard checks it.
            battleProxy.isBattle = true;
            isPvp = battleProxy.IsPvp();
            isSingle = battleProxy.IsSingle();
            isCooperate = battleProxy.IsCooperate();
            isSingleGuildChallenge = battleProxy.IsSingleGuildChallenge();
            isSingleWeekChallenge = battleProxy.IsSingleWeekChallenge();
            isSingleTower = battleProxy.IsSingleTower();
            isSingleChristmasChallenge = battleProxy.IsSingleChristmasChallenge();
            // In pvp the group-2 entity, effect and map-effect nodes are turned 180 degrees about
            // Y and pushed 89.2 along local Z, so the second side faces the first from the far
            // end. Other modes reset rotation, position and scale; the pvp branch leaves scale
            // unchanged.
            if (isPvp)
            {
                float distance = 89.2f;
                CustomUnityUtils.SetLocalEulerAngles(BattleDefine.entityNode2, 0, 180, 0);
                CustomUnityUtils.SetLocalEulerAngles(BattleDefine.effectNode2, 0, 180, 0);
                CustomUnityUtils.SetLocalEulerAngles(BattleDefine.mapEffectNode2, 0, 180, 0);

                CustomUnityUtils.SetLocalPosition(BattleDefine.entityNode2, 0, 0, distance);
                CustomUnityUtils.SetLocalPosition(BattleDefine.effectNode2, 0, 0, distance);
                CustomUnityUtils.SetLocalPosition(BattleDefine.mapEffectNode2, 0, 0, distance);

            }
            else
            {
                CustomUnityUtils.SetLocalEulerAngles(BattleDefine.entityNode2, 0, 0, 0);
                CustomUnityUtils.SetLocalEulerAngles(BattleDefine.effectNode2, 0, 0, 0);
                CustomUnityUtils.SetLocalEulerAngles(BattleDefine.mapEffectNode2, 0, 0, 0);
                CustomUnityUtils.SetLocalScaleSingle(BattleDefine.entityNode2, 1);
                CustomUnityUtils.SetLocalScaleSingle(BattleDefine.effectNode2, 1);
                CustomUnityUtils.SetLocalScaleSingle(BattleDefine.mapEffectNode2, 1);
                CustomUnityUtils.SetLocalPosition(BattleDefine.entityNode2, 0, 0, 0);
                CustomUnityUtils.SetLocalPosition(BattleDefine.effectNode2, 0, 0, 0);
                CustomUnityUtils.SetLocalPosition(BattleDefine.mapEffectNode2, 0, 0, 0);
            }
            Facade.GetCtrl<BattleTowerCtrl>().InitData();
            CreatePrePvpStrategy(data);
            CreateEchoAction();
            battlePvpProxy.InitFinalData(data);

            LoadBattleNode();
            LoadMainPanel();
            // Cooperate battles use the slow connection tick and other modes the normal one. The
            // tick starts in both cases.
            if (isCooperate)
            {
                CSConnection.SetTickSlowly();
            }
            else
            {
                CSConnection.SetTickNormaly();
            }
            CSConnection.StartTick();
            // Integration is marked done. If the scene had already loaded, entry completes now;
            // otherwise OnLoadedSceneAssest calls EnterComplete when the scene assets arrive.
            BattleDefine.isInitIntergate = true;
            if (BattleDefine.isInitScene)
            {
                EnterComplete();
            }
            enterBattleTime = Utils.GetTimeInMillisecond();
        }

        /// <summary>
        /// Creates the logic-time events in a fixed order: king events, rampart defense skills and
        /// their report, hero events, level events, server events, cooperative template events and
        /// common events. Then it computes final life, runs the echo after-enter step and notifies
        /// listeners. King events are not added to aryEvents, so ResetData does not flag them.
        /// </summary>
        public void OnBeginRunLogic()
        {
            ///国王技能创建事件
            Sc16502 data = battleProxy.enterData;
            // role_infos positions 0 and 1 become groupIndex 1 and 2, so the enter data needs at
            // least two role entries.
            for (int i = 1; i <= 2; i++)
            {
                ScStationInfo stationInfo = data.role_infos[i - 1].station;
                if (stationInfo.king_event != null)
                {
                    foreach (int eventId in stationInfo.king_event)
                    {
                        EventBase.Create(eventId, new Dictionary<string, object> { { "groupIndex", i } });
                    }
                }
            }
            CreateRampartStrategy(data, isCooperate);
            battleReportCtrl.ReportInitRampartData();
            CreateHeroEvent(data);
            CreateLevelEvent();
            CreateEvent(data.events);

            battleTemplateCtrl.CreateCoopEvent();
            CreateCommonEvent();
            battlePvpProxy.ComputeFinalLife();
            battleHeroEchoAttributeCtrl.AfterEnterBattle();
            NotifyEvent("OnBeginRunLogic");
        }

        /// <summary>
        /// 描述: 这是为了知道pvp的战斗时机
        /// </summary>
        public bool HasMiscSeed()
        {
            // True for any miscSeed other than 0.
            return battleProxy.miscSeed != 0;
        }

        /// <summary>
        /// Starts the battle music. The sound id defaults to 513 and is replaced by the scene
        /// config's sound_id when the scene resource has a config. The gold dungeon passes an extra
        /// argument of 60, while the cooperative EasterEgg ignores the scene and always plays 557.
        /// </summary>
        private void PlaySound()
        {
            int soundId = 513;
            int sceneResId = battleProxy.config.scene_resource_id;
            if (DT.SceneData.data_battle_scene_config.TryGetValue(sceneResId, out var value))
            {
                soundId = value.sound_id;
            }
            if (battleProxy.IsSingleGoldDungeon())
            {
                CSSoundManager.Instance.PlayBGM(soundId, 60);
            }
            else if (battleProxy.IsEasterEggCooperate())
            {
                CSSoundManager.Instance.PlayBGM(557);
            }
            else
            {
                CSSoundManager.Instance.PlayBGM(soundId);
            }
        }

        /// <summary>
        /// Applies every role's defense skills. Each def_skill is looked up by skill id and level
        /// and recorded in battlePvpProxy. Passive non-max skills create their events and passives
        /// at once. Active skills are stored as rampart skill data. In cooperate, max-type passives
        /// are deferred so that only the strongest group's copy runs at the end.
        /// </summary>
        private void CreateRampartStrategy(Sc16502 data, bool isCooperate)
        {

            // Hero skill preview skips all defense setup, so isExistDefense stays false and no
            // rampart skill data is recorded.
            if (BattleDefine.isHeroSkillPreview)
            {
                return;
            }

            // Cooperative max-skill bookkeeping: the best compared value per skill id, the group
            // and attribute lists that produced it, and skill ids in order of first appearance.
            Dictionary<int, EnterSkillAttrInfo> dicSkillIdSkillAttrInfo = new Dictionary<int, EnterSkillAttrInfo>();
            Dictionary<int, int> dicSkillIdAttr = new Dictionary<int, int>();
            List<int> aryMaxSkill = new List<int>();

            var isSingleTower = battleProxy.IsSingleTower();
            foreach (var item in data.role_infos)
            {
                int groupIndex = item.index;
                //最大技攻事件后触发
                battleLiveHeroDataCtrl.InitCareerStrategyData(item, groupIndex);
                // Stays 0 outside cooperate. In cooperate it is the role strategy entity's total
                // phy_atk, truncated to int.
                int heroMaxAtk = 0;
                //合作模式才有最大技攻比较
                if (isCooperate)
                {
                    //获取玩家英雄最高技攻
                    heroMaxAtk = (int)battleChessProxy.GetRoleStrategyEntity(groupIndex).GetTotalAttr(BattleDefine.Attr.phy_atk);
                }
                foreach (var temp in item.station.def_skill)
                {
                    int skill_id = temp.skill_id;
                    int skill_lev = temp.skill_lev;
                    // A skill id repeated within one group keeps the last level seen.
                    battlePvpProxy.dicGroupIndexDefSkill[groupIndex][skill_id] = skill_lev;
                    // The table indexer throws KeyNotFoundException for a missing skill/level
                    // pair, which stops this method and the rest of OnBeginRunLogic.
                    DefenseEffectInfo info = DT.DefenseData.data_get_defense_effect[Define.ConfigKey(skill_id, skill_lev)];
                    //是否立即执行
                    bool isImmediate = false;
                    //被动触发
                    if (info.is_active == 0)
                    {
                        //处理pvp合作最大技攻数效果
                        if (info.is_max == 1 & isCooperate)
                        {
                            // Compared value for a max skill. With heroMaxAtk 1200 and
                            // compare_factor 2 it is 2400; a factor of -1 replaces it with the
                            // skill level. If group 1 reaches 2400 and group 2 reaches 3000, group
                            // 2's lists are kept.
                            int skillAttr = heroMaxAtk * info.compare_factor;
                            if (info.compare_factor == -1)//取根据技能等级的属性
                            {
                                skillAttr = skill_lev;
                            }
                            //判断本次同技攻技能是否可以触发
                            if (!dicSkillIdAttr.ContainsKey(skill_id))//不存在就赋值
                            {
                                dicSkillIdAttr[skill_id] = skillAttr;
                                dicSkillIdSkillAttrInfo[skill_id] = new EnterSkillAttrInfo { groupIndex = groupIndex, skillAttr = info.skill_attr, enterAttr = info.enter_attr };
                                aryMaxSkill.Add(skill_id);
                            }
                            else //存在就比较获取较大的
                            {
                                // The comparison is strictly greater, so on a tie the group seen
                                // first keeps the skill.
                                if (skillAttr > dicSkillIdAttr[skill_id])
                                {
                                    dicSkillIdAttr[skill_id] = skillAttr;
                                    dicSkillIdSkillAttrInfo[skill_id] = new EnterSkillAttrInfo { groupIndex = groupIndex, skillAttr = info.skill_attr, enterAttr = info.enter_attr };
                                }
                            }
                        }
                        //加载效果
                        else
                        {
                            //大招事件无冷却时间
                            foreach (var infoSkill in info.skill_attr)
                            {
                                // Each skill_attr pair is [op, id]. Operate creates an event
                                // tagged with the defense id, groupIndex and isRampartStrategyRel;
                                // passive creates a passive on the group's role strategy entity.
                                // Any other op is ignored here.
                                if (infoSkill[0] == (int)BattleDefine.ConvertOp.operate)
                                {
                                    EventBase.Create(infoSkill[1], new Dictionary<string, object> { { "defenseId", skill_id }, { "groupIndex", groupIndex }, { "isRampartStrategyRel", true } });
                                }
                                else if (infoSkill[0] == (int)BattleDefine.ConvertOp.passive)
                                {
                                    int passiveAddBaseId = infoSkill[1];
                                    bool isAddPassive = true;
                                    // Only for skill 3002 in single tower mode with inherited
                                    // data. If key 1 equals 1, passives 605701 to 605713 inclusive
                                    // are dropped. The key-2 check, for 605721 to 605723, runs
                                    // whenever the first test fails, so with both keys set to 1,
                                    // passive 605722 is still dropped.
                                    if (isSingleTower && skill_id == 3002)
                                    {
                                        // 是是否含有锁定区块类型的被动
                                        if (battleTowerCtrl.towerInheritData.TryGetValue(skill_id, out var inheritData))
                                        {
                                            // 已锁定: 1投射物锁定 2移动锁定
                                            var dic = inheritData.GetIntLongDictionary();
                                            if (ConfigUtils.GetParamLong(dic, 1, 0) == 1 && passiveAddBaseId >= 605701 && passiveAddBaseId <= 605713)
                                            {
                                                isAddPassive = false;
                                            }
                                            else if (ConfigUtils.GetParamLong(dic, 2, 0) == 1 && passiveAddBaseId >= 605721 && passiveAddBaseId <= 605723)
                                            {
                                                isAddPassive = false;
                                            }
                                        }
                                    }
                                    if (isAddPassive)
                                    {
                                        //触发被动
                                        BattleRoleStrategyEntity roleStrategyEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex);
                                        Passive.Create(passiveAddBaseId, roleStrategyEntity, new Dictionary<string, object> { { "defenseId", skill_id } });
                                    }
                                }
                            }
                            // Non-max passive skills apply their enter_attr right away. Deferred
                            // max skills keep isImmediate false and apply enter_attr only in the
                            // final loop, and only for the winning group.
                            isImmediate = true;
                        }

                    }
                    //主动释放技能数据
                    else
                    {
                        // 施放大招
                        List<int[]> skillAttrs = info.skill_attr;
                        // Active skills with at least one skill_attr entry become RampartSkillInfo
                        // with use_limit_num uses. In single tower mode with inherited data,
                        // cooling time and use count come from keys 1 and 2 instead, with a
                        // fallback of 0 when a key is absent.
                        if (skillAttrs.Count > 0)
                        {
                            int maxNum = DT.DefenseData.data_get_defense_base[skill_id].use_limit_num;
                            int defenseCoolingTime = 0;
                            DynamicValueInfo dynamicValueInfo;

                            // 是否在塔防模式的时候有继承技能值
                            if (battleProxy.IsSingleTower() && battleTowerCtrl.towerInheritData.TryGetValue(skill_id, out dynamicValueInfo))
                            {
                                var dic = dynamicValueInfo.GetIntLongDictionary();
                                defenseCoolingTime = (int)ConfigUtils.GetParamLong(dic, 1, 0);
                                maxNum = (int)ConfigUtils.GetParamLong(dic, 2, 0);
                            }

                            var rampartSkillInfo = new RampartSkillInfo { eventList = skillAttrs, num = maxNum, needCoolingTime = info.cooling_time, changeCoolingTime = 0, coolingTime = defenseCoolingTime, defenseId = skill_id };
                            battlePvpProxy.dicGroupIndexRampartSkillDatas[groupIndex].Add(rampartSkillInfo);
                        }
                        // Set even when skill_attr is empty, so an active skill with no skill
                        // attributes still applies its enter_attr.
                        isImmediate = true;
                    }
                    // Every def skill is recorded in the all-skills list for its group, whichever
                    // branch handled it.
                    battlePvpProxy.dicGroupIndexRampartAllSkillDatas[groupIndex].Add(new RampartAllSkill { defenseId = skill_id, skillLev = skill_lev });
                    if (isImmediate)
                    {
                        //执行技能立即效果
                        foreach (var enterAttr in info.enter_attr)
                        {
                            if (enterAttr[0] == (int)BattleDefine.ConvertOp.operate)
                            {
                                EventBase.Create(enterAttr[1], new Dictionary<string, object> { { "groupIndex", groupIndex }, { "defenseId", skill_id }, { "isRampartStrategyRel", true } });
                            }
                            else if (enterAttr[0] == (int)BattleDefine.ConvertOp.passive)
                            {
                                BattleRoleStrategyEntity roleStrategyEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex);
                                Passive.Create(enterAttr[1], roleStrategyEntity);
                            }
                            else
                            {
                                battleHeroEchoAttributeCtrl.DoGlobalAction(enterAttr[0], enterAttr[1], groupIndex);
                            }
                        }
                    }
                    // Set once per processed skill, so it is true whenever at least one def_skill
                    // was seen.
                    isExistDefense = true;
                }
            }
            //执行最大技攻技能
            foreach (var item in aryMaxSkill)
            {
                EnterSkillAttrInfo skillAttrInfo = dicSkillIdSkillAttrInfo[item];
                int groupIndex = skillAttrInfo.groupIndex;
                foreach (var skillAttr in skillAttrInfo.skillAttr)
                {
                    if (skillAttr[0] == (int)BattleDefine.ConvertOp.operate)
                    {
                        EventBase.Create(skillAttr[1], new Dictionary<string, object> { { "defenseId", item }, { "groupIndex", groupIndex }, { "isRampartStrategyRel", true } });
                    }
                    else if (skillAttr[0] == (int)BattleDefine.ConvertOp.passive)
                    {
                        BattleRoleStrategyEntity roleStrategyEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex);
                        Passive.Create(skillAttr[1], roleStrategyEntity, new Dictionary<string, object> { { "defenseId", item } });
                    }
                }
                foreach (int[] enterAttr in skillAttrInfo.enterAttr)
                {

                    if (enterAttr[0] == (int)BattleDefine.ConvertOp.operate)
                    {
                        EventBase.Create(enterAttr[1], new Dictionary<string, object> { { "groupIndex", groupIndex }, { "defenseId", item }, { "isRampartStrategyRel", true } });
                    }
                    else if (enterAttr[0] == (int)BattleDefine.ConvertOp.passive)
                    {
                        BattleRoleStrategyEntity roleStrategyEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex);
                        Passive.Create(enterAttr[1], roleStrategyEntity);
                    }
                    else
                    {
                        battleHeroEchoAttributeCtrl.DoGlobalAction(enterAttr[0], enterAttr[1], groupIndex);
                    }
                }
            }
        }

        /// <summary>
        /// 释放回响动作技能
        /// </summary>
        private void CreateEchoAction()
        {
            // For groups 1 and 2, each echo attribute is applied through DoGlobalAction. Per-mil
            // hp and shield entries are then recomputed through battleAttrChangeCtrl.GetAttrValue
            // and applied again as station changes. Because the loop is inside the try, an
            // exception in group 1 also skips group 2.
            try
            {
                for (int i = 1; i <= 2; i++)
                {
                    List<ScBaseAttr> dicScBaseAttrs = new List<ScBaseAttr>();
                    foreach (var item in battlePvpProxy.dicGroupIndexEchoAttrList[i])
                    {
                        int name = item.name;
                        int val = item.val;
                        battleHeroEchoAttributeCtrl.DoGlobalAction(name, val, i);
                        //最大生命值，护盾，有限级问题需要额外处理
                        if (name == BattleDefine.Attr.per_mil_hp || name == BattleDefine.Attr.per_mil_sheild)
                        {
                            dicScBaseAttrs.Add(item);
                        }
                    }
                    //二次计算
                    foreach (var item in dicScBaseAttrs)
                    {
                        int name = item.name;
                        int val = battleAttrChangeCtrl.GetAttrValue(name, item.val);
                        if (name == BattleDefine.Attr.per_mil_sheild)
                        {
                            battleHeroEchoAttributeCtrl.ChangeStationPerMilShield(name, val, i);
                        }
                        else if (name == BattleDefine.Attr.per_mil_hp)
                        {
                            battleHeroEchoAttributeCtrl.ChangeStationPerMilHp(name, val, i);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                PrintUtils.LogErrorFormat("CreateEchoAction时遇到异常[{0}]", e.Message);
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// 英雄上阵创建事件
        /// </summary>
        private void CreateHeroEvent(Sc16502 data)
        {
            //通过技能创建事件
            Dictionary<int, HashSet<int>> dicSkillInfo = new Dictionary<int, HashSet<int>>();
            // 每种英雄的基础事件
            List<EventEnterCreateParam> aryBaseEvent = new List<EventEnterCreateParam>();
            // Works in two passes. The first gathers each hero's event ids and the rogue ids its
            // special attributes grant; the second creates the events and records them per group
            // and hero base id. Rogue grants are then applied to the local group and to the
            // opposite group.
            foreach (var item in data.role_infos)
            {
                int groupIndex = item.index;
                foreach (var temp in item.hero_list)
                {
                    int[] heroEvents = null;
                    foreach (var info in temp.spec_attr)
                    {
                        // A setHeroEvent attribute replaces the default hero event list; with
                        // several such attributes the last one wins.
                        if (info.way == (int)BattleHeroSpecialAttributeCtrl.HandlesEnum.setHeroEvent)
                        {
                            heroEvents = info.target;
                        }
                        else if (info.way == (int)BattleHeroSpecialAttributeCtrl.HandlesEnum.initialGetRogue)
                        {
                            // Each granted rogue id can be swapped through gemChangeRogueId when
                            // the group owns one of the listed gems, and the first match in
                            // dictionary order wins. Example: id 7 maps gemA to 70 and gemB to 71;
                            // a group owning only gemB records 71.
                            foreach (var skillId in info.target)
                            {
                                var skill = skillId;
                                if (BattleDefine.gemChangeRogueId.ContainsKey(skillId))
                                {
                                    foreach (var gemForRogue in BattleDefine.gemChangeRogueId[skillId])
                                    {
                                        var gemId = gemForRogue.Key;
                                        var rogueId = gemForRogue.Value;
                                        if (battleDataProxy.ExistGemId(groupIndex, gemId))
                                        {
                                            skill = rogueId;
                                            break;
                                        }
                                    }
                                }
                                if (!dicSkillInfo.ContainsKey(skill))
                                {
                                    dicSkillInfo[skill] = new HashSet<int>();
                                }
                                dicSkillInfo[skill].Add(item.index);
                            }

                        }
                    }
                    // Without setHeroEvent, defaults come from the hero config by battle type:
                    // rogue events for single, cooperative events for cooperate, and pvp events
                    // for pvp and every other type.
                    if (heroEvents == null)
                    {
                        //预设策略编号，处理
                        HeroInfo heroInfo = battleConfigProxy.Get_HeroData_data_get_base(temp.base_id);
                        if (battleProxy.battleType == BattleDefine.BattleType.single)
                        {
                            heroEvents = heroInfo.rogue_hero_events;
                        }
                        else if (battleProxy.battleType == BattleDefine.BattleType.pvp)
                        {
                            heroEvents = heroInfo.pvp_hero_events;
                        }
                        else if (battleProxy.battleType == BattleDefine.BattleType.cooperate)
                        {
                            heroEvents = heroInfo.cop_hero_events;
                        }
                        else
                        {
                            heroEvents = heroInfo.pvp_hero_events;
                        }
                    }
                    // Copied into a new list so the extra events appended below do not change the
                    // config array.
                    List<int> aryHeroEvent = new List<int>(heroEvents);
                    // 处理额外的事件
                    foreach (var info in temp.spec_attr)
                    {
                        if (info.way == (int)BattleHeroSpecialAttributeCtrl.HandlesEnum.addHeroEvent)
                        {
                            foreach (var eventId in info.target)
                            {
                                aryHeroEvent.Add(eventId);
                            }
                        }
                    }
                    foreach (var eventId in aryHeroEvent)
                    {
                        EventEnterCreateParam param = new EventEnterCreateParam { baseId = temp.base_id, eventId = eventId, groupIndex = item.index };
                        aryBaseEvent.Add(param);
                    }
                }
            }
            //创建所有基础ID事件
            foreach (var item in aryBaseEvent)
            {
                // Events are created only after all heroes are gathered. Each is kept in aryEvents
                // and in dicGroupIndexHeroBaseIdEvents, whose indexer only has groupIndex keys 1
                // and 2.
                var eventIns = EventBase.Create(item.eventId, new Dictionary<string, object> { { "groupIndex", item.groupIndex } });
                aryEvents.Add(eventIns);
                if (!dicGroupIndexHeroBaseIdEvents[item.groupIndex].TryGetValue(item.baseId, out var aryHeroBaseIdEvent))
                {
                    dicGroupIndexHeroBaseIdEvents[item.groupIndex][item.baseId] = new List<EventBase> { eventIns };
                }
                else
                {
                    aryHeroBaseIdEvent.Add(eventIns);
                }
            }

            //加载经验替换事件
            if (!BattleDefine.isHeroSkillPreview)
            {
                int groupIndex = battlePvpProxy.groupIndex;
                foreach (var item in battleRogueCtrl.roguePoolData)
                {
                    int hasGetRogue = item.rogueId;
                    if (dicSkillInfo.TryGetValue(hasGetRogue, out var hashSet) && hashSet.Contains(groupIndex))
                    {
                        //检查一下rogue的前置条件是否满足
                        var config = battleRogueCtrl.GetRogueConfig(hasGetRogue);//获取对局内更新过的rogue配置
                        if (!battleRogueCtrl.CheckPreCondition(config))
                        {
                            continue;
                        }
                        battleRogueCtrl.UseRogue(hasGetRogue, item.index, groupIndex, BattleDefine.UseRogueType.heroCultivate);
                        battleAiCtrl.UpdateInitRogueData(groupIndex, hasGetRogue);
                    }
                }
                // The opposite group uses the AI run data's rogue pool with the same hero-grant
                // test, but without the precondition check.
                var oppositeGroupIndex = battleEntityProxy.GetOppositeGroupIndex(groupIndex);
                foreach (var item in battleAiCtrl.runDataList[oppositeGroupIndex].roguePoolData)
                {
                    int hasGetRogue = item.rogueId;
                    if (dicSkillInfo.TryGetValue(hasGetRogue, out var hashSet) && hashSet.Contains(oppositeGroupIndex))
                    {
                        battleRogueCtrl.UseRogue(hasGetRogue, item.index, oppositeGroupIndex, BattleDefine.UseRogueType.heroCultivate);
                        battleAiCtrl.UpdateInitRogueData(oppositeGroupIndex, hasGetRogue);
                    }
                }
            }
        }

        void CreateLevelEvent()
        {
            // Level events from the config all run for groupIndex 1; the single gold dungeon adds
            // its per-level battle events the same way.
            foreach (int eventId in battleProxy.config.event_list)
            {
                var param = new Dictionary<string, object> { { "groupIndex", 1 } };
                EventBase eventIns = EventBase.Create(eventId, param);
                aryEvents.Add(eventIns);
            }
            if (battleProxy.IsSingleGoldDungeon())
            {
                foreach (int eventId in DT.DungeonData.data_coin_dungeon_by_level[battleProxy.levelId].battle_event)
                {
                    var param = new Dictionary<string, object> { { "groupIndex", 1 } };
                    EventBase eventIns = EventBase.Create(eventId, param);
                    aryEvents.Add(eventIns);
                }
            }
        }
        private void CreateCommonEvent()
        {
            // Fifteen events are recorded in aryEvents: this one with null parameters and seven
            // per group for groups 1 and 2.
            EventBase eventIns = null;
            eventIns = EventBase.Create(10175, null);
            aryEvents.Add(eventIns);

            //技能选择点击事件
            for (int i = 1; i <= 2; i++)
            {
                //选中提示
                eventIns = EventBase.Create(120011, new Dictionary<string, object> { { "groupIndex", i } });
                aryEvents.Add(eventIns);

                //始化SkillDetailView
                eventIns = EventBase.Create(120012, new Dictionary<string, object> { { "groupIndex", i } });
                aryEvents.Add(eventIns);
                //初始化Group
                eventIns = EventBase.Create(120013, new Dictionary<string, object> { { "groupIndex", i } });
                aryEvents.Add(eventIns);
                //初始化ClickGroup
                eventIns = EventBase.Create(120014, new Dictionary<string, object> { { "groupIndex", i } });
                aryEvents.Add(eventIns);
                //打开详情面板
                eventIns = EventBase.Create(120015, new Dictionary<string, object> { { "groupIndex", i } });
                aryEvents.Add(eventIns);
                //育成技能学习按钮
                eventIns = EventBase.Create(120016, new Dictionary<string, object> { { "groupIndex", i } });
                aryEvents.Add(eventIns);
                //隐藏掉技能的开关
                eventIns = EventBase.Create(120017, new Dictionary<string, object> { { "groupIndex", i } });
                aryEvents.Add(eventIns);
            }

            //永恒祭坛当前层与城墙英雄追踪
            if (battleProxy.missionConfig != null && battleProxy.missionConfig.mission_id != 500001 && battleProxy.missionConfig.mission_id != 500002)
            {
                //隐藏城墙与英雄箭头
                EventBase.Create(10172, new Dictionary<string, object> { { "groupIndex", 1 } });
                //玩家当前英雄高亮
                EventBase.Create(10176, new Dictionary<string, object> { { "groupIndex", 1 } });
            }
        }
        private void CreateEvent(List<ScEventInfo> events)
        {
            // Server-sent events are skipped when absent and in cooperate battles.
            if (events == null)
            {
                return;
            }
            if (battleProxy.IsCooperate())
            {
                return;
            }
            foreach (var info in events)
            {
                int fixValue = 1;
                // A fix_value of 0 becomes 1; any other value is passed through, so 3 stays 3.
                // Every event runs for groupIndex 1.
                if (info.fix_value != 0)
                {
                    fixValue = info.fix_value;
                }
                var param = new Dictionary<string, object> { { "fixValue", fixValue }, { "groupIndex", 1 } };
                EventBase eventIns = EventBase.Create(info.event_id, param);
                aryEvents.Add(eventIns);
            }
        }

        /// <summary>
        /// Builds the initial strategy list for the mode: role strategies, scene strategies and
        /// cooperative ramparts, followed by the rolled barrier-store strategies. It creates each
        /// one, sorts it into battleChessProxy by strategy type, occupies its grid and records the
        /// gate model. It then sets change lines per role and creates the hero platforms. The body
        /// runs with battleSeed and restores miscSeed at the end.
        /// </summary>
        private void CreatePrePvpStrategy(Sc16502 data)
        {
            List<StrategyParam> strategyDatas = new List<StrategyParam>();
            gateStrategy.Clear();
            BaseUtils.SetRandomseedByParam(battleSeed);
            // With the UI overturned, inv is -1. Only the x scale uses the signed value, so those
            // strategies are mirrored while y and z stay positive.
            float inv = 1;
            if (BattleDefine.isUIOverturn)
            {
                inv = -1;
            }
            //链接pvp策略与格子位置
            int grid = GetRoleStrategyGrid(1);
            int grid2 = GetRoleStrategyGrid(2);
            // An entry becomes true when that role's gem_attr contains BattleDefine.Attr.no_atk,
            // and that value is passed as canAtk. Only groups 1 and 2 are read back.
            var dicGroupIndexCanAtk = new Dictionary<int, bool>
            {
                {1, false },
                {2, false }
            };
            foreach (var item in data.role_infos)
            {
                foreach (var attr in item.gem_attr)
                {
                    if (attr.name == BattleDefine.Attr.no_atk)
                    {
                        dicGroupIndexCanAtk[item.index] = true;
                        break;
                    }
                }
            }
            dicGroupIndexCanAtk.TryGetValue(1, out var canAtk1);
            dicGroupIndexCanAtk.TryGetValue(2, out var canAtk2);
            bool existSceneConfig = DT.SceneData.data_battle_scene_config.TryGetValue(battleProxy.config.scene_resource_id, out var sceneConfig);
            // In pvp both role strategies use scale 1.1, with z offsets 0 and -800, and scene
            // strategies go to grid 29. Single uses one role strategy and puts scene strategies at
            // grid 85.
            if (isPvp)
            {
                StrategyParam param = new StrategyParam { canAtk = canAtk1, baseId = roleStrategyId, grid = grid, groupIndex = 1, scale = 1.1f, group = BattleDefine.EntityGroup.friend, isRole = true, offset = new VInt3() { z = 0 } };
                strategyDatas.Add(param);
                param = new StrategyParam { canAtk = canAtk2, baseId = roleStrategyId, grid = grid2, groupIndex = 2, scale = 1.1f, group = BattleDefine.EntityGroup.friend, isRole = true, offset = new VInt3() { z = -800 } };
                strategyDatas.Add(param);
                if (existSceneConfig)
                {
                    if (sceneConfig.strategy_id.Length != 0)
                    {
                        foreach (var id in sceneConfig.strategy_id)
                        {
                            strategyDatas.Add(new StrategyParam { baseId = id, grid = 29, groupIndex = 1, scale = inv, group = BattleDefine.EntityGroup.friend, isEmpty = true });
                        }
                    }
                }
            }
            else if (isSingle)
            {
                StrategyParam param = new StrategyParam { canAtk = canAtk1, baseId = roleStrategyId, grid = grid, groupIndex = 1, scale = 1.1f, group = BattleDefine.EntityGroup.friend, isRole = true, offset = new VInt3() { z = 0 } };
                strategyDatas.Add(param);
                if (existSceneConfig)
                {
                    if (sceneConfig.strategy_id.Length != 0)
                    {
                        foreach (var id in sceneConfig.strategy_id)
                        {
                            strategyDatas.Add(new StrategyParam { baseId = id, grid = 85, groupIndex = 1, scale = inv, group = BattleDefine.EntityGroup.friend, isEmpty = true });
                        }
                    }
                }
            }
            else if (isSingleGuildChallenge || isSingleWeekChallenge || isSingleTower || isSingleChristmasChallenge)
            {
                if (existSceneConfig && sceneConfig.strategy_id.Length != 0)
                {
                    foreach (var id in sceneConfig.strategy_id)
                    {
                        strategyDatas.Add(new StrategyParam { baseId = id, grid = 85, groupIndex = 1, scale = inv, group = BattleDefine.EntityGroup.friend, isEmpty = true });
                    }
                }
            }
            else if (isCooperate)
            {
                if (existSceneConfig && sceneConfig.strategy_id.Length != 0)
                {
                    foreach (var id in sceneConfig.strategy_id)
                    {
                        strategyDatas.Add(new StrategyParam { baseId = id, grid = 247, groupIndex = 1, scale = inv, group = BattleDefine.EntityGroup.friend, isEmpty = true });
                    }
                }
                StrategyParam param = new StrategyParam { canAtk = canAtk1, baseId = roleStrategyId, grid = grid, groupIndex = 1, scale = 1.1f, group = BattleDefine.EntityGroup.friend, isRole = true, offset = new VInt3() { x = -500, z = -400 } };
                strategyDatas.Add(param);
                param = new StrategyParam { canAtk = canAtk2, baseId = roleStrategyId, grid = grid2, groupIndex = 2, scale = 1.1f, group = BattleDefine.EntityGroup.friend, isRole = true, offset = new VInt3() { x = 500, z = -400 } };
                strategyDatas.Add(param);
                //合作模式县创建3个城墙
                for (int rsGrid = 246; rsGrid <= 248; rsGrid++)
                {
                    param = new StrategyParam { baseId = rampartId, rampartId = rsGrid - 245, grid = rsGrid, groupIndex = 1, scale = inv, group = BattleDefine.EntityGroup.friend };
                    strategyDatas.Add(param);
                }
            }

            // Store strategies are added last, so they are created after the mode's own
            // strategies.
            foreach (var item in randomStoreStrategyDatas)
            {
                strategyDatas.Add(item);
            }
            foreach (var item in strategyDatas)
            {
                int baseId = item.baseId;
                int strategyGrid = item.grid;
                int gi = item.groupIndex;
                BattleBaseEntity strategyEntity = battleCtrl.CreateStrategy<BattleBaseEntity>(baseId, strategyGrid, null, null, gi, item.offset, item.rampartId, item.canAtk);
                // y and z use the absolute scale, so only x can become negative.
                CustomUnityUtils.SetLocalScale(strategyEntity.transform, item.scale, Mathf.Abs(item.scale), Mathf.Abs(item.scale));
                strategyEntity.entityData.group = item.group;
                var config = (StrategyUnitInfo)strategyEntity.GetConfig();
                int entitySubType = config.strategy_type;
                bool isRoleStrategy = entitySubType == (int)BattleDefine.enum_strategy_type.role;
                bool isRampart = entitySubType == (int)BattleDefine.enum_strategy_type.rampart;
                bool isBarrier = entitySubType == (int)BattleDefine.enum_strategy_type.barrier;
                bool isEffectGround = entitySubType == (int)BattleDefine.enum_strategy_type.effect_ground;
                bool isSceneObject = entitySubType == (int)BattleDefine.enum_strategy_type.scene_object;
                //区分位置是玩家策略
                if (isRoleStrategy)
                {
                    // The role check is separate from the type chain below. A role strategy is
                    // registered with its first strategy event as a StrategyPvpEvent and then gets
                    // its role attributes initialised.
                    BattleRoleStrategyEntity roleStrategyEntity = (BattleRoleStrategyEntity)strategyEntity;
                    battleChessProxy.AppendRoleStrategy(gi, roleStrategyEntity, roleStrategyEntity.strategyEvents[0] as StrategyPvpEvent);
                    roleStrategyEntity.InitRoleAttr();
                }
                if (isRampart)
                {
                    //策略t-pose时偏移位置
                    battleChessProxy.AppendRampartStrategy(gi, (BattleStrategyEntity)strategyEntity);
                    strategyEntity.SetTposeOffsetPos(null, null, -0.6f);
                }
                else if (isBarrier)
                {
                    battleChessProxy.AppendBarrierStrategy(gi, (BattleStrategyEntity)strategyEntity);
                }
                else if (isEffectGround)
                {
                    battleChessProxy.AppendEffectGroundStrategy(gi, (BattleStrategyEntity)strategyEntity);
                }
                else if (isSceneObject)
                {
                    battleChessProxy.AppendSceneObjectStrategy(gi, (BattleStrategyEntity)strategyEntity);
                }
                // Scene strategies flagged isEmpty are registered as empty in addition to any type
                // registration above.
                if (item.isEmpty)
                {
                    battleChessProxy.AppendEmptyStrategy(gi, (BattleStrategyEntity)strategyEntity);
                }
                //占领策略格子,主车和城墙，障碍不占领
                if (!item.isEmpty && !isEffectGround)
                {
                    // Every non-empty, non-effect-ground strategy occupies its grid, with isBlock
                    // false and its base id.
                    GridCustomParam gridCustomParam = new GridCustomParam();
                    gridCustomParam.isBlock = false;
                    gridCustomParam.baseId = baseId;
                    battleLevelProxy.AddPlaceEntity(strategyGrid, strategyEntity.entityData.id, BattleDefine.GridAddType.strategy, gridCustomParam, gi);
                }

                //这种才是地格转移恢复的关键
                battleEventCtrl.OnPlaceStrategyUnit(baseId, strategyGrid);


                //关卡模型
                if (existSceneConfig)
                {
                    //城墙策略实例
                    if (entitySubType == (int)BattleDefine.enum_strategy_type.rampart)
                    {
                        // Only ramparts count, and only when the scene config lists strategy ids.
                        // The four cooperate ids go to cooperateRampartEntity; other ramparts with
                        // a model id are stored in gateStrategy under the scene resource id, and a
                        // later one overwrites an earlier one.
                        if (sceneConfig.strategy_id.Length != 0)
                        {
                            //合作世界Boss战给定一个特殊城墙的策略实例，用作Boss的替身
                            if (baseId == cooperateRampartId || baseId == cooperateRampartId1
                                || baseId == cooperateRampartId2 || baseId == cooperateRampartId3)
                            {
                                cooperateRampartEntity = (BattleStrategyEntity)strategyEntity;
                            }
                            else
                            {
                                PrintUtils.LogColorFormat($"strategyId[{baseId}] entityType[{strategyEntity.GetEntityType()}] entitySubType[{strategyEntity.GetEntitySubType()}]");
                                if (DT.StrategyUnitData.data_strategy_unit[baseId].model_id != 0)
                                {
                                    //配置表显示配制模型的城墙boss
                                    gateStrategy[battleProxy.config.scene_resource_id] = (BattleStrategyEntity)strategyEntity;
                                }
                            }
                        }
                    }
                }

            }
            // Change lines are set per role only after every strategy has been placed.
            foreach (var item in data.role_infos)
            {
                int groupIndex = item.index;
                battlePvpProxy.SetChangeLine(groupIndex);
            }
            BaseUtils.SetRandomseedByParam(battleProxy.miscSeed);
            //创建英雄占领基座
            InitHeroPlatformStrategy();
        }

        /// <summary>
        /// Group 1 always gets its default unlock grids; group 2 only in pvp or cooperate.
        /// BaseUtils is reseeded with battleSeed around the work and with miscSeed afterwards.
        /// </summary>
        private void InitHeroPlatformStrategy()
        {
            // 英雄基座的中间,国王基座两边的初始化
            BaseUtils.SetRandomseedByParam(battleSeed);
            InitDefaultUnlockGrid(true, 1);
            if (isPvp || isCooperate)
            {
                //合作小队也在这个区域
                InitDefaultUnlockGrid(true, 2);
            }
            BaseUtils.SetRandomseedByParam(battleProxy.miscSeed);
        }

        /// <summary>
        /// groupIndex自己的基地周围是默认解锁格子
        /// </summary>
        private void InitDefaultUnlockGrid(bool isShowAnim, int groupIndex)
        {
            // Starts from the group's highland grids and skips the group's own role grid. A grid
            // unlocks when the barrier store marked it as a hero platform: in pvp for any group,
            // otherwise only for this group. Example outside pvp: marks {50 to 1, 60 to 2} unlock
            // only grid 50 for group 1.
            List<int> defaultGridIds = battleLevelProxy.GetHighlandGridListByGroupIndex(groupIndex);
            int selfRoleGrid = GetRoleStrategyGrid(groupIndex);
            foreach (var item in defaultGridIds)
            {
                if (item == selfRoleGrid)
                {
                    continue;
                }
                bool isUnLock = false;
                if (!isUnLock && isPvp)
                {
                    isUnLock = dicGridPreHeroPlatformGroupIndex.ContainsKey(item);
                }
                else if (!isUnLock && !isPvp)
                {
                    isUnLock = dicGridPreHeroPlatformGroupIndex.TryGetValue(item, out var groupIndex4) ? groupIndex4 == groupIndex : false;
                }
                // Any rampart already standing on the grid is killed, then a hero platform is
                // created there. The grid's lock flag, platform state and unlock flag are all
                // updated, and the opening animation follows isShowAnim.
                if (isUnLock)
                {
                    //将城墙销毁掉，只是在占据位置之前被占据了，没有就不管了
                    var strategyEntity = battleChessProxy.GetRampartStrategyEntityByGrid(item, groupIndex);
                    if (strategyEntity != null)
                    {
                        strategyEntity.Die();
                    }
                    //创建一个英雄基座
                    var effect = battleCtrl.CreateStrategy<BattleStrategyEntity>(heroPlatformStrategyId, item, null, null, groupIndex);
                    battleChessProxy.AppendHeroPlatformStrategy(groupIndex, effect);
                    battleLevelProxy.GetGridAttr(item, groupIndex).isLock = false;
                    effect.SetOpenCell(item, isShowAnim);
                    battleLevelProxy.SetHeroPlatformState(item, true, groupIndex);
                    battleLevelProxy.SetGridUnlockFlag(groupIndex, item, true);
                }
            }
            // Listeners are notified once per group call, not once per unlocked grid.
            NotifyEvent("OnUnlockGridChange", 0);
        }

        //为了解决进入战斗时候，因为城墙创建太晚导致城墙光效显示问题
        public void ShowRampart()
        {
            // Only the local group's ramparts play their initial animation and are activated. The
            // gate animation plays only if a gate strategy was recorded for the current scene
            // resource.
            foreach (var item in battleChessProxy.GetRampartStrategyEntitys(battlePvpProxy.groupIndex))
            {
                item.ShowInitAnimation();
                item.SetActive(true);
            }

            if (gateStrategy.TryGetValue(battleProxy.config.scene_resource_id, out var strategyEntity))
            {
                strategyEntity.ShowInitGateAnimation();
            }
        }

        private void LoadMainPanel()
        {
            BattleDefine.mainPanel.Show();
            BattleDefine.mainMiniPanel.Hide();
            if (BattleDefine.isWatchBattle)
            {
                NotifyEvent("ChangeLoadingViewActive", true);
            }
            // In single mode or pvp the loading view is also shown when local frame replay is in
            // use and the frame file holds at least one frame.
            if (battleProxy.IsSingleMode() || battleProxy.IsPvp())
            {
                //有本地帧的情况下, 受限于帧数限制，会导致需要的总帧数不能在1.5s内执行完毕,而卡在进入战斗页面
                if (BattleFrameOpUtils.IsUseLocalFrame() && BattleFrameOpUtils.ReadLocalFrameCount() > 0)
                {
                    //无法pass则出现进度条
                    NotifyEvent("ChangeLoadingViewActive", true);
                }
            }
        }

        public void OnMainPanelLoaded()
        {
            BattleDefine.mainPanel.Hide();
        }

        private void OnDownloadViewLoaded()
        {
        }

        private void LoadBattleNode()
        {
            // The battle node is built synchronously, so OnBattleNodeLoaded runs within
            // LoadBattleIntergate.
            OnBattleNodeLoaded();
        }

        private void LoadBattleScene()
        {
            // All assets are unloaded before the scene load. sceneResourceId is looked up from the
            // scene table only while it is 0, so later battles reuse the cached id until ResetData
            // clears it.
            AssetUnloadManager.Instance.DoUnloadAll(true);
            if (sceneResourceId == 0)
            {
                var tableSceneBattleConfig = DT.SceneData.data_battle_scene_config[battleProxy.config.scene_resource_id];
                sceneResourceId = tableSceneBattleConfig.scene_res_id;
            }
            battleSceneProxy.LoadScene(sceneResourceId);
        }

        public void OnLoadedSceneAssest()
        {
            // The loaded scene is activated and flagged, and EnterComplete is called here without
            // checking BattleDefine.isInitIntergate.
            battleSceneProxy.curScene.gameObject.SetSmartActive(true);
            BattleDefine.isInitScene = true;
            EnterComplete();
        }

        private void OnBattleNodeLoaded()
        {
            // Does nothing until LoadBattleIntergate has marked the battle as running.
            if (!battleProxy.isBattle)
            {
                return;
            }
            // The collider is positioned from the untripled rect and sized from the tripled one,
            // both scaled by 0.001. A rect x of 1000 gives a position of 1.0, and a width of 2000
            // gives a size of 6.0.
            Rect rect = battleLevelProxy.GetCollider();
            rect.width = rect.width * 3;
            rect.height = rect.height * 3;
            BattleDefine.colliderPos.x = rect.x * 0.001f;
            BattleDefine.colliderPos.y = BattleDefine.offsetY * 0.001f;
            BattleDefine.colliderPos.z = rect.y * 0.001f;
            BattleDefine.colliderNode.transform.localPosition = BattleDefine.colliderPos;
            BattleDefine.colliderNode.size = new Vector3(rect.width * 0.001f, 0.5f, rect.height * 0.001f);
            // The four shared previews on BattleDefine are created once and reused across battles.
            if (BattleDefine.placeAtkRangePreview == null)
            {
                BattleDefine.placeAtkRangePreview = new PlaceAtkRangePreview();
            }
            if (BattleDefine.heroAtkRangePreview == null)
            {
                BattleDefine.heroAtkRangePreview = new PlaceAtkRangePreview();
            }
            if (BattleDefine.placeGeometryRangePreview == null)
            {
                BattleDefine.placeGeometryRangePreview = new PlaceGeometryRangePreview();
            }
            if (BattleDefine.heroGeometryRangePreview == null)
            {
                BattleDefine.heroGeometryRangePreview = new PlaceGeometryRangePreview();
            }
            if (DebugUtils.IS_DEBUG && aryDebugGeometryRangePreview.Count == 0)
            {
                for (var i = 1; i <= 10; i++)
                {
                    var geometryRangePreview = new PlaceGeometryRangePreview();
                    aryDebugGeometryRangePreview.Add(geometryRangePreview);
                    aryDebugGeometryRangePreviewTimer.Add(null);
                }
            }
            InitPlaceMark();
            MapEffect.Instance.Show();
        }

        private void InitPlaceMark()
        {
            // The no-place mark is sized to one grid cell at 0.001 scale, so a 1000 by 800 cell
            // gives 1.0 by 0.8. The other two marks use fixed sizes.
            GridElement gridInfo = battleLevelProxy.gridInfo;
            int gridWidth = gridInfo.gridWidth;
            int gridHeight = gridInfo.gridHeight;
            CustomUnityUtils.SetLocalScale(BattleDefine.canPlaceMark, 1.6f, 1.4f, 1);
            CustomUnityUtils.SetLocalScale(BattleDefine.noCanPlaceMark, gridWidth * 0.001f, gridHeight * 0.001f, 1);
            CustomUnityUtils.SetLocalScale(BattleDefine.originMark, 1.6f, 1.4f, 1);
        }

        /// <summary>
        /// Activates the battle root and hides the common background outside pvp. It records the
        /// profiler and logs the elapsed time, then runs onPrepareComplete right away rather than
        /// deferring it.
        /// </summary>
        private void EnterComplete()
        {
            BattleDefine.rootNode.SetSmartActive(true);
            // 进入战斗时 隐藏世界场景
            if (!battleProxy.IsPvp())
            {
                CommonBgManager.Instance.HideCommonBg();
            }
            System.Action onPrepareComplete = () =>
            {
                NotifyEvent("EnterComplete");
                WindowManager.Instance.CloseAllWindowInBattle();
                CSSoundManager.Instance.SetSkillIsCan(true);
                // The UI camera's culling mask keeps only the ui layer bit; if that layer were 5,
                // the mask would be 32.
                CameraUtils.GetUICamera().cullingMask = 1 << KvData.Layer.ui;
                Facade.GetCtrl<MainUICtrl>().ShowHighAssetVisiable(false);
                //非单机pvp模式 目前是关闭菜单栏
                Facade.GetCtrl<MainUICtrl>().MainActive(false);
                Facade.GetCtrl<MainUICtrl>().ChangeFPSActive(false);
                Facade.GetCtrl<MainUICtrl>().ShowTopMask(false);
                BattleWaitPanel.Active(false);
                Facade.GetCtrl<MainUICtrl>().SetDoTweenVisible(false);
                // The level config gets one reload attempt. If it is still missing, the player is
                // returned to the main view, and the camera reset and the LastEnterComplete
                // scheduling below do not happen.
                if (battleProxy.config == null)
                {
                    battleProxy.SetLevelConfig();
                }
                if (battleProxy.config == null)
                {
                    NoticeManager.Instance.FloatTipsByString("进入战斗失败，如果多次失败请重启游戏");
                    Facade.GetCtrl<LoginCtrl>().ForceReturnToMainView();
                    return;
                }
                CameraUtils.SetAllOrthographicSize(CameraUtils.GetScreenOrthographicSize());
                CustomUnityUtils.SetLocalPosition(BattleDefine.cameraRootTrans, 0, 0, 0);
                CustomUnityUtils.SetLocalEulerAngles(BattleDefine.cameraRootTrans, 0, 0, 0);
                // The unlockable-grid effect for the local group is shown with an empty grid list.
                MapEffect.Instance.ShowCanUnlockGridEffect(battlePvpProxy.groupIndex, new List<int>());
                EnterAnimComplete();
                WindowManager.Instance.SetWatermarkPosition(0);
                Debug.Log("进入战斗完成");
                // Windows players restart recording on the entity camera.
                if (BaseUtils.IsWindowsPlayer())
                {
                    RecordManager.GetInstance().RemoveRecording();
                    RecordManager.GetInstance().AddCamera(new[] { BattleDefine.entityCamera });
                    RecordManager.GetInstance().StartRecording();
                }
            };
            battleProfilerCtrl.SetProfiler();
            double millSeconds = CustomUnityUtils.WatchStop();
            Debug.Log("进入战斗时长：" + millSeconds);
            onPrepareComplete();
        }

        /// <summary>
        /// 跳动画后直接进入这里设置
        /// </summary>
        private void EnterCameraAnimComplete()
        {
            // Hides the entity tops, then RemoveRecoverAnim resets MonsterEntityTopContainer and
            // shows them again, so hero tops end visible and repositioned.
            SetAdvanceEntityHpActive(false);
            RemoveRecoverAnim();
        }

        /// <summary>
        /// 移除镜头伸缩动画
        /// </summary>
        private void RemoveRecoverAnim()
        {
            MonsterEntityTopContainer.ResetData();
            SetAdvanceEntityHpActive(true);
        }

        /// <summary>
        /// 设置戏份提升的实体血条显示选项
        /// </summary>
        /// <param name="flag"></param>
        private void SetAdvanceEntityHpActive(bool flag)
        {
            // Nothing happens until both the local and opponent group indices are set to non-zero
            // values.
            if (battlePvpProxy.groupIndex == 0 || battlePvpProxy.pkGroupIndex == 0)
            {
                return;
            }
            // The hero lists come from FindHeroEntityPool and are released after use, while the
            // monster lists are created fresh. Monsters without an entityTop are skipped.
            List<BattleHeroEntity> aryFriend = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(battlePvpProxy.groupIndex, aryFriend);
            foreach (var item in aryFriend)
            {
                if (flag)
                {
                    item.ShowEntityTop();
                    item.RefreshEntityTopPos();
                }
                else
                {
                    item.HideEntityTop();
                }
            }
            FindHeroEntityPool.Release(aryFriend);
            List<BattleHeroEntity> aryEnemy = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(battlePvpProxy.pkGroupIndex, aryEnemy);
            foreach (var item in aryEnemy)
            {
                if (flag)
                {
                    item.ShowEntityTop();
                    item.RefreshEntityTopPos();
                }
                else
                {
                    item.HideEntityTop();
                }
            }
            FindHeroEntityPool.Release(aryEnemy);
            List<BattleNpcEntity> monsterInstanceEntities1 = new List<BattleNpcEntity>();
            battleEntityProxy.GetMonsterListByGroupIndex(battlePvpProxy.groupIndex, monsterInstanceEntities1);
            foreach (var item in monsterInstanceEntities1)
            {
                if (item.entityTop != null)
                {
                    item.entityTop.SetBloodState(flag);
                }
            }
            List<BattleNpcEntity> monsterInstanceEntities2 = new List<BattleNpcEntity>();
            battleEntityProxy.GetMonsterListByGroupIndex(battlePvpProxy.pkGroupIndex, monsterInstanceEntities2);
            foreach (var item in monsterInstanceEntities2)
            {
                if (item.entityTop != null)
                {
                    item.entityTop.SetBloodState(flag);
                }
            }
        }

        /// <summary>
        /// Final entry step, run from the timer. It clears its own timer, notifies that operation
        /// can begin and fires battle_begin_operate with the level id and battle type. It then
        /// restores entity tops and sets the camera and mission text visibility for the mode. It
        /// closes the guide black view if needed, starts the music and cleans the spine graphic
        /// pool.
        /// </summary>
        private void LastEnterComplete(object obj)
        {
            CameraUtils.SetFlyTextOffsetY(-38.593758f);
            NotifyEvent("OnBattleEnterComplete");
            RemoveLastEnterCompleteTimer();
            BeginOperate();
            EventMgr.Instance.Fire("battle_begin_operate", battleProxy.levelId, battleProxy.battleType);
            EnterCameraAnimComplete();
            CameraUtils.CheckCameraZ(false);
            bool isPvp = battleProxy.IsPvp();
            // The mission text is hidden for pvp, the gold dungeon and the challenge and tower
            // modes. The local isPvp is read from battleProxy here, while the other flags are the
            // cached fields.
            if (isPvp || battleProxy.IsSingleGoldDungeon() || isSingleGuildChallenge || isSingleWeekChallenge || isSingleTower || isSingleChristmasChallenge)
            {
                Facade.GetCtrl<MainUICtrl>().SetMissionTextNodeVisiable(false);
            }
            if (!isPvp)
            {
                CameraUtils.DefCameraMask();
            }
            if (isPvp)
            {
                BattleDefine.EnterPreloadView.SetAfterShowCallBack(null, 100);
            }
            if (Facade.GetCtrl<PlayerGuideCtrl>().IsInGuiding())
            {
                Facade.GetCtrl<LoginCtrl>().CloseBlackView();
            }
            PlaySound();
            Facade.GetCtrl<MainUICtrl>().CleanSpineGraphicPool();
        }

        private void EnterAnimComplete()
        {
            // LastEnterComplete runs after a 0.06 delay. The handle is kept so ResetData and
            // RemoveLastEnterCompleteTimer can cancel it.
            lastEnterCompleteTimer = TimerManager.Instance.AddTimer(1, 0.06f, LastEnterComplete);
        }

        private void BeginOperate()
        {
            NotifyEvent("PrepareBeginBattle");
        }

        bool CheckMapDownload()
        {
            // True only when a scene exists and its game object is active.
            return battleSceneProxy.curScene != null && battleSceneProxy.curScene.gameObject.activeSelf;
        }

        public void AddBattlePreloadResourcePaths(BattleDefine.EntityResourceConfigType configType, Dictionary<string, object> param)
        {
        }

        /// <summary>
        /// A role grid rolled from the barrier store wins. Otherwise the mode's default applies,
        /// and any other mode returns 0. Example: pvp with no rolled grid gives 133, while
        /// cooperate group 2 gives 263.
        /// </summary>
        public int GetRoleStrategyGrid(int groupIndex)
        {
            if (dicGroupIndexConfigStrategyGrid.TryGetValue(groupIndex, out var grid))
            {
                return grid;
            }
            if (battleProxy.IsPvp())
            {
                return dicGroupIndexPvpStrategyGrid[groupIndex];
            }
            else if (battleProxy.IsSingle())
            {
                if (battleProxy.IsSingleGoldDungeon())
                {
                    return dicGroupIndexSingleGoldDungeonStrategyGrid[groupIndex];
                }
                else
                {
                    return dicGroupIndexSingleStrategyGrid[groupIndex];
                }
            }
            else if (battleProxy.IsCooperate())
            {
                return dicGroupIndexCooperateStrategyGrid[groupIndex];
            }
            return 0;
        }

        public BattleStrategyEntity GetCurSceneStrategy()
        {
            // Uses the dictionary indexer, so it throws KeyNotFoundException when no gate strategy
            // was recorded for the scene; ShowRampart uses TryGetValue instead.
            return gateStrategy[battleProxy.config.scene_resource_id];
        }

        /// <summary>
        /// Debug几何范围的预览
        /// </summary>
        /// <param name="rangeInfo"></param>
        /// <param name="pos"></param>
        /// <param name="dir"></param>
        /// <param name="styleInfo"></param>
        public void ShowDebugGeometryRangePreview(RangeInfo rangeInfo, Vector3 pos, Vector3 dir, object styleInfo)
        {
            // Debug builds only. A call whose four arguments equal the previous call's is ignored;
            // pos and dir use Unity's Vector3 ==, which treats nearly equal vectors as equal. The
            // pool must have been filled by OnBattleNodeLoaded, because an empty list makes the
            // slot indexer throw.
            if (!DebugUtils.IS_DEBUG)
            {
                return;
            }
            if (lastDebugGeometryRangePreviewParam.rangeInfo == rangeInfo && lastDebugGeometryRangePreviewParam.pos == pos
                && lastDebugGeometryRangePreviewParam.dir == dir && lastDebugGeometryRangePreviewParam.styleInfo == styleInfo)
            {
                //同一次前端表现逻辑需要多次调用此函数的过滤一下
                return;
            }
            lastDebugGeometryRangePreviewParam = new GeometryRangePreviewParam { rangeInfo = rangeInfo, pos = pos, dir = dir, styleInfo = styleInfo };
            PlaceGeometryRangePreview geometryRangePreview = aryDebugGeometryRangePreview[debugGeometryRangePreviewIndex];
            geometryRangePreview.Preview(rangeInfo, pos, dir, styleInfo);
            // Reusing a slot first cancels that slot's pending close, so each slot only ever has
            // one close timer waiting.
            TimerAction timer = aryDebugGeometryRangePreviewTimer[debugGeometryRangePreviewIndex];
            if (timer != null)
            {
                TimerManager.Instance.RemoveTimer(timer);
            }
            // Closes the preview after 0.5. The lambda captures the timer variable, which holds
            // the new timer by the time the callback runs.
            timer = TimerManager.Instance.AddTimer(1, 0.5f, (object obj) =>
            {
                geometryRangePreview.PreviewCloseInner();
                if (timer != null)
                {
                    TimerManager.Instance.RemoveTimer(timer);
                }
            });
            aryDebugGeometryRangePreviewTimer[debugGeometryRangePreviewIndex] = timer;
            debugGeometryRangePreviewIndex++;
            if (debugGeometryRangePreviewIndex >= aryDebugGeometryRangePreview.Count)
            {
                debugGeometryRangePreviewIndex = 0;
            }
        }

        /// <summary>
        /// 获取永恒祭坛的随机id，用于上报
        /// </summary>
        public int GetPvpRandomStoreId()
        {
            // Returns the barrier store rolled in EnterBattle, or 0 before any roll and after
            // ResetData.
            return pvpRandomStoreId;
        }
    }
}
