/*
 * Prepares tower-mode battle data and loads per-layer settings from Lua gate by gate. All of it
 * depends on the single-tower check made in InitData. InitData reads the entry arguments, asks the
 * Lua helper BattleHelper for the difficulty config, fires that config's events and computes
 * levelMonsterAttrData. Each GateStart then advances a layer counter, fetches that layer's config
 * from Lua, stores it under the gate id, totals the gate's unit draw weight, adds the layer's sp
 * and fires its events. A keyed inherit table lets other code carry int, list or dictionary values
 * through the run. InitData must run before GateStart, since it clears the layer counter and the
 * per-gate map.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;
using static Game.BussinessData.TowerData;
using Game.Logic;
using LuaInterface;


namespace Game.Bussiness
{
    public class BattleTowerCtrl : Controller
    {
        BattleProxy battleProxy;
        private BattlePvpProxy battlePvpProxy;
        BattleEntityProxy battleEntityProxy;
        BattleLevelProxy battleLevelProxy;
        private BattleResultProxy battleResultProxy;
        BattleCtrl battleCtrl;
        BattleEnterCtrl battleEnterCtrl;
        BattleRogueCtrl battleRogueCtrl;
        private BattleConfigProxy battleConfigProxy;
        
        /// <summary>
        /// Set by InitData. While false, InitData stops right after setting it, and GateStart,
        /// RoundStart and the inherit-data setters and changers return without doing anything.
        /// </summary>
        private bool isSingleTower = false;
        /// <summary>
        /// Counts GateStart calls since InitData. The first gate is layer 1, and each later gate
        /// asks Lua for the next layer.
        /// </summary>
        private int relativeLayer = 0;
        /// <summary>
        /// Layer config per gate id, filled by GateStart and read by GetRelativeLayerConfig.
        /// </summary>
        private Dictionary<int, TowerRelativeLayerInfo> dicGateRelativeLayerConfig = new Dictionary<int, TowerRelativeLayerInfo>();
        /// <summary>
        /// Values keyed by an int id, each wrapped in DynamicValueInfo as an int, a list or an
        /// int-to-long dictionary. Only ResetData clears it.
        /// </summary>
        public Dictionary<int, DynamicValueInfo> towerInheritData = new Dictionary<int, DynamicValueInfo>();
        private GameContext ctx = GameContext.GetInstance();
        private long difficulty = 0;
        private int missionLevel = 0;
        /// <summary>
        /// One-based level position: InitData reads entry levelIndex - 1 of each attribute row.
        /// </summary>
        public long levelIndex = 0;
        public bool existRefreshPrivilege = false;
        /// <summary>
        /// Two values from InitData. Element 0 is the first attribute row's entry scaled by the
        /// difficulty fix, and element 1 is the second row's entry unchanged. It is null until
        /// InitData runs and again after ResetData.
        /// </summary>
        public long[] levelMonsterAttrData = null;



        public int lastRoundId = 0;
     
        public BattleTowerCtrl(Facade facade) : base(facade)
        {
        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }

        public override void OnLuaReload()
        {
            // Each ?? keeps a reference already held, so a reload only fetches the proxies and
            // controllers still missing.
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
            battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
            battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
            battleResultProxy = battleResultProxy ?? Facade.GetProxy<BattleResultProxy>();
            battleCtrl = battleCtrl ?? Facade.GetCtrl<BattleCtrl>();
            battleEnterCtrl = battleEnterCtrl ?? Facade.GetCtrl<BattleEnterCtrl>();
            battleRogueCtrl = battleRogueCtrl ?? Facade.GetCtrl<BattleRogueCtrl>();
            battleConfigProxy = battleConfigProxy ?? Facade.GetProxy<BattleConfigProxy>();
        }

        /// <summary>
        /// Reads the tower entry arguments in a fixed order (difficulty, mission level, level
        /// index, refresh flag), so extra_args needs at least four entries.
        /// </summary>
        public void InitData()
        {
            isSingleTower = battleProxy.IsSingleTower();
            if (!isSingleTower) return;
            var data = battleProxy.enterData.extra_args;
            difficulty = data[0].val;
            // Stored one above the argument: an argument of 4 gives missionLevel 5, which is the
            // value the Lua lookup receives.
            missionLevel = (int)data[1].val + 1;
            levelIndex = data[2].val;
            
            // True only when the fourth argument is 0; any other value gives false.
            existRefreshPrivilege = data[3].val == 0;
            //取难度表中修正参数
            var diffconfig = new TowerDifficultyMonsterAttrInfo();
            //取遗迹最终怪物血量、攻击参数
            var attrList = new List<List<long>>();

            // If the Lua table or function is missing, diffconfig keeps its defaults and attrList
            // stays empty.
            LuaTable lt0 = ctx.LuaState.GetTable("BattleHelper", true);
            if (lt0 != null)
            {
                LuaFunction func0 = lt0.GetLuaFunction("GetTowerDifficultyMonsterAttr");
                if (func0 != null)
                {
                    LuaTable lt1 = func0.Invoke<int, int, LuaTable>(missionLevel, (int)difficulty);
                    // A key absent from the Lua result becomes -1.
                    diffconfig.monster_hp_fix = Convert.ToInt32(lt1["monster_hp_fix"] ?? -1);
                    diffconfig.new_monster_hp_fix = Convert.ToInt32(lt1["new_monster_hp_fix"] ?? -1);

                    List<int> eventList = new List<int>();
                    var events = (LuaTable)lt1["eventList"];
                    foreach (var eventId in events.ToArray())
                    {
                        eventList.Add(Convert.ToInt32(eventId));
                    }

                    diffconfig.event_list = eventList;

                    var levelMonsterAttrConfig = (LuaTable)lt1["levelMonsterAttrConfig"];
                    var attrListObj = levelMonsterAttrConfig.ToArray();
                    foreach (var columnObj in attrListObj)
                    {
                        List<long> column = new List<long>();
                        var columnTable = (LuaTable) columnObj;
                        // Lua arrays are one-based, hence columnTable[i + 1] for C# index i.
                        for (int i = 0; i < columnTable.Length; i++)
                            column.Add(Convert.ToInt64(columnTable[i + 1]));
                        attrList.Add(column);
                    }
                }
            }

            // 执行静态表的事件
            foreach (var item in diffconfig.event_list)
            {
                var param  = new Dictionary<string,object>();
                param["groupIndex"] = battlePvpProxy.groupIndex;
                EventBase.Create(item, param);
            }
            
            // GetDifficultyFix returns a per-mille factor, so a fix of 1000 leaves the value
            // unchanged.
            var fix = GetDifficultyFix(diffconfig);
            long originAtk = attrList[0][(int)levelIndex - 1];
            long originHp = attrList[1][(int)levelIndex - 1];
            // Example: a first-row entry of 5000 with fix 1200 gives 5000 * 1200 / 1000 = 6000 in
            // element 0, while element 1 copies the second-row entry as is.
            long monsterHpFix = IntMath.Divide(originAtk * fix, 1000L);
            long monsterAtkFix = originHp;
            levelMonsterAttrData = new long[] { monsterHpFix, monsterAtkFix };
            PrintUtils.LogColorFormat("遗迹关卡[难度:{0}][主线:{1}][关卡:{2}][修正前血量:{3}][修正前攻击:{4}][修正后血量:{5}][修正后攻击:{6}]",
                difficulty, missionLevel, levelIndex, originAtk, originHp, levelMonsterAttrData[0], levelMonsterAttrData[1]);

            // Starts a fresh layer count and gate map so the next GateStart is layer 1.
            relativeLayer = 0;
            dicGateRelativeLayerConfig.Clear();
        }

        /// <summary>
        /// Clears the tower flag and inherit data but not relativeLayer or the gate map; InitData
        /// resets those instead.
        /// </summary>
        public override void ResetData()
        {
            isSingleTower = false;
            difficulty = 1;
            levelMonsterAttrData = null;
            existRefreshPrivilege = false;
            towerInheritData.Clear();
        }

        /// <summary>
        /// Called once per gate. It advances the layer, caches that layer's config under gateId,
        /// recomputes the gate's draw weight, and applies the layer's sp and events. Calling it
        /// twice for one gate advances the layer twice and overwrites the cached config.
        /// </summary>
        public void GateStart(int gateId, int settleGateId)
        {
            if (!isSingleTower) return;

            // 第几层
            relativeLayer += 1;

            // 相对层数配置
            TowerRelativeLayerInfo relativeLayerConfig = new TowerRelativeLayerInfo();

            LuaTable lt0 = ctx.LuaState.GetTable("BattleHelper", true);
            if (lt0 != null)
            {
                LuaFunction func0 = lt0.GetLuaFunction("GetTowerRelativeLayerConfig");
                if (func0 != null)
                {
                    LuaTable lt1 = func0.Invoke<int, LuaTable>(relativeLayer);
                    // Missing keys in the Lua result become -1.
                    relativeLayerConfig.hp_ratio = Convert.ToInt32(lt1["hp_ratio"] ?? -1);
                    relativeLayerConfig.get_sp = Convert.ToInt32(lt1["get_sp"] ?? -1);
                    relativeLayerConfig.gate_sp = Convert.ToInt32(lt1["gate_sp"] ?? -1);
                    relativeLayerConfig.relative_layer = relativeLayer;

                    List<int> eventList = new List<int>();
                    var events = (LuaTable)lt1["event_list"];
                    foreach (var eventId in events.ToArray())
                    {
                        eventList.Add(Convert.ToInt32(eventId));
                    }

                    relativeLayerConfig.event_list = eventList;
                }
            }

            // Stored even when Lua returned nothing, so GetRelativeLayerConfig still finds an
            // entry for this gate.
            dicGateRelativeLayerConfig[gateId] = relativeLayerConfig;
            GateElement gateElement = battleLevelProxy.GetGate(gateId);
            // 当前波弃球权重
            gateElement.roundUnitSpWeight = 0;
            // Sums unit counts per unit id first, because npcList may list one id more than once.
            // For example, entries [101,2], [101,3] and [205,1] give {101:5, 205:1}.
            Dictionary<int, int> tempDic = new Dictionary<int, int>();
            foreach (var npcInfo in gateElement.npcList)
            {
                var unitId = npcInfo[0];
                var unitNum = npcInfo[1];
                int value = tempDic.TryGetValue(unitId, out value) ? value : 0;
                value += unitNum;
                tempDic[unitId] = value;
            }
            // The weight is draw_coin times the total count for each unit. With the example above
            // it is 5 * draw_coin(101) + 1 * draw_coin(205).
            foreach (var kv in tempDic)
            {
                var unitId = kv.Key;
                var unitNum = kv.Value;
                var unitInfo = battleConfigProxy.Get_UnitData_data_unit_data(unitId);
                gateElement.roundUnitSpWeight += unitInfo.draw_coin * unitNum;
            }

            // Adds the layer's get_sp through the battle proxy each time a gate starts.
            battleProxy.ChangeExistSp(relativeLayerConfig.get_sp);

            // 执行相对层数配置的事件
            foreach (var item in relativeLayerConfig.event_list)
            {
                var param  = new Dictionary<string,object>()
                {
                    ["groupIndex"] = battlePvpProxy.groupIndex,
                };
                EventBase.Create(item, param);
            }
            
            return;
        }

        public void RoundStart(int round)
        {
            if (!isSingleTower) return;
        }

        /// <summary>
        /// Returns the gate's cached config. For an unknown gate it logs an error and falls back to
        /// whichever entry the dictionary enumerates first, or null if no gate has started.
        /// </summary>
        public TowerRelativeLayerInfo GetRelativeLayerConfig(int gateId)
        {
            if (dicGateRelativeLayerConfig.ContainsKey(gateId))
            {
                return dicGateRelativeLayerConfig[gateId];
            }

            PrintUtils.LogErrorFormat("相对层数配置不存在[gateId:{0}]", gateId);
            // 兜底用第一关
            foreach (var kv in dicGateRelativeLayerConfig)
            {
                return kv.Value;
            }

            return null;
        }

        /// <summary>
        /// This overload and the two below overwrite any existing value of any type under key. They
        /// are ignored outside tower mode.
        /// </summary>
        public void SetTowerInheritData(int key, int value)
        {
            if (!isSingleTower) return;
            towerInheritData[key] = new DynamicValueInfo(value);
        }

        public void SetTowerInheritData(int key, List<int> value)
        {
            if (!isSingleTower) return;
            towerInheritData[key] = new DynamicValueInfo(value);
        }

        public void SetTowerInheritData(int key, Dictionary<int, long> value)
        {
            if (!isSingleTower) return;
            towerInheritData[key] = new DynamicValueInfo(value);
        }

        /// <summary>
        /// Adds value to the int held under key, starting from 0 when the key is absent: adding 5
        /// and then 3 to a new key leaves 8. Ignored outside tower mode.
        /// </summary>
        public void ChangeTowerInheritData(int key, int value)
        {
            if (!isSingleTower) return;
            DynamicValueInfo dynamicValue;
            if (!towerInheritData.TryGetValue(key, out dynamicValue))
            {
                // 如果还未初始化，则设置为Int类型
                dynamicValue = new DynamicValueInfo(0);
            }

            int old = dynamicValue.GetInt();
            dynamicValue.SetInt(value + old);
            towerInheritData[key] = dynamicValue;
        }

        /// <summary>
        /// Keeps one dictionary per defense id, creating it on first use. It writes the cooling
        /// time under key 1 and the count under key 2 of the dictionary returned for that entry.
        /// </summary>
        public void ChangeRampartSkillData(RampartSkillInfo eachData)
        {
            if (!isSingleTower) return;
            DynamicValueInfo dynamicValue;
            if (!towerInheritData.TryGetValue(eachData.defenseId, out dynamicValue))
            {
                // 如果还未初始化，则设置为Dic类型
                dynamicValue = new DynamicValueInfo(new Dictionary<int, long>());
                towerInheritData[eachData.defenseId] = dynamicValue;
            }

            Dictionary<int, long> dic = dynamicValue.GetIntLongDictionary();
            dic[1] = eachData.coolingTime;
            dic[2] = eachData.num;
        }

        /// <summary>
        /// Returns the int held under key, or 0 when the key is absent. Unlike the setters, it does
        /// not check tower mode.
        /// </summary>
        public int GetTowerInheritData(int key)
        {
            DynamicValueInfo dynamicValue;
            if (!towerInheritData.TryGetValue(key, out dynamicValue))
            {
                return 0;
            }
            else
            {
                return dynamicValue.GetInt();
            }
        }

        // 难度修正临时处理
        public int GetDifficultyFix(TowerDifficultyMonsterAttrInfo config)
        {
            // isOldServerFix wins when both flags are set. The new-server flag forces 1000; with
            // neither flag, the config's new_monster_hp_fix is used.
            if (BattleDefine.isOldServerFix) return config.monster_hp_fix;
            else if (BattleDefine.isNewServerFix) return 1000;
            return config.new_monster_hp_fix;
        }
    }
}
