/*
 * Serves battle configuration to the rest of the game: most methods look up one id in a static
 * config table and return the entry, or null when the id is absent. A few lookups chain tables,
 * turning a level id into its gate id before reading wave or counter data. Depending on a define,
 * wave data comes either from a set of numbered split tables or from a parse at runtime. Scene
 * editor data is read from a JSON file on disk instead. Summon data is the one stateful lookup: it
 * reads the current skill level through BattleChessProxy, which is fetched during initialization,
 * and remembers the last level seen for each summon base id.
 */
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;
using Newtonsoft.Json;

namespace Game.Bussiness
{
    using static Game.BussinessData.DT;
    public class BattleConfigProxy : Proxy
    {
       
        /// <summary>
        /// Filled by OnLuaReload; GetUnitHeroSummonData calls through it, so that method needs
        /// OnInitialize or OnLuaReload to have run first.
        /// </summary>
        private BattleChessProxy battleChessProxy;

        /// <summary>
        /// Maps a summon base id to the skill whose current level picks the summon's config step;
        /// base ids not listed here use the step the caller passes.
        /// </summary>
        private Dictionary<int, int> dicSummonUnitSkillId = new Dictionary<int, int> { { 97001, 50305 }, { 97002, 50501 }, { 97005, 50511 }, { 97006, 71002 }, { 97007, 71002 }, { 97008, 50312 }, { 97009, 50312 }, { 97010, 50312 } };
        /// <summary>
        /// Last skill level read for each summon base id, used when the skill itself can't be
        /// found. It is keyed only by base id, so a level recorded for one group index is also used
        /// for the other.
        /// </summary>
        private Dictionary<int, int> dicBaseId2SkillLev = new Dictionary<int, int>();
        
        public BattleConfigProxy(Facade facade) : base(facade)
        {

        }

        public override void OnLuaReload()
        {
            // Fetches the proxy only once; later reloads keep the existing reference.
            if (battleChessProxy == null)
            {
                battleChessProxy = Facade.GetProxy<BattleChessProxy>();
            }
        }
        public override void OnInitialize()
        {
            // Initialization and reload share the same setup, so the proxy field is set either
            // way.
            OnLuaReload();
        }

        #region 战棋全局配置

        public DynamicValueInfo Get_BattleData_data_chess_const(int key)
        {
            // Each lookup getter in this class follows this shape: TryGetValue, then return null
            // for a missing key, so callers must null-check rather than catch an exception.
            if (!BattleData.data_chess_const.TryGetValue(key, out DynamicValueInfo dynamicConfig))
            {
                return null;
            }
            return dynamicConfig;
        }

        public DynamicValueInfo Get_BattleData_data_const(int key)
        {

            if (!BattleData.data_const.TryGetValue(key, out DynamicValueInfo value))
            {
                return null;
            }
            return value;
        }

        public object Get_BattleData_data_battle_prop(int key)
        {
              
            return null;
        }

        #endregion

        #region BUFF配置
        public BuffInfo Get_BuffData_data_buff(int id)
        {
            if (!BuffData.data_buff.TryGetValue(id, out BuffInfo value))
            {
                return null;
            }
            return value;
        }
        #endregion

        #region 英雄配置
        public HeroInfo Get_HeroData_data_get_base(int id)
        {
            if (!HeroData.data_get_base.TryGetValue(id, out HeroInfo value))
            {
                return null;
            }
            return value;
        }

        #endregion

        #region 关卡配置
        public DynamicValueInfo Get_LevelData_data_const(int key)
        {
            if (!LevelData.data_const.TryGetValue(key, out DynamicValueInfo value))
            {
                return null;
            }
            return value;
        }

        public LevelInfo Get_LevelData_data_level_data(int key)
        {
            if (!LevelData.data_level_data.TryGetValue(key, out LevelInfo value))
            {
                return null;
            }
            return value;
        }

        /// <summary> 关卡出怪波次配置 </summary>
        public LevelGateInfo[] GetLevelGateData(int levelId)
        {
            LevelGateInfo[] value = null;

            // Reads the level entry with the indexer, not TryGetValue, so an unknown levelId is
            // not turned into null here like in the other getters; the gate id, not the level id,
            // keys the wave tables.
            int levelGateID = LevelData.data_level_data[levelId].level_gate_id;

            // When the runtime path is off, wave data is split across numbered tables, and each
            // table is searched in order until one holds the gate id.
            if (!Define.USE_RUNTIME_LEVELGATE)
            {
                bool ret = false;

                // Example: with length 4 and the gate id present only in table 3, tables 1 and 2
                // miss, table 3 sets ret, and the loop breaks at i = 3. With length 0 the loop
                // never runs and the error below is logged.
                for (int i = 1, length = LevelShortGateData.data_level_gate_length; i <= length; ++i)
                {
                    if (i == 1) ret = LevelShortGateData1.data_level_gate.TryGetValue(levelGateID, out value);
                    else if (i == 2) ret = LevelShortGateData2.data_level_gate.TryGetValue(levelGateID, out value);
                    else if (i == 3) ret = LevelShortGateData3.data_level_gate.TryGetValue(levelGateID, out value);
                    else if (i == 4) ret = LevelShortGateData4.data_level_gate.TryGetValue(levelGateID, out value);
                    else if (i == 5) ret = LevelShortGateData5.data_level_gate.TryGetValue(levelGateID, out value);
                    else if (i == 6) ret = LevelShortGateData6.data_level_gate.TryGetValue(levelGateID, out value);
                    else if (i == 7) ret = LevelShortGateData7.data_level_gate.TryGetValue(levelGateID, out value);
                    else if (i == 8) ret = LevelShortGateData8.data_level_gate.TryGetValue(levelGateID, out value);
                    else if (i == 9) ret = LevelShortGateData9.data_level_gate.TryGetValue(levelGateID, out value);
                    else if (i == 10) ret = LevelShortGateData10.data_level_gate.TryGetValue(levelGateID, out value);
                    else if (i == 11) ret = LevelShortGateData11.data_level_gate.TryGetValue(levelGateID, out value);
                    else PrintUtils.LogErrorFormat("为啥没有LevelShortGateData{0}表?", i);

                    // Stops at the first hit, so an earlier table wins if two tables hold the same
                    // gate id.
                    if (ret) break;
                }

                // A failed TryGetValue leaves value as null, so the method logs and returns null
                // rather than throwing.
                if (! ret) PrintUtils.LogError("关卡波次配置不存在[levelId:" + levelId + "]");
            }
            else
            {
                // Runtime path: the gate entry is parsed on demand by gate id instead of being
                // read from the split tables.
                value = Game.BussinessData.DT.GetSingleLevelInfoAndParse(levelGateID); 
                if (value == null) PrintUtils.LogError("关卡波次配置不存在[levelId:" + levelId + "]");
            }
            return value;
        }

        /// <summary> 关卡计数器配置 </summary>
        public LevelCounterInfo[] Get_LevelData_data_counters(int levelId)
        {
            // Uses the same level-to-gate mapping as GetLevelGateData; neither lookup here checks
            // for a missing key.
            int levelGateID = LevelData.data_level_data[levelId].level_gate_id;
            return LevelData.data_counters[levelGateID];
        }
        #endregion

        #region 被动配置
        public PassiveInfo Get_PassiveData_data_passive(int passiveId)
        {
            if (!PassiveData.data_passive.TryGetValue(passiveId, out PassiveInfo value))
            {
                return null;
            }
            return value;
        }
        #endregion


        #region 战法配置
        public DynamicValueInfo Get_SkillData_data_const(int key)
        {
            if (!SkillData.data_const.TryGetValue(key, out DynamicValueInfo value))
            {
                return null;
            }
            return value;
        }

        public SkillInfo Get_SkillData_data_skill_base(int skillId)
        {
            if (!SkillData.data_skill_base.TryGetValue(skillId, out SkillInfo value))
            {
                return null;
            }
            return value;
        }

        public SkillLevInfo Get_SkillData_data_skill_lev(int key)
        {
            if (!SkillData.data_skill_lev.TryGetValue(key, out SkillLevInfo value))
            {
                return null;
            }
            return value;
        }

      
        #endregion

        #region 兵种/魔物配置
        public UnitInfo Get_UnitData_data_unit_data(int key)
        {
            if (!UnitData.data_unit_data.TryGetValue(key, out UnitInfo value))
            {
                return null;
            }
            return value;
        }

        public UnitLevTemplateInfo Get_UnitData_data_unit_lev_template_data(int key)
        {
            if (!UnitData.data_unit_lev_template_data.TryGetValue(key, out UnitLevTemplateInfo value))
            {
                return null;
            }
            return value;
        }
      
        #endregion

      

        #region 地编配置
        /// <summary> 编辑器地编配置 </summary>
        public SceneInfo Get_SceneEditor(string key)
        {
            // Reads the scene from {JsonTablePath}/scene/{key}.json on each call; nothing is
            // cached, so edits to the file show up on the next call.
            var ss = UtilsIO.ReadAllText(string.Format("{0}/scene/{1}.json", PathContext.JsonTablePath, key));
            var value = JsonConvert.DeserializeObject<SceneInfo>(ss); 
            // The object is checked before its counters and gates, which are read from it next.
            AssertExUtils.IsNotNull(value, "地编配置不存在[id:{0}]", key);
            AssertExUtils.IsNotNull(value.counters,"地编配置波数数据不存在[id:{0}]", key);
            AssertExUtils.IsNotNull(value.gates,"地编配置出怪规则不存在[id:{0}]", key);
            return value;
        }
        #endregion

        #region 字典树对应玩家配置
        /// <summary> 字典树对应玩家配置 </summary>
        public SkillTreeInfo Get_SkillTree(int playId)
        {
            // Delegates parsing to DT by player id; no caching happens here.
            return DT.ReadAndPareSkillTree(playId);
        }
        #endregion

        #region 策略单位
        public StrategyUnitInfo Get_StrategyUnit_data_strategy_unit(int key)
        {
            if (!StrategyUnitData.data_strategy_unit.TryGetValue(key, out StrategyUnitInfo value))
            {
                return null;
            }
            return value;
        }

        public StrategyBaseAttrInfo Get_StrategyUnit_data_strategy_base_attr(int key)
        {
            if(!StrategyUnitData.data_strategy_base_attr.TryGetValue(key,out StrategyBaseAttrInfo value))
            {
                return null;
            }
            return value;
        }
        /// <summary> 战棋单位配置常量 </summary>
        public DynamicValueInfo Get_StrategyUnit_data_const(int key)
        {
            return null;
        }

        #endregion

        #region PVP

        #region pvp的玩法常量
        public DynamicValueInfo Get_PvpData_data_get_const(string key)
        {
            if (!PvpData.data_get_const.TryGetValue(key, out DynamicValueInfo value))
            {
                return null;
            }
            return value;
        }
        #endregion

        #region 水晶箱配置
        /// <summary> 通过 箱子ID查找 </summary>
        public PvpBoxInfo Get_PvpData_data_get_box(int key)
        {
            if (!PvpData.data_get_box.TryGetValue(key, out PvpBoxInfo value))
            {
                return null;
            }
            return value;
        }
        #endregion

        #region pvp商店
        public object GetPvpData_data_get_shop(int key)
        {
             
            return null;
        }
        #endregion

        #endregion


        /// <summary> 召唤表 </summary>
        public BattleSummonInfo GetBattleData_data_get_summon(int key)
        {
            if (!BattleData.data_get_summon.TryGetValue(key, out BattleSummonInfo value))
            {
                return null;
            }

            return value;
        }

        /// <summary> 机器人AI难度调整表 </summary>
        public RobotAiLevelInfo GetRobotData_data_ai_level(int key)
        {
            if (!RobotData.data_ai_level.TryGetValue(key, out RobotAiLevelInfo value))
            {
                return null;
            }

            return value;
        }

        // 秘境对应参数信息
        public SecretChallengeInfo GetSecretChallengeData_data_get(int key)
        {
            if (!SecretChallengeData.data_get.TryGetValue(key, out SecretChallengeInfo value))
            {
                return null;
            }

            return value;
        }

        /// <summary>
        /// 获取英雄召唤配表信息
        /// </summary>
        public UnitHeroSummonInfo GetUnitHeroSummonData(int groupIndex, int baseId, int step = 1)
        {
            #region  [ 通过技能等级 ]

            // Only listed base ids take their step from a skill level; others fall through to the
            // plain lookup at the end with the caller's step.
            if (dicSummonUnitSkillId.ContainsKey(baseId))
            {
                int baseSkillId = dicSummonUnitSkillId[baseId];
                if (baseSkillId != 0) //0表示有SkillId，但是特殊英雄，英雄流程无技能，所以等级时绑定的英雄等级
                {
                    // The entity returned for the group is not null-checked, only the skill found
                    // on it.
                    GeometryEntitySkill skillEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex).GetSkillById(baseSkillId);
                    if (skillEntity != null)
                    {
                        // Example: base id 97008 maps to skill 50312; if that skill is at level 3,
                        // step becomes 3 and 3 is remembered for 97008.
                        step = skillEntity.skillLev;
                        dicBaseId2SkillLev[baseId] = step;
                    }
                    else//移动中skillId为0 （当前是瞬间结算，使用的是当前战斗中膨胀的步骤值）获取当前移动中的步骤值
                    {
                        // Falls back to the level remembered from an earlier call, or keeps the
                        // caller's step if none has been stored yet.
                        step = dicBaseId2SkillLev.TryGetValue(baseId, out int levTem) ? levTem : step;
                    }
                }
                // The key is built from base id and step; the table is read by indexer, so a pair
                // absent from it is not turned into null.
                return UnitData.data_unit_hero_summon_data[Define.ConfigKey(baseId, step)];
            }

            #endregion

            return UnitData.data_unit_hero_summon_data[Define.ConfigKey(baseId, step)];
        }
    }
}
