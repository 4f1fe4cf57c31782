/*
 * Loads configuration tables on demand and keeps each one as a process-wide static cache. Each
 * table property parses its table on first access: ReadJsonAndParse turns the class name into a
 * snake_case table name, gets JSON from a file when isUseTableFile is set and otherwise from the
 * Lua LuaTableConverter instance, and deserializes it with Newtonsoft.Json. Several tables then
 * have dictionaries filled or overwritten from newline-separated, pipe-separated row text that Lua
 * returns, and the Read…AndParse helpers parse those rows by field position. Other helpers call
 * named Lua methods directly, and the ReParseServer methods swap selected sub-dictionaries for
 * freshly parsed ones.
 */
using Game;

namespace Game.BussinessData
{
    using Game.Bussiness;
    using Game.Logic;
    using LitJson;
    using LuaInterface;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using UnityEngine;

    /// <summary>
    /// Every member is static, so the caches and Lua handles below are shared by the whole process,
    /// and no member here takes a lock.
    /// </summary>
    public class DT
    {
        /// <summary>
        /// Instance table of the Lua LuaTableConverter global. GetTableJsonFromLua and
        /// GetSkillTreeFromLua both set it from the same path, so whichever of them runs first
        /// fills it for the other.
        /// </summary>
        private static LuaTable luaTableConverter;
        /// <summary>
        /// Cached Lua method that returns whole-table JSON. It stays null until the converter
        /// exists, so GetTableJsonFromLua retries the lookup on each call until the lookup
        /// succeeds.
        /// </summary>
        private static LuaFunction parseFunc;
        /// <summary>
        /// Cached Lua method that returns skill-tree JSON. It is looked up with the same
        /// retry-until-found rule as parseFunc.
        /// </summary>
        private static LuaFunction skillTreeparseFunc;
        /// <summary>
        /// Captured once by the static initializer when DT is first used. Every Lua call in this
        /// class reads the LuaState through it.
        /// </summary>
        private static GameContext ctx = GameContext.GetInstance();

        /// <summary>
        /// Lazy caches behind the public properties of the same name that start with an upper-case
        /// letter. Null means the table is not loaded yet, or its last load returned default, and
        /// the property then loads it again on the next access. ParseTableByLua finds these fields
        /// by that naming rule, so renaming one breaks that reflective load.
        /// </summary>
        private static AttrData attrData = null;
        private static ArenaData arenaData = null;
        private static ArenaCrossData arenaCrossData = null;
        private static BattleData battleData = null;
        private static BuffData buffData = null;
        private static CampPveData campPveData = null;
        private static ChatFaceData chatFaceData = null;
        private static DungeonData dungeonData = null;
        private static EffectData effectData = null;
        private static EqmData eqmData = null;
        private static GuildData guildData = null;
        private static HeroData heroData = null;
        private static DataItem dataItem = null;
        private static LevelData levelData = null;
        private static LevelEventData levelEventData = null;
        private static LevelShortGateData levelShortGateData = null;
        /// <summary>
        /// Each numbered gate table has its own type and field. Unlike most tables, they are built
        /// from Lua row text only, not from JSON.
        /// </summary>
        private static LevelShortGateData1 levelShortGateData1 = null;
        private static LevelShortGateData2 levelShortGateData2 = null;
        private static LevelShortGateData3 levelShortGateData3 = null;
        private static LevelShortGateData4 levelShortGateData4 = null;
        private static LevelShortGateData5 levelShortGateData5 = null;
        private static LevelShortGateData6 levelShortGateData6 = null;
        private static LevelShortGateData7 levelShortGateData7 = null;
        private static LevelShortGateData8 levelShortGateData8 = null;
        private static LevelShortGateData9 levelShortGateData9 = null;
        private static LevelShortGateData10 levelShortGateData10 = null;
        private static LevelShortGateData11 levelShortGateData11 = null;
        private static MainuiData mainuiData = null;
        private static MissionData missionData = null;
        private static PassiveData passiveData = null;
        private static PlayerGuideData playerGuideData = null;
        private static PvpData pvpData = null;
        private static RobotAiData robotAiData = null;
        private static RobotData robotData = null;
        private static RogueData rogueData = null;
        private static SecretChallengeData secretChallengeData = null;
        private static SkillData skillData = null;
        private static SoundData soundData = null;
        private static SpineData spineData = null;
        private static StrategyUnitData strategyUnitData = null;
        private static UnitData unitData = null;
        private static SceneData sceneData = null;
        private static SkinData skinData = null;
        private static WeeklyChallengeData weeklyChallengeData = null;
        private static TowerData towerData = null;
        private static DefenseData defenseData = null;
        private static FaceData faceData = null;

        /// <summary>
        /// 是否使用真表文件
        /// </summary>
        private static bool isUseTableFile = false;

        /// <summary>
        /// Skill-tree cache keyed by play id and filled by ReadAndPareSkillTree. Nothing in this
        /// class removes entries from it.
        /// </summary>
        private static Dictionary<int, SkillTreeInfo> dictSkillTreeInfo = new Dictionary<int, SkillTreeInfo>();

        /// <summary>
        /// 关卡信息Id缓存
        /// </summary>
        private static List<LevelGateInfo> listLevelGate = new List<LevelGateInfo>();

        /// <summary>
        /// Pattern shared by the plain table properties: the first read parses the whole table and
        /// later reads return that same instance. Changes one caller makes to the table are
        /// therefore seen by every other caller.
        /// </summary>
        public static AttrData AttrData
        {
            get
            {
                // A failed parse leaves the field null, so every later access tries the load
                // again; the failure itself is not cached.
                if (attrData == null)
                {
                    attrData = ReadJsonAndParse<AttrData>();
                }
                return attrData;
            }
        }

        public static ArenaData ArenaData
        {
            get
            {
                if (arenaData == null)
                {
                    arenaData = ReadJsonAndParse<ArenaData>();
                }
                return arenaData;
            }
        }

        public static ArenaCrossData ArenaCrossData
        {
            get
            {
                if (arenaCrossData == null)
                {
                    arenaCrossData = ReadJsonAndParse<ArenaCrossData>();
                }
                return arenaCrossData;
            }
        }

        /// <summary>
        /// Unlike the plain properties, this one also adds summon rows parsed from Lua text after
        /// the JSON load.
        /// </summary>
        public static BattleData BattleData
        {
            get
            {
                if (battleData == null)
                {
                    // data_get_summon is given a new, empty dictionary that
                    // ReadBattleSummonDataAndParse fills from the Lua row text.
                    battleData = ReadJsonAndParse<BattleData>();
                    battleData.data_get_summon = new Dictionary<int, BattleSummonInfo>();
                    // This must run after the dictionary is created, because the parser writes
                    // into battleData.data_get_summon. Since that dictionary starts empty, every
                    // row key becomes a new entry, and a repeated key overwrites the earlier row's
                    // values.
                    ReadBattleSummonDataAndParse("BattleData", battleData.data_get_summon);
                }
                return battleData;
            }
        }

        public static BuffData BuffData
        {
            get
            {
                if (buffData == null)
                {
                    buffData = ReadJsonAndParse<BuffData>();
                }
                return buffData;
            }
        }

        public static CampPveData CampPveData
        {
            get
            {
                if (campPveData == null)
                {
                    campPveData = ReadJsonAndParse<CampPveData>();
                }
                return campPveData;
            }
        }

        public static ChatFaceData ChatFaceData
        {
            get
            {
                if (chatFaceData == null)
                {
                    chatFaceData = ReadJsonAndParse<ChatFaceData>();
                }
                return chatFaceData;
            }
        }

        public static DungeonData DungeonData
        {
            get
            {
                if (dungeonData == null)
                {
                    dungeonData = ReadJsonAndParse<DungeonData>();
                }
                return dungeonData;
            }
        }

        public static EffectData EffectData
        {
            get
            {
                if (effectData == null)
                {
                    effectData = ReadJsonAndParse<EffectData>();
                }
                return effectData;
            }
        }

        public static EqmData EqmData
        {
            get
            {
                if (eqmData == null)
                {
                    eqmData = ReadJsonAndParse<EqmData>();
                }
                return eqmData;
            }
        }

        public static FaceData FaceData
        {
            get
            {
                if (faceData == null)
                {
                    faceData = ReadJsonAndParse<FaceData>();
                }
                return faceData;
            }
        }

        public static GuildData GuildData
        {
            get
            {
                if (guildData == null)
                {
                    guildData = ReadJsonAndParse<GuildData>();
                }
                return guildData;
            }
        }

        public static SkinData SkinData
        {
            get
            {
                if (skinData == null)
                {
                    skinData = ReadJsonAndParse<SkinData>();
                }
                return skinData;
            }
        }

        public static TowerData TowerData
        {
            get
            {
                if (towerData == null)
                {
                    towerData = ReadJsonAndParse<TowerData>();
                }
                return towerData;
            }
        }

        public static DefenseData DefenseData
        {
            get
            {
                if (defenseData == null)
                {
                    defenseData = ReadJsonAndParse<DefenseData>();
                }
                return defenseData;
            }
        }

        public static WeeklyChallengeData WeeklyChallengeData
        {
            get
            {
                if (weeklyChallengeData == null)
                {
                    weeklyChallengeData = ReadJsonAndParse<WeeklyChallengeData>();
                }
                return weeklyChallengeData;
            }
        }
        
        /// <summary>
        /// Resets the source switch so ReadJsonAndParse takes the Lua path. Tables that are already
        /// cached are not reloaded.
        /// </summary>
        public static void Initialize()
        {
            isUseTableFile = false;
        }

        public static HeroData HeroData
        {
            get
            {
                if (heroData == null)
                {
                    heroData = ReadJsonAndParse<HeroData>();
                    // Any data_step_up from the JSON is replaced with an empty dictionary that
                    // ReadHeroStepUpAndParse then fills. That parser uses Add, so a key repeated
                    // in the Lua rows throws ArgumentException out of this getter.
                    heroData.data_step_up = new Dictionary<int, HeroStepUpInfo>();
                    ReadHeroStepUpAndParse("HeroData", heroData.data_step_up);
                }
                return heroData;
            }
        }

        public static DataItem DataItem
        {
            get
            {
                if (dataItem == null)
                {
                    dataItem = ReadJsonAndParse<DataItem>();
                }
                return dataItem;
            }
        }

        public static LevelData LevelData
        {
            get
            {
                if (levelData == null)
                {
                    // Both per-layer dictionaries are replaced with fresh ones before they are
                    // filled, because the counter and barrier parsers insert with Add and need the
                    // keys to be absent.
                    levelData = ReadJsonAndParse<LevelData>();
                    levelData.data_counters = new Dictionary<int, LevelCounterInfo[]>();
                    levelData.data_barriers = new Dictionary<int, LevelBarrierInfo[]>();
                    ReadLevelCounterAndParse("LevelData", levelData.data_counters);
                    ReadLevelBarriersAndParse("LevelData", levelData.data_barriers);
                }
                return levelData;
            }
        }

        public static LevelEventData LevelEventData
        {
            get
            {
                if (levelEventData == null)
                {
                    levelEventData = ReadJsonAndParse<LevelEventData>();
                }
                return levelEventData;
            }
        }
        /// <summary>
        /// 关卡Lua直读
        /// </summary>
        public static LevelShortGateData LevelShortGateData
        {
            get
            {
                if (levelShortGateData == null)
                {
                    levelShortGateData = ReadJsonAndParse<LevelShortGateData>();
                    // The JSON's gate dictionary is swapped for an empty one that acts as a per-id
                    // cache. GetSingleLevelInfoAndParse fills it one level gate at a time, on
                    // demand.
                    levelShortGateData.data_level_gate = new Dictionary<int, LevelGateInfo[]>();
                }
                return levelShortGateData;
            }
        }

        public static LevelShortGateData1 LevelShortGateData1
        {
            get
            {
                if (levelShortGateData1 == null)
                {
                    // Built directly rather than from JSON. The dictionary must exist before
                    // ReadLevelInfoAndParse runs, because that method adds one entry per layer to
                    // it.
                    levelShortGateData1 = new LevelShortGateData1()
                    {
                        data_level_gate = new Dictionary<int, LevelGateInfo[]>()
                    };
                    // GetTableName turns this literal into level_short_gate_data1. The digit is
                    // not upper case, so no underscore is put before it.
                    ReadLevelInfoAndParse("LevelShortGateData1", levelShortGateData1.data_level_gate);
                }
                return levelShortGateData1;
            }
        }

        public static LevelShortGateData2 LevelShortGateData2
        {
            get
            {
                if (levelShortGateData2 == null)
                {
                    levelShortGateData2 = new LevelShortGateData2()
                    {
                        data_level_gate = new Dictionary<int, LevelGateInfo[]>()
                    };
                    ReadLevelInfoAndParse("LevelShortGateData2", levelShortGateData2.data_level_gate);
                }
                return levelShortGateData2;
            }
        }

        public static LevelShortGateData3 LevelShortGateData3
        {
            get
            {
                if (levelShortGateData3 == null)
                {
                    levelShortGateData3 = new LevelShortGateData3()
                    {
                        data_level_gate = new Dictionary<int, LevelGateInfo[]>()
                    };
                    ReadLevelInfoAndParse("LevelShortGateData3", levelShortGateData3.data_level_gate);
                }
                return levelShortGateData3;
            }
        }

        public static LevelShortGateData4 LevelShortGateData4
        {
            get
            {
                if (levelShortGateData4 == null)
                {
                    levelShortGateData4 = new LevelShortGateData4()
                    {
                        data_level_gate = new Dictionary<int, LevelGateInfo[]>()
                    };
                    ReadLevelInfoAndParse("LevelShortGateData4", levelShortGateData4.data_level_gate);
                }
                return levelShortGateData4;
            }
        }

        public static LevelShortGateData5 LevelShortGateData5
        {
            get
            {
                if (levelShortGateData5 == null)
                {
                    levelShortGateData5 = new LevelShortGateData5()
                    {
                        data_level_gate = new Dictionary<int, LevelGateInfo[]>()
                    };
                    ReadLevelInfoAndParse("LevelShortGateData5", levelShortGateData5.data_level_gate);
                }
                return levelShortGateData5;
            }
        }

        public static LevelShortGateData6 LevelShortGateData6
        {
            get
            {
                if (levelShortGateData6 == null)
                {
                    levelShortGateData6 = new LevelShortGateData6()
                    {
                        data_level_gate = new Dictionary<int, LevelGateInfo[]>()
                    };
                    ReadLevelInfoAndParse("LevelShortGateData6", levelShortGateData6.data_level_gate);
                }
                return levelShortGateData6;
            }
        }

        public static LevelShortGateData7 LevelShortGateData7
        {
            get
            {
                if (levelShortGateData7 == null)
                {
                    levelShortGateData7 = new LevelShortGateData7()
                    {
                        data_level_gate = new Dictionary<int, LevelGateInfo[]>()
                    };
                    ReadLevelInfoAndParse("LevelShortGateData7", levelShortGateData7.data_level_gate);
                }
                return levelShortGateData7;
            }
        }

        public static LevelShortGateData8 LevelShortGateData8
        {
            get
            {
                if (levelShortGateData8 == null)
                {
                    levelShortGateData8 = new LevelShortGateData8()
                    {
                        data_level_gate = new Dictionary<int, LevelGateInfo[]>()
                    };
                    ReadLevelInfoAndParse("LevelShortGateData8", levelShortGateData8.data_level_gate);
                }
                return levelShortGateData8;
            }
        }

        public static LevelShortGateData9 LevelShortGateData9
        {
            get
            {
                if (levelShortGateData9 == null)
                {
                    levelShortGateData9 = new LevelShortGateData9()
                    {
                        data_level_gate = new Dictionary<int, LevelGateInfo[]>()
                    };
                    ReadLevelInfoAndParse("LevelShortGateData9", levelShortGateData9.data_level_gate);
                }
                return levelShortGateData9;
            }
        }

        public static LevelShortGateData10 LevelShortGateData10
        {
            get
            {
                if (levelShortGateData10 == null)
                {
                    levelShortGateData10 = new LevelShortGateData10()
                    {
                        data_level_gate = new Dictionary<int, LevelGateInfo[]>()
                    };
                    ReadLevelInfoAndParse("LevelShortGateData10", levelShortGateData10.data_level_gate);
                }
                return levelShortGateData10;
            }
        }
        public static LevelShortGateData11 LevelShortGateData11
        {
            get
            {
                if (levelShortGateData11 == null)
                {
                    levelShortGateData11 = new LevelShortGateData11()
                    {
                        data_level_gate = new Dictionary<int, LevelGateInfo[]>()
                    };
                    // Works like the other numbered tables; the Lua table name becomes
                    // level_short_gate_data11.
                    ReadLevelInfoAndParse("LevelShortGateData11", levelShortGateData11.data_level_gate);
                }
                return levelShortGateData11;
            }
        }

        public static MainuiData MainuiData
        {
            get
            {
                if (mainuiData == null)
                {
                    mainuiData = ReadJsonAndParse<MainuiData>();
                }
                return mainuiData;
            }
        }

        public static MissionData MissionData
        {
            get
            {
                if (missionData == null)
                {
                    missionData = ReadJsonAndParse<MissionData>();
                }
                return missionData;
            }
        }

        public static PassiveData PassiveData
        {
            get
            {
                if (passiveData == null)
                {
                    passiveData = ReadJsonAndParse<PassiveData>();
                }
                return passiveData;
            }
        }

        public static PlayerGuideData PlayerGuideData
        {
            get
            {
                if (playerGuideData == null)
                {
                    playerGuideData = ReadJsonAndParse<PlayerGuideData>();
                }
                return playerGuideData;
            }
        }

        public static PvpData PvpData
        {
            get
            {
                if (pvpData == null)
                {
                    pvpData = ReadJsonAndParse<PvpData>();
                }
                return pvpData;
            }
        }

        public static RobotAiData RobotAiData
        {
            get
            {
                if (robotAiData == null)
                {
                    robotAiData = ReadJsonAndParse<RobotAiData>();
                }
                return robotAiData;
            }
        }

        public static RobotData RobotData
        {
            get
            {
                if (robotData == null)
                {
                    robotData = ReadJsonAndParse<RobotData>();
                }
                return robotData;
            }
        }

        public static RogueData RogueData
        {
            get
            {
                if (rogueData == null)
                {
                    rogueData = ReadJsonAndParse<RogueData>();
                }
                return rogueData;
            }
        }

        public static SceneData SceneData
        {
            get
            {
                if (sceneData == null)
                {
                    sceneData = ReadJsonAndParse<SceneData>();
                }
                return sceneData;
            }
        }

        public static SecretChallengeData SecretChallengeData
        {
            get
            {
                if (secretChallengeData == null)
                {
                    secretChallengeData = ReadJsonAndParse<SecretChallengeData>();
                }
                return secretChallengeData;
            }
        }

        /// <summary>
        /// 技能
        /// </summary>
        public static SkillData SkillData
        {
            get
            {
                if (skillData == null)
                {
                    // Order matters here. The JSON load supplies the skill entries, and the two
                    // Lua passes below only overwrite fields of entries that already exist,
                    // skipping rows whose key is missing.
                    skillData = ReadJsonAndParse<SkillData>();
                    ReadSkillBaseAndParse("SkillData", skillData.data_skill_base);
                    ReadSkillLevAndParse("SkillData", skillData.data_skill_lev);
                }
                return skillData;
            }
        }

        public static SoundData SoundData
        {
            get
            {
                if (soundData == null)
                {
                    soundData = ReadJsonAndParse<SoundData>();
                }
                return soundData;
            }
        }

        public static SpineData SpineData
        {
            get
            {
                if (spineData == null)
                {
                    spineData = ReadJsonAndParse<SpineData>();
                }
                return spineData;
            }
        }

        public static StrategyUnitData StrategyUnitData
        {
            get
            {
                if (strategyUnitData == null)
                {
                    strategyUnitData = ReadJsonAndParse<StrategyUnitData>();
                }
                return strategyUnitData;
            }
        }

        public static UnitData UnitData
        {
            get
            {
                if (unitData == null)
                {
                    // Same rule as SkillData: ReadUnitDataAndParse only updates units that the
                    // JSON load already created.
                    unitData = ReadJsonAndParse<UnitData>();
                    ReadUnitDataAndParse("UnitData", unitData.data_unit_data);
                }
                return unitData;
            }
        }

        /// <summary>
        /// Deserializes JSON text for one table named in snake_case and stores the result, through
        /// reflection, in the matching static field. Errors are logged instead of thrown. For
        /// arena_cross_data, the class becomes ArenaCrossData and the field becomes arenaCrossData.
        /// </summary>
        private static void ParseTableByLua(string tableName, string json)
        {
            long startTime = Utils.GetTimeInMillisecond();
            try
            {
                string className = GetClassName(tableName);
                Type referenceType = ClassUtils.GetClass(AssemblyType.Bussiness, "Game.BussinessData." + className);
                // Deserializes into the runtime type found above. Malformed JSON throws and lands
                // in the catch, which leaves the field unchanged.
                object instance = JsonConvert.DeserializeObject(json, referenceType);
                // Only the first letter is lower-cased, so apart from that the field must be named
                // exactly like the class: DataItem maps to dataItem.
                string fieldName = className.Substring(0, 1).ToLower() + className.Substring(1);
                ClassUtils.SetStaticFieldValue(typeof(DT), fieldName, instance);
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat("解析json[{0}]异常[{1}]", tableName, exception.Message);
                Debug.LogException(exception);
            }
            // Timing is logged even when parsing failed.
            var endTime = Utils.GetTimeInMillisecond();
            PrintUtils.LogColorFormat("主动解析表[{0}]耗时{1}", tableName, endTime - startTime);
        }

        /// <summary>
        /// 读取JSON文件并解析
        /// </summary>
        private static T ReadJsonAndParse<T>() where T : ITableData
        {
            // This class only ever sets isUseTableFile to false, through its initializer and
            // Initialize, so loads go through ReadLuaJsonAndParse unless something outside changes
            // it.
            if (isUseTableFile)
            {
                string json_name = GetTableName(typeof(T));
                // For HeroData, this path is JsonTablePath/hero_data.json.
                string tablePath = string.Format("{0}/{1}.json", PathContext.JsonTablePath, json_name);
                // The read sits outside the try, so a read failure is not caught here; only
                // deserialization errors are logged.
                string json = UtilsIO.ReadAllText(tablePath);
                try
                {
                    long startTime = Utils.GetTimeInMillisecond();
                    T instance = JsonConvert.DeserializeObject<T>(json);
                    var endTime = Utils.GetTimeInMillisecond();
                    PrintUtils.LogColorFormat("解析表[{0}]耗时{1}", json_name, endTime - startTime);
                    return instance;
                }
                catch (Exception e)
                {
                    Debug.LogErrorFormat("解析json[{0}]异常[{1}]", json_name, e.Message);
                    Debug.LogException(e);
                }
            }
            else
            {
                // This branch returns directly, so the default at the end is reached only after a
                // caught file-parse error.
                return ReadLuaJsonAndParse<T>();
            }
            // default(T) is null for these table classes, and the property getters then leave
            // their field null.
            return default(T);
        }

        private static T ReadLuaJsonAndParse<T>() where T : ITableData
        {
            string json_name = GetTableName(typeof(T));
            // A null text from GetTableJsonFromLua, which happens when the converter is not ready,
            // makes Newtonsoft throw ArgumentNullException. The catch below logs it and returns
            // default(T).
            string jsonText = GetTableJsonFromLua(json_name);
            try
            {
                long startTime = Utils.GetTimeInMillisecond();
                T instance = JsonConvert.DeserializeObject<T>(jsonText);
                var endTime = Utils.GetTimeInMillisecond();
                PrintUtils.LogColorFormat("解析表[{0}]耗时{1}", json_name, endTime - startTime);
                return instance;
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat("解析json[{0}]异常[{1}]", json_name, e.Message);
                Debug.LogException(e);
            }
            return default(T);
        }

        /// <summary>
        /// 获取表的json
        /// </summary>
        public static string GetTableJsonFromLua(string tableName)
        {
            // The lookup runs only while parseFunc is null. Once the method is found, parseFunc
            // and luaTableConverter are reused for the rest of the process.
            if (parseFunc == null)
            {
                var tableObj = ctx.LuaState["LuaTableConverter"] as LuaTable;
                if (tableObj != null)
                {
                    luaTableConverter = tableObj["Instance"] as LuaTable;
                    if (luaTableConverter != null)
                    {
                        parseFunc = luaTableConverter["GetTableJsonFromLua"] as LuaFunction;
                    }
                }
            }
            if (parseFunc != null && luaTableConverter != null)
            {
                // Called as a Lua method with the converter instance as self. It receives the
                // snake_case table name and returns that table's JSON text.
                return parseFunc.Invoke<LuaTable, string, string>(luaTableConverter, tableName);
            }
            // Returned when LuaTableConverter, its Instance or the method is not available yet.
            return null;
        }

        /// <summary>
        /// Same lazy lookup and null return as GetTableJsonFromLua, but for one skill tree selected
        /// by play id.
        /// </summary>
        public static string GetSkillTreeFromLua(int playId)
        {
            if (skillTreeparseFunc == null)
            {
                var tableObj = ctx.LuaState["LuaTableConverter"] as LuaTable;
                if (tableObj != null)
                {
                    luaTableConverter = tableObj["Instance"] as LuaTable;
                    if (luaTableConverter != null)
                    {
                        skillTreeparseFunc = luaTableConverter["GetSkillTreeFromLua"] as LuaFunction;
                    }
                }
            }
            if (skillTreeparseFunc != null && luaTableConverter != null)
            {
                return skillTreeparseFunc.Invoke<LuaTable, int, string>(luaTableConverter, playId);
            }
            return null;
        }

        /// <summary>
        /// 从Lua中获取指定表格的所有数据字符串
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="curSubTableName"></param>
        /// <returns></returns>
        public static string GetTableStringFromLua(string tableName, string curSubTableName)
        {
            // These direct helpers look up LuaTableConverter.Instance on every call without null
            // checks, so they need the Lua side to be loaded. The local variable shadows the
            // static field, which stays untouched.
            var luaTableConverter = ctx.LuaState["LuaTableConverter"] as LuaTable;
            LuaTable reTable = luaTableConverter["Instance"] as LuaTable;
            // curSubTableName selects one sub-table, such as data_level_gate. The result is
            // newline-separated rows of pipe-separated fields, which the Read…AndParse methods
            // split by position.
            return (reTable["GetTableStringFromLua"] as LuaFunction).Invoke<LuaTable, string, string, string>(reTable, tableName, curSubTableName);
        }

        public static string GetSingleLevelGateTableStringFromLua(int levelGateId)
        {
            var luaTableConverter = ctx.LuaState["LuaTableConverter"] as LuaTable;
            LuaTable reTable = luaTableConverter["Instance"] as LuaTable;
            // Returns the rows of one level gate id in the gate row format. Its first field is
            // skipped by GetSingleLevelInfoAndParse.
            return (reTable["GetSingleLevelGateData"] as LuaFunction).Invoke<LuaTable, int, string>(reTable, levelGateId);
        }

        /// <summary>
        /// Lua表的主动解析
        /// </summary>
        /// <param name="func"></param>
        public static void LoadJsonByFunc(string func)
        {
            // func names a method on the Lua instance, which is invoked with the instance as its
            // only argument. A name with no matching Lua function gives null here, and the call
            // then throws NullReferenceException.
            var luaTableConverter = ctx.LuaState["LuaTableConverter"] as LuaTable;
            LuaTable reTable = luaTableConverter["Instance"] as LuaTable;
            (reTable[func] as LuaFunction).Call<LuaTable>(reTable);
        }

        /// <summary>
        /// Same call style as LoadJsonByFunc, with name passed as a second argument.
        /// </summary>
        public static void CleanDataByFuncName(string func, string name)
        {
            var luaTableConverter = ctx.LuaState["LuaTableConverter"] as LuaTable;
            LuaTable reTable = luaTableConverter["Instance"] as LuaTable;
            (reTable[func] as LuaFunction).Call<LuaTable, string>(reTable, name);
        }

        /// <summary>
        /// 读取技能树文件并解析(内部缓存)
        /// </summary>
        public static SkillTreeInfo ReadAndPareSkillTree(int playId)
        {
            // Returns the cached tree when one exists; otherwise it asks Lua, parses the result
            // and caches it. A failed parse is logged and not cached, so the next call asks Lua
            // again. JSON text that parses to null is cached as null.
            SkillTreeInfo info = null;
            if (!dictSkillTreeInfo.TryGetValue(playId, out info))
            {
                string json = GetSkillTreeFromLua(playId);
                try
                {
                    info = JsonConvert.DeserializeObject<SkillTreeInfo>(json);
                    // Add cannot collide here, because this branch runs only when TryGetValue
                    // found no entry.
                    dictSkillTreeInfo.Add(playId, info);
                }
                catch (Exception e)
                {
                    Debug.LogErrorFormat("解析json[skill_{0}]异常[{1}]", playId, e.Message);
                    Debug.LogException(e);
                }
            }
            return info;
        }

        /// <summary>
        /// 解析竞技场对手阵容数据
        /// </summary>
        public static Sc16502 ParseSc16502FromJson(string jsonText)
        {
            // There is no catch, so deserialization errors, including those from a null text,
            // reach the caller.
            return (JsonConvert.DeserializeObject<Sc16502>(jsonText));
        }

        public static Sc16510 ParseSc16510FromJson(string jsonText)
        {
            // Same as ParseSc16502FromJson: any deserialization error propagates to the caller.
            return (JsonConvert.DeserializeObject<Sc16510>(jsonText));
        }

        public static void ParseAllTable()
        {
        }

        private static string GetTableName(Type type)
        {
            // Uses the short type name, so the namespace plays no part in the table name.
            return GetTableName(type.Name);
        }

        /// <summary>
        /// 获取Json表的名字
        /// <para>ConvertToSnakeCase</para>
        /// </summary>
        private static string GetTableName(string input)
        {
            // Converts PascalCase to snake_case: each upper-case letter after the first gets an
            // underscore before it and is lower-cased. ArenaCrossData gives arena_cross_data.
            // Consecutive capitals are split one by one, so AB gives a_b.
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < input.Length; i++)
            {
                char c = input[i];
                // The i > 0 test keeps a leading underscore off. Digits are not upper case, so
                // LevelShortGateData10 gives level_short_gate_data10.
                if (i > 0 && Char.IsUpper(c))
                {
                    result.Append('_');
                }
                result.Append(Char.ToLower(c));
            }
            return result.ToString();
        }

        /// <summary>
        /// 通过Json表名获取类名
        /// </summary>
        private static string GetClassName(string tableName)
        {
            TextInfo ti = CultureInfo.InvariantCulture.TextInfo;
            // Reverses GetTableName for simple names by splitting on underscores, dropping empty
            // parts, title-casing each part and joining them. arena_cross_data gives
            // ArenaCrossData, and a doubled underscore changes nothing. Title-casing uses the
            // invariant culture's rules.
            return string.Concat(tableName.Split('_', StringSplitOptions.None).Where((string part) => !string.IsNullOrEmpty(part)).Select((string part) => ti.ToTitleCase(part.ToLower())));
        }

        /// <summary>
        /// 读取层关卡数据
        /// </summary>
        public static LevelGateInfo[] GetSingleLevelInfoAndParse(int levelGateId)
        {
            // Returns the rows for one level gate id and caches them in
            // LevelShortGateData.data_level_gate. The first call also triggers that property's
            // JSON load.
            long startTime1 = Utils.GetTimeInMillisecond();
            // listLevelGate is shared scratch space. Clearing it first drops anything left behind
            // by an earlier call that threw midway.
            listLevelGate.Clear();
            LevelGateInfo[] levelGateArray = null;
            // A cache hit returns the same array every earlier caller received, so changes a
            // caller makes to it are seen by later callers.
            if (LevelShortGateData.data_level_gate.TryGetValue(levelGateId, out levelGateArray))
            {
                PrintUtils.LogColorFormat("LevelShortGateData获取ID数据[{0}]耗时{1}(缓存)", levelGateId, Utils.GetTimeInMillisecond() - startTime1);
                return levelGateArray;
            }

            string pveString = GetSingleLevelGateTableStringFromLua(levelGateId);
            // A null or empty answer returns null and caches nothing, so the next call asks Lua
            // again.
            if (string.IsNullOrEmpty(pveString))
            {
                return null;
            }
            // Blank pieces, such as the one after a trailing newline, are skipped below.
            string[] strArray = pveString.Split("\n", StringSplitOptions.None);
            // There is no catch here: a short row or a non-numeric field throws
            // IndexOutOfRangeException or FormatException to the caller, and nothing is cached.
            foreach (string str in strArray)
            {
                if (str.Length <= 0)
                {
                    continue;
                }
                LevelGateInfo levelGateInfo = new LevelGateInfo();
                string[] strArray2 = str.Split("|", StringSplitOptions.None);
                // Field 0 of each row is skipped by the increment before the first read. Fields 1
                // to 14 hold the fixed gate values; the float ones are parsed with the invariant
                // culture, so 0.5 reads the same on any device.
                int num = 0;
                num++;
                levelGateInfo.gate_id = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.settle_gate_id = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.startRound = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.time = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.lev = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.monster_interval = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.carriage_interval = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.is_boss_gate = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.unit_tips_id = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.sp_factor = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.total_sp = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.phy_factor = Convert.ToSingle(strArray2[num], CultureInfo.InvariantCulture);
                num++;
                levelGateInfo.hp_factor = Convert.ToSingle(strArray2[num], CultureInfo.InvariantCulture);
                num++;
                levelGateInfo.pvp_sp_factor = Convert.ToSingle(strArray2[num], CultureInfo.InvariantCulture);
                num++;
                // From here on, the row holds variable-length groups, each a count followed by
                // that many values, read in this order: line ids, skill ids, npc pairs, then
                // carriage groups. A count of 0 leaves the array null rather than empty.
                int len1 = Convert.ToInt32(strArray2[num]);
                num++;
                if (len1 > 0)
                {
                    levelGateInfo.lineIds = new int[len1];
                    for (int i = 0; i < len1; i++)
                    {
                        levelGateInfo.lineIds[i] = Convert.ToInt32(strArray2[num]); num++;
                    }
                }
                int len2 = Convert.ToInt32(strArray2[num]);
                num++;
                if (len2 > 0)
                {
                    levelGateInfo.skill_list = new int[len2];
                    for (int i = 0; i < len2; i++)
                    {
                        levelGateInfo.skill_list[i] = Convert.ToInt32(strArray2[num]); num++;
                    }
                }
                int len3 = Convert.ToInt32(strArray2[num]);
                num++;
                if (len3 > 0)
                {
                    // Each npc entry takes two consecutive fields.
                    levelGateInfo.npc_list = new int[len3][];
                    for (int i = 0; i < len3; i++)
                    {
                        levelGateInfo.npc_list[i] = new int[2];
                        levelGateInfo.npc_list[i][0] = Convert.ToInt32(strArray2[num]); num++;
                        levelGateInfo.npc_list[i][1] = Convert.ToInt32(strArray2[num]); num++;
                    }
                }
                int len4 = Convert.ToInt32(strArray2[num]);
                num++;
                if (len4 > 0)
                {
                    // Carriage data nests twice: an outer count, then for each carriage an inner
                    // count followed by three fields per entry. For example, 1|2|a|b|c|d|e|f gives
                    // one carriage holding two triples.
                    levelGateInfo.carriage_npc_list = new int[len4][][];
                    for (int j = 0; j < len4; j++)
                    {
                        // An inner count of 0 leaves that carriage slot null.
                        int len5 = Convert.ToInt32(strArray2[num]);
                        num++;
                        if (len5 > 0)
                        {
                            levelGateInfo.carriage_npc_list[j] = new int[len5][];
                            for (int i = 0; i < len5; i++)
                            {
                                levelGateInfo.carriage_npc_list[j][i] = new int[3];
                                levelGateInfo.carriage_npc_list[j][i][0] = Convert.ToInt32(strArray2[num]); num++;
                                levelGateInfo.carriage_npc_list[j][i][1] = Convert.ToInt32(strArray2[num]); num++;
                                levelGateInfo.carriage_npc_list[j][i][2] = Convert.ToInt32(strArray2[num]); num++;
                            }
                        }
                    }
                }
                listLevelGate.Add(levelGateInfo);
            }
            levelGateArray = listLevelGate.ToArray();
            // TryAdd does nothing if the id is already present.
            LevelShortGateData.data_level_gate.TryAdd(levelGateId, levelGateArray);
            // Cleared again so the shared list does not keep references to these gate objects
            // after the call.
            listLevelGate.Clear();
            PrintUtils.LogColorFormat("LevelShortGateData获取ID数据[{0}]耗时{1}", levelGateId, Utils.GetTimeInMillisecond() - startTime1);
            return levelGateArray;
        }

        /// <summary>
        /// 通过Lua直接读取各个层数据
        /// </summary>
        /// <param name="luaTableName"></param>
        /// <param name="dataLevelGate"></param>
        static void ReadLevelInfoAndParse(string luaTableName, Dictionary<int, LevelGateInfo[]> dataLevelGate)
        {
            // Fetches the data_level_gate sub-table of one numbered table, for example
            // level_short_gate_data3, in the gate row format. Here field 0 is read as the layer
            // index and used as the dictionary key.
            string addMoneyString = GetTableStringFromLua(GetTableName(luaTableName), "data_level_gate");
            string[] strArray = addMoneyString.Split("\n", StringSplitOptions.None);

            // Rows are grouped by layer in first-seen order, keeping row order within each layer.
            // The arrays are built only after all rows are read.
            Dictionary<int, List<LevelGateInfo>> layerInfo = new Dictionary<int, List<LevelGateInfo>>();

            long startTime1 = Utils.GetTimeInMillisecond();
            foreach (string str in strArray)
            {
                if (str.Length <= 0)
                {
                    continue;
                }
                LevelGateInfo levelGateInfo = new LevelGateInfo();
                string[] strArray2 = str.Split("|", StringSplitOptions.None);
                int num = 0;
                int layerIndex = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.gate_id = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.settle_gate_id = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.startRound = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.time = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.lev = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.monster_interval = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.carriage_interval = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.is_boss_gate = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.unit_tips_id = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.sp_factor = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.total_sp = Convert.ToInt32(strArray2[num]);
                num++;
                levelGateInfo.phy_factor = Convert.ToSingle(strArray2[num], CultureInfo.InvariantCulture);
                num++;
                levelGateInfo.hp_factor = Convert.ToSingle(strArray2[num], CultureInfo.InvariantCulture);
                num++;
                levelGateInfo.pvp_sp_factor = Convert.ToSingle(strArray2[num], CultureInfo.InvariantCulture);
                num++;

                // The variable-length groups follow the same count-then-values layout as in
                // GetSingleLevelInfoAndParse, and a zero count leaves the array null.
                int len1 = Convert.ToInt32(strArray2[num]);
                num++;
                if (len1 > 0)
                {
                    levelGateInfo.lineIds = new int[len1];
                    for (int i = 0; i < len1; i++)
                    {
                        levelGateInfo.lineIds[i] = Convert.ToInt32(strArray2[num]); num++;
                    }
                }
                int len2 = Convert.ToInt32(strArray2[num]);
                num++;
                if (len2 > 0)
                {
                    levelGateInfo.skill_list = new int[len2];
                    for (int i = 0; i < len2; i++)
                    {
                        levelGateInfo.skill_list[i] = Convert.ToInt32(strArray2[num]); num++;
                    }
                }
                int len3 = Convert.ToInt32(strArray2[num]);
                num++;
                if (len3 > 0)
                {
                    levelGateInfo.npc_list = new int[len3][];
                    for (int i = 0; i < len3; i++)
                    {
                        levelGateInfo.npc_list[i] = new int[2];
                        levelGateInfo.npc_list[i][0] = Convert.ToInt32(strArray2[num]); num++;
                        levelGateInfo.npc_list[i][1] = Convert.ToInt32(strArray2[num]); num++;
                    }
                }
                int len4 = Convert.ToInt32(strArray2[num]);
                num++;
                if (len4 > 0)
                {
                    levelGateInfo.carriage_npc_list = new int[len4][][];
                    for (int j = 0; j < len4; j++)
                    {
                        int len5 = Convert.ToInt32(strArray2[num]);
                        num++;
                        if (len5 > 0)
                        {
                            levelGateInfo.carriage_npc_list[j] = new int[len5][];
                            for (int i = 0; i < len5; i++)
                            {
                                levelGateInfo.carriage_npc_list[j][i] = new int[3];
                                levelGateInfo.carriage_npc_list[j][i][0] = Convert.ToInt32(strArray2[num]); num++;
                                levelGateInfo.carriage_npc_list[j][i][1] = Convert.ToInt32(strArray2[num]); num++;
                                levelGateInfo.carriage_npc_list[j][i][2] = Convert.ToInt32(strArray2[num]); num++;
                            }
                        }
                    }
                }

                // Example: rows with layers 1, 1 and 2 give layer 1 a two-element array in row
                // order and layer 2 a one-element array.
                List<LevelGateInfo> levelInfoList = null;
                if (layerInfo.TryGetValue(layerIndex, out levelInfoList))
                {
                    levelInfoList.Add(levelGateInfo);
                }
                else
                {
                    levelInfoList = new List<LevelGateInfo>();
                    levelInfoList.Add(levelGateInfo);
                    layerInfo.Add(layerIndex, levelInfoList);
                }
            }

            foreach (var layerId in layerInfo.Keys)
            {
                var levelInfoList = layerInfo[layerId];
                // Add throws if the target dictionary already holds a layer key, so the target
                // must start empty, as the getters make it.
                dataLevelGate.Add(layerId, levelInfoList.ToArray());
            }
            var endTime = Utils.GetTimeInMillisecond();
            PrintUtils.LogColorFormat("Lua解析表[{0}]耗时{1}", luaTableName, endTime - startTime1);
        }

        /// <summary>
        /// 通过Lua直接读取各个技能的基本数据
        /// </summary>
        /// <param name="luaTableName"></param>
        /// <param name="dataSkillBase"></param>
        private static void ReadSkillBaseAndParse(string luaTableName, Dictionary<int, SkillInfo> dataSkillBase)
        {
            // Overwrites fields of skill entries already loaded from JSON. Each row is a base id
            // followed by 19 values in fixed order, 20 fields in all.
            string addMoneyString = GetTableStringFromLua(GetTableName(luaTableName), "data_skill_base");
            string[] strArray = addMoneyString.Split("\n", StringSplitOptions.None);

            long startTime1 = Utils.GetTimeInMillisecond();
            foreach (string str in strArray)
            {
                if (str.Length <= 0)
                {
                    continue;
                }
                // Every field is parsed before the key lookup, so a malformed row throws even when
                // its key is unknown. Fields after the twentieth are ignored.
                string[] strArray2 = str.Split("|", StringSplitOptions.None);
                int num = 0;
                int baseId = Convert.ToInt32(strArray2[num]); num++;
                int skillId = Convert.ToInt32(strArray2[num]); num++;
                int defenseId = Convert.ToInt32(strArray2[num]); num++;
                int atkType = Convert.ToInt32(strArray2[num]); num++;
                int is_boom = Convert.ToInt32(strArray2[num]); num++;
                int is_ballistic = Convert.ToInt32(strArray2[num]); num++;
                int dmg_type = Convert.ToInt32(strArray2[num]); num++;
                int is_continue_skill = Convert.ToInt32(strArray2[num]); num++;
                int is_cd_skill = Convert.ToInt32(strArray2[num]); num++;
                int is_dmg_range = Convert.ToInt32(strArray2[num]); num++;
                int is_elite_boss = Convert.ToInt32(strArray2[num]); num++;
                int skill_type = Convert.ToInt32(strArray2[num]); num++;
                int rel_type = Convert.ToInt32(strArray2[num]); num++;
                int priority = Convert.ToInt32(strArray2[num]); num++;
                int is_lock_target = Convert.ToInt32(strArray2[num]); num++;
                int do_break = Convert.ToInt32(strArray2[num]); num++;
                int not_target_rel = Convert.ToInt32(strArray2[num]); num++;
                int geometry_rel_dir_type = Convert.ToInt32(strArray2[num]); num++;
                int geometry_rel_range_type = Convert.ToInt32(strArray2[num]); num++;
                int not_change_anim_speed = Convert.ToInt32(strArray2[num]);

                SkillInfo skillInfo = null;
                // Rows whose base id is not in the JSON dictionary are skipped, so the Lua text
                // cannot add new skills.
                if (!dataSkillBase.TryGetValue(baseId, out skillInfo)) continue;
                skillInfo.id = skillId;
                skillInfo.defense_id = defenseId;
                skillInfo.atk_type = atkType;
                skillInfo.is_boom = is_boom;
                skillInfo.is_ballistic = is_ballistic;
                skillInfo.dmg_type = dmg_type;
                skillInfo.is_continue_skill = is_continue_skill;
                skillInfo.is_cd_skill = is_cd_skill;
                skillInfo.is_dmg_range = is_dmg_range;
                skillInfo.is_elite_boss = is_elite_boss;
                skillInfo.skill_type = skill_type;
                skillInfo.rel_type = rel_type;
                skillInfo.priority = priority;
                skillInfo.is_lock_target = is_lock_target;
                skillInfo.do_break = do_break;
                skillInfo.not_target_rel = not_target_rel;
                skillInfo.geometry_rel_dir_type = geometry_rel_dir_type;
                skillInfo.geometry_rel_range_type = geometry_rel_range_type;
                skillInfo.not_change_anim_speed = not_change_anim_speed;
            }

            var endTime = Utils.GetTimeInMillisecond();
            PrintUtils.LogColorFormat("Lua解析表[{0}]耗时{1}", luaTableName, endTime - startTime1);
        }

        /// <summary>
        /// 通过Lua直接读取技能的各级数据
        /// </summary>
        /// <param name="luaTableName"></param>
        /// <param name="dataSkillLev"></param>
        private static void ReadSkillLevAndParse(string luaTableName, Dictionary<int, SkillLevInfo> dataSkillLev)
        {
            // Same overwrite-only pass for skill levels: each row is a key, then 24 integers, then
            // name and desc, 27 fields in all.
            string addMoneyString = GetTableStringFromLua(GetTableName(luaTableName), "data_skill_lev");
            string[] strArray = addMoneyString.Split("\n", StringSplitOptions.None);

            long startTime1 = Utils.GetTimeInMillisecond();
            foreach (string str in strArray)
            {
                if (str.Length <= 0)
                {
                    continue;
                }
                string[] strArray2 = str.Split("|", StringSplitOptions.None);
                int num = 0;
                int key = Convert.ToInt32(strArray2[num]); num++;
                int id = Convert.ToInt32(strArray2[num]); num++;
                int lev = Convert.ToInt32(strArray2[num]); num++;
                int release_num = Convert.ToInt32(strArray2[num]); num++;
                int cooling_time = Convert.ToInt32(strArray2[num]); num++;
                int pre_cooling_time = Convert.ToInt32(strArray2[num]); num++;
                int interval_time = Convert.ToInt32(strArray2[num]); num++;
                int append_crit = Convert.ToInt32(strArray2[num]); num++;
                int dmg_factor = Convert.ToInt32(strArray2[num]); num++;
                int dmg_append = Convert.ToInt32(strArray2[num]); num++;
                int final_dmg_append = Convert.ToInt32(strArray2[num]); num++;
                int is_not_dmg = Convert.ToInt32(strArray2[num]); num++;
                int dmg_type = Convert.ToInt32(strArray2[num]); num++;
                int attr_type = Convert.ToInt32(strArray2[num]); num++;
                int dmg_show = Convert.ToInt32(strArray2[num]); num++;
                int play_id = Convert.ToInt32(strArray2[num]); num++;
                int target_type = Convert.ToInt32(strArray2[num]); num++;
                int quick_find_target = Convert.ToInt32(strArray2[num]); num++;
                int spec_sign = Convert.ToInt32(strArray2[num]); num++;
                int priority_type = Convert.ToInt32(strArray2[num]); num++;
                int second_priority_type = Convert.ToInt32(strArray2[num]); num++;
                int target_num = Convert.ToInt32(strArray2[num]); num++;
                int atk_num = Convert.ToInt32(strArray2[num]); num++;
                int bullet_num = Convert.ToInt32(strArray2[num]); num++;
                int max_trigger_num = Convert.ToInt32(strArray2[num]); num++;
                // Text fields are taken as they are. Because rows are split on '|', desc cannot
                // contain that character, and anything after a further '|' is dropped.
                string name = strArray2[num]; num++;
                string desc = strArray2[num];

                SkillLevInfo skillLevInfo = null;
                // Unknown keys are skipped, as in the skill base pass.
                if (!dataSkillLev.TryGetValue(key, out skillLevInfo)) continue;
                skillLevInfo.id = id;
                skillLevInfo.lev = lev;
                skillLevInfo.release_num = release_num;
                skillLevInfo.cooling_time = cooling_time;
                skillLevInfo.pre_cooling_time = pre_cooling_time;
                skillLevInfo.interval_time = interval_time;
                skillLevInfo.append_crit = append_crit;
                skillLevInfo.dmg_factor = dmg_factor;
                skillLevInfo.dmg_append = dmg_append;
                skillLevInfo.final_dmg_append = final_dmg_append;
                skillLevInfo.is_not_dmg = is_not_dmg;
                skillLevInfo.dmg_type = dmg_type;
                skillLevInfo.attr_type = attr_type;
                skillLevInfo.dmg_show = dmg_show;
                skillLevInfo.play_id = play_id;
                skillLevInfo.target_type = target_type;
                skillLevInfo.quick_find_target = quick_find_target;
                skillLevInfo.spec_sign = spec_sign;
                skillLevInfo.priority_type = priority_type;
                skillLevInfo.second_priority_type = second_priority_type;
                skillLevInfo.target_num = target_num;
                skillLevInfo.atk_num = atk_num;
                skillLevInfo.bullet_num = bullet_num;
                skillLevInfo.max_trigger_num = max_trigger_num;
                skillLevInfo.name = name;
                skillLevInfo.desc = desc;
            }

            var endTime = Utils.GetTimeInMillisecond();
            PrintUtils.LogColorFormat("Lua解析表[{0}]耗时{1}", luaTableName, endTime - startTime1);
        }

        /// <summary>
        /// 通过Lua直接读取各英雄的升级经验数据
        /// </summary>
        /// <param name="luaTableName"></param>
        /// <param name="dataStepUp"></param>
        private static void ReadHeroStepUpAndParse(string luaTableName, Dictionary<int, HeroStepUpInfo> dataStepUp)
        {
            // Builds a new step-up entry for each row, keyed by field 0, rather than updating
            // existing entries.
            string tableString = GetTableStringFromLua(GetTableName(luaTableName), "data_step_up");
            string[] strArray = tableString.Split("\n", StringSplitOptions.None);

            long startTime1 = Utils.GetTimeInMillisecond();
            foreach (string str in strArray)
            {
                if (str.Length <= 0)
                {
                    continue;
                }
                HeroStepUpInfo heroStepUpInfo = new HeroStepUpInfo();
                string[] strArray2 = str.Split("|", StringSplitOptions.None);
                int num = 0;
                int keyId = Convert.ToInt32(strArray2[num]);
                num++;
                heroStepUpInfo.id = Convert.ToInt32(strArray2[num]);
                num++;
                // Field 2 counts the skill-level pairs that follow. For example, 7|7|2|101|1|102|3
                // gives key 7, id 7 and skill_lev [[101,1],[102,3]]. A count of 0 leaves skill_lev
                // null.
                int len1 = Convert.ToInt32(strArray2[num]);
                num++;
                if (len1 > 0)
                {
                    heroStepUpInfo.skill_lev = new int[len1][];
                    for (int i = 0; i < len1; i++)
                    {
                        heroStepUpInfo.skill_lev[i] = new int[2];
                        heroStepUpInfo.skill_lev[i][0] = Convert.ToInt32(strArray2[num]); num++;
                        heroStepUpInfo.skill_lev[i][1] = Convert.ToInt32(strArray2[num]); num++;
                    }
                }
                // Add throws ArgumentException on a repeated key, which ends the parse and
                // propagates out of the HeroData getter.
                dataStepUp.Add(keyId, heroStepUpInfo);
            }

            var endTime = Utils.GetTimeInMillisecond();
            PrintUtils.LogColorFormat("Lua解析表[{0}]耗时{1}", luaTableName, endTime - startTime1);
        }

        /// <summary>
        /// 通过Lua直接读取各层的计时数据
        /// </summary>
        /// <param name="luaTableName"></param>
        /// <param name="dataCounters"></param>
        private static void ReadLevelCounterAndParse(string luaTableName, Dictionary<int, LevelCounterInfo[]> dataCounters)
        {
            // Each row is layer, max_time, round and round_type, and the rows are grouped into one
            // array per layer.
            string tableString = GetTableStringFromLua(GetTableName(luaTableName), "data_counters");
            string[] strArray = tableString.Split("\n", StringSplitOptions.None);

            Dictionary<int, List<LevelCounterInfo>> layerInfo = new Dictionary<int, List<LevelCounterInfo>>();

            long startTime1 = Utils.GetTimeInMillisecond();
            foreach (string str in strArray)
            {
                if (str.Length <= 0)
                {
                    continue;
                }
                LevelCounterInfo counterInfo = new LevelCounterInfo();
                string[] strArray2 = str.Split("|", StringSplitOptions.None);
                int num = 0;
                int layerIndex = Convert.ToInt32(strArray2[num]);
                num++;
                counterInfo.max_time = Convert.ToInt32(strArray2[num]);
                num++;
                counterInfo.round = Convert.ToInt32(strArray2[num]);
                num++;
                counterInfo.round_type = Convert.ToInt32(strArray2[num]);
                num++;

                List<LevelCounterInfo> counterInfos = null;
                if(layerInfo.TryGetValue(layerIndex, out counterInfos))
                {
                    counterInfos.Add(counterInfo);
                }
                else
                {
                    counterInfos = new List<LevelCounterInfo>();
                    counterInfos.Add(counterInfo);
                    layerInfo.Add(layerIndex, counterInfos);
                }
            }

            foreach (var info in layerInfo)
            {
                var counterInfo = layerInfo[info.Key];
                // For example, rows 1|60|1|0 and 1|90|2|0 give dataCounters[1] two entries in that
                // order. Add needs the target dictionary to start empty.
                dataCounters.Add(info.Key,counterInfo.ToArray());
            }

            var endTime = Utils.GetTimeInMillisecond();
            PrintUtils.LogColorFormat("Lua解析表[{0}]耗时{1}", luaTableName, endTime - startTime1);
        }

        /// <summary>
        /// 通过Lua直接读取各层的障碍数据
        /// </summary>
        /// <param name="luaTableName"></param>
        /// <param name="dataBarriers"></param>
        private static void ReadLevelBarriersAndParse(string luaTableName, Dictionary<int, LevelBarrierInfo[]> dataBarriers)
        {
            // Each row is layer, grid and groupIndex, then a barrier count and that many barrier
            // values. For example, 2|15|0|3|4|5|6 gives layer 2, grid 15, group 0 and barriers
            // [4,5,6].
            string tableString = GetTableStringFromLua(GetTableName(luaTableName), "data_barriers");
            string[] strArray = tableString.Split("\n", StringSplitOptions.None);

            Dictionary<int, List<LevelBarrierInfo>> layerInfo = new Dictionary<int, List<LevelBarrierInfo>>();

            long startTime1 = Utils.GetTimeInMillisecond();
            foreach (string str in strArray)
            {
                if (str.Length <= 0)
                {
                    continue;
                }
                LevelBarrierInfo barrierInfo = new LevelBarrierInfo();
                string[] strArray2 = str.Split("|", StringSplitOptions.None);
                int num = 0;
                int layerIndex = Convert.ToInt32(strArray2[num]);
                num++;
                barrierInfo.grid = Convert.ToInt32(strArray2[num]);
                num++;
                barrierInfo.groupIndex = Convert.ToInt32(strArray2[num]);
                num++;
                int barriersNum = Convert.ToInt32(strArray2[num]);
                num++;
                // A count of 0 leaves barriers null.
                if (barriersNum > 0)
                {
                    barrierInfo.barriers = new int[barriersNum];
                    for (int j = 0; j < barriersNum; j++)
                    {
                        barrierInfo.barriers[j] = Convert.ToInt32(strArray2[num]);
                        num++;
                    }
                }

                List<LevelBarrierInfo> barrierInfos = null;
                if (layerInfo.TryGetValue(layerIndex, out barrierInfos))
                {
                    barrierInfos.Add(barrierInfo);
                }
                else
                {
                    barrierInfos = new List<LevelBarrierInfo>();
                    barrierInfos.Add(barrierInfo);
                    layerInfo.Add(layerIndex, barrierInfos);
                }
            }

            foreach (var info in layerInfo)
            {
                var barrierInfo = layerInfo[info.Key];
                // Produces one array per layer in first-seen row order. Add throws if the layer is
                // already in dataBarriers.
                dataBarriers.Add(info.Key,barrierInfo.ToArray());
            }

            var endTime = Utils.GetTimeInMillisecond();
            PrintUtils.LogColorFormat("Lua解析表[{0}]耗时{1}", luaTableName, endTime - startTime1);
        }

        /// <summary>
        /// Fills the BattleSummonInfo under each row's key, adding it when the key is new.
        /// </summary>
        private static void ReadBattleSummonDataAndParse(string luaTableName, Dictionary<int, BattleSummonInfo> dataGetSummon)
        {
            // Each row is a key followed by 13 integers, 14 fields in all; fields beyond these are
            // ignored.
            string summonString = GetTableStringFromLua(GetTableName(luaTableName), "data_get_summon");
            string[] strArray = summonString.Split("\n", StringSplitOptions.None);

            long startTime1 = Utils.GetTimeInMillisecond();
            foreach (string str in strArray)
            {
                if (str.Length <= 0)
                {
                    continue;
                }
                string[] strArray2 = str.Split("|", StringSplitOptions.None);
                int num = 0;
                int key = Convert.ToInt32(strArray2[num]); num++;
                int base_id = Convert.ToInt32(strArray2[num]); num++;
                int lev = Convert.ToInt32(strArray2[num]); num++;
                int pvp_factor = Convert.ToInt32(strArray2[num]); num++;
                int pvp_fix_value = Convert.ToInt32(strArray2[num]); num++;
                int pvp_atk_factor = Convert.ToInt32(strArray2[num]); num++;
                int pvp_atk_fix_value = Convert.ToInt32(strArray2[num]); num++;
                int pvp_sp_drop_rate = Convert.ToInt32(strArray2[num]); num++;
                int move_speed_factor = Convert.ToInt32(strArray2[num]); num++;
                int pve_factor = Convert.ToInt32(strArray2[num]); num++;
                int pve_fix_value = Convert.ToInt32(strArray2[num]); num++;
                int pve_atk_factor = Convert.ToInt32(strArray2[num]); num++;
                int pve_atk_fix_value = Convert.ToInt32(strArray2[num]); num++;
                int pve_sp_drop_rate = Convert.ToInt32(strArray2[num]);

                BattleSummonInfo battleSummonInfo = null;
                // Unlike the skill and unit passes, this one creates missing entries. For a
                // repeated key, the later row overwrites the earlier values on the same object.
                if (!dataGetSummon.TryGetValue(key, out battleSummonInfo)) dataGetSummon[key] = battleSummonInfo = new BattleSummonInfo();
                battleSummonInfo.base_id = base_id;
                battleSummonInfo.lev = lev;
                battleSummonInfo.pvp_factor = pvp_factor;
                battleSummonInfo.pvp_fix_value = pvp_fix_value;
                battleSummonInfo.pvp_atk_factor = pvp_atk_factor;
                battleSummonInfo.pvp_atk_fix_value = pvp_atk_fix_value;
                battleSummonInfo.pvp_sp_drop_rate = pvp_sp_drop_rate;
                battleSummonInfo.move_speed_factor = move_speed_factor;
                battleSummonInfo.pve_factor = pve_factor;
                battleSummonInfo.pve_fix_value = pve_fix_value;
                battleSummonInfo.pve_atk_factor = pve_atk_factor;
                battleSummonInfo.pve_atk_fix_value = pve_atk_fix_value;
                battleSummonInfo.pve_sp_drop_rate = pve_sp_drop_rate;
            }

            var endTime = Utils.GetTimeInMillisecond();
            PrintUtils.LogColorFormat("Lua解析表[{0}]耗时{1}", luaTableName, endTime - startTime1);
        }

        /// <summary>
        /// Overwrite-only pass over units created by the JSON load. Each row is an id, 24 numbers
        /// (hp_factor read as 64-bit), tag text, name and move factor, 28 fields in all.
        /// </summary>
        private static void ReadUnitDataAndParse(string luaTableName, Dictionary<int, UnitInfo> dataUnitInfo)
        {
            string tableString = GetTableStringFromLua(GetTableName(luaTableName), "data_unit_data");
            string[] strArray = tableString.Split("\n", StringSplitOptions.None);

            long startTime1 = Utils.GetTimeInMillisecond();
            foreach (string str in strArray)
            {
                if (str.Length <= 0)
                {
                    continue;
                }
                string[] strArray2 = str.Split("|", StringSplitOptions.None);
                int num = 0;
                int id = Convert.ToInt32(strArray2[num]); num++;
                int baseId = Convert.ToInt32(strArray2[num]); num++;
                int unitCategoryType = Convert.ToInt32(strArray2[num]); num++;
                int unitCharacter = Convert.ToInt32(strArray2[num]); num++;
                int templateId = Convert.ToInt32(strArray2[num]); num++;
                int drawCoin = Convert.ToInt32(strArray2[num]); num++;
                // Read as Int64 so that values above 2147483647 fit; Convert.ToInt32 would throw
                // OverflowException on them.
                long hpFactor = Convert.ToInt64(strArray2[num]); num++;
                int atkSpeed = Convert.ToInt32(strArray2[num]); num++;
                int phyAtk = Convert.ToInt32(strArray2[num]); num++;
                int moveBaseValue = Convert.ToInt32(strArray2[num]); num++;
                int walkType = Convert.ToInt32(strArray2[num]); num++;
                int icon = Convert.ToInt32(strArray2[num]); num++;
                int modelId = Convert.ToInt32(strArray2[num]); num++;
                int iceModelId = Convert.ToInt32(strArray2[num]); num++;
                int animId = Convert.ToInt32(strArray2[num]); num++;
                int skinId = Convert.ToInt32(strArray2[num]); num++;
                int scale = Convert.ToInt32(strArray2[num]); num++;
                int rotateSpeed = Convert.ToInt32(strArray2[num]); num++;
                int hpOffset = Convert.ToInt32(strArray2[num]); num++;
                int renderHeightOffset = Convert.ToInt32(strArray2[num]); num++;
                int atkAnimTime = Convert.ToInt32(strArray2[num]); num++;
                int atkAnimDmgTime = Convert.ToInt32(strArray2[num]); num++;
                int dieAnimTime = Convert.ToInt32(strArray2[num]); num++;
                int showDieEffect = Convert.ToInt32(strArray2[num]); num++;
                int pvpDrawCoin = Convert.ToInt32(strArray2[num]); num++;
                string tagDesc = strArray2[num]; num++;
                string unitName = strArray2[num]; num++;
                // Parsed with the invariant culture, so a value such as 1.5 uses a dot as decimal
                // separator whatever the device locale.
                float moveFactor = Convert.ToSingle(strArray2[num], CultureInfo.InvariantCulture);

                UnitInfo unitInfo = null;
                // Units not created by the JSON load are skipped.
                if (!dataUnitInfo.TryGetValue(id, out unitInfo)) continue;
                unitInfo.base_id = baseId;
                unitInfo.unit_category_type = unitCategoryType;
                unitInfo.unit_character = unitCharacter;
                unitInfo.template_id = templateId;
                unitInfo.draw_coin = drawCoin;
                unitInfo.hp_factor = hpFactor;
                unitInfo.atk_speed = atkSpeed;
                unitInfo.phy_atk = phyAtk;
                unitInfo.move_base_value = moveBaseValue;
                unitInfo.walk_type = walkType;
                unitInfo.icon = icon;
                unitInfo.model_id = modelId;
                unitInfo.ice_model_id = iceModelId;
                unitInfo.anim_id = animId;
                unitInfo.skin_id = skinId;
                unitInfo.scale = scale;
                unitInfo.rotate_speed = rotateSpeed;
                unitInfo.hp_offset = hpOffset;
                unitInfo.render_height_offset = renderHeightOffset;
                unitInfo.atk_anim_time = atkAnimTime;
                unitInfo.atk_anim_dmg_time = atkAnimDmgTime;
                unitInfo.die_anim_time = dieAnimTime;
                unitInfo.show_die_effect = showDieEffect;
                unitInfo.pvp_draw_coin = pvpDrawCoin;
                unitInfo.tag_desc = tagDesc;
                unitInfo.unit_name = unitName;
                unitInfo.move_factor = moveFactor;
            }

            var endTime = Utils.GetTimeInMillisecond();
            PrintUtils.LogColorFormat("Lua解析表[{0}]耗时{1}", luaTableName, endTime - startTime1);
        }

        /// <summary>
        /// 获取关卡事件名称
        /// </summary>
        public static string GetLevelEventName(int eventId)
        {
            // Like the helpers after it, this calls a named method on the Lua converter instance
            // on every call, with no caching and no null checks.
            var luaTableConverter = ctx.LuaState["LuaTableConverter"] as LuaTable;
            LuaTable reTable = luaTableConverter["Instance"] as LuaTable;
            return (reTable["GetLevelEventName"] as LuaFunction).Invoke<LuaTable, int, string>(reTable, eventId);
        }

        /// <summary>
        /// 获取集火塔战斗计时表
        /// </summary>
        /// <returns>The mine combat time.</returns>
        public static int GetDigMineCombatTime()
        {
            var luaTableConverter = ctx.LuaState["LuaTableConverter"] as LuaTable;
            LuaTable reTable = luaTableConverter["Instance"] as LuaTable;
            return (reTable["GetDigMineCombatTime"] as LuaFunction).Invoke<LuaTable, int>(reTable);
        }

        /// <summary>
        /// 获取战营循环数据
        /// </summary>
        /// <returns>The camp pve buff desc.</returns>
        public static string GetCampPveBuffDesc(int id)
        {
            var luaTableConverter = ctx.LuaState["LuaTableConverter"] as LuaTable;
            LuaTable reTable = luaTableConverter["Instance"] as LuaTable;
            return (reTable["GetCampPveBuffDesc"] as LuaFunction).Invoke<LuaTable, string>(reTable);
        }
        /// <summary>
        /// 获取Ai战斗机器人的技能选择
        /// </summary>
        /// <returns>技能选择数据</returns>
        public static List<BattleAiBotCtrl.SkillSelection> GetSkillSelectionData()
        {
            var luaTableConverter = ctx.LuaState["LuaTableConverter"] as LuaTable;
            LuaTable reTable = luaTableConverter["Instance"] as LuaTable;
            string jStr = (reTable["ParseSkillSelectionData"] as LuaFunction).Invoke<LuaTable, string>(reTable);
            // Lua returns JSON text that Newtonsoft turns into the list; a null or malformed text
            // throws to the caller.
            return JsonConvert.DeserializeObject<List<BattleAiBotCtrl.SkillSelection>>(jStr);
        }

        public static Dictionary<string, List<BattleAiBotCtrl.AiBotRouteItem>> GetBdRouteData()
        {
            var luaTableConverter = ctx.LuaState["LuaTableConverter"] as LuaTable;
            LuaTable reTable = luaTableConverter["Instance"] as LuaTable;
            string resString = (reTable["ParseBdRouteData"] as LuaFunction).Invoke<LuaTable, string>(reTable);
            // Route items are grouped under the string keys of the JSON object, and parse errors
            // reach the caller.
            return JsonConvert.DeserializeObject<Dictionary<string, List<BattleAiBotCtrl.AiBotRouteItem>>>(resString);
        }

        /// <summary>
        /// 重新解析下发的服务端英雄数据
        /// </summary>
        public static void ReParseServerHeroData()
        {
            // Replaces only HeroData.data_get_base with the server version. Other hero
            // dictionaries, such as data_step_up, keep their values.
            try
            {
                var time1 = Utils.GetTimeInMillisecond();
                // Reading HeroData here triggers its first load if needed. The old dictionary is
                // cleared in place, so any code still holding it sees it empty, even when the call
                // below throws and no new dictionary is assigned.
                HeroData.data_get_base.Clear();
                var luaReTable = (LuaTable)ctx.LuaState["LuaTableConverter"];
                LuaTable reTable = luaReTable["Instance"] as LuaTable;
                // ParseSeverHeroTable returns JSON shaped like the whole HeroData table, and only
                // its data_get_base is kept.
                HeroData heroDatas = JsonConvert.DeserializeObject<HeroData>((reTable["ParseSeverHeroTable"] as LuaFunction).Invoke<LuaTable, string>(reTable));
                HeroData.data_get_base = heroDatas.data_get_base;
                var time2 = Utils.GetTimeInMillisecond();
                PrintUtils.LogColorFormat("解析服务端发过来的HeroData配置表耗时{0}", time2 - time1);
            }
            catch (Exception w)
            {
                Debug.LogErrorFormat("解析服务端发过来的HeroData配置表时发生异常[{0}]", w.Message);
                Debug.LogException(w);
            }
        }
        /// <summary>
        /// 解析服务端下发的表数据
        /// </summary>
        public static void ReParseServerData()
        {
            // Hero data is reloaded first, inside its own try, so a hero failure is logged and the
            // tables below still reload.
            ReParseServerHeroData();
            //重新解析后刷新data_hero_id_to_rogue_data
            try
            {
                var time1 = Utils.GetTimeInMillisecond();
                // Each step parses a fresh copy from Lua and copies only the listed dictionaries
                // onto the cached instance; its other parts, such as the Lua-filled counters and
                // summons, stay as they are. A failed parse returns null, so the next line throws
                // and the catch skips every later step.
                RogueData serverRogueDatas = ReadLuaJsonAndParse<RogueData>();
                RogueData.data_hero_id_to_rogue_data = serverRogueDatas.data_hero_id_to_rogue_data;
                RogueData.data_hero_rogue_id_to_data = serverRogueDatas.data_hero_rogue_id_to_data;
                var time2 = Utils.GetTimeInMillisecond();
                PrintUtils.LogColorFormat("解析服务端发过来的RogueData配置表耗时{0}", time2 - time1);

                // Only data_level_data is taken from the fresh LevelData.
                LevelData serverLevelDatas = ReadLuaJsonAndParse<LevelData>();
                LevelData.data_level_data = serverLevelDatas.data_level_data;

                SceneData serverSceneDatas = ReadLuaJsonAndParse<SceneData>();
                SceneData.data_battle_scene_config = serverSceneDatas.data_battle_scene_config;

                // Only the two lottery dictionaries are replaced.
                BattleData serverBattleDatas = ReadLuaJsonAndParse< BattleData>();
                BattleData.data_lottery = serverBattleDatas.data_lottery;
                BattleData.data_small_lottery = serverBattleDatas.data_small_lottery;
            }
            catch (Exception w)
            {
                // The message names RogueData whichever of the four steps failed.
                Debug.LogErrorFormat("解析服务端发过来的RogueData配置表时发生异常[{0}]", w.Message);
                Debug.LogException(w);
            }
        }
    }
}
