/*
 * Drives a scripted hero-skill preview battle that runs on fake server data.
 * ShowBattleSkillPreview sets the preview flags, rebuilds the troop from the Lua TroopsProxy and
 * enters a battle built by BuildEnterBattleData. LoadConfig and SummonLevelBoss fill a shared list
 * of timed actions. UpdateLogic advances a clock each tick, runs the actions whose time has come,
 * and appends gate data while the monster count stays under a configured cap. ResetTroop rebuilds
 * the troop and proxies in place, and HideBattleSkillPreview settles the battle with a fake
 * result.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using Game.BussinessData;

namespace Game.Bussiness
{
    /// <summary>
    /// Keeps the preview's timers, troop queue, placed grids and stand-monster ids. Other
    /// controllers reach this state only through the public methods, and ResetData returns it to
    /// its starting values.
    /// </summary>
    public class BattleHeroSkillPreviewCtrl : Controller
    {
        /// <summary>
        /// One scheduled action: UpdateLogic calls handle with param once battleTime reaches time,
        /// then drops the element from the list.
        /// </summary>
        private class WaitHandlerElement
        {
            /// <summary>
            /// Compared against the running total battleTime; an element with time 0 fires on the
            /// first UpdateLogic call after it is queued.
            /// </summary>
            public int time;
            public Action<MainuiAiParamsInfo> handle;
            public MainuiAiParamsInfo param;
        }

        /// <summary>
        /// Shared game context; BuildTroopData and SummonLevelBoss read Lua globals through its
        /// LuaState.
        /// </summary>
        private Game.Logic.GameContext ctx         = Game.Logic.GameContext.GetInstance();
        private bool                   isRunning   = false;
        private int                    gateId      = 1;
        /// <summary>
        /// Fixed seed values copied into every fake Sc16502, so each entry into the preview starts
        /// from the same battle_seed and misc_seed.
        /// </summary>
        private int                    battleSeed  = 1314858339;
        private int                    miscSeed    = 1797223409;
        /// <summary>
        /// Passed as the capacity argument each time UpdateLogic appends a gate through
        /// DynamicAppendGateData.
        /// </summary>
        private int                    maxGateCapacity = 20;
        /// <summary>
        /// Key into data_level for LoadConfig; set from the fake enter data's level_id in
        /// ShowBattleSkillPreview, and ResetData leaves it unchanged.
        /// </summary>
        private int                    levelId     = 0;
        /// <summary>
        /// Milliseconds-style delta total since the last appended gate; reset to 0 when a gate is
        /// appended and paused while the monster cap is reached.
        /// </summary>
        private int                    curGateInterval = 0;
        private int                    curGateTime = 0;
        /// <summary>
        /// Total delta since the last reset; every WaitHandlerElement.time is measured against it.
        /// </summary>
        private int                    battleTime  = 0;
        /// <summary>
        /// 0 means not read yet; UpdateLogic loads this and perGateInterval from data_const on
        /// first use and keeps them across ResetData.
        /// </summary>
        private int                    maxMonsterCount = 0;
        private int                    perGateInterval = 0;

        /// <summary>
        /// Pending timed actions, appended by LoadConfig and SummonLevelBoss and drained by
        /// UpdateLogic.
        /// </summary>
        private List<WaitHandlerElement> waitHandlerDataList = new List<WaitHandlerElement>();
        /// <summary>
        /// Hero ids in troop order; PlaceHero dequeues from the front for random placements, while
        /// CreateHeroList only reads it.
        /// </summary>
        private Queue<int>              aryTroopHeroId        = new Queue<int>();
        /// <summary>
        /// Grids that PlaceHero filled, so ResetTroop can clear their placement data; the set keeps
        /// one entry per grid.
        /// </summary>
        private HashSet<int>            dicHeroGrid           = new HashSet<int>();
        /// <summary>
        /// Entity ids registered through SaveMonster; index 0 is what GetStandMonsterID returns.
        /// </summary>
        private List<int>               aryStandMonster       = new List<int>();
        /// <summary>
        /// Maps an action name from config rows to its handler; LoadConfig looks rows up here and
        /// SummonLevelBoss takes the stand-monster handler from it.
        /// </summary>
        private Dictionary<string, Action<MainuiAiParamsInfo>> actionHandles = new Dictionary<string, Action<MainuiAiParamsInfo>>();

        /// <summary>
        /// Lazily built cache for GetGridOffset; null until the first call.
        /// </summary>
        private Dictionary<int, TinyPos> dicGridOffset;

        private BattleEntityProxy   battleEntityProxy;
        private BattleProxy         battleProxy;
        private BattlePvpProxy      battlePvpProxy;
        private BattlePvpCtrl       battlePvpCtrl;
        private BattleLevelProxy    battleLevelProxy;

        public BattleHeroSkillPreviewCtrl(Facade facade) : base(facade)
        {
            // Registers the two supported action names; any other name met in LoadConfig stops the
            // load.
            actionHandles["放置怪物"] = StandMonster;
            actionHandles["上阵英雄"] = PlaceHero;
        }

        /// <summary>
        /// Caches the proxies and the PvP controller from the facade; every method that uses these
        /// fields needs this to have run first.
        /// </summary>
        public override void OnLuaReload()
        {
            battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
            battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();
            battleProxy = Facade.GetProxy<BattleProxy>();
            battlePvpCtrl = Facade.GetCtrl<BattlePvpCtrl>();
        }

        public override void OnInitialize()
        {
            // Initialization only fills the cached proxy and controller references, the same work
            // done on a Lua reload.
            OnLuaReload();
        }

        public override void OnClear()
        {
            ResetData();
        }

        /// <summary>
        /// Stops the clock and clears the timers, queues and placed grids, then resets the
        /// frame-action controller. levelId, the cached constants and the grid offset cache are
        /// kept.
        /// </summary>
        public override void ResetData()
        {
            Stop();
            gateId      = 1;
            curGateInterval = 0;
            curGateTime = 0;
            battleTime  = 0;
            waitHandlerDataList.Clear();
            aryTroopHeroId.Clear();
            dicHeroGrid.Clear();
            aryStandMonster.Clear();
            Facade.GetCtrl<BattleFrameActionCtrl>().ResetData();
        }

        /// <summary>
        /// Fills aryTroopHeroId from Lua by calling Facade.GetProxy with the TroopsProxy table,
        /// then calling TroopsProxy.GetTroopsList with that proxy as its self argument.
        /// </summary>
        private void BuildTroopData()
        {
            var luaFuncGetProxy = ((LuaTable)ctx.LuaState["Facade"]).GetLuaFunction("GetProxy");
            var luaTableTroopsProxy = (LuaTable)ctx.LuaState["TroopsProxy"];
            var luaUproxy = luaFuncGetProxy.Invoke<LuaTable, LuaTable>(luaTableTroopsProxy);
            var getTroopListFunActive = luaTableTroopsProxy.GetLuaFunction("GetTroopsList");
            var luaTableList = getTroopListFunActive.Invoke<LuaTable, LuaTable>(luaUproxy);
            var troopsArray = new LuaArrayTable(luaTableList);

            aryTroopHeroId.Clear();
            // The Lua list is 1-based, so the loop runs from 1 to Length inclusive; the heroes
            // keep their list order in the queue.
            for (int i = 1; i <= troopsArray.Length; i ++)
            {
                int heroId = Convert.ToInt32(troopsArray[i]);
                aryTroopHeroId.Enqueue(heroId);
            }
        }

        /// <summary>
        /// Starts the clock, then turns the level's AI rows into timed elements appended to
        /// waitHandlerDataList. Troop rows come before level rows, and any elements already in the
        /// list are kept.
        /// </summary>
        public void LoadConfig(bool loadTroop, bool loadLevel)
        {
            // Running is switched on before anything is read, so it stays on even if the load
            // stops part way.
            Start();
            Game.BussinessData.DT.MainuiData.data_level.TryGetValue(levelId, out var dataLevel);
            PrintUtils.LogTable("关卡内容", dataLevel);

            var aryWaitHandleData = new List<MainuiAiInfo>();
            var troopAiList = dataLevel.troop_ai;
            var levelAiList = dataLevel.level_ai;
            if (loadTroop && troopAiList != null)
            {
                foreach (var data in troopAiList)
                {
                    aryWaitHandleData.Add(data);
                }
            }

            if (loadLevel && levelAiList != null)
            {
                foreach (var data in levelAiList)
                {
                    aryWaitHandleData.Add(data);
                }
            }

            foreach (var rowData in aryWaitHandleData)
            {
                // A row whose action name has no handler logs and returns. Rows already turned
                // into elements stay in the list, and later rows are skipped.
                if (!actionHandles.TryGetValue(rowData.操作, out Action<MainuiAiParamsInfo> fun))
                {
                    PrintUtils.LogFormat("未实现的挂机效果展示[levelId.{0}][效果.{1}]", levelId, rowData.操作);
                    return;
                }

                // One element per entry in the row's time list, all sharing the same handler and
                // parameter; a row with times {1000, 3000} yields two elements.
                foreach (var time in rowData.时间)
                {
                    waitHandlerDataList.Add(new WaitHandlerElement()
                    {
                        time    = time,
                        handle  = fun,
                        param   = rowData.参数,
                    });
                }
            }
            PrintUtils.LogTable("waitHandlerDataList", waitHandlerDataList);
        }

        public void Stop()
        {
            isRunning = false;
        }

        public void Start()
        {
            isRunning = true;
        }

        public bool IsRunning()
        {
            return isRunning;
        }

        /// <summary>
        /// Advances the clock by delta and runs every due action. It then advances gate generation
        /// unless the monster count, less the transition monsters, has reached the cap. Nothing
        /// happens while stopped.
        /// </summary>
        public void UpdateLogic(int delta)
        {
            if (!isRunning)
                return;
            battleTime = battleTime + delta;

            var aryIndex = new List<int>();
            var needHandlerList = new List<WaitHandlerElement>();
            // Collects due elements and their indexes in one pass, so the list is not changed
            // while it is scanned.
            for (int i = 0; i < waitHandlerDataList.Count; i++)
            {
                var rowData = waitHandlerDataList[i];
                if (battleTime >= rowData.time)
                {
                    needHandlerList.Add(rowData);
                    aryIndex.Add(i);
                }
            }

            if (aryIndex.Count > 0)
            {
                // RemoveAt shifts every later element down by one, so the indexes have to be
                // removed from the highest down for each to still point at its own element.
                aryIndex.Sort((a, b) =>
                {
                    return Game.Logic.AlgoUtils.SortBigThan(a, b);
                });
                foreach (var index in aryIndex)
                {
                    waitHandlerDataList.RemoveAt(index);
                }
            }

            if (needHandlerList.Count > 0)
            {
                // Handlers run after removal, so an element fires once even if a handler queues
                // further elements.
                foreach (var rowData in needHandlerList)
                {
                    rowData.handle(rowData.param);
                }
            }

            if (maxMonsterCount == 0)
            {
                maxMonsterCount = Game.BussinessData.DT.MainuiData.data_const[4].GetArrayInt()[0];
            }
            if (perGateInterval == 0)
            {
                perGateInterval = Game.BussinessData.DT.MainuiData.data_const[1].GetArrayInt()[0];
            }
            // The cap check returns before the gate timer moves, so gate time does not accumulate
            // while the field is full. With a cap of 10 and 2 transition monsters, the timer
            // pauses once the group holds 12 monsters.
            if (battleEntityProxy.GetMonsterCountByGroupIndex(battlePvpProxy.groupIndex) - Game.BussinessData.DT.MainuiData.data_transition_monster.Count >= maxMonsterCount)
            {
                return;
            }

            curGateInterval = curGateInterval + delta;
            
            // A gate is appended with the interval actually accumulated, which can exceed
            // perGateInterval by up to one delta; the timer then restarts from 0 and any overshoot
            // is dropped.
            if (curGateInterval >= perGateInterval)
            {
                gateId = gateId + 1;
                battleLevelProxy.DynamicAppendGateData(gateId, curGateInterval, maxGateCapacity);
                curGateInterval = 0;
            }
        }

        /// <summary>
        /// Returns the configured offset for a grid. The table is built on the first call from the
        /// ICEWORLD or normal constant row, and the screen width at that moment is baked in. A
        /// missing grid fails the assert, and the default TinyPos is returned.
        /// </summary>
        public TinyPos GetGridOffset(int gridnow)
        {
            if (dicGridOffset == null)
            {
                dicGridOffset = new Dictionary<int, TinyPos>();
                if (Define.IS_ICEWORLD)
                {
                    var ary = Game.BussinessData.DT.MainuiData.data_const[10].GetArrayArrayArrayInt()[0];
                    foreach (var item in ary)
                    {
                        int index = item[0];
                        int x = item[1];
                        int z = item[2];
                        // On narrow screens every z is moved down by 200; an entry {5, 100, 300}
                        // becomes grid 5 at x 100, z 100.
                        if (!BaseUtils.IsWideScreen())
                        {
                            z = z - 200;
                        }
                        dicGridOffset[index] = new TinyPos(){x = x, z = z};
                    }
                }
                else
                {
                    var ary = Game.BussinessData.DT.MainuiData.data_const[2].GetArrayArrayArrayInt()[0];
                    foreach (var item in ary)
                    {
                        int index = item[0];
                        int x = item[1];
                        int z = item[2];
                        if (!BaseUtils.IsWideScreen())
                        {
                            z = z - 200;
                        }
                        dicGridOffset[index] = new TinyPos(){x = x, z = z};
                    }
                }
            }
            AssertExUtils.IsTrue(dicGridOffset.TryGetValue(gridnow, out TinyPos pos), "无法通过[grid.{0}]找到偏移数据", gridnow);
            return pos;
        }

        /// <summary>
        /// Maps entry slots 1 to 7 onto consecutive grids, 50 to 56 on wide screens and 58 to 64
        /// otherwise; each call builds a new dictionary.
        /// </summary>
        public Dictionary<int, int> GetEnterGrid()
        {
            if (BaseUtils.IsWideScreen())
            {
                return new Dictionary<int, int>()
                {
                    {1, 50},
                    {2, 51},
                    {3, 52},
                    {4, 53},
                    {5, 54},
                    {6, 55},
                    {7, 56},
                };
            }
            else
            {
                return new Dictionary<int, int>()
                {
                    {1, 58},
                    {2, 59},
                    {3, 60},
                    {4, 61},
                    {5, 62},
                    {6, 63},
                    {7, 64},
                };
            }
        }

        /// <summary>
        /// Only deactivates the stand monsters; their ids stay registered, so GetStandMonsterID,
        /// HasBossOrEliteCreated and IsMatchStandMonster still see them.
        /// </summary>
        public void HideStandMonster()
        {
            foreach (var entityId in aryStandMonster)
            {
                var entity = battleEntityProxy.GetEntity(entityId);
                if (entity != null)
                {
                    entity.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Deactivates and removes every stand monster still present, then forgets all ids,
        /// including ones whose entity was already gone.
        /// </summary>
        public void RemoveLevelBoss()
        {
            foreach (var entityId in aryStandMonster)
            {
                var entity = battleEntityProxy.GetEntity(entityId);
                if (entity != null)
                {
                    entity.SetActive(false);
                    battleEntityProxy.RemoveEntity(entity, true, false);
                }
            }
            aryStandMonster.Clear();
        }

        /// <summary>
        /// Returns the first registered stand monster, or 0 when none has been saved.
        /// </summary>
        public int GetStandMonsterID()
        {
            if (aryStandMonster.Count > 0)
            {
                return aryStandMonster[0];
            }
            return 0;
        }

        /// <summary>
        /// Queues the stand monsters for the current chapter at time 0. A boss (category 4) or an
        /// elite (category 3) gets a single slot; with neither, up to three monsters get a row of
        /// three slots. The slots depend on ICEWORLD and screen width.
        /// </summary>
        public void SummonLevelBoss()
        {
            var waitHandleData = new List<WaitHandleParam>();
            int chapterId = Facade.GetCtrl<MainUICtrl>().GetCurrentChapterId();

            int currentLevel = 1;
            var ary = GetLevelMonster(chapterId, currentLevel);

            int bossId = 0;
            int eliteId = 0;
            // Keeps the first boss and the first elite in list order. Once a boss is found, later
            // bosses fall through to the elite test and do not match it.
            foreach (var monsterId in ary)
            {
                Game.BussinessData.DT.UnitData.data_unit_data.TryGetValue(monsterId, out var unitData);
                bool isBoss = unitData.unit_category_type == 4;
                bool isElite = unitData.unit_category_type == 3;
                if (bossId == 0 & isBoss)
                {
                    bossId = monsterId;
                }
                else if (eliteId == 0 & isElite)
                {
                    eliteId = monsterId;
                }
            }
            var dataAry = new List<MainUIStandUnitParam>();
            if (bossId > 0 || eliteId > 0)//精英怪 or boss
            {
                if (Define.IS_ICEWORLD)
                {
                    // ICEWORLD display offsets and scale come from the Lua transform table keyed
                    // by the unit's model_id. Without an entry they stay 0, 0 and 1000.
                    int tmpId = (bossId > 0) ? bossId : eliteId;
                    var bossData = Game.BussinessData.DT.UnitData.data_unit_data[tmpId];
                    var monsterConfig = (LuaTable)((LuaTable)((LuaTable)ctx.LuaState["MainuinewcanvasviewMainuiTransformData"])["get_data_base"])[bossData.model_id];

                    int tmpOffsetX = 0;
                    int tmpOffsetZ = 0;
                    int tmpSale = 1000;
                    if (monsterConfig != null)
                    {
                        tmpOffsetX = Convert.ToInt32(monsterConfig["x"]);
                        tmpOffsetZ = Convert.ToInt32(monsterConfig["y"]);
                        tmpSale = Convert.ToInt32(monsterConfig["scale"]);
                    }
                    if (BaseUtils.IsWideScreen())
                    {
                        dataAry.Add(new MainUIStandUnitParam(){grid = 45, offsetX = 0, offsetZ = -600, showOffsetX = tmpOffsetX, showOffsetZ = tmpOffsetZ, scale = tmpSale, showName = true});
                    }
                    else
                    {
                        dataAry.Add(new MainUIStandUnitParam(){grid = 53, offsetX = 0, offsetZ = -600, showOffsetX = tmpOffsetX, showOffsetZ = tmpOffsetZ, scale = tmpSale, showName = true});
                    }
                }
                else
                {
                    if (BaseUtils.IsWideScreen())
                    {
                        dataAry.Add(new MainUIStandUnitParam(){grid = 37, offsetX = 0, offsetZ = 0, showName = true});
                    }
                    else
                    {
                        dataAry.Add(new MainUIStandUnitParam(){grid = 53, offsetX = 0, offsetZ = 300, showName = true});
                    }
                }
            }
            else//么有boss和精英怪
            {
                if (Define.IS_ICEWORLD)
                {
                    if (BaseUtils.IsWideScreen())
                    {
                        dataAry.Add(new MainUIStandUnitParam(){grid = 44, offsetX = 500, offsetZ = -600, showOffsetX = 0, showOffsetZ = -200, scale = 1400, showName = false});
                        dataAry.Add(new MainUIStandUnitParam(){grid = 45, offsetX = 0, offsetZ = 0, showOffsetX = 0, showOffsetZ = -200, scale = 1400, showName = true});
                        dataAry.Add(new MainUIStandUnitParam(){grid = 46, offsetX = -500, offsetZ = -600, showOffsetX = 0, showOffsetZ = -200, scale = 1400, showName = false});
                    }
                    else
                    {
                        dataAry.Add(new MainUIStandUnitParam(){grid = 52, offsetX = 500, offsetZ = -600, showOffsetX = 0, showOffsetZ = -200, scale = 1400, showName = false});
                        dataAry.Add(new MainUIStandUnitParam(){grid = 53, offsetX = 0, offsetZ = 0, showOffsetX = 0, showOffsetZ = -200, scale = 1400, showName = true});
                        dataAry.Add(new MainUIStandUnitParam(){grid = 54, offsetX = -500, offsetZ = -600, showOffsetX = 0, showOffsetZ = -200, scale = 1400, showName = false});
                    }
                }
                else
                {
                    if (BaseUtils.IsWideScreen())
                    {
                        dataAry.Add(new MainUIStandUnitParam(){grid = 44, offsetX = 500, offsetZ = 1700, showName = false});
                        dataAry.Add(new MainUIStandUnitParam(){grid = 37, offsetX = 0, offsetZ = 700, showName = true});
                        dataAry.Add(new MainUIStandUnitParam(){grid = 46, offsetX = -500, offsetZ = 1700, showName = false});
                    }
                    else
                    {
                        dataAry.Add(new MainUIStandUnitParam(){grid = 52, offsetX = 500, offsetZ = 100, showName = false});
                        dataAry.Add(new MainUIStandUnitParam(){grid = 53, offsetX = 0, offsetZ = 700, showName = true});
                        dataAry.Add(new MainUIStandUnitParam(){grid = 54, offsetX = -500, offsetZ = 100, showName = false});
                    }
                }
            }

            // A boss takes priority over an elite, and either one uses only the first slot.
            if (bossId > 0)
            {
                var dataUpdate = dataAry[0];
                waitHandleData.Add(new WaitHandleParam(){怪物ID = bossId, 格子 = dataUpdate.grid.ToString(), 朝向格子 = dataUpdate.grid + 15, offsetX = dataUpdate.offsetX, offsetZ = dataUpdate.offsetZ
                , showOffsetX = dataUpdate.showOffsetX, showOffsetZ = dataUpdate.showOffsetZ, scale = dataUpdate.scale, showName = dataUpdate.showName});
            }
            else if (eliteId > 0)
            {
                var dataUpdate = dataAry[0];
                waitHandleData.Add(new WaitHandleParam(){怪物ID = eliteId, 格子 = dataUpdate.grid.ToString(), 朝向格子 = dataUpdate.grid + 15, offsetX = dataUpdate.offsetX, offsetZ = dataUpdate.offsetZ
                , showOffsetX = dataUpdate.showOffsetX, showOffsetZ = dataUpdate.showOffsetZ, scale = dataUpdate.scale, showName = dataUpdate.showName});
            }
            else
            {
                // Monsters pair with slots by index and any beyond the slot count are skipped. On
                // a narrow non-ICEWORLD screen, three monsters stand on grids 52, 53 and 54 facing
                // 67, 68 and 69.
                for (int i = 0; i < ary.Length; i ++)
                {
                    int monsterId = ary[i];
                    if (dataAry.Count > i)
                    {
                        var dataUpdate = dataAry[i];
                        waitHandleData.Add(new WaitHandleParam(){怪物ID = monsterId, 格子 = dataUpdate.grid.ToString(), 朝向格子 = dataUpdate.grid + 15, offsetX = dataUpdate.offsetX, offsetZ = dataUpdate.offsetZ
                        , showOffsetX = dataUpdate.showOffsetX, showOffsetZ = dataUpdate.showOffsetZ, scale = dataUpdate.scale, showName = dataUpdate.showName});
                    }
                }
            }
            
            // Every entry is queued at time 0, so the monsters appear on the next UpdateLogic tick
            // that runs while the clock is running.
            foreach (var rowData in waitHandleData)
            {
                var fun = actionHandles["放置怪物"];
                waitHandlerDataList.Add(new WaitHandlerElement()
                {
                    time    = 0,
                    handle  = fun,
                    param   = rowData,
                });
            }
        }

        /// <summary>
        /// Looks up the chapter's mission row by the ConfigKey of chapter and mission type,
        /// converted to a string; an absent key throws.
        /// </summary>
        private int[] GetLevelMonster(int chapterId, int missionType)
        {
            int missionKey = Define.ConfigKey(chapterId, missionType);
            return Game.BussinessData.DT.MissionData.data_mission_data_by_chapter[missionKey.ToString()].mainui_monster;
        }

        /// <summary>
        /// Turns a Lua parameter table into a guide unit for the opposing side. The side and the
        /// line can be given relative to the player's group or as absolute values.
        /// </summary>
        private void SummonMonster(LuaTable param)
        {
            var round = battleProxy.curRound;
            var gateId = battlePvpProxy.curGateId;
            int monsterId = (int)param["怪物ID"];
            int level = (int)param["等级"];
            object line = param["路线"];
            string group = (string)param["分组"];
            int grid = (int)param["格子"];
            int selfGroup = battlePvpProxy.groupIndex;
            int groupIndex = 0;
            if (group == "己方")
            {
                groupIndex = selfGroup;
            }
            else if (group == "对方")
            {
                // Groups are 1 and 2, so the opposite side is the other of the two.
                groupIndex = selfGroup == 1 ? 2 : 1;
            }
            int lineId = 0;
            if ((string)line == "己方")
            {
                lineId = selfGroup == 1 ? 4 : 11;
            }
            else if ((string)line == "对方")
            {
                lineId = selfGroup == 1 ? 11 : 4;
            }
            else
            {
                lineId = (int)line;
            }
            var gridIndex = battleLevelProxy.GetLineGridIndex(lineId, grid, 0);
            CreateOppositeUnitFrameAction action = new CreateOppositeUnitFrameAction()
            {
                round               = round,
                baseId              = monsterId,
                lineId              = lineId,
                groupIndex          = groupIndex,
                gridIndex           = gridIndex,
                level               = level,
                hasTransmitEffect   = false,
            };
            battlePvpCtrl.CreateGuideOppositeUnit(action);
        }

        /// <summary>
        /// The cast only succeeds for WaitHandleParam instances such as those SummonLevelBoss
        /// queues. The stand grid string must parse as an int.
        /// </summary>
        private void StandMonster(MainuiAiParamsInfo _param)
        {
            var param = (WaitHandleParam)_param;
            int monsterId   = param.怪物ID;
            int standGrid   = int.Parse(param.格子);
            int angelGrid   = param.朝向格子;
            MainUIStandUnitParam standUnitParam = new MainUIStandUnitParam();
            // Stand monsters never cast skills and cannot be picked as attack targets; the
            // remaining fields are copied straight from the queued parameter.
            standUnitParam.noSkill = true;
            standUnitParam.disableBeAtkSelect = true;
            standUnitParam.createAI = 1018;
            standUnitParam.offsetX = param.offsetX;
            standUnitParam.offsetZ = param.offsetZ;
            standUnitParam.showOffsetX = param.showOffsetX;
            standUnitParam.showOffsetZ = param.showOffsetZ;
            standUnitParam.scale = param.scale;
            standUnitParam.showName = param.showName;
            Facade.GetCtrl<BattleCtrl>().CreateMainUIStandUnit(monsterId, standGrid, angelGrid, standUnitParam);
        }

        /// <summary>
        /// Places one hero. The grid is either parsed or, for the random grid marker, drawn from
        /// the free grids of the player's group. The hero is either the next queued troop hero or
        /// mapped from a configured base id.
        /// </summary>
        private void PlaceHero(MainuiAiParamsInfo param)
        {
            var group = battlePvpProxy.groupIndex;
            int grid = 0;

            if (param.格子 == "随机")
            {
                var ary = battleLevelProxy.GetAvailablePlaceGrid(group);
                if (ary.Count > 0)
                {
                    // UnityEngine.Random.Range with int arguments excludes the upper bound, so any
                    // index in the list can be chosen.
                    int randomIndex = UnityEngine.Random.Range(0, ary.Count);
                    grid = ary[randomIndex];
                }

                // 0 marks that no free grid was found; the placement is abandoned and nothing is
                // recorded.
                if (grid == 0)
                {
                    PrintUtils.LogColor("无空高台上阵英雄");
                    return;
                }
            }
            else
            {
                grid = int.Parse(param.格子);
            }

            int heroId = 0;
            if (param.英雄ID == "随机")
            {
                if (aryTroopHeroId.Count > 0)
                {
                    heroId = aryTroopHeroId.Dequeue();
                }
            }
            else
            {
                heroId = battleProxy.GetHeroIdByBaseId(int.Parse(param.英雄ID));
            }

            // The grid is recorded before the hero check, so ResetTroop clears it even when no
            // hero was placed on it.
            dicHeroGrid.Add(grid);
            var source = BattleDefine.HeroSource.Draw;
            int level = 1;
            if (heroId != 0)
            {
                Facade.GetCtrl<BattleFrameActionCtrl>().AddPlaceRoleAction(grid, heroId, group, true, source, level);
            }
            else
            {
                PrintUtils.LogColor("找不到合适的英雄id来上阵了");
            }
        }
        
        /// <summary>
        /// Rebuilds the running preview in place: it recalls group 1 heroes, clears their placement
        /// grids, and rebuilds the troop, fake enter data and battle proxies. It then reloads only
        /// the troop AI rows. Outside preview mode it does nothing, and exceptions are logged and
        /// not rethrown.
        /// </summary>
        public void ResetTroop(bool needReParseData)
        {
            if (!BattleDefine.isHeroSkillPreview)
            {
                return;
            }

            try
            {
                if (needReParseData)
                {
                    Game.BussinessData.DT.ReParseServerHeroData();
                }

                //1.移除上阵英雄

                int groupIndex = 1;
                // The list comes from a pool and goes back to it after the recalls are queued.
                var heroList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heroList);
                foreach (var heroEntity in heroList)
                {
                    Facade.GetCtrl<BattleFrameActionCtrl>().AddRecallHero(heroEntity.entityData.id, heroEntity.curGrid, heroEntity.entityData.groupIndex, false, true, true);
                }
                FindHeroEntityPool.Release(heroList);

                //2.移除上阵格子数据
                foreach (var grid in dicHeroGrid)
                {
                    battleLevelProxy.RemovePlaceEntity(grid, groupIndex);
                    Facade.GetProxy<BattleChessProxy>().RemovePlaceInfoByGrid(grid, groupIndex);
                }

                //3.重构出战部队
                BuildTroopData();

                //4.造假战斗记录
                var enterBattleData = BuildEnterBattleData();
                battleProxy.enterData = enterBattleData;
                battleProxy.levelId = enterBattleData.level_id;
                // The battle proxy is re-initialised in this order after enterData and levelId are
                // set, and the PvP proxy is initialised from the same data afterwards.
                battleProxy.SetLevelConfig();
                battleProxy.SetEditorConfig();
                battleProxy.InitData();
                battlePvpProxy.InitData(enterBattleData);

                //5.重置战斗配置
                LoadConfig(true, false);
            }
            catch(Exception ex)
            {
                PrintUtils.LogError(ex.ToString());
                UnityEngine.Debug.LogException(ex);
            }
        }

        /// <summary>
        /// Registers a stand monster entity so the hide, remove and grid-match methods can find it.
        /// </summary>
        public void SaveMonster(int entityId)
        {
            aryStandMonster.Add(entityId);
        }

        /// <summary>
        /// True once any stand monster has been saved, whatever its category.
        /// </summary>
        public bool HasBossOrEliteCreated()
        {
            return aryStandMonster.Count > 0;
        }

        /// <summary>
        /// True when the grid is a saved stand monster's own grid or the grid 8 below it, or, in
        /// ICEWORLD, 8 above it. Stand grid 53 matches 53 and 45, plus 61 in ICEWORLD. Every saved
        /// entity must be a BattleMainuiStandNpcEntity, or the cast throws.
        /// </summary>
        public bool IsMatchStandMonster(int grid)
        {
            bool needBreak = false;
            foreach (var entityId in aryStandMonster)
            {
                BattleMainuiStandNpcEntity standEntity = (BattleMainuiStandNpcEntity)battleEntityProxy.GetEntity(entityId);
                if (standEntity != null)
                {
                    if (standEntity.standGrid == grid || standEntity.standGrid - 8 == grid || (Define.IS_ICEWORLD && standEntity.standGrid + 8 == grid))
                    {
                        needBreak = true;
                        break;
                    }
                }
            }
            return needBreak;
        }

        /// <summary>
        /// Replaces the troop queue with the given ids in array order.
        /// </summary>
        public void UpdateTroopData(int[] data)
        {
            aryTroopHeroId.Clear();
            foreach (var heroId in data)
            {
                aryTroopHeroId.Enqueue(heroId);
            }
        }

        /// <summary>
        /// Enters the preview once. It returns early when the preview is already on, a battle is
        /// running, or the battle config is not ready. It then sets the simulation flags, turns AI
        /// off, resets state, builds the troop and fake enter data, enters the battle and switches
        /// the mission scene.
        /// </summary>
        public void ShowBattleSkillPreview()
        {
            if (BattleDefine.isHeroSkillPreview)
            {
                PrintUtils.LogColor("BattleHeroSkillPreviewCtrl.ShowBattleSkillPreview重复调用，没产生影响");
                return;
            }

            if (battleProxy.IsBattle())
            {
                return;
            }

            try
            {
                if (!Facade.GetProxy<MainUIProxy>().IsGetBattleConfig())
                    return;
                Game.BussinessData.DT.ReParseServerData();
                BattleDefine.isSimulateBattle = true;
                BattleDefine.isHeroSkillPreview = true;
                //1.关闭三端Ai
                Facade.GetCtrl<BattleAiCtrl>().SetEnabled(false);
                //2.重置数据
                ResetData();
                //3.构建出战部队
                BuildTroopData();
                //4.构建战斗数据
                var enterData = BuildEnterBattleData();
                levelId = enterData.level_id;
                // The run type is set to Normal before entering, so the battle enters with that
                // mode.
                BattleDefine.RUN_TYPE = BattleDefine.RunType.Normal;
                EnterBattleInner(enterData);
                Facade.GetCtrl<MainUICtrl>().SetMissionScene();
            }
            catch(Exception ex)
            {
                PrintUtils.LogErrorFormat("ShowBattleSkillPreview时报错", ex.Message);
                UnityEngine.Debug.LogException(ex);
            }
        }

        /// <summary>
        /// Failures while entering are logged here and not passed on, so the caller still goes on
        /// to set the mission scene.
        /// </summary>
        private void EnterBattleInner(Sc16502 data)
        {
            try
            {
                Facade.GetCtrl<BattleEnterMiniCtrl>().EnterBattle(data);
            }
            catch(Exception ex)
            {
                PrintUtils.LogErrorFormat("进入战斗报错[{0}]", ex.Message);
                UnityEngine.Debug.LogException(ex);
            } 
        }

        /// <summary>
        /// Ends the preview by settling a fake result through the PvP proxy; it does nothing unless
        /// a simulated battle is on.
        /// </summary>
        public void HideBattleSkillPreview()
        {
            if (!BattleDefine.isSimulateBattle)
            {
                return;
            }

            Sc16510 data = BuildBattleResultData();
            battlePvpProxy.SettleBattleResult(data, true);
        }

        //-----------------------下面都是构建假数据-----------------------
        private List<ScArenaHeroInfo> CreateHeroList(bool isSelf)
        {
            //服务器战斗会同时返回玩家身上的属性，现在的客户端逻辑流程需要靠这些数据来重建玩家身上的属性情况
            int[] hpFirstHeroBaseIds = new int[]{ 1, 7, 9, 10, 11, 12, 13, 19 };
            // Copies the queue without dequeuing, so PlaceHero still sees every troop hero
            // afterwards.
            var heroIdList = new List<int>();
            foreach (var heroId in aryTroopHeroId)
            {
                heroIdList.Add(heroId);
            }
            var arr = new List<ScArenaHeroInfo>();
            foreach (var heroId in heroIdList)
            {
                var tmp = new ScArenaHeroInfo();
                var base_info = Game.BussinessData.DT.HeroData.data_get_base[heroId];
                var attrArr = new List<ScBaseAttr>();
                // Each hero gets the same fixed attribute list; one value comes from the constant
                // table and the rest are literal.
                foreach (var item in hpFirstHeroBaseIds)
                {
                    var attr = new ScBaseAttr();
                    attr.name = item;
                    if (item == 1)
                    {
                        attr.val = 1;
                    }
                    else if (item == 7)
                    {
                        attr.val = 1000;
                    }
                    else if (item == 9)
                    {
                        attr.val = 0;
                    }
                    else if (item == 10)
                    {
                        attr.val = 2000;
                    }
                    else if (item == 11)
                    {
                        attr.val = 1000;
                    }
                    else if (item == 19)
                    {
                        attr.val = Game.BussinessData.DT.MainuiData.data_const[3].GetArrayInt()[0];
                    }
                    else
                    {
                        attr.val = 0;
                    }
                    attrArr.Add(attr);
                }
                tmp.attr = attrArr;
                tmp.base_id = heroId;
                tmp.id = heroId;
                tmp.lev = 1;
                tmp.skills = new List<ScSkillBase>();
                // Every rouge skill of the hero's base data is added at level 1.
                foreach (var rougeSkillId in base_info.rouge_skills)
                {
                    var skillTmp = new ScSkillBase();
                    skillTmp.skill_id = rougeSkillId;
                    skillTmp.skill_lev = 1;
                    tmp.skills.Add(skillTmp);
                }

                var skinId = Facade.GetProxy<HeroProxy>().GetHeroSkinIdByBaseId(heroId);
                tmp.skin = skinId;
                tmp.spec_attr = new List<ScSpecAttr>();
                tmp.star = 1;
                tmp.step = 0;
                arr.Add(tmp);
            }

            return arr;
        }

        /// <summary>
        /// Builds the fake enter data: the fixed seeds and level, two mission entries, and two role
        /// infos. The self role at index 1 carries the troop heroes, and index 2 has an empty hero
        /// list. Its uuid matches the one in BuildBattleResultData.
        /// </summary>
        private Sc16502 BuildEnterBattleData()
        {
            var data = new Sc16502()
            {
                battle_seed = (uint)battleSeed,
                events = new List<ScEventInfo>(),
                level_id = 600001,
                match_lv = 0,
                misc_seed = (uint)miscSeed,
            };
            data.mission = new List<ScMissionLevel>()
            {
                new ScMissionLevel()
                {   
                    chapter_id = 1,
                    failed = 0,
                    gate_max = 0,
                    mission_level_reward = new List<ScMissionLevelReward>(),
                    mission_type = 1,
                    open_day = 0,
                    pass_count = 0,
                    unlock = 1,
                },
                new ScMissionLevel()
                {   
                    chapter_id = 1,
                    failed = 0,
                    gate_max = 0,
                    mission_level_reward = new List<ScMissionLevelReward>(),
                    mission_type = 1,
                    open_day = 0,
                    pass_count = 0,
                    unlock = 1,
                },
            };
            data.type = 10;
            data.uuid = "31211f6e-3ed5-4055-8e49-305611124a1c";
            data.role_infos = new List<ScArenaRoleInfo>()
            {
                new ScArenaRoleInfo()
                {   
                    ai_seed = 1875909643,
                    battle_num = 1000,
                    dan = 1,
                    echo_attr = new List<ScBaseAttr>(),
                    face = 10003,
                    fc = 100,
                    fix_king_hp = 0,
                    fix_mon_atk = 0,
                    fix_mon_hp = 0,
                    gem_attr = new List<ScBaseAttr>(),
                    hero_list = CreateHeroList(true),
                    id_short = "1386_dev_1",
                    index = 1,
                    is_self = 1,
                    lev = 1,
                    merge_interval = 0,
                    merge_queue = null,
                    name = "玩家",
                    open_grid_max = 0,
                    privilege = 0,
                    score = 0,
                    sex = 0,
                    station_hp = 43040,
                    station = new ScStationInfo()
                    {
                        cloak_id = 0,
                        eqm_skin_id = 0,
                        station_hp = 32000,
                        station_id = 50001,
                    },
                    statue_id = 0,
                    summon_interval = 0,
                    summon_limit = 9999,
                    summon_queue = null,
                    talents = new List<ScTalentInfo>(),
                    token = 1,
                    use_card = 1,
                    use_card_max = 99,
                    wins = 0,
                },
                new ScArenaRoleInfo()
                {   
                    ai_seed = 1492129134,
                    battle_num = 0,
                    dan = 1,
                    echo_attr = new List<ScBaseAttr>(),
                    face = 10003,
                    fc = 100,
                    fix_king_hp = 0,
                    fix_mon_atk = 0,
                    fix_mon_hp = 0,
                    gem_attr = new List<ScBaseAttr>(),
                    hero_list = new List<ScArenaHeroInfo>(),
                    id_short = "369_robot_1",
                    index = 2,
                    is_self = 0,
                    lev = 1,
                    merge_interval = 0,
                    merge_queue = null,
                    name = "机器人",
                    open_grid_max = 0,
                    privilege = 0,
                    score = 0,
                    sex = 0,
                    station_hp = 0,
                    station = new ScStationInfo()
                    {
                        cloak_id = 0,
                        eqm_skin_id = 0,
                        station_hp = 32000,
                        station_id = 50001,
                    },
                    statue_id = 0,
                    summon_interval = 0,
                    summon_limit = 9999,
                    summon_queue = null,
                    talents = new List<ScTalentInfo>(),
                    token = 2,
                    use_card = 1,
                    use_card_max = 99,
                    wins = 0,
                },
            };
            return data;
        }

        /// <summary>
        /// Builds the settlement data for HideBattleSkillPreview with both fighters, no heroes, no
        /// rewards, a result of -1 and the same uuid as the fake enter data.
        /// </summary>
        private Sc16510 BuildBattleResultData()
        {
            var data = new Sc16510()
            {
                battle_num = 0,
            };
            data.fighter_info = new List<ScFighterInfo>()
            {
                new ScFighterInfo()
                {   
                    elo_change_score = 0,
                    elo_score = 0,
                    face = 10003,
                    heroes = new List<ScFighterInfoHeroes>(),
                    name = "玩家",
                    sex = 0,
                    wins = 0,
                },
                new ScFighterInfo()
                {   
                    elo_change_score = 0,
                    elo_score = 0,
                    face = 10003,
                    heroes = new List<ScFighterInfoHeroes>(),
                    name = "机器人",
                    sex = 0,
                    wins = 0,
                },
            };
            data.msg = "";
            data.result = -1;
            data.season_change_score = 1;
            data.season_score = 1;
            data.uuid = "31211f6e-3ed5-4055-8e49-305611124a1c";
            data.win_num = 0;
            data.win_rewards = new List<ScBattleWinReward>();
            return data;
        }

        /// <summary>
        /// Parameters for a queued stand monster. The three nullable display fields are set only in
        /// the ICEWORLD layouts and stay null otherwise.
        /// </summary>
        class WaitHandleParam : MainuiAiParamsInfo
        {
            public int 怪物ID;
            public int 朝向格子;
            public int offsetX;
            public int offsetZ;
            public bool showName;
            public int? showOffsetX;
            public int? showOffsetZ;
            public int? scale;
        }
    }
}
