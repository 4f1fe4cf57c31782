/*
 * Holds battle report data. MergeHeroReportData converts to and from Lua tables and uses -1 as the
 * absent marker: keys missing on read become -1, and negative fields are left out on write.
 * BattleReportJsonData and BattleReportRobotData are plain field containers with no logic, and the
 * robot one keeps several fields as raw LuaTable.
 */
using Game.BussinessData;
using Game.Logic;
using LuaInterface;
using System;
using System.Collections.Generic;
using static Game.Bussiness.BattleDefine;


namespace Game.Bussiness
{
    public class MergeHeroReportData
    {
        public int option_id;
        public int hero_id;
        public int step;
        public int source_hero_grid;
        public int cost_hero_grid;

        /// <summary>
        /// A null table yields an object whose fields are all 0, not -1. A table holding only
        /// hero_id 5 yields hero_id 5 with the other four fields at -1.
        /// </summary>
        public static MergeHeroReportData CreateFromLuaTable(LuaTable luaTable)
        {
            MergeHeroReportData mergeHeroReportData = new MergeHeroReportData();

            if (luaTable != null)
            {
                // A missing key reads as null, which the ?? turns into -1 before conversion. A
                // value Convert.ToInt32 cannot parse throws.
                mergeHeroReportData.option_id = Convert.ToInt32(luaTable["option_id"] ?? -1);
                mergeHeroReportData.hero_id = Convert.ToInt32(luaTable["hero_id"] ?? -1);
                mergeHeroReportData.step = Convert.ToInt32(luaTable["step"] ?? -1);
                mergeHeroReportData.source_hero_grid = Convert.ToInt32(luaTable["source_hero_grid"] ?? -1);
                mergeHeroReportData.cost_hero_grid = Convert.ToInt32(luaTable["cost_hero_grid"] ?? -1);
            }
            
            return mergeHeroReportData;
        }

        public static List<MergeHeroReportData> CreateListFromLuaTable(LuaTable luaTable)
        {
            if (luaTable == null)
            {
                return new List<MergeHeroReportData>();
            }
            
            // The list is sized up front from the table's length.
            var list = new List<MergeHeroReportData>(luaTable.Length);

            // Lua arrays are 1-based, so the loop runs from 1 through Length. A non-table element
            // turns into null through as, which still adds an all-zero entry, so the list length
            // always equals Length.
            for (int index = 1; index <= luaTable.Length; index++)
            {
                list.Add(CreateFromLuaTable((luaTable[index] as LuaTable)));
            }
            
            return list;
        }

        /// <summary>
        /// Needs the live LuaState from GameContext. Fields below 0 are skipped, so data read with
        /// -1 markers round-trips without those keys, while an object built from a null table
        /// writes all five keys as 0.
        /// </summary>
        public LuaTable ToLuaTable()
        {
            var luaTable = GameContext.GetInstance().LuaState.NewTable();
            
            if (option_id > -1)
            {
                luaTable["option_id"] = option_id;
            }
            
            if (hero_id > -1)
            {
                luaTable["hero_id"] = hero_id;
            }
            
            if (step > -1)
            {
                luaTable["step"] = step;
            }
            
            if (source_hero_grid > -1)
            {
                luaTable["source_hero_grid"] = source_hero_grid;
            }
            
            if (cost_hero_grid > -1)
            {
                luaTable["cost_hero_grid"] = cost_hero_grid;
            }
            
            return luaTable;
        }
    }
    
    /// <summary>
    /// Only public fields, with nothing set up front. Its lists, its dictionary and
    /// selfRoleStrategyData start out null until assigned.
    /// </summary>
    public class BattleReportJsonData
    {
        public int star;
        public int isFirstChallenge;
        public int isWinAlready;
        public int isFinish;
        
        public int hpRate;
        public float bossHpRate;
        
        public int totalTime;
        public int realTime;
        public int lastTime;
        
        public int isUseGm;
        //战斗的数据细分 1，正常， 3 单机PVP
        public BattleDefine.BattleSubType battleSubType;
        // 合成成功次数
        public int totalPlaceHeroCount;
        //总合成次数
        public int totalMergeCount;
        // 使用的装备Rogue次数
        public int rogueBuyCount; 
        //使用的Rogue次数
        public int rogueCount;
        //选择的普通rogue数量 不算贝基塔
        //commonRogueCount : 普通Rogue数量
        public int commonRogueCount;
        //缪本效果最高的生物
        public int mvpBaseId;

        //位置序列
        public List<int> rogueList;
        //Rogue特殊数据序列
        public List<int> spData;
        
        //胶囊奖励
        public Dictionary<int, List<int>> lotteryDatas;

        //生物数据序列
        public List<BattleReportHeroData> selfHeroData;
        
        /// <summary>
        /// The opponent counterpart of selfHeroData.
        /// </summary>
        public List<BattleReportHeroData> oppositeHeroData;
        //简易化的连击统计数据序列
        public List<int> pigData;
        //策略组件的数据统计
        public BattleReportRoleStrategyData selfRoleStrategyData;
        //障碍
        public List<RampartAllSkill> aryMyRampartData;
        //敌方障碍
        public List<RampartAllSkill> aryOppositeRampartData;

        //玩家剩余血量
        public float selfHpRate;
        public float oppositeHpRate;
        
        //回合数
        public int round;

        /// <summary>
        /// A whole-number count, unlike the float rate fields around it.
        /// </summary>
        public int selfWinRound;
        //自己使用到的Mvp
        public int selfMvpBaseId;
        public int oppositeMvpBaseId;
        public int isRobot;
        public float selfDmgRate;
        public ulong randomSeed;
        public long dmg;
        public long hp;
        public long maxHp;
        public long initMaxHp;
        public List<int> buffList;
        public int useNewAiModel;
        
        //单机通关不用看段位了
        //自己段位
        public int myDuanWei; 
        //目标段位
        public int targetDuanWei;
        public int targetPower;
    }


    /// <summary>
    /// Mixes C# values with raw LuaTable fields, which stay tied to the Lua state that created
    /// them.
    /// </summary>
    public class BattleReportRobotData
    {
        //userid就是uid
        public int chr_id;
        public int server_id;
        public string platform;
        public long timestamp;
        public string session_id;
        public string data_type;
        public BattleDefine.BattleResult win_loss_tags;
        public int power;
        public int target_power;
        //自己段位
        public int my_duanwei;
        //目标段位
        public int target_duanwei;

        //状态数据
        public LuaTable stateData;
        //英雄数据
        public LuaTable heroData;
        //演算路径
        public LuaTable gridMonsterDistribution;
        //策略组件数据
        public LuaTable bdDecisionData;
        //合成组件数据
        public LuaTable synthesisDecisionData;
        //玩家可选英雄
        public List<int> available_heroes;
        //装备组信息
        public LuaTable equipment;
        /// <summary>
        /// act_type, act_id and act_args together describe a single operation. actArgs below is a
        /// separate field with its own comment.
        /// </summary>
        public BattleDefine.RobotReportActionType act_type;
        //操作英雄时使用的生物ID
        public int act_id;
        //操作参数
        public LuaTable act_args;
        //合成操作
        public LuaTable actArgs;

    }
}
