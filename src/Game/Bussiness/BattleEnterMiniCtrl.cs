/*
 * Sets up a simulated PvP battle from an Sc16502 enter message and carries it to the point where
 * the player may act. EnterBattle refuses re-entry, seeds the battle random generator and
 * initializes the cooperating proxies and controllers. It then picks one random barrier store from
 * the level config and sorts each pick into enemy strategies, hero-platform grids or role grids.
 * LoadBattleIntergate creates those strategies, places hero platforms, sizes the collider and
 * marks, and calls EnterComplete, which fires entry events and schedules LastEnterComplete on a
 * timer. The per-battle maps and event list are shared by these steps and cleared by ResetData,
 * while the static collaborator references are shared by all instances.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.BussinessData;
using Game.Logic;
using System;

namespace Game.Bussiness
{
    public class BattleEnterMiniCtrl : Controller {
        /// <summary>
        /// Collaborator references are static, so every instance shares them and ResetData leaves
        /// them alone; OnLuaReload fills them only while they are still null.
        /// </summary>
        protected static BattleLevelProxy battleLevelProxy;
        protected static BattleProxy battleProxy;
        protected static BattlePreLoadCtrl battlePreLoadCtrl;
        protected static BattleErrorCtrl battleErrorCtrl;
        protected static BattleOverCtrl battleOverCtrl;
        protected static BattleTickCtrl battleTickCtrl;
        protected static BattleResultProxy battleResultProxy;
        protected static BattleMonsterSpecTypeCtrl battleMonsterSpecTypeCtrl;
        protected static BattleMonsterCopSpecTypeCtrl battleMonsterCopSpecTypeCtrl;
        protected static BattleHeroSpecialAttributeCtrl battleHeroSpecialAttributeCtrl;
        protected static BattleLiveHeroDataCtrl battleLiveHeroDataCtrl;
        protected static BattleAtkRangeCtrl battleAtkRangeCtrl;
        protected static BattleGridActionCtrl battleGridActionCtrl;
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
        protected static MainUIFacade mainuiFacade;
        protected static LoginCtrl loginCtrl;
        protected static BattleProfilerCtrl battleProfilerCtrl;
        protected static BattleEntityProxy battleEntityProxy;
        protected static BattleHeroSkillPreviewCtrl battleHeroSkillPreviewCtrl;
        const int rampartId = 40001;
        const int roleStrategyId = 50001;
        const int heroPlatformStrategyId = BattleDefine.CommonStrategyIds.heroPlatform;
        TimerAction lastEnterCompleteTimer;
        TimerAction checkEnterBattleTimer;
        TimerAction checkTimeoutTimer;
        /// <summary>
        /// Seed taken from the enter message. It seeds BattleDefine.random and is passed to
        /// BaseUtils.SetRandomseedByParam around each step that draws UnityEngine.Random values for
        /// barriers or strategies.
        /// </summary>
        int battleSeed;
        /// <summary>
        /// Barrier store id chosen from config.rand_barrier_id; ResetData sets it back to 0.
        /// </summary>
        int pvpRandomStoreId;
        /// <summary>
        /// Fallback role-strategy grid for groups 1 and 2. GetRoleStrategyGrid uses it when the
        /// chosen barrier store set no role grid for that group.
        /// </summary>
        Dictionary<int, int> dicGroupIndexSingleStrategyGrid = new Dictionary<int, int>() {
            { 1, 133 },
            { 2, 133 },
        };
        /// <summary>
        /// Maps grid to group index for each barrier pick equal to heroPlatformStrategyId;
        /// InitDefaultUnlockGrid creates a hero platform only on grids listed here.
        /// </summary>
        Dictionary<int, int> dicGridPreHeroPlatformGroupIndex = new Dictionary<int, int>();
        /// <summary>
        /// Maps group index to the grid of the barrier pick equal to roleStrategyId; a later pick
        /// for the same group overwrites an earlier one.
        /// </summary>
        Dictionary<int, int> dicGroupIndexConfigStrategyGrid = new Dictionary<int, int>();
        /// <summary>
        /// Enemy strategies picked from the barrier store. EnterBattle collects them and
        /// CreatePrePvpStrategy instantiates them.
        /// </summary>
        List<StrategyParam> randomStoreStrategyDatas = new List<StrategyParam>();
        Dictionary<int, Dictionary<int, List<EventBase>>> dicGroupIndexHeroBaseIdEvents = new Dictionary<int, Dictionary<int, List<EventBase>>>() {
            { 1, new Dictionary<int, List<EventBase>>() },
            { 2, new Dictionary<int, List<EventBase>>() },
        };
        /// <summary>
        /// Events created by the Create*Event methods; ResetData flags each one for removal before
        /// clearing the list.
        /// </summary>
        List<EventBase> aryEvents = new List<EventBase>();

        public BattleEnterMiniCtrl(Facade facade) : base(facade)
        {
        }

        // 给逻辑点降低 OnInitialize 的耗时
        public override void OnLuaReload()
        {
            // Each assignment keeps an existing reference and looks one up only when it is null,
            // so repeated reloads do no lookups once every field is filled.
            battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
            battleResultProxy = battleResultProxy ?? Facade.GetProxy<BattleResultProxy>();
            battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();
            battlePreLoadCtrl = battlePreLoadCtrl ?? Facade.GetCtrl<BattlePreLoadCtrl>();
            battleErrorCtrl = battleErrorCtrl ?? Facade.GetCtrl<BattleErrorCtrl>();
            battleOverCtrl = battleOverCtrl ?? Facade.GetCtrl<BattleOverCtrl>();
            battleTickCtrl = battleTickCtrl ?? Facade.GetCtrl<BattleTickCtrl>();
            battleHeroEchoAttributeCtrl = battleHeroEchoAttributeCtrl ?? Facade.GetCtrl<BattleHeroEchoAttributeCtrl>();
            battleMonsterSpecTypeCtrl = battleMonsterSpecTypeCtrl ?? Facade.GetCtrl<BattleMonsterSpecTypeCtrl>();
            battleMonsterCopSpecTypeCtrl = battleMonsterCopSpecTypeCtrl ?? Facade.GetCtrl<BattleMonsterCopSpecTypeCtrl>();
            battleLiveHeroDataCtrl = battleLiveHeroDataCtrl ?? Facade.GetCtrl<BattleLiveHeroDataCtrl>();
            battleAtkRangeCtrl = battleAtkRangeCtrl ?? Facade.GetCtrl<BattleAtkRangeCtrl>();
            battleGridActionCtrl = battleGridActionCtrl ?? Facade.GetCtrl<BattleGridActionCtrl>();
            battleHeroSpecialAttributeCtrl = battleHeroSpecialAttributeCtrl ?? Facade.GetCtrl<BattleHeroSpecialAttributeCtrl>();
            battleAttrChangeCtrl = battleAttrChangeCtrl ?? Facade.GetCtrl<BattleAttrChangeCtrl>();
            battleRogueCtrl = battleRogueCtrl ?? Facade.GetCtrl<BattleRogueCtrl>();
            battleFrameActionCtrl = battleFrameActionCtrl ?? Facade.GetCtrl<BattleFrameActionCtrl>();
            battleConfigProxy = battleConfigProxy ?? Facade.GetProxy<BattleConfigProxy>();
            battleChessProxy = battleChessProxy ?? Facade.GetProxy<BattleChessProxy>();
            battleCtrl = battleCtrl ?? Facade.GetCtrl<BattleCtrl>();
            battleEventCtrl = battleEventCtrl ?? Facade.GetCtrl<BattleEventCtrl>();
            battleSceneProxy = battleSceneProxy ?? Facade.GetProxy<BattleSceneProxy>();
            mainuiFacade = mainuiFacade ?? Facade.GetFacade<MainUIFacade>();
            loginCtrl = loginCtrl ?? Facade.GetCtrl<LoginCtrl>();
            battleProfilerCtrl = battleProfilerCtrl ?? Facade.GetCtrl<BattleProfilerCtrl>();
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
            battleHeroSkillPreviewCtrl = battleHeroSkillPreviewCtrl ?? Facade.GetCtrl<BattleHeroSkillPreviewCtrl>();
        }

        public override void OnInitialize() {
            OnLuaReload();
        }

        /// <summary>
        /// Clears only per-battle state; battleSeed and the static references are left as they are.
        /// </summary>
        public override void ResetData() {
            pvpRandomStoreId = 0;
            // Each event receives SetRemove(true) before this controller drops its reference to
            // it.
            foreach (EventBase eve in aryEvents) {
                eve.SetRemove(true);
            }
            aryEvents.Clear();

            dicGridPreHeroPlatformGroupIndex.Clear();
            randomStoreStrategyDatas.Clear();
            dicGroupIndexConfigStrategyGrid.Clear();

            // The map is replaced rather than cleared, and the new one holds an inner map only for
            // group 1.
            dicGroupIndexHeroBaseIdEvents = new Dictionary<int, Dictionary<int, List<EventBase>>>() {
                { 1, new Dictionary<int, List<EventBase>>() },
            };
            // Cancels a pending LastEnterComplete so it cannot run after the reset.
            RemoveLastEnterCompleteTimer();
        }

        /// <summary>
        /// Does nothing when no timer is pending, and it nulls the handle after removal, so a
        /// second call also does nothing.
        /// </summary>
        void RemoveLastEnterCompleteTimer() {
            if (lastEnterCompleteTimer != null) {
                TimerManager.Instance.RemoveTimer(lastEnterCompleteTimer);
                lastEnterCompleteTimer = null;
            }
        }

        /// <summary>
        /// Entry point for one battle. Flags cleared at the top are set again later: isInitScene
        /// and isInitIntergate in LoadBattleIntergate, and isMainuiBattleEnterComplete in
        /// LastEnterComplete.
        /// </summary>
        public void EnterBattle(Sc16502 data) {
            BattleDefine.isMainuiBattleEnterComplete = false;
            
            BattleDefine.isInitIntergate = false;
            BattleDefine.isInitScene = false;
            Facade.GetProxy<LoginProxy>().ResetBackgroudCheckTime();
            MonsterEntityTopContainer.Initialize(BattleDefine.entityCamera, 113);
            Time.timeScale = 1;
            // isBattle is only set by LoadBattleIntergate, so true here means an earlier entry
            // already got that far. The running battle is ended with OverBattle(false), and
            // nothing else in this call runs.
            if (battleProxy.isBattle) {
                //目前c#到这里如果进程没有卡死，那么lua必然有什么问题
                NoticeManager.Instance.FloatTipsByString("重复发起战斗,请尝试重新进入~");
                //使用 battleErrorCtrl  会经过 lua GameToast展示报错弹窗 无法复现 目前先用 FloatTipsByString
                battleOverCtrl.OverBattle(false);
                return;
            }
            // After an earlier fatal end, entry is refused with a confirm dialog and no battle
            // state is touched.
            if (battleOverCtrl.overError) {
                NoticeConfirmData con = new NoticeConfirmData();
                con.type = ConfirmData.Style.Sure;
                con.content = T.TI18N("存在战斗异常,请重启游戏~");
                con.cancelLabel = T.TI18N("确 定");
                NoticeManager.Instance.ConfirmTips(con);
                PrintUtils.LogError("加个打印看堆栈，什么情况下会进来这里");
                return;
            }
            // The stopwatch started here is read by EnterComplete to log how long entry took.
            CustomUnityUtils.WatchStart();
            MemoryCollector.Instance.BeginCollector();
            BattleDefine.logicFrame = 0;
            battleTickCtrl.runError = false;

            battleProxy.InitPreData(data);
            // Both seeds are cast to int, and battleSeed is widened back to ulong for SRandom, so
            // a negative int becomes a large ulong value.
            this.battleSeed = (int)data.battle_seed;
            BattleDefine.random = new SRandom((ulong)battleSeed);

            //这里到逻辑完全执行完成，不能修改global random和unity random的值，需要用attackRandom traceRandom等多个不同随机发生器
            PrintUtils.LogColorFormat("data.battle_seed.{0}, misc_seed.{1}", data.battle_seed, data.misc_seed);
            battleProxy.miscSeed = (int)data.misc_seed;
            BattleDefine.isSimulateBattle = true;
            BattleDefine.isSeparateFrame = false;
            PrintUtils.LogFormat("关卡id:{0}", battleProxy.levelId);
            battleLiveHeroDataCtrl.Initialize();
            battlePvpProxy.InitPreData(data);
            battleLevelProxy.ReadConfig(battleProxy.editorConfig);
            battleMonsterSpecTypeCtrl.Initialize();
            battleMonsterCopSpecTypeCtrl.Initialize();
            battleAtkRangeCtrl.Initialize();
            battleGridActionCtrl.Initialize();
            MultiPlayerOp.Instance.Initialize();
            // BattleDefine.isUseMultiGenUnit decides which one of the two unit queues is created
            // and initialized.
            if (BattleDefine.isUseMultiGenUnit) {
                MultiGenUnitQueue.Create();
                MultiGenUnitQueue.Instance.Initialize();
            } else {
                GenUnitQueue.Create();
                GenUnitQueue.Instance.Initialize();
            }
            GenUnitIndexCreator.Create();
            battleProxy.InitData();
            battleAttrChangeCtrl.InitData();
            battlePvpProxy.InitData(data);
            Facade.GetCtrl<BattleUnionIdGenerateCtrl>().InitData();
            battleRogueCtrl.InitData();
            battleFrameActionCtrl.InitData();

            // Barrier selection below draws from UnityEngine.Random after this reseed with
            // battleSeed; the seed switches to miscSeed only after every pick is done.
            BaseUtils.SetRandomseedByParam(battleSeed);

            // 挑选出要使用的随机库id
            int[] randomStoreIds = battleProxy.config.rand_barrier_id;
            // Range(int, int) excludes its upper bound, so three ids give an index of 0, 1 or 2.
            // With no ids, the assertion reports it and pvpRandomStoreId keeps its current value,
            // which is 0 after ResetData.
            if (randomStoreIds.Length >= 1) {
                int randomIndex = UnityEngine.Random.Range(0, randomStoreIds.Length);
                pvpRandomStoreId = randomStoreIds[randomIndex];
            } else {
                AssertExUtils.IsTrue(false, "无法获取到pvp随机库id");
            }

            // Each barrier entry describes one grid in one group. The loop picks one strategy id
            // from the entry's candidates and files it in one of three places, depending on that
            // id.
            foreach (LevelBarrierInfo info in Game.BussinessData.DT.LevelData.data_barriers[pvpRandomStoreId]) {
                // An entry with no candidates adds nothing and draws no random number, so it does
                // not shift the picks that follow.
                if (info.barriers.Length == 0) {
                    continue;
                }
                int barrierIndex = UnityEngine.Random.Range(0, info.barriers.Length);
                int strategyBaseId = info.barriers[barrierIndex];
                // Hero-platform and role picks create nothing here. They only record grid and
                // group for InitDefaultUnlockGrid and GetRoleStrategyGrid.
                if (strategyBaseId == heroPlatformStrategyId) { //英雄平台的策略
                    dicGridPreHeroPlatformGroupIndex[info.grid] = info.groupIndex;
                } else if (strategyBaseId == roleStrategyId) { // 主角策略
                    dicGroupIndexConfigStrategyGrid[info.groupIndex] = info.grid;
                } else {
                    // Any other pick becomes an enemy strategy at scale 1, with offset, rampart
                    // and attack fields left at StrategyParam's defaults.
                    StrategyParam param = new StrategyParam() {
                        baseId = strategyBaseId,
                        grid = info.grid,
                        groupIndex = info.groupIndex,
                        scale = 1,
                        group = BattleDefine.EntityGroup.enemy,
                    };

                    randomStoreStrategyDatas.Add(param);
                }
            };

            // 这里需要处理下随机数
            BaseUtils.SetRandomseedByParam(battleProxy.miscSeed);
            // Barrier data is complete at this point, so the next step can create entities from
            // it.
            LoadBattleIntergate(data);
        }

        /// <summary>
        /// Runs the remaining entry steps synchronously in a fixed order.
        /// </summary>
        void LoadBattleIntergate(Sc16502 data) {
            //需要重置下摄像机配置不然会有问题
            CameraUtils.InitStack(-10, 150f);
            CameraUtils.ClearCameraMask();
            // isBattle must be true before LoadBattleNode, because OnBattleNodeLoaded returns
            // without doing anything while it is false.
            battleProxy.isBattle = true;
            BattleDefine.isInitScene = true;
            PlaySound();
            CreatePrePvpStrategy(data);
            CreateEchoAction();
            LoadBattleNode();
            LoadMainPanel();
            // Set just before EnterComplete; OnLoadedSceneAssest checks this flag to decide
            // whether to call EnterComplete itself.
            BattleDefine.isInitIntergate = true;
            EnterComplete();
        }

        public void OnBeginRunLogic() {
        }

        /// <summary>
        /// A misc seed of 0 counts as absent.
        /// </summary>
        bool HasMiscSeed() {
            return battleProxy.miscSeed != 0;
        }

        void PlaySound() {
        }

        /// <summary>
        /// Applies each side's echo attributes as global actions for groups 1 and 2, so
        /// dicGroupIndexEchoAttrList must hold an entry for both.
        /// </summary>
        void CreateEchoAction() {
            for (int groupIndex = 1; groupIndex <= 2; groupIndex++) {
                //处理属性回响
                foreach (ScBaseAttr attr in battlePvpProxy.dicGroupIndexEchoAttrList[groupIndex]) {
                    int name = attr.name;
                    int val = attr.val;
                    battleHeroEchoAttributeCtrl.DoGlobalAction(name, val, groupIndex);
                }
            }
        }

        // 生成角色事件(模拟战斗时为外部事件)
        void CreateHeroEvent(Sc16502 data) {
        }

        /// <summary>
        /// Creates one event per id in the level config's event_list, and each gets group 1 through
        /// the groupIndex parameter.
        /// </summary>
        void CreateLevelEvent() {
            foreach (int eventBaseId in battleProxy.config.event_list) {
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("groupIndex", 1);
                EventBase entity = EventBase.Create(eventBaseId, param);
                aryEvents.Add(entity);
            }
        }

        /// <summary>
        /// Adds the same fixed event id with no parameters each time it is called.
        /// </summary>
        void CreateCommonEvent() {
            aryEvents.Add(EventBase.Create(10175, null));
        }

        /// <summary>
        /// Null input creates nothing. A fix_value of 0 is passed as 1 and any other value as it
        /// is: 0 becomes 1, while 5 stays 5.
        /// </summary>
        void CreateEvent(List<ScEventInfo> events) {
            if (events == null) {
                return;
            }
            foreach (ScEventInfo item in events) {
                Dictionary<string, object> param = new Dictionary<string, object>();
                int fixValue = 1;
                if (item.fix_value != 0) {
                    fixValue = item.fix_value;
                }
                param.Add("fixValue", fixValue);

                EventBase entity = EventBase.Create(item.event_id, param);
                aryEvents.Add(entity);
            }
        }

        /// <summary>
        /// Instantiates the enemy strategies collected in EnterBattle and registers each one by
        /// type with the chess proxy and with the level grid, then places hero platforms.
        /// </summary>
        void CreatePrePvpStrategy(Sc16502 data) {
            List<StrategyParam> listAllStrategyParam = new List<StrategyParam>();
            // Creation runs under battleSeed, and the seed goes back to miscSeed before
            // InitHeroPlatformStrategy, which brackets its own work the same way.
            BaseUtils.SetRandomseedByParam(battleSeed);

            foreach (StrategyParam strategyData in this.randomStoreStrategyDatas) {
                listAllStrategyParam.Add(strategyData);
            }
            foreach (StrategyParam allStrategyParam in listAllStrategyParam) {
                int strategyBaseId = allStrategyParam.baseId;
                int grid = allStrategyParam.grid;
                int groupIndex = allStrategyParam.groupIndex;
                BattleStrategyEntity strategyEntity = battleCtrl.CreateStrategy<BattleStrategyEntity>(strategyBaseId, grid, null, null, groupIndex, allStrategyParam.offset, allStrategyParam.rampartId, allStrategyParam.canAtk, 0);
                // X takes the signed scale while Y and Z take its absolute value, so a scale of -1
                // gives (-1, 1, 1) and mirrors only along X.
                strategyEntity.transform.SetLocalScale(allStrategyParam.scale, Mathf.Abs(allStrategyParam.scale), Mathf.Abs(allStrategyParam.scale));
                strategyEntity.entityData.group = allStrategyParam.group;
                // Empty strategies are tracked separately, and further down they are not
                // registered as placed grid entities.
                if (allStrategyParam.isEmpty) {
                    battleChessProxy.AppendEmptyStrategy(groupIndex, strategyEntity);
                }
                // A strategy type of 3, 6, 8 or 9 files the entity in the matching chess-proxy
                // list; other types are only placed on the grid.
                bool isRampart = strategyEntity.GetConfigData().strategy_type == 3;
                bool isBarrier = strategyEntity.GetConfigData().strategy_type == 6;
                bool isEffectGround = strategyEntity.GetConfigData().strategy_type == 8;
                bool isSceneObject = strategyEntity.GetConfigData().strategy_type == 9;

                //暗黑技与防线
                if (isRampart) {
                    // Ramparts start hidden with a -0.6 third offset component; ShowRampart later
                    // plays their intro animation and activates them.
                    battleChessProxy.AppendRampartStrategy(groupIndex, strategyEntity);
                    strategyEntity.SetActive(false);
                    strategyEntity.SetTposeOffsetPos(null, null, -0.6f);
                }

                if (isBarrier) {
                    battleChessProxy.AppendBarrierStrategy(groupIndex, strategyEntity);
                }

                //特效地面
                if (isEffectGround) {
                    battleChessProxy.AppendEffectGroundStrategy(groupIndex, strategyEntity);
                }
                //场景物件
                if (isSceneObject) {
                    battleChessProxy.AppendSceneObjectStrategy(groupIndex, strategyEntity);
                }

                // Effect grounds and empty strategies do not occupy the grid. Every other strategy
                // is added at its grid as a non-blocking strategy entry.
                if (!allStrategyParam.isEmpty && !isEffectGround) {
                    GridCustomParam customParam = new GridCustomParam();
                    customParam.isBlock = false;
                    customParam.baseId = strategyBaseId;
                    battleLevelProxy.AddPlaceEntity(grid, strategyEntity.entityData.id, BattleDefine.GridAddType.strategy, customParam, groupIndex);
                }

                // The event controller is told of each created strategy, whatever its type.
                battleEventCtrl.OnPlaceStrategyUnit(strategyBaseId, grid);
            }
            // Both sides' lines are set only after all strategies exist.
            battlePvpProxy.SetChangeLine(1);
            battlePvpProxy.SetChangeLine(2);
            BaseUtils.SetRandomseedByParam(battleProxy.miscSeed);
            InitHeroPlatformStrategy();
        }

        /// <summary>
        /// Only group 1's highland grids are processed here, under battleSeed, and the seed goes
        /// back to miscSeed afterwards.
        /// </summary>
        void InitHeroPlatformStrategy() {
            BaseUtils.SetRandomseedByParam(battleSeed);
            InitDefaultUnlockGrid(true, 1);
            BaseUtils.SetRandomseedByParam(battleProxy.miscSeed);
        }

        /// <summary>
        /// Handles each highland grid of groupIndex1 that a barrier pick marked as a hero platform
        /// and that is neither side's role grid. On such a grid, any rampart is replaced with a
        /// hidden hero platform and the grid is unlocked. The new entity takes its group from
        /// dicGridPreHeroPlatformGroupIndex, not from groupIndex1.
        /// </summary>
        void InitDefaultUnlockGrid(bool isShowAnim, int groupIndex1) {
            List<int> list = battleLevelProxy.GetHighlandGridListByGroupIndex(groupIndex1);
            int leftGroupIndex = battlePvpProxy.groupIndex;
            int rightGroupIndex = battlePvpProxy.pkGroupIndex;
            int leftRoleGrid = GetRoleStrategyGrid(leftGroupIndex);
            int rightRoleGrid = GetRoleStrategyGrid(rightGroupIndex);
            foreach (int grid in list) {
                // Role grids come from barrier picks or from the per-group fallback, so this
                // method places no hero platform on a grid a role strategy uses.
                if (grid != leftRoleGrid && grid != rightRoleGrid && dicGridPreHeroPlatformGroupIndex.TryGetValue(grid, out int groupIndex)) {
                    BattleStrategyEntity preStrategyEntity = battleChessProxy.GetRampartStrategyEntityByGrid(grid, groupIndex);
                    if (preStrategyEntity != null) {
                        preStrategyEntity.Die();
                    }
                    BattleStrategyEntity strategyEntity = battleCtrl.CreateStrategy<BattleStrategyEntity>(heroPlatformStrategyId, grid, null, null, groupIndex);
                    battleChessProxy.AppendHeroPlatformStrategy(groupIndex, strategyEntity);
                    battleLevelProxy.GetGridAttr(grid, groupIndex).isLock = false;
                    strategyEntity.SetActive(false);
                    strategyEntity.SetOpenCell(grid, false);
                    battleLevelProxy.SetHeroPlatformState(grid, true, groupIndex);
                    battleLevelProxy.SetGridUnlockFlag(groupIndex, grid, true);
                    // Moves the platform +760 on X and -1350 on Z from its grid position: a
                    // lastPos of (1000, y, 2000) ends at (1760, y, 650).
                    int targetX = strategyEntity.lastPos.x + 760; //因为背包太大暂时向外移动了下
                    int targetZ = strategyEntity.lastPos.z - 1350;
                    strategyEntity.InitPos(targetX, strategyEntity.lastPos.y, targetZ);
                }
            }
            // Sent once after the loop, even when no grid was unlocked.
            NotifyEvent("OnUnlockGridChange", 0);
            return;
        }

        /// <summary>
        /// Reveals only the local side's ramparts, which CreatePrePvpStrategy left hidden.
        /// </summary>
        public void ShowRampart() {
            List<BattleStrategyEntity> listRampart = battleChessProxy.GetRampartStrategyEntitys(battlePvpProxy.groupIndex);
            foreach (BattleStrategyEntity strategyEntity in listRampart) {
                strategyEntity.ShowInitAnimation();
                strategyEntity.SetActive(true);
            }
        }

        void LoadMainPanel() {
            BattleDefine.mainMiniPanel.Show();
        }

        public void OnMainPanelLoaded() {
            BattleDefine.mainMiniPanel.Hide();
        }

        void OnDownloadViewLoaded() {
        }

        /// <summary>
        /// Node and scene loading complete synchronously, each by calling its completion handler
        /// directly.
        /// </summary>
        void LoadBattleNode() {
            OnBattleNodeLoaded();
        }

        void LoadBattleScene() {
            OnLoadedSceneAssest();
        }

        /// <summary>
        /// Entry is completed here only once isInitIntergate is already set.
        /// </summary>
        void OnLoadedSceneAssest() {
            BattleDefine.isInitScene = true;
            if (BattleDefine.isInitIntergate) {
                this.EnterComplete();
            }
        }


        /// <summary>
        /// Does nothing unless a battle is active. Otherwise it sizes the collider node to three
        /// times the level collider rect, converting units by 0.001.
        /// </summary>
        void OnBattleNodeLoaded() {
            if (!battleProxy.isBattle) {
                return;
            }

            Rect collider = battleLevelProxy.GetCollider();
            collider.width = collider.width * 3f;
            collider.height = collider.height * 3f;
            // Position uses the unscaled rect origin. A rect at x 2000, y 500 with width 1000 puts
            // the node at (2, offsetY/1000, 0.5) with an X size of 3.
            BattleDefine.colliderPos.x = collider.x * 0.001f;
            BattleDefine.colliderPos.y = BattleDefine.offsetY * 0.001f;
            BattleDefine.colliderPos.z = collider.y * 0.001f;

            BattleDefine.colliderNode.transform.localPosition = BattleDefine.colliderPos;
            BattleDefine.colliderNode.size = new Vector3(collider.width * 0.001f, 0.5f, collider.height * 0.001f);

            InitPlaceMark();
            MapEffect.Instance.Show();
        }

        // 设置可放置标记大小
        void InitPlaceMark() {
            // Only the no-place mark follows the grid cell size, converted by 0.001, so a 1600 by
            // 1400 cell gives 1.6 by 1.4; the other two marks use fixed scales.
            GridElement info = battleLevelProxy.gridInfo;
            int display1Width = info.gridWidth;
            int display1Height = info.gridHeight;
            BattleDefine.canPlaceMark.transform.SetLocalScale(1.6f, 1.4f, 1f);
            BattleDefine.noCanPlaceMark.transform.SetLocalScale(display1Width * 0.001f, display1Height * 0.001f, 1f);
            BattleDefine.originMark.transform.SetLocalScale(1.6f, 1.4f, 1f);
        }


        /// <summary>
        /// Activates the root node, logs the entry time and runs the completion action at once. The
        /// final PvP events are sent only while isBattle is still true.
        /// </summary>
        void EnterComplete() {
            BattleDefine.rootNode.SetSmartActive(true);
            System.Action action = () => {
                NotifyEvent("EnterComplete");

                // A missing level config gets one retry. If it is still missing, entry is
                // abandoned and the player is sent back to the main view.
                if (battleProxy.config == null) {
                    battleProxy.SetLevelConfig();
                }

                if (battleProxy.config == null) {
                    NoticeManager.Instance.FloatTipsByString("进入战斗失败，如果多次失败请重启游戏");
                    Facade.GetCtrl<LoginCtrl>().ForceReturnToMainView();
                    return;
                }

                CameraUtils.SetAllOrthographicSize(CameraUtils.GetScreenOrthographicSize());
                BattleDefine.cameraRootTrans.SetLocalPosition(0, 0, 0);
                BattleDefine.cameraRootTrans.SetLocalEulerAngles(0, 0, 0);
                MapEffect.Instance.ShowCanUnlockGridEffect(battlePvpProxy.groupIndex, new List<int>());
                // EnterAnimComplete only schedules LastEnterComplete, so the final entry steps run
                // later from the timer.
                EnterAnimComplete();
                WindowManager.Instance.SetWatermarkPosition(0, true);
                Debug.Log("进入战斗完成");
            };
            battleProfilerCtrl.SetProfiler();
            double milliSeconds = CustomUnityUtils.WatchStop();
            Debug.Log("进入战斗时长:" + milliSeconds.ToString());
            action();
            PrintUtils.LogColor("注意，正在进入模拟战斗");
            if (!battleProxy.isBattle) {
                return;
            }
            NotifyEvent("PvpBattleClick");
            NotifyEvent("PVPBeginBattle");
            NotifyEvent("PreCreateTransitionMonster");
        }

        void EnterCameraAnimComplete() {
            RemoveRecoverAnim();
        }

        void RemoveRecoverAnim() {
            MonsterEntityTopContainer.ResetData();
        }

        /// <summary>
        /// Shows or hides the top display of heroes and the blood state of monsters on both sides.
        /// It returns early while either side's group index is 0.
        /// </summary>
        void SetAdvanceEntityHpActive(bool flag) {
            if (battlePvpProxy.groupIndex == 0 || battlePvpProxy.pkGroupIndex == 0) {
                return;
            }
            // Each list taken from a pool is released after its loop, and a fresh one is taken for
            // the next query.
            var aryHeroEntity = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(battlePvpProxy.groupIndex, aryHeroEntity);
            foreach (var heroEntity in aryHeroEntity) {
                if (flag) {
                    heroEntity.ShowEntityTop();
                    heroEntity.RefreshEntityTopPos();
                } else {
                    heroEntity.HideEntityTop();
                }
            }
            FindHeroEntityPool.Release(aryHeroEntity);

            aryHeroEntity = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(battlePvpProxy.pkGroupIndex, aryHeroEntity);
            foreach (var heroEntity in aryHeroEntity) {
                if (flag) {
                    heroEntity.ShowEntityTop();
                    heroEntity.RefreshEntityTopPos();
                } else {
                    heroEntity.HideEntityTop();
                }
            }
            FindHeroEntityPool.Release(aryHeroEntity);
            var aryMonsterEntity = FindNpcEntityPool.Get();
            battleEntityProxy.GetMonsterListByGroupIndex(battlePvpProxy.groupIndex, aryMonsterEntity, BattleDefine.EntityGroup.ignore);
            foreach (var monster in aryMonsterEntity) {
                // Monsters without a top display are skipped.
                if (monster.entityTop == null) {
                    continue;
                }
                monster.entityTop.SetBloodState(flag);
            }
            FindNpcEntityPool.Release(aryMonsterEntity);

            aryMonsterEntity = FindNpcEntityPool.Get();
            battleEntityProxy.GetMonsterListByGroupIndex(battlePvpProxy.pkGroupIndex, aryMonsterEntity, BattleDefine.EntityGroup.ignore);
            foreach (var monster in aryMonsterEntity) {
                if (monster.entityTop == null) {
                    continue;
                }
                monster.entityTop.SetBloodState(flag);
            }
            FindNpcEntityPool.Release(aryMonsterEntity);
            
            
        }

        /// <summary>
        /// Timer callback that ends entry. It loads the skill preview config, summons the level
        /// boss, removes its own timer, fires the begin-operate events, restores the camera state,
        /// and sets isMainuiBattleEnterComplete last.
        /// </summary>
        void LastEnterComplete(object obj) {
            Facade.GetCtrl<MainUICtrl>().SetMissionTextNodeVisiable(true);
            battleHeroSkillPreviewCtrl.LoadConfig(true, true);

            // 召唤关卡boss
            battleHeroSkillPreviewCtrl.SummonLevelBoss();

            NotifyEvent("OnBattleEnterComplete");

            // Removing the handle here leaves nothing pending for ResetData to cancel.
            RemoveLastEnterCompleteTimer();

            BeginOperate();

            EventMgr.Instance.Fire("battle_begin_operate", battleProxy.levelId, battleProxy.battleType);

            EnterCameraAnimComplete();
            CameraUtils.CheckCameraZ(false);
            CameraUtils.DefCameraMask();

            BattleDefine.isMainuiBattleEnterComplete = true;
        }

        void EnterAnimComplete() {
            // The handle is kept so that ResetData or LastEnterComplete can remove the timer.
            lastEnterCompleteTimer = TimerManager.Instance.AddTimer(1, 0.06f, LastEnterComplete);
        }



        void BeginOperate() {
        }
        /// <summary>
        /// True only when the current scene exists and its GameObject is active itself; activeSelf
        /// ignores whether its parents are active.
        /// </summary>
        bool CheckMapDownload() {
            if (battleSceneProxy.curScene == null) {
                return false;
            }

            if (!battleSceneProxy.curScene.gameObject.activeSelf) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A role grid set from barrier data wins. Otherwise the fallback table is used, and its
        /// indexer throws KeyNotFoundException for any group other than 1 or 2.
        /// </summary>
        int GetRoleStrategyGrid(int groupIndex) {
            if (dicGroupIndexConfigStrategyGrid.TryGetValue(groupIndex, out int grid)) {
                return grid;
            }
            return dicGroupIndexSingleStrategyGrid[groupIndex];
        }
    }
}
