/*
 * Holds the plain data shapes the game uses for mission progress, battle stations, matchmaking
 * results, PVP and roguelike tables, robot AI tuning, scenes, skills, skins, sounds, spine models
 * and strategy units. Most types are bare public-field classes, and several fields carry Json.NET
 * converter attributes such as ConstStringKeyConverter, ParamsConverter or RangeInfoConverter, so
 * their JSON form can differ from the C# shape. The ITableData classes group int- or string-keyed
 * dictionaries, and the info classes below them are the row types. A few classes add Clone, which
 * builds new containers so a copy can be edited without touching its source, and ToString, which
 * formats fields for logging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Bussiness;
using Newtonsoft.Json;
using UnityEngine;

namespace Game.BussinessData
{

    /// <summary>
    /// 任务关卡信息
    /// </summary>
    public class ScMissionLevel
    {
        // 所属章节
        public int chapter_id;
        // 任务类型
        public int mission_type;
        // 解锁状态(0-未解锁, 1-已解锁)
        public int unlock;
        // 当前已开放的关卡数
        public int gate_max;
        // 宝箱奖励
        public List<ScMissionLevelReward> mission_level_reward;
        // 已通关关卡数
        public int pass_count;
        // 开放天数(0为不开放)
        public int open_day;
        // 未通关关卡数
        public int failed;
    }

    /// <summary>
    ///宝箱奖励状态
    /// </summary>
    public class ScMissionLevelReward
    {
        // 宝箱ID
        public int id;
        // 宝箱的奖励状态(0-未领取, 1-已领取)
        public int status;
    }

    /// <summary>
    /// 通用结构体
    /// </summary>
    public class ScBaseExtraAttr
    {
        /// <summary>
        /// name and key are int while val is long, so val can hold values beyond the int range;
        /// encrypt and list travel with the entry but ToString leaves them out.
        /// </summary>
        public int name;
        public long val;
        public int key;
        public int encrypt;
        public List<long> list;

        public override string ToString()
        {
            // The output starts with two tabs so it nests under a parent's log line; name 3 with
            // val 150 prints the two tabs followed by name:3,val:150.
            return string.Format("\t\tname:{0},val:{1}", name, val);
        }
    }
    /// <summary>
    /// 通用结构体
    /// </summary>
    public class ScBaseStringKV
    {
        /// <summary>
        /// Both key and value are strings, and ToString labels them key and val rather than k and
        /// v.
        /// </summary>
        public string k;
        public string v;

        public override string ToString()
        {
            return string.Format("\t\tkey:{0},val:{1}", k, v);
        }
    }
    /// <summary>
    /// 特殊属性
    /// </summary>
    public class ScSpecAttr : ICloneable
    {
        public int way;
        public int[] target;
        public int value;
        /// <summary>
        /// args starts null, and Clone leaves the copy's args null when the source's args is null.
        /// </summary>
        public List<int> args = null;
        /// <summary>
        /// Clone copies this with Array.Clone, which for an int[] gives an independent array of the
        /// same length.
        /// </summary>
        public int[] lev_up_val_ratio;
        /// <summary>
        /// Values are typed object, so the dictionary copy in Clone still points at the same value
        /// objects, and a mutable value is shared between original and copy.
        /// </summary>
        public Dictionary<string, object> dicArgs;
        /// <summary>
        /// Copies way, value, args, target, lev_up_val_ratio and dicArgs into a new instance; each
        /// collection gets a new container, so changes to the clone's lists do not reach this one.
        /// </summary>
        public object Clone()
        {
            ScSpecAttr o = new ScSpecAttr();
            o.way = this.way;
            o.value = this.value;
            if (this.args != null)
            {
                o.args = new List<int>();
                foreach (int v in this.args)
                {
                    o.args.Add(v);
                }
            }
            // Because of the length check, a source whose target is an empty array produces a
            // clone whose target is null, not empty.
            if (this.target != null && this.target.Length != 0)
            {
                o.target = new int[this.target.Length];
                for (int i = 0; i < this.target.Length; i++)
                {
                    o.target[i] = this.target[i];
                }
            }
            if (this.lev_up_val_ratio != null)
            {
                o.lev_up_val_ratio = (int[])this.lev_up_val_ratio.Clone();
            }
            if (this.dicArgs != null)
            {
                // The copy constructor duplicates the key/value entries, so adding or removing
                // keys on the clone does not reach this instance.
                o.dicArgs = new Dictionary<string, object>(this.dicArgs);
            }
            return o;
        }

        /// <summary>
        /// Prints way and value, then target, args and lev_up_val_ratio in that order, each element
        /// followed by a comma. For example, way 1, value 20, target {2}, args {5} and ratio {10}
        /// give way:1,value:20,target:[2,],args:[5,],lev_up_val_ratio:[10,]. Each of the three
        /// loops reads its collection directly.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendFormat("way:{0},value:{1},target:[", this.way, this.value);
            foreach (var item in this.target)
            {
                sb.Append(item);
                sb.Append(",");
            }
            sb.Append("],args:[");
            foreach (var item in this.args)
            {
                sb.Append(item);
                sb.Append(",");
            }
            sb.Append("],lev_up_val_ratio:[");
            foreach (var item in this.lev_up_val_ratio)
            {
                sb.Append(item);
                sb.Append(",");
            }
            sb.Append("]");

            return sb.ToString();
        }
    }
    /// <summary>
    /// 技能基础结构体
    /// </summary>
    public class ScSkillBase : ICloneable
    {
        public int skill_id;
        public int skill_lev;

        /// <summary>
        /// Both fields are ints, so this member-wise copy shares nothing with the source.
        /// </summary>
        public object Clone()
        {
            return new ScSkillBase
            {
                skill_id = this.skill_id,
                skill_lev = this.skill_lev
            };
        }

        public override string ToString()
        {
            return string.Format("skill_id:{0},skill_lev:{1}", skill_id, skill_lev);
        }
    }

    /// <summary>
    /// 出战信息
    /// </summary>
    public class ScStationInfo
    {
        public int station_id;    // 出站英雄id
        public int station_hp;    // 出战英雄血量
        public int cloak_id;      // 披风id
        public int eqm_skin_id;   // 装备皮肤
        public int role_skin_id;   // 角色皮肤
        /// <summary>
        /// king_skill and def_skill use the same ScKingSkillInfo id/level pair.
        /// </summary>
        public ScKingSkillInfo[] king_skill;   // 神宠技能
        public int[] king_event;  // 神宠事件
        public ScKingSkillInfo[] def_skill; // 防御技能
        public int role_mount_id;  // 升阶坐骑id

        public override string ToString()
        {
            // Only station_id and eqm_skin_id reach the text; hp, skins, mount and skill arrays
            // are left out of logs.
            return string.Format("\t\tstation_id:{0},eqm_skin_id:{1}", station_id, eqm_skin_id);
        }
    }




    /// <summary>
    /// 天赋信息
    /// </summary>
    public class ScTalentInfo
    {
        public int group_id;      //天赋组id
        public int id;            //天赋id
        public int lev;           //天赋等级

        public override string ToString()
        {

            // The text puts id before group_id, which is the reverse of the field order.
            return string.Format("id:{0},group_id:{1},lev:{2}", id, group_id, lev);
        }
    }

    /// <summary>
    /// 击杀奖励
    /// </summary>
    public class ScCopKillRewards
    {
        public int node_id;
        public int item_id;
        public int num;

        public override string ToString()
        {
            return string.Format("node_id:{0},item_id:{1},num:{2}", node_id, item_id, num);
        }
    }

    /// <summary>
    /// 事件【宝箱事件有奖励物品，惊喜事件、打劫事件有收益系数fix_value】
    /// </summary>
    public class ScEventInfo
    {
        /// <summary>
        /// These initializers give event_id 1 and fix_value 2 to any instance that is created
        /// without those fields being set.
        /// </summary>
        public int event_id = 1;  // 事件ID
        /// <summary>
        /// Following the comment, a reward amount is multiplied by this factor, so a fix_value of 2
        /// turns a reward of 50 into 100.
        /// </summary>
        public Int32 fix_value = 2; // 事件修正系数，在奖励发放时乘以奖励数值即可
        public override string ToString()
        {
            return String.Format("event_id:{0},fix_value:{1}", event_id, fix_value);
        }
    }

    /// <summary>
    /// 通天塔技能
    /// </summary>
    public class ScKingSkillInfo
    {
        /// <summary>
        /// This is the same id/level pair as ScSkillBase, but without Clone or ToString.
        /// </summary>
        public int skill_id;  // 技能id
        public int skill_lev; // 技能等级
    }

    /// <summary>
    /// 通天塔胜利奖励
    /// </summary>
    public class ScBattleWinReward
    {
        public int item_id;        // 物品id
        public int item_num;       // 物品数量
    }

    /// <summary>
    /// 跨服竞技场结算信息
    /// </summary>
    public class ScBattleLevelResult
    {
        public int battle_type;           // 战斗类型
        public int round;                 // 获胜场次
        /// <summary>
        /// Following the digit layout in the comment, 2315 reads as round 2, large gate 3, small
        /// gate 1 and layer 5. Each part takes one decimal digit, so a part above 9 would carry
        /// into the digit to its left.
        /// </summary>
        public int gate;                  // 关卡数(千位轮次，百位大关，十位小关，个位中途打开btustation的层数)
        public int level_id;              // 关卡id
        public int use_time;              // 战斗耗时
    }

    /// <summary>
    /// 竞技场英雄阵容信息
    /// </summary>
    public class ScFighterInfoHeroes
    {
        public int base_id;                // 英雄id
        public int lev;                    // 英雄等级
        public int awake;                  // 英雄觉醒属性
    }

    /// <summary>
    /// 竞技场玩家战斗数据
    /// </summary>
    public class ScFighterInfo
    {
        public int id;                     // 角色id
        public string platform;            // 用户平台
        public int zone;                   // 角色区服
        public string name;                // 玩家名称
        public int face;                   // 玩家形象id
        public int elo_score;              // elo分数
        public int elo_change_score;       // elo分数变化
        public int wins;                   // 段位
        public List<ScFighterInfoHeroes> heroes;     // 阵容信息
        public int sex;                              // 性别
    }

    /// <summary>
    /// The reply to a match request. result and msg report the outcome, the season_* fields
    /// together with win_num and battle_num carry season counters, fighter_info lists the players
    /// in the game, and level_result holds settlement data.
    /// </summary>
    public class Sc16510
    {
        public int result;                       // 匹配结果, 0-成功, 错误码-失败
        public string msg;                       // 消息内容(错误信息)
        public string uuid;                      // 最近匹配到的对局id
        public int season_score;                 // 赛季积分
        public int season_change_score;          // 赛季积分变更
        public int win_num;                      // 赛季胜利次数
        public int battle_num;                   // 赛季挑战次数
        public List<ScFighterInfo> fighter_info; // 对局信息
        public List<ScBattleWinReward> win_rewards;  // 胜利奖励[player版]
        public ScBattleLevelResult level_result;     // 关卡结果(结算用信息)
    }

    /// <summary>
    /// 取消匹配  不会自动发送16530
    /// </summary>
    public class Sc16562
    {
    }

    /// <summary>
    /// Has the same fields as ScMissionLevel except mission_level_reward, so it carries level
    /// progress without the chest reward states.
    /// </summary>
    public class ScMissionLevelInfo
    {
        // 所属章节
        public int chapter_id;
        // 任务类型
        public int mission_type;
        // 解锁状态(0-未解锁, 1-已解锁)
        public int unlock;
        // 当前已开放的关卡数
        public int gate_max;
        // 已通关关卡数
        public int pass_count;
        // 开放天数(0为不开放)
        public int open_day;
        // 未通关关卡数
        public int failed;
    }


    /// <summary>
    /// 火焰堡垒
    /// </summary>
    public class Sc16900
    {
        public int period;                      // 当前期数 
        public int[] buff_list;                 // buff列表
        public int[] level_list;                // 关卡列表
        public int start_period;                // 界面显示的开始期数
        /// <summary>
        /// history starts as an empty list, so code that reads an instance where history was never
        /// assigned gets an empty list, not null.
        /// </summary>
        public List<ScBaseAttr> history = new List<ScBaseAttr>();                // 之前挑战的历史
        public int day_times;                   // 当天挑战的次数
        public int last_level;                  // 上次挑战挑战的关卡
        public int[] got_acc_reward;            // 已经领取的关卡奖励
        public int buy_times;                   // 已购买次数
        public int challenge_times_by_buy;      // 已购买挑战次数
    }

    /// <summary>
    /// pvp相关数据
    /// </summary>
    public class PvpData : ITableData
    {
        // 获取key-value表
        [JsonConverter(typeof(ConstStringKeyConverter))]
        public Dictionary<string, DynamicValueInfo> data_get_const;
        /// <summary>
        /// Box rows are keyed by int, while data_get_const above goes through
        /// ConstStringKeyConverter instead of plain dictionary mapping.
        /// </summary>
        public Dictionary<int, PvpBoxInfo> data_get_box;
    }

    /// <summary>
    /// The pvp_ and pve_ pairs keep separate use conditions and buff lists for the two modes on a
    /// single row, next to ai_use, event_list, play_id, anim_time and need_energy.
    /// </summary>
    public class PvpBoxInfo
    {
        public int item_id;
        public int id;
        public int icon;
        public string name;
        public int pvp_use_condition;
        public int pve_use_condition;
        public int ai_use;
        public string desc;
        public int[] pvp_buff_list;
        public int[] pve_buff_list;
        public int[] event_list;
        public string op_str;
        public int play_id;
        public int anim_time;
        public int need_energy;
    }


    /// <summary>
    /// factor is a float while the other fields are ints; is_mvp_hero is stored as an int, not a
    /// bool.
    /// </summary>
    public class RobotAiHeroFactor
    {
        public int base_id;
        public float factor;
        public int is_mvp_hero;
        public int hero_max;
        public string name;
    }
    /// <summary>
    /// Has the same key-plus-float-factor shape as the hero and star factor rows.
    /// </summary>
    public class RobotAiBdFloorFactor
    {
        public int floor;
        public float factor;
    }

    public class RobotAiStarFactor
    {
        public int star;
        public float factor;
    }

    /// <summary>
    /// RobotAiData.data_pre_op maps each key to a List of these, so one key can hold several
    /// op/op_type entries in list order.
    /// </summary>
    public class RobotAiPreOp
    {
        public int op;
        public int op_type;
    }

    /// <summary>
    /// sp_cost, bd_select and merge_select are kept as raw strings and are not parsed in this type.
    /// </summary>
    public class RobotAiConfig
    {
        public int ai_level;
        public string sp_cost;
        public string bd_select;
        public string merge_select;
    }

    /// <summary>
    /// Each row carries high, low and other weights; data_bd_rand_weight stores an array of these
    /// rows under each int key.
    /// </summary>
    public class RobotAiBDRandWeightConfig
    {
        public int strategy_id;
        public int bd_index;
        public int high_weight;
        public int low_weight;
        public int other_weight;
    }


    /// <summary>
    /// A single float per key in data_merge_decay_factor.
    /// </summary>
    public class RobotAiMergeDecayFactorConfig
    {
        public float decay_factor;
    }

    /// <summary>
    /// Has the same weight triple as RobotAiBDRandWeightConfig, but is indexed by star and
    /// merge_index instead of bd_index.
    /// </summary>
    public class RobotAiMergeWeightConfig
    {
        public int strategy_id;
        public int star;
        public int merge_index;
        public int high_weight;
        public int low_weight;
        public int other_weight;
    }

    /// <summary>
    /// 机器人AI
    /// </summary>
    public class RobotAiData : ITableData
    {
        /// <summary>
        /// All tables here use int keys except data_get_const, which uses string keys. Unlike the
        /// const tables in PvpData and RogueData, data_get_const has no converter attribute, so
        /// Json.NET's default dictionary reading applies to it.
        /// </summary>
        public Dictionary<int, RobotAiHeroFactor> data_hero_factor;
        public Dictionary<int, RobotAiBdFloorFactor> data_bd_floor_factor;
        public Dictionary<int, RobotAiStarFactor> data_star_factor;
        public Dictionary<int, List<RobotAiPreOp>> data_pre_op;
        public Dictionary<int, RobotAiConfig> data_ai_level;
        /// <summary>
        /// data_bd_rand_weight and data_hero_merge_weight map a key to an array of rows, and
        /// data_pre_op maps to a List; the other tables map to a single row.
        /// </summary>
        public Dictionary<int, RobotAiBDRandWeightConfig[]> data_bd_rand_weight;
        public Dictionary<int, RobotAiMergeDecayFactorConfig> data_merge_decay_factor;
        public Dictionary<int, RobotAiMergeWeightConfig[]> data_hero_merge_weight;
        // 获取key-value表
        public Dictionary<string, DynamicValueInfo> data_get_const;
    }

    /// <summary>
    /// 机器人
    /// </summary>
    public class RobotData : ITableData
    {
        /// <summary>
        /// This data_ai_level holds RobotAiLevelInfo rows, a different type from
        /// RobotAiData.data_ai_level's RobotAiConfig, even though the field name is the same.
        /// </summary>
        public Dictionary<int, RobotAiLevelInfo> data_ai_level;
        /// <summary>
        /// This table is keyed by string, not int.
        /// </summary>
        public Dictionary<string, RobotAiHeroLevelHpRate> data_hero_level_hp_rate;
    }

    /// <summary>
    /// The three check_*_interval fields are whole seconds held as ints, so an interval shorter
    /// than one second cannot be expressed.
    /// </summary>
    public class RobotAiLevelInfo
    {
        public int level;
        public int[] heroes;
        public int forbid_merge_time;
        public int danger_index;
        public int attack_index;
        //同上定义，检测英雄周围是否有危险的间隔（单位：秒）
        public int check_danger_interval;
        //同上定义，检查英雄是否应该去攻击附近敌人的间隔（单位：秒）          
        public int check_attack_interval;
        //同上定义，检查是否应该组合英雄的间隔（单位：秒）
        public int check_merge_interval;
    }
    public class RobotAiHeroLevelHpRate
    {
        public int min;
        public int max;
        public int unit_hp_rate;
        public int unit_lev_show;
    }


    /// <summary>
    /// 肉鸽相关数据
    /// </summary>
    public class RogueData : ITableData
    {
        /// <summary>
        /// data_const is read through ConstStringKeyConverter; the other tables here use plain int
        /// keys.
        /// </summary>
        [JsonConverter(typeof(ConstStringKeyConverter))]
        public Dictionary<string, DynamicValueInfo> data_const;
        public Dictionary<int, RogueInfo> data_rogue_data;
        /// <summary>
        /// This table groups an array of RogueInfo under each hero id, while data_rogue_data and
        /// data_hero_rogue_id_to_data each map one key to a single RogueInfo.
        /// </summary>
        public Dictionary<int, RogueInfo[]> data_hero_id_to_rogue_data;
        public Dictionary<int, RogueInfo> data_hero_rogue_id_to_data;
        public Dictionary<int, PvpRogueInfo> data_pvp_rogue_id_to_data;
    }

    /// <summary>
    /// weight and robot_weight are separate ints. precondition is a list of parameter dictionaries
    /// read by ParamsArrayConverter, while battle_info_param and hero_effect_param are single
    /// dictionaries read by ParamsConverter.
    /// </summary>
    public class RogueInfo
    {
        public int id;
        public int hero_id;
        public int rogue_id;
        public string name;
        public string desc;
        public int tag;
        public int quality;
        public int weight;
        public int robot_weight;
        public int price;
        public int icon;
        /// <summary>
        /// is_ultimate_skill and is_count_earning are int flags, not bools.
        /// </summary>
        public int is_ultimate_skill;
        public int[] level_event_id;
        [JsonConverter(typeof(ParamsArrayConverter))]
        public List<Dictionary<string, DynamicValueInfo>> precondition;
        public int can_select_num;
        public string battle_info_desc;
        [JsonConverter(typeof(ParamsConverter))]
        public Dictionary<string, DynamicValueInfo> battle_info_param;
        [JsonConverter(typeof(ParamsConverter))]
        public Dictionary<string, DynamicValueInfo> hero_effect_param;
        public int is_count_earning;
        public string count_earning_suffix;
        public RogueShowHeroParamInfo[] show_hero_param;
    }

    /// <summary>
    /// The field names are Chinese identifiers, and Json.NET matches them to data keys by name, so
    /// renaming one breaks that match.
    /// </summary>
    public class RogueShowHeroParamInfo
    {
        public string 类型;
        public string 属性;
        public int 序号;
    }
    /// <summary>
    /// A smaller row than RogueInfo, with round added and no hero, quality or parameter fields.
    /// </summary>
    public class PvpRogueInfo
    {
        public int rogue_id;
        public string name;
        public int weight;
        public int icon;
        public int[] level_event_id;
        public int round;
    }



    /// <summary>
    /// 场景数据
    /// </summary>
    [JsonConverter(typeof(SceneInfoConverter))]
    public class SceneInfo
    {
        // 关卡所在区域
        public Dictionary<int, int> gateEnter = null;
        // 关卡飞行点
        public int[] gateFlyEnter = null;
        // 关卡撤退点
        public int[] gateExit = null;
        // 关卡等待点【拾取英雄后等待的点】
        public int[] hideEnterEffect = null;
        // 效果样式
        public int[] effects = null;
        // 关卡
        public int[] gates = null;
        // 脚下模型id
        public int mapModelId;
        // 场景配置id
        public int sceneConfigId;
        // 高地高度
        public int highlandHeight;
        // 世界坐标系下的起始点
        public int cellStartX;
        /// <summary>
        /// cellStartY and cellStartZ combine with cellStartX above to give the world-space start
        /// point.
        /// </summary>
        public int cellStartY;
        public int cellStartZ;
        // 相机初始特效
        public int cameraEffectId;
        // 计数器
        public int counterId;
        // 地面块大小
        public int cellSize;
        // 模型路点进入的技能特效id
        public int baseId;
        public int atkGridIndex;
        // 路点阻挡事件id列表
        public int[] events = null;


        /// <summary>
        /// counters, lines and cells start as empty lists, while gateEnter and the int arrays above
        /// start null.
        /// </summary>
        public List<SceneCounterInfo> counters = new List<SceneCounterInfo>();
        // 永久路点
        public List<SceneLineInfo> lines = new List<SceneLineInfo>();
        // 地面|墙壁
        public List<SceneCellInfo> cells = new List<SceneCellInfo>();


        /// <summary>
        /// Builds one line of scalar fields, then one bracketed line for each array and for
        /// gateEnter. After that it writes counters, lines and cells, with each item on its own
        /// line indented by a tab.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Each loop below reads its collection directly. If gateEnter or any of the arrays is
            // null, the loop throws, the catch passes the exception to Debug.LogException, and the
            // text built up to that point is still returned.
            try
            {

                sb.AppendFormat("baseId:{0},mapModelId:{1},sceneConfigId:{2},highlandHeight:{3},cellStartX:{4},cellStartY:{5},cellStartZ:{6},cameraEffectId:{7},counterId:{8},cellSize:{9},atkGridIndex:{10}\n",
                    baseId, mapModelId, sceneConfigId, highlandHeight, cellStartX, cellStartY, cellStartZ, cameraEffectId, counterId, cellSize, atkGridIndex);

                sb.Append("gateEnter:[");
                foreach (var item in gateEnter)
                {
                    // Each map entry prints as key:value followed by a comma, so an entry 3→7
                    // prints as 3:7, (with the trailing comma).
                    sb.AppendFormat("{0}:{1},", item.Key, item.Value);
                }
                sb.Append("]\n");

                sb.Append("gateFlyEnter:[");
                foreach (var item in gateFlyEnter)
                {
                    sb.AppendFormat("{0},", item);
                }
                sb.Append("]\n");
                sb.Append("gateExit:[");
                foreach (var item in gateExit)
                {
                    sb.AppendFormat("{0},", item);
                }
                sb.Append("]\n");


                sb.Append("hideEnterEffect:[");
                foreach (var item in hideEnterEffect)
                {
                    sb.AppendFormat("{0},", item);
                }
                sb.Append("]\n");
                sb.Append("effects:[");
                foreach (var item in effects)
                {
                    sb.AppendFormat("{0},", item);
                }
                sb.Append("]\n");
                sb.Append("gates:[");
                foreach (var item in gates)
                {
                    sb.AppendFormat("{0},", item);
                }
                sb.Append("]\n");
                sb.Append("events:[");
                foreach (var item in events)
                {
                    sb.AppendFormat("{0},", item);
                }
                sb.Append("]\n");
                sb.Append("counters:[\n");
                foreach (var item in counters)
                {
                    // Each item is formatted by its own ToString, so the SceneCounterInfo,
                    // SceneLineInfo and SceneCellInfo overrides below decide how these lines look.
                    sb.AppendFormat("\t{0}\n", item);
                }
                sb.Append("]\n");
                sb.Append("lines:[\n");
                foreach (var item in lines)
                {
                    sb.AppendFormat("\t{0}\n", item);
                }
                sb.Append("]\n");
                sb.Append("cells:[\n");
                foreach (var item in cells)
                {
                    sb.AppendFormat("\t{0}\n", item);
                }
                sb.Append("]\n");
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
            return sb.ToString();
        }
    }
    public class SceneCounterInfo
    {
        public int[] effects = null;
        public int maxTime;
        public int preCounter;   //插入点的ID

        public bool isForce;  //点的先后顺序是否必须严格执行



        public override string ToString()
        {
            // effects is left out of this text.
            return String.Format("maxTime:{0},preCounter:{1},isForce:{2}", maxTime, preCounter, isForce);
        }
    }
    public class SceneLineInfo
    {
        public int baseId;

        public bool isAir;  //是否是空路线
        /// <summary>
        /// vecList starts empty, so a line with no points still prints an empty bracket.
        /// </summary>
        public List<SceneVecInfo> vecList = new List<SceneVecInfo>();
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Each point is indented by two tabs, so inside SceneInfo's output, where the line
            // header gets one tab, a line's points sit one level deeper than the line itself.
            sb.AppendFormat("baseId:{0},isAir:{1},vecList:[\n", baseId, isAir);
            foreach (var item in vecList)
            {
                sb.AppendFormat("\t\t{0}\n", item);
            }
            sb.Append("]\n");
            return sb.ToString();
        }
    }
    public class SceneVecInfo
    {
        public int index;
        public int type;
        public int time;

        public override String ToString()
        {
            return string.Format("index:{0},type:{1},time:{2}", index, type, time);
        }
    };

    /// <summary>
    /// 地面/墙壁
    /// </summary>
    public class SceneCellInfo
    {
        public int cellHeight;
        public int baseId;
        public int logicType;
        public bool canWalk;
        public int setType;

        public override string ToString()
        {
            // baseId is printed first even though cellHeight is declared first.
            return string.Format("baseId:{0}, cellHeight:{1},logicType:{2},canWalk:{3},setType:{4}", baseId, cellHeight, logicType, canWalk, setType);
        }
    }

    /// <summary>
    /// 场景配置
    /// </summary>
    public class SceneData : ITableData
    {
        /// <summary>
        /// Battle and main-UI scene configs live in separate int-keyed tables; both row types carry
        /// scene_id, scene_res_id and sound_id.
        /// </summary>
        public Dictionary<int, SceneBattleConfigInfo> data_battle_scene_config;
        public Dictionary<int, SceneMainUIConfigInfo> data_mainui_scene_config;
    }

    public class SceneBattleConfigInfo
    {
        public int scene_id;
        public int scene_res_id;
        /// <summary>
        /// strategy_id is an array, so one battle scene row can list several strategy ids.
        /// </summary>
        public int[] strategy_id;
        public int sound_id;
        public string action_name;
    }
    public class SceneMainUIConfigInfo
    {
        public int scene_id;
        public int scene_res_id;
        public int effect_id;
        /// <summary>
        /// fog_cfg is kept as a raw int array and is not split into named fields here.
        /// </summary>
        public int[] fog_cfg;
        public int sound_id;
    }


    /// <summary>
    /// 秘挑
    /// </summary>
    public class SecretChallengeData : ITableData
    {
        // 获取key-value表
        [JsonConverter(typeof(ConstStringKeyConverter))]
        public Dictionary<string, DynamicValueInfo> data_const;
        /// <summary>
        /// data_get_ku maps a key to an array of SecretChallengeKuInfo, while data_get_ku_id and
        /// the other int-keyed tables map a key to a single row; data_const above uses
        /// ConstStringKeyConverter.
        /// </summary>
        public Dictionary<int, SecretChallengeInfo> data_get;
        public Dictionary<int, SecretChallengeLuckPointInfo> data_get_luck_point;
        public Dictionary<int, SecretChallengeKuIdInfo> data_get_ku_id;
        public Dictionary<int, SecretChallengeKuInfo[]> data_get_ku;
    }

    public class SecretChallengeInfo
    {
        public int id;
        public int bd_id;
        public int quality;
        public int weight;
        public string name;
        public string desc;
        public int icon;
        /// <summary>
        /// spec_cond is read through ParamsConverter, while attr below is a plain array of
        /// SecretChallengeAttrInfo rows.
        /// </summary>
        [JsonConverter(typeof(ParamsConverter))]
        public Dictionary<string, DynamicValueInfo> spec_cond;
        public SecretChallengeAttrInfo[] attr;
        public int[] desc_cond;
        public int price;
        public int can_buy_num;
    }

    /// <summary>
    /// Chinese field names are matched to data keys by Json.NET as written; 数值 is an int and the
    /// others are strings.
    /// </summary>
    public class SecretChallengeAttrInfo
    {
        public string 目标单位;
        public int 数值;
        public string 方式;
        public string 属性;
    }

    public class SecretChallengeLuckPointInfo
    {
        public int id;
        public int luck_point;
        /// <summary>
        /// quality_weight is an int array stored next to the single luck_point value.
        /// </summary>
        public int[] quality_weight;
    }

    public class SecretChallengeKuIdInfo
    {
        public int id;
        public int next_id;
        public int level_id;
        public int[] events;
        public int ku_id;
        public int[] bd_bank;
    }
    public class SecretChallengeKuInfo
    {
        //  库ID
        public int id;
        //  开始关卡
        public int start_gate;
        //  结束的关卡
        public int end_gate;
        //  事件ID
        public int event_id;
        public int skill_id;
        public int boss_id;
        public string desc;
    }



    /// <summary>
    /// 技能树
    /// </summary>
    public class SkillTreeInfo : ICloneable
    {
        public int id;
        public int root;
        /// <summary>
        /// nodes is read through SkillTreeConverter and keyed by int node id.
        /// </summary>
        [JsonConverter(typeof(SkillTreeConverter))]
        public Dictionary<int, SkillTreeNodeInfo> nodes;
        /// <summary>
        /// Builds a new dictionary and clones each node through SkillTreeNodeInfo.Clone, so editing
        /// a node in the copy does not touch the source tree. id and root are ints and are copied
        /// by value.
        /// </summary>
        public object Clone()
        {
            SkillTreeInfo o = new SkillTreeInfo();
            o.id = this.id;
            o.root = this.root;
            o.nodes = new Dictionary<int, SkillTreeNodeInfo>();
            foreach (var item in this.nodes)
            {
                o.nodes[item.Key] = (SkillTreeNodeInfo)item.Value.Clone();
            }
            return o;
        }

        /// <summary>
        /// Writes id, root and, for each node, its key in quotes followed by the node's own
        /// multi-line text. Each call also sends that whole text to Debug.LogError before returning
        /// it. An exception while building is logged with Debug.LogException, and the partial text
        /// is returned.
        /// </summary>
        public override string ToString()
        {

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            try
            {
                sb.AppendFormat("id:{0}\n", this.id);
                sb.AppendFormat("root:{0}\n", this.root);
                sb.Append("nodes:\n");
                foreach (var item in nodes)
                {
                    sb.AppendFormat("\t\"{0}\":\n", item.Key);
                    sb.Append(item.Value);
                }

                Debug.LogError(sb.ToString());
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }

            return sb.ToString();
        }


    }


    /// <summary>
    /// 技能树节点
    /// </summary>
    public class SkillTreeNodeInfo : ICloneable
    {
        public int id;
        public string className;
        public int[] childs;
        public Dictionary<string, DynamicValueInfo> param;
        /// <summary>
        /// id is an int and className a string, which is immutable, so plain assignment is enough
        /// for them; childs and param are passed through CloneUtils.Copytab and
        /// CloneUtils.DeepCloneManual rather than assigned.
        /// </summary>
        public object Clone()
        {
            return new SkillTreeNodeInfo
            {
                id = id,
                className = className,
                childs = CloneUtils.Copytab(childs),
                param = CloneUtils.DeepCloneManual(param)
            };
        }

        /// <summary>
        /// Prints childs with a trailing comma after each id, then each param as "key"="value" on
        /// its own line, using DynamicValueInfo's ToString for the value.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendFormat("\t\tid:{0}\n", this.id);
            sb.AppendFormat("\t\tclassName:{0}\n", this.className);
            sb.Append("\t\tchilds:[");
            foreach (var item in this.childs)
            {
                sb.Append(item);
                sb.Append(',');
            }
            sb.Append("]\n");
            sb.Append("\t\tparams:\n");
            foreach (var item in this.param)
            {
                sb.AppendFormat("\t\t\t\"{0}\"=\"{1}\",\n", item.Key, item.Value);
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// 技能相关数据【包括技能等级信息，技能基础信息】
    /// </summary>
    public class SkillData : ITableData
    {
        // 获取key-value表
        [JsonConverter(typeof(ConstIntKeyConverter))]
        public Dictionary<Int32, DynamicValueInfo> data_const;
        /// <summary>
        /// data_const above has Int32 keys read by ConstIntKeyConverter, unlike the string-keyed
        /// const tables in the other data classes.
        /// </summary>
        public Dictionary<int, SkillInfo> data_skill_base;
        public Dictionary<int, SkillLevInfo> data_skill_lev;
    }

    //技能基础信息
    public class SkillInfo
    {
        /// <summary>
        /// Most fields here are int codes or int flags such as is_boom or is_cd_skill, not bools.
        /// </summary>
        public int id;
        public int atk_type;
        public int is_boom;
        public int is_ballistic;
        public int dmg_type;
        public int is_cd_skill;
        public int is_continue_skill;
        public int is_support_skill;
        public int is_summon_skill;
        public int is_dmg_range;
        public int is_elite_boss;
        public int skill_type;
        public int rel_type;
        public int priority;
        public int is_lock_target;
        public int do_break;
        public int not_target_rel;
        public int geometry_rel_dir_type;
        public int geometry_rel_range_type;
        /// <summary>
        /// extra_param is read through ParamsConverter into a name-to-value dictionary.
        /// </summary>
        [JsonConverter(typeof(ParamsConverter))]
        public Dictionary<string, DynamicValueInfo> extra_param;
        public int defense_id;
        public int not_change_anim_speed;
    }

    public class SkillExtraParamInfo
    {
        /// <summary>
        /// Chinese field names are matched to data keys by Json.NET as written; some hold strings
        /// and some ints.
        /// </summary>
        public string 特效缩放Z;
        public string 类型;
        public string 攻击;
        public int 偏移Z;
        public string 攻击范围;
        public string 朝向;
        public int 向上角度;
        public int 向上概率;
        public int 目标格子;
        public string 修正初始位置;
        public int 特效长度;
        public string 不动;
    }


    //技能等级信息
    public class SkillLevInfo
    {
        public int id;
        public int lev;
        public string name;
        public string desc;
        public int release_num;
        public int cooling_time;
        public int pre_cooling_time;
        public int energy;
        public int interval_time;
        /// <summary>
        /// pre_condition has the same list-of-parameter-dictionaries shape as
        /// RogueInfo.precondition and uses the same ParamsArrayConverter.
        /// </summary>
        [JsonConverter(typeof(ParamsArrayConverter))]
        public List<Dictionary<string, DynamicValueInfo>> pre_condition;
        public int append_crit;
        public int dmg_factor;
        public int dmg_append;
        public int acc_ratio;
        public int dmg_type;
        public int attr_type;
        public int is_not_dmg;
        public int dmg_show;
        public int play_id;
        public int target_type;
        public int quick_find_target;
        public int spec_sign;
        public int priority_type;
        public int second_priority_type;
        public int target_num;
        public int atk_num;
        public int bullet_num;
        public int final_dmg_append;
        /// <summary>
        /// target_filter rows are SkillTargetFilterInfo, which has its own Clone.
        /// </summary>
        public List<SkillTargetFilterInfo> target_filter;
        public int[] passives;
        public int[] lasting_passives;
        public Int32 max_trigger_num;
        /// <summary>
        /// All three range fields are read through RangeInfoConverter into RangeInfo.
        /// </summary>
        [JsonConverter(typeof(RangeInfoConverter))]
        public RangeInfo geometry_atk_range;
        [JsonConverter(typeof(RangeInfoConverter))]
        public RangeInfo geometry_dmg_range;
        [JsonConverter(typeof(RangeInfoConverter))]
        public RangeInfo cooperate_geometry_atk_range;
    }

    /// <summary>
    /// 展示用的信息
    /// </summary>
    public class SkillLevInfoForDisplay
    {
        /// <summary>
        /// Holds only id and the attack range, read with the same RangeInfoConverter as
        /// SkillLevInfo.
        /// </summary>
        public int id;
        [JsonConverter(typeof(RangeInfoConverter))]
        public RangeInfo geometry_atk_range;
    }

    /// <summary>
    /// 优先级设置
    /// </summary>
    public class SkillTargetFilterInfo : ICloneable
    {
        public int BuffID;
        public string 过滤;
        public int 层数;
        public int 单位ID;
        public string 种类;
        public string 类型;
        public int 实体ID;
        public int 数值;
        public string 方式;
        public string 判断;

        /// <summary>
        /// All ten fields are int or string, so this member-wise copy shares no mutable state with
        /// the source.
        /// </summary>
        public object Clone()
        {
            return new SkillTargetFilterInfo
            {
                BuffID = this.BuffID,
                过滤 = this.过滤,
                层数 = this.层数,
                单位ID = this.单位ID,
                种类 = this.种类,
                类型 = this.类型,
                实体ID = this.实体ID,
                数值 = this.数值,
                方式 = this.方式,
                判断 = this.判断
            };
        }
    }



    public class SkillLevUpInfo
    {
        public int id;
        public string name;
        public string desc;
        public int logic_dmg_skill_id;
        public int logic_cooling_skill_id;
    }


    /// <summary>
    /// 皮肤
    /// </summary>
    public class SkinData : ITableData
    {
        /// <summary>
        /// The row types are nested, so code outside refers to them as SkinData.SkinWeaponInfo and
        /// so on.
        /// </summary>
        public Dictionary<int, SkinWeaponInfo> data_get_weapon_skin;
        public Dictionary<int, SkinRoleInfo> data_get_role;
        public Dictionary<int, WeaponInfo> data_get_weapon;

        public class SkinWeaponInfo
        {
            public int battle_skill_play_id;
            public int draw_sword_effect_id;
            public int battle_skin_id;
        }
        public class SkinRoleInfo
        {
            public int small_spine_id;
        }
        /// <summary>
        /// Has the same three fields as SkinWeaponInfo in a different order, but it is a separate
        /// type, so one cannot be assigned to the other.
        /// </summary>
        public class WeaponInfo
        {
            public int battle_skill_play_id;
            public int battle_skin_id;
            public int draw_sword_effect_id;
        }
		public Dictionary<int, SkinMountInfo> data_get_mount;
		public class SkinMountInfo
		{
			public int skin_id;
			public int skill_id;
			public int skill_icon;
			public int shout_effect_id;
			public int ui_skin_id;
			public int shout_sound_id;
			/// <summary>
			/// The two offsets are floats, unlike the int ids beside them.
			/// </summary>
			public float mount_offset_y;
			public float role_offset_y;
			public string name;
		}

        public Dictionary<int, SkinMountSkinInfo> data_get_mount_skin;
        public class SkinMountSkinInfo
        {
            /// <summary>
            /// skill is jagged, so each inner array can have its own length.
            /// </summary>
            public int[][] skill;
        }


        public Dictionary<int, PlutoOffsetInfo> data_get_pluto_offset;

        public class PlutoOffsetInfo
        {
            public int targetNum;
            public int is_cop;
            /// <summary>
            /// grids is a list of int lists, and balls holds one BallOffsetInfo per entry.
            /// </summary>
            public List<List<int>> grids;
            public List<BallOffsetInfo> balls;
        }

        public class BallOffsetInfo
        {
            public int x;
            public int y;
            public int z;
            public int delayFlyTime;
            public int flyScale;
            public int driftMinX;
            public int driftMaxX;
        }

        /// <summary>
        /// data_get_mount_ids is read through IntListConverter.
        /// </summary>
        [JsonConverter(typeof(IntListConverter))]
        public List<Int32> data_get_mount_ids;
    }

    /// <summary>
    /// 音效
    /// </summary>
    public class SoundData : ITableData
    {
        // 获取key-value表
        [JsonConverter(typeof(ConstStringKeyConverter))]
        public Dictionary<string, DynamicValueInfo> data_const;
        public Dictionary<Int32, SoundEffectInfo> data_effect;

        /// <summary>
        /// data_effect_sub uses the same SoundEffectInfo row type as data_effect.
        /// </summary>
        public Dictionary<Int32, SoundEffectInfo> data_effect_sub;
        public class SoundEffectInfo
        {
            public Int32 id;     //ID
            public Int32 sound_id; //对应资源包文件名
            public Int32 sound_type; // 音乐类型2：背景音乐1：“嗡”的声音、3技能，4界面
            public Int32 show_percent; // 概率
            public float sound_in_time; //出现的时间 做放法用
            public float sound_out_time; //消失的时间
            /// <summary>
            /// Volume bounds are ints, while the in and out times above are floats.
            /// </summary>
            public Int32 sound_volme_min;
            public Int32 sound_volme_max;
            public Int32 sound_replace;
            /// <summary>
            /// Any instance built without play_idle set keeps 300; following its comment that is
            /// 300 milliseconds, or 0.3 seconds.
            /// </summary>
            public Int32 play_idle = 300; // 播放间隔单位毫秒
        }
    }


    /// <summary>
    /// spine
    /// </summary>
    public class SpineData : ITableData
    {
        public Dictionary<int, SpineInfo> data_get_spine;
        public class SpineInfo
        {
            public int spine_id;
            /// <summary>
            /// scale is an int, while offset_y and the position arrays are floats.
            /// </summary>
            public int scale;
            // 模型向上偏移
            public float offset_y;
            // 猴子相关的定位
            public float[] head_pos;
            /// <summary>
            /// head_pos, chest_pos and foot_pos are float arrays whose length the type does not
            /// fix.
            /// </summary>
            public float[] chest_pos;
            public float[] foot_pos;
            // 是否是两朝向
            public int is_two_direction;
            // 是否是四朝向
            public int is_four_direction;
            // 是否带拷尾
            public int is_alpha;
            // 是否高光
            public int is_high_light;
            public int is_vec;
            // 阴影相关
            public float[] shadow_scale;
            public float[] shadow_pos;
            public int is_vertical_direction;
            /// <summary>
            /// is_vertical_direction and is_six_direction are separate int flags alongside
            /// is_two_direction and is_four_direction, and the type does not stop more than one
            /// from being set.
            /// </summary>
            public int is_six_direction;
        }
    }
    /// <summary>
    /// 战斗策略单位
    /// </summary>
    public class StrategyUnitData : ITableData
    {
        /// <summary>
        /// Unit rows and base attribute rows live in separate int-keyed tables.
        /// </summary>
        public Dictionary<int, StrategyUnitInfo> data_strategy_unit;
        public Dictionary<int, StrategyBaseAttrInfo> data_strategy_base_attr;
    }

    public class StrategyUnitInfo
    {
        /// <summary>
        /// Each field is given an explicit 0 or null, the same value C# would assign by default, so
        /// an unset field reads as 0 or null.
        /// </summary>
        public int base_id = 0;
        public int strategy_type = 0;
        public string name;
        public int icon = 0;
        public string desc;
        public string tag_desc;
        public int is_block_monster = 0;
        public int is_block_skill = 0;
        public int model_id = 0;
        public int anim_id = 0;
        public int skin_id = 0;
        public int multi_tex = 0;
        public int scale = 0;
        public int effect_id = 0;
        public int be_hit_height_index = 0;
        public int be_hit_height = 0;
        public int[] event_list = null;
        public int attr_id = 0;
        public int top_offset_y = 0;
        public int[] offset_pos = null;
        public int is_show = 0;
        public int is_bottom = 0;
        public int die_anim_time = 0;

    }
    public class StrategyBaseAttrInfo
    {
        /// <summary>
        /// As in StrategyUnitInfo, the explicit zeros match the C# defaults.
        /// </summary>
        public int base_id = 0;
        public int phy_atk = 0;
        public int crit = 0;
        public int crit_dmg = 0;
        public int hit = 0;
        public int add_dmg = 0;
    }
}
