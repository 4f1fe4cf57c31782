/*
 * Holds the shared definitions and plain data types for the battle AI. A static table maps career
 * numbers to damage-increase attributes, and enums name the AI modes, operations and request
 * states. Classes hold scheduled operations, weighted rogue and bd candidates, and hero grid
 * placements. A request payload carries hero and bd lists for a prediction model. AIDecision
 * carries the chosen action and turns itself into a Lua table.
 */
using System.Collections.Generic;
using static Game.Bussiness.KvData;
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleAiDefine
    {
        /// <summary>
        /// Only career ids 1 through 7 have entries. Reading another id with the indexer throws
        /// KeyNotFoundException, while TryGetValue returns false. The field is static and not
        /// readonly, so every user shares one instance.
        /// </summary>
        public static Dictionary<int, AttrNameToId> CareerDmgIncreaseDic = new Dictionary<int, AttrNameToId>()
        {
            {1, AttrNameToId.archer_dmg_increase},
            {2, AttrNameToId.mage_dmg_increase},
            {3, AttrNameToId.controller_dmg_increase},
            {4, AttrNameToId.warrior_dmg_increase},
            {5, AttrNameToId.support_dmg_increase},
            {6, AttrNameToId.summon_dmg_increase},
            {7, AttrNameToId.warlock_dmg_increase},
        };

        /// <summary>
        /// Members take the implicit values 0 to 4, so default(AIModel) is None.
        /// </summary>
        public enum AIModel
        {
            None, //不使用新的, 测试分析数据
            TargetOldSelfNone,//雇佣军固定, 抽卡和服务器没差别
            TargetNewSelfNone,//雇佣军固定
            TargetOldSelfNew,
            TargetNewSelfNew, //雇佣军随机, 发牌会区分服务器和客户端
        }

        /// <summary>
        /// Numbering starts at 1, so the zero default of a PreOp field matches no named member.
        /// </summary>
        public enum PreOp
        {
            summon = 1,
            bd = 2,
        }

        /// <summary>
        /// Also numbered from 1: summon-style defaults of 0 match no member, so an op must be
        /// assigned explicitly.
        /// </summary>
        public enum AiOp
        {
            use_pvp_face = 1,
            first_merge = 2,
            wait_merge = 3,
        }

        /// <summary>
        /// Values run none = 1, requesting = 2, do_action = 3; an unset field holds 0, which is
        /// none of these.
        /// </summary>
        public enum RequestStatus
        {
            none = 1,
            requesting,
            do_action
        }


        public enum AINewModelType
        {
            None,
            Offline,
            Online,
            OnlineV2,
        }
    }

    public class BattleAiOp
    {
        /// <summary>
        /// A freshly constructed BattleAiOp has 0 here, which is not a defined AiOp, until a caller
        /// sets it.
        /// </summary>
        public BattleAiDefine.AiOp opIndex;
        //操作行为
        public int faceIndex;//选择座位, 这时选择座位无法自动合成, 需要一次把所有英雄座位传进去, (配置时候只能配4个座位)
        public int groupIndex;//预设组位
        public int fromGrid;//原始位置
        public int fromEntityId;//原始EntityId
        public int toGrid;//目标位置
        public int toEntityId;//目标EntityId
        public int execFrame;//需要在该帧执行
        public bool allowExchange;
    }

    //权重
    public class BattleAiBaseWeight
    {
        /// <summary>
        /// Inherited by BattleAiRoguePool, BattleAiRogueWeight and BattleAiBdRandWeightItem, each
        /// of which keeps its weight in this field.
        /// </summary>
        public int weight;
    }

    public class BattleAiRoguePool : BattleAiBaseWeight
    {
        public int rogueId;//bd id
        public int index;//第几个powerId
        public int canSelectNum;//bd对应powerId的选择次数

        public bool isHeroRogue;//是否英雄加成
        public int heroId;//英雄id
        public int selectValue;//加成数值是否增长
        public int isUltimateSkill; //是否终极技能: 该bd是否包含技能强化的终极技能


        public int rogueIndex;//用于设置开启换位时候的目标位置
    }

    public class BattleAiRogueWeight : BattleAiBaseWeight
    {
        public int heroId;//英雄id
    }

    //pvp第一步: 放置阶段的成员数据

    public class BattleAiHeroGrid
    {
        public int atkDis;
        public int atkWaitTime;
        public int unionId;
        public int baseId;
        public int grid;
        public int step;
        public bool isUse;
        public int updateFrame;
    }

    /// <summary>
    /// As a struct it is copied on assignment, and default(BattleAiKeyVal) has key and val both 0.
    /// </summary>
    public struct BattleAiKeyVal
    {
        public int key;
        public int val;

        public BattleAiKeyVal(int key, int val)
        {
            this.key = key;
            this.val = val;
        }
    }

    public class BattleAiBdRandWeightItem : BattleAiBaseWeight
    {
        public int index; //英雄遍历顺序
    }

    #region 客户端异步考虑繁殖兼容

    /// <summary>
    /// 一级模型数据
    /// </summary>
    public class AiRequestData
    {
        public List<AiHeroData> hero_data; //英雄数据
        public int chr_id; //角色ID
        public int server_id; //服务器序号
        public string platform; //平台类型
        public int gold; //金币数
        public int round; //回合数
        public long hp; //当前血量
        public long shield; //当前护盾值
        public int hero_cost; //刷新英雄费用
        public int bd_cost; //刷新强化费用
        public long max_hp; //最大生命值
        public int defend; //防御力
        public int grid; //可用格子
        public int use_grid; //使用格子
        public int max_grid; //最大格子
        public int total_monsters; //小怪总数量
        public float monster_density; //小怪密度
        public int mergeable_heroes; //可合并英雄数量
        public List<AiSelectRougueData> bd_list; //buff列表
        public Dictionary<int, double> equipment; //装备词条
    }

    /// <summary>
    /// 模型
    /// </summary>
    public class AiHeroData
    {
        public int hero_id; //英雄ID
        public int hero_level; //英雄等级
        public int hero_star; //英雄星级
        public int hero_position; //英雄位置
        public long hero_bonus; //英雄数值加成
    }
    /// <summary>
    /// 模型
    /// </summary>
    public class AiSelectRougueData
    {
        public int bd_id; //buffID
        public int bd_hero; //buff对应的英雄ID
        public int index; //变强化次数
    }

    /// <summary>
    /// Wraps one AiRequestData with its recommended bd list and a result string, labelled by
    /// data_type.
    /// </summary>
    public class AiAllData
    {
        public string data_type; //数据集
        public List<AiSelectRougueData> bd_list; //推荐buff列表
        public string result; //预测结果
        public AiRequestData data; //模型数据
    }
    #endregion

    #region 客户端实时考虑繁殖兼容
    /// <summary>
    /// Being a struct, default(AIDecision) has bd_id, merge_start and merge_end at 0. ToLuaTable
    /// would emit those zeros, so unused indexes must be set negative.
    /// </summary>
    public struct AIDecision
    {
        /// <summary>
        /// Members are numbered 0 to 6, making no_action the default. ToLuaTable sends the member
        /// name, e.g. "merge_hero".
        /// </summary>
        public enum ActCommand
        {
            no_action, // 无操作/保持当前
            buy_hero, // 购买英雄
            merge_hero, // 合并英雄
            buy_bd, // 购买/刷新BD
            choose_bd, // 选择BD
            active_skill, // 发动技能
            predict_error,
        }

        /// <summary>
        /// Builds a new empty table from the shared LuaState. Only act_command is always written.
        /// error is written only when non-null. Each index is written only when it is 0 or more,
        /// e.g. merge_start = -1 is omitted while 0 is kept. skill_type, skill_id and skill_pos are
        /// never copied into the table.
        /// </summary>
        public LuaInterface.LuaTable ToLuaTable()
        {
            LuaInterface.LuaTable table = Game.Logic.GameContext.GetInstance().LuaState.NewTable(0, 0);
            table["act_command"] = act_command.ToString(); // 代表操作码
            if(error!=null) table["error"] = error; // 代表错误信息
            if(bd_id>=0) table["bd_id"] = bd_id; // 代表操作index
            if (merge_start >= 0) table["merge_start"] = merge_start; // 代表合成源
            if (merge_end >= 0) table["merge_end"] = merge_end; // 代表合成目标
            return table;
        }

        public AIDecision.ActCommand act_command; // 代表操作码
        public string error; // 代表错误信息
        public int bd_id; // 代表操作index
        public int merge_start; // 代表合成源
        public int merge_end; // 代表合成目标
        public int skill_type; // 代表技能位置，0左1右
        public int skill_id; // 代表操作id
        public int skill_pos; //代表技能目标位置
    }
    #endregion
}
