/*
 * Holds the shared battle vocabulary: depth offsets for drawing, numeric battle event ids,
 * animation and config key strings, tables of attribute names, and the enums that battle code
 * switches on. LogicOffsetY derives each of its values from offsetY, a member of the enclosing
 * BattleDefine, once, when LogicOffsetY is first initialized. For example, with offsetY at 0,
 * mainCell would be -18000 and routeShow 11000. The fields are static but not readonly, so a later
 * change to offsetY does not reach them, while a direct assignment does. The four prefixed
 * attribute-name classes each build a Dict from their own const strings on first use. Attr instead
 * resolves its names through KvData.AttrIdToName, so that table must be filled before Attr is
 * first read.
 */
using Game.BussinessData;
using Game.Logic;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    #region 定义
    public partial class BattleDefine
    {
        //==呈现绘制===============
        public class LogicOffsetY
        {
            //建筑
            public static int mainCell = offsetY - 18000;
            //策略单位
            public static int strategy = offsetY - 3000;
            //攻击范围预览
            public static int atkRangePreview = offsetY + 4000;
            //不能放置场景块标记
            public static int notCanPlaceMark = offsetY + 4050;
            //可升星标记
            public static int heroStarUpMark = offsetY + 4800;
            //可放置场景块标记
            public static int canPlaceMark = offsetY + 4900;
            //上场光柱
            public static int heroEnterEffect = offsetY + 5000;
            //升星光柱
            public static int heroStarUpEffect = offsetY + 7000;
            //路线呈现
            public static int routeShow = offsetY + 11000;
        }
        /// <summary>
        /// Fixed depth values, running from -40000 for ground decoration up to 11000 for the puffer
        /// elite. Only their relative order matters here. Pairs with equal values, such as
        /// scene_object and effect_ground at -40000, or rampart and hero_platform at 4000, get no
        /// order between them from these numbers alone. hero_shadow at 4100 sits just above
        /// hero_platform and well below hero at 10000.
        /// </summary>
        public class EntityTposeOffsetY
        {
            //地形装饰
            public static int scene_object = -40000;
            //地面特效
            public static int effect_ground = -40000;
            ///<summary>对方英雄的台子</summary>
            public static int opposite_hero_platform = -29000;
            //底层的策略
            public static int bottom_strategy = -25000;

            //障碍策略
            public static int barrier_strategy = -19000;
            //蘑菇
            public static int mushroom = -10000;
            //不移动的后排平台
            public static int rear_hero_platform1 = -2000;
            //移动的后排平台
            public static int rear_hero_platform2 = -1800;
			//正常策略
			public static int normal_strategy = 3000;
            //角色放置策略单位
            public static int rampart = 4000;
            //英雄平台
            public static int hero_platform = 4000;
            //英雄阴影
            public static int hero_shadow = 4100;
            //英雄
            public static int hero = 10000;
            //掩体
            public static int role = 10500;
            //河豚精英怪 河豚是飞行生物，但需要被子弹遮住时上溅
            public static int puffer = 11000;
        }

        //=========战斗事件===============
        public class Event
        {
            //=============================
            //逻辑事件参数以注释列出，按需使用
            /// <summary>生命值增加</summary>
            /// <param name="oper_unit"></param>
            /// <param name="owner_unit"></param>
            /// <param name="real_hp_percent"></param>
            /// <param name="base_heal_param"></param>
            /// <param name="hp_inc"></param>
            public const int increase_hp = 2;
            /// <summary>实体被攻击前</summary>
            /// <param name="attacker"></param>
            /// <param name="target"></param>
            public const int entity_be_atk = 3;
            /// <summary>
            /// Event ids are const ints, so they can serve as switch case labels. They are not a
            /// dense range: there is no 1 or 6, and more holes appear further down. Code must not
            /// assume that every number up to the maximum is a valid event.
            /// </summary>
            public const int base_shield_change = 4;
            /// <summary>释放技能攻击后</summary>
            /// <param name="oper_unit"></param>
            /// <param name="owner_unit"></param>
            /// <param name="skill_id"></param>
            /// <param name="lev"></param>
            /// <param name="endurance"></param>
            /// <param name="hit_target_count"></param>
            /// <param name="dmg_list"></param>
            /// <param name="skill_atk_order_no"></param>
            /// <param name="target_id"></param>
            public const int skill_pre_ready_atk = 5;
            /// <summary>技能批量释放</summary>
            /// <param name="beginIndex">开始技能</param>
            /// <param name="releaseCount">释放次数</param>
            /// <param name="releaseTime">?</param>
            /// <param name="step">步骤（每批几波）</param>
            /// <param name="checkCount">自己组装的技能释放检查标志</param>
            public const int skill_batch_atk = 7;
            /// <summary>buff攻击后</summary>
            public const int buff_atk = 8;
            /// <summary>技能攻击后</summary>
            /// <param name="oper_unit"></param>
            /// <param name="owner_unit"></param>
            /// <param name="skil_id"></param>
            /// <param name="lev"></param>
            /// <param name="endurance"></param>
            /// <param name="hit_target_count"></param>
            /// <param name="dmg_list"></param>
            /// <param name="target_id"></param>
            public const int skill_atk = 9;
            /// <summary>生命值减少</summary>
            /// <param name="oper_unit"></param>
            /// <param name="owner_unit"></param>
            /// <param name="real_dmg"></param>
            /// <param name="type"></param>
            /// <param name="base_dmg_param"></param>
            /// <param name="hp_diff"></param>
            public const int reduce_hp = 10;
            //实体攻击移动完成
            public const int atk_move_complete = 11;
            //实体攻击移动前
            public const int atk_move_init = 12;
            /// <summary>关联技能</summary>
            /// <param name="skill"></param>
            public const int rel_skill = 13;
            /// <summary>技能树loop步骤</summary>
            public const int skill_tree_loop = 14;
            /// <summary>被技能伤害 = 掉血</summary>
            /// <param name="oper_unit"></param>
            /// <param name="owner_unit"></param>
            /// <param name="skill_id"></param>
            /// <param name="lev"></param>
            /// <param name="endurance"></param>
            /// <param name="dmg_list"></param>
            public const int be_skill_dmg = 15;
            /// <summary>防国基地血量改变</summary>
            public const int base_life_change = 16;
            /// <summary>技能逻辑步骤</summary>
            public const int skill_atk_step = 17;
            /// <summary>
            /// A begin and end pair with ids of their own, apart from skill_tree_loop at 14. A
            /// handler registered for one of the three ids is not reached by the other two.
            /// </summary>
            public const int skill_tree_loop_begin = 18;
            public const int skill_tree_loop_end = 19;
            /// <summary>技能杀死单位</summary>
            /// <param name="unit"></param>
            /// <param name="parameter"></param>
            public const int skill_kill_unit = 20;
            /// <summary>buff杀死单位</summary>
            /// <param name="unit"></param>
            /// <param name="buff_id"></param>
            public const int buff_kill_unit = 21;
            /// <summary>网格开启</summary>
            public const int open_grid = 22;
            /// <summary>碰撞障碍物</summary>
            public const int hit_barrier = 23;
            /// <summary>杀怪数量改变</summary>
            public const int change_kill_num = 24;
            ///<summary>真实伤害改变</summary>
            public const int real_dmg = 25;
            /// <summary>{total_amplify:总体伤害增加}</summary>
            /// <param name="total_amplify"></param>
            public const int amplify_skill_dmg = 26;
            ///<summary>计算总体倍数</summary>
            public const int total_amplify_dmg = 27;
            /// <summary>
            /// The set_* attribute ids run 29, 30, 31 and then 33, with rel_skill_complete taking
            /// 32 between them. A numeric range check over 29 to 33 would therefore also catch
            /// rel_skill_complete.
            /// </summary>
            public const int change_total_hit_dmg = 28;
            public const int set_entity_base_attr = 29;
            public const int set_monster_base_attr = 30;
            public const int set_monster_total_attr = 31;
            public const int rel_skill_complete = 32;
            public const int set_monster_extra_attr = 33;
            /// <summary>单位进入某一个网格</summary>
            /// <param name="unit"></param>
            /// <param name="grid"></param>
            public const int unit_enter_grid = 34;
            /// <summary>单位退出某一个网格</summary>
            /// <param name="unit"></param>
            /// <param name="grid"></param>
            public const int unit_exit_grid = 35;
            //事件有"技能攻击前后"和"实体攻击完成事件"（细节见代码）

            //释放黄老鼠预释放配的被动技能。
            public const int skill_ready_atk = 36;
            /// <summary>召唤物消失</summary>
            public const int summon_disappear = 37;

            /// <summary>
            /// Ids 38 and 39 are unused, so the death-related ids start again at 40.
            /// </summary>
            public const int pre_ready_die = 40;
            /// <summary>上次死亡事件</summary>
            public const int pre_die = 41;
            /// <summary>
            /// Separate from queue_create_unit (105) and merging_gen_unit (102). Listening to this
            /// id alone does not see units announced through those two.
            /// </summary>
            public const int create_unit = 42;
            /// <summary>怪物触发器模式改变事件</summary>
            public const int monster_trigger_mode = 43;
            /// <summary>连续掉血通知，一个逻辑周期中只通知一次</summary>
            /// <param name="buff">造成掉血的Buff(目前是叠加型Buff)</param>
            public const int fix_change_life = 44;
            /// <summary>连续掉血通告结束，一个逻辑周期通知一次</summary>
            public const int fix_change_life_end = 45;
            /// <summary>英雄上阵</summary>
            public const int place_hero = 46;
            /// <summary>策略单位的BUFF命中事件</summary>
            public const int strategy_be_hit = 48;
            /// <summary>
            /// Placement and deletion of strategy units take 49 and 50. Id 51 is unused, and
            /// remove_hero at 52 is a different event.
            /// </summary>
            public const int place_strategy_unit = 49;
            public const int delete_strategy_unit = 50;
            /// <summary>角色撤回英雄</summary>
            /// <param name="index">撤回英雄的职业</param>
            public const int remove_hero = 52;
            /// <summary>实体被攻击（额外）: PlaceHeroAddBuffEvent listens to it; nothing in the battle fires it</summary>
            public const int entity_ex_be_atk = 53;
            /// <summary>技能重击后续</summary>
            /// <param name="unit"></param>
            /// <param name="interval"></param>
            /// <param name="p_level"></param>
            /// <param name="p_delta_hp"></param>
            /// <param name="p_is_crit"></param>
            public const int skill_crit_after = 55;
            /// <summary>
            /// A different id from skill_atk (9) and skill_pre_ready_atk (5), so each stage of a
            /// skill attack is observed separately.
            /// </summary>
            public const int skill_atk_after = 56;
            /// <summary>变更关卡初始血量</summary>
            public const int change_level_init_life = 57;
            /// <summary>技能重击检查</summary>
            /// <param name="skill_id">技能ID</param>
            /// <param name="level">技能等级</param>
            public const int skill_crit = 58;
            /// <summary>
            /// Distinct from change_total_hit_dmg at 28. Both must be handled if every change to
            /// hit damage is to be seen.
            /// </summary>
            public const int change_hit_dmg = 59;
            /// <summary>移除单位</summary>
            /// <param name="unit">移除单位</param>
            public const int remove_entity = 60;
            /// <summary>分担伤害</summary>
            /// <param name="unit">被攻击单位</param>
            /// <param name="attacker">攻击者</param>
            /// <param name="dmg_type">伤害类型</param>
            /// <param name="dmg_rate">伤害倍率 100 == 100%</param>
            /// <param name="logic_ev_type">逻辑事件类型</param>
            public const int share_dmg = 61;
            /// <summary>单位移动距离</summary>
            /// <param name="unit">移动的单位</param>
            /// <param name="distance">移动距离</param>
            public const int move_dis = 63;
            /// <summary>交换网格，用于检测交换的双方网格类型是否符合条件，不能交换时给一个提示信息</summary>
            /// <param name="unit">交换的单位</param>
            /// <param name="desGrid">交换的目标网格</param>
            public const int exchange_grid = 64;
            /// <summary>buff层数变换</summary>
            /// <param name="buff_id">buffid</param>
            /// <param name="old_times">旧层数</param>
            /// <param name="new_times">新层数</param>
            public const int buff_overlay_change = 65;

            /** 击杀单位 = ai精英boss小怪自动获取sp，和旧版的区别是进入屯nuan的逻辑变更到击杀的逻辑事件，不指代技能、buff等概念*/
            public const int assist_kill_unit = 66;
            /** 最后击杀 */
            public const int kill_unit = 67;
            /** 技能重击击杀*/
            public const int skill_crit_kill = 68;
            /** 检测技能重击伤害, 计算重击货币加成*/
            public const int do_skill_dmg_crit = 69;
            /** 合成英雄，包括随机合成*/
            public const int hero_merge = 71;
            //红鱼心情计时事件
            public const int change_reduce_level_hp = 72;
            /// <summary>
            /// Sits among the sp and level-life ids from 72 to 75. It is distinct from
            /// kill_unit_get_sp at 95.
            /// </summary>
            public const int change_hero_place_sp = 73;
            /// <summary>变更怪物费用（装饰性，取随机数）</summary>
            public const int monster_spec_type_change = 74;
            /// <summary>进入每日商城</summary>
            public const int enter_day_shop = 75;
            /// <summary>英雄克隆主事件</summary>
            public const int hero_clone = 76;
            /// <summary>免疫伤害</summary>
            public const int immune_dmg = 83;
            /// <summary>
            /// Ids 77 to 82 are unused, so the numbering jumps from hero_clone at 76 to immune_dmg
            /// at 83 and goes on from here.
            /// </summary>
            public const int check_miss_dmg = 84;
            /// <summary>
            /// Its partner add_buff is id 129, far from this one, so the two cannot be found as
            /// neighbouring numbers.
            /// </summary>
            public const int remove_buff = 85;
            public const int battle_hero_change = 86;
            //优先选择目标
            public const int priority_select_target = 90;
            /// <summary>
            /// Ids 87 to 89 are unused before priority_select_target at 90.
            /// </summary>
            public const int begin_run_logic = 91;
            //龙飞升
            public const int dragon_change = 92;
            /// <summary>
            /// Ids 93 and 94 are unused. This is separate from kill_unit (67) and assist_kill_unit
            /// (66).
            /// </summary>
            public const int kill_unit_get_sp = 95;
            public const int change_hero_step = 96;
            public const int after_draw_hero = 97;
            /// <summary>
            /// The range enter and exit ids (98 and 99) are separate from unit_enter_grid and
            /// unit_exit_grid (34 and 35), so grid and range handlers do not see each other's
            /// events.
            /// </summary>
            public const int unit_enter_range = 98;
            public const int unit_exit_range = 99;
            /// <summary>
            /// round_start, settle_gate and gate_start (100, 101 and 104) are three separate ids.
            /// Code reacting to the start of both rounds and gates needs both 100 and 104.
            /// </summary>
            public const int round_start = 100;
            public const int settle_gate = 101;
            public const int merging_gen_unit = 102;
            /// <summary>关联合体技能</summary>
            /// <param name="skill"></param>
            public const int rel_merging_skill = 103;
            public const int gate_start = 104;
            public const int queue_create_unit = 105;
            public const int change_line = 106;
            //释放一次主动技
            public const int trigger_skill = 107;
            /// <summary>
            /// Id 109 is unused. The atk_entity_* family starts at 110 and carries on, with holes
            /// filled by other events, up to 136.
            /// </summary>
            public const int execute_passive = 108;
            public const int atk_all_before = 110;
            public const int atk_entity_interval_time = 111;
            public const int atk_entity_move_begin = 112;
            /// <summary>
            /// atk_entity_move_complete (113) is not atk_move_complete (11). The two names differ
            /// only by the word entity, but they are independent events.
            /// </summary>
            public const int atk_entity_move_complete = 113;
            public const int atk_entity_turn_toward = 114;
            public const int atk_entity_atk = 115;
            /// <param name="entity"></param>
            /// <param name="target"></param>
            public const int atk_entity_first_atk = 116;
            /// <summary>
            /// atk_entity_end_before takes 118, the number after atk_entity_end (117), even though
            /// its name puts it earlier in the flow. The ids say nothing about the order in which
            /// events fire.
            /// </summary>
            public const int atk_entity_end = 117;
            /// <param name="atk_entity"></param>
            /// <param name="target"></param>
            public const int atk_entity_end_before = 118;
            public const int atk_entity_create = 119;
            /// <summary>
            /// Two consecutive ids for the same crit step, 120 and then 121 for its after-phase.
            /// </summary>
            public const int atk_entity_same_crit = 120;
            public const int atk_entity_after_same_crit = 121;
            //发猪猪事件
            public const int pvp_send_pig = 122;
            /// <summary>
            /// Shares its name, but not its number, with FrameAction.use_rogue (50), which belongs
            /// to a different enum.
            /// </summary>
            public const int use_rogue = 123;
            public const int atk_entity_move_begin_interval_time = 124;
            public const int atk_entity_all_target_first_atk = 125;
            /// <summary>角色放置策略单位关联技能</summary>
            public const int rampart_strategy_rel = 126;
            //攻击单位击杀
            public const int atk_entity_kill_unit = 127;
            /// <summary>
            /// From here on, each new event simply takes the next number up to 136.
            /// </summary>
            public const int invincible_shield_check = 128;
            public const int add_buff = 129;
            public const int atk_entity_split = 130;
            public const int change_passive_pre_prob = 131;
            public const int trigger_aquaman_big_skill = 132;
            public const int wall_immunity_trigger = 133;
            public const int mark_atk_entity_atk = 134;
            public const int venom_devour = 135;
            /// <summary>
            /// The highest id in use. MAX_COUNT below repeats this value, so adding an id above it
            /// leaves MAX_COUNT smaller than the largest id unless both are changed together.
            /// </summary>
            public const int atk_entity_rebound = 136;//攻击反弹

            //枚举最大值
            public const int MAX_COUNT = 136;
        }

        /// <summary>
        /// Shared scale denominator of 1000. As a const, it is copied into every place that uses
        /// it.
        /// </summary>
        public const int DEF_SCALE = 1000; // per-mille scale: BuffValueCal.PctValue takes "数值" as a per-mille value
        //==动作===============
        public class Anim
        {
            /// <summary>
            /// Each value equals its field name except die, whose value is "dead". Any lookup by
            /// animation name must use the string value, not the field name.
            /// </summary>
            public const string stand = "stand";
            public const string move = "move";
            public const string die = "dead";
            public const string action = "action";
            public const string attack = "attack";
            public const string run = "run";
        }

        //技能参数的键名
        public class SKILL_PARAM_KEY
        {
            /// <summary>
            /// Every value is spelled exactly like its field name, so configs must use these exact
            /// spellings, including the mix of camelCase and fly_/targetPos_ prefixes.
            /// </summary>
            public const string atkStep = "atkStep";
            public const string attackInterval = "attackInterval";
            public const string attackIntervalTime = "attackIntervalTime";
            public const string attackMode = "attackMode";
            public const string boneType = "boneType";
            public const string delayFlyTime = "delayFlyTime";
            public const string effectId = "effectId";
            public const string effectLastTime = "effectLastTime";
            public const string flyBeginSoundId = "flyBeginSoundId";
            /// <summary>
            /// fly_offsetPos, targetPos_effectId, targetPos_isTop and targetPos_lastTime also
            /// appear in EntityAttrName with identical strings. A single dictionary holding both
            /// kinds of keys could not tell them apart.
            /// </summary>
            public const string fly_effectId = "fly_effectId";
            public const string fly_isChangeRotationForward = "fly_isChangeRotationForward";
            public const string fly_isDirectionFlip = "fly_isDirectionFlip";
            public const string fly_isTop = "fly_isTop";
            public const string fly_offsetPos = "fly_offsetPos";
            public const string hitAudioId = "hitAudioId";
            public const string isBottom = "isBottom";
            public const string isBreakBone = "isBreakBone";
            public const string isNotBreakTargetPosAudio = "isNotBreakTargetPosAudio";
            public const string isTop = "isTop";
            public const string lastingTime = "lastingTime";
            public const string targetPos_audioId = "targetPos_audioId";
            public const string targetPos_delayTime = "targetPos_delayTime";
            public const string targetPos_effectId = "targetPos_effectId";
            public const string targetPos_isTop = "targetPos_isTop";
            public const string targetPos_lastTime = "targetPos_lastTime";
            public const string targetPos_offsetPos = "targetPos_offsetPos";
            public const string targetPos_showTime = "targetPos_showTime";
        }
        //实体参数的键名
        public class EntityAttrName
        {
            /// <summary>
            /// Each value matches its field name. base_move_speed is the same string as
            /// BaseAttrName.move_speed.
            /// </summary>
            public const string baseId = "baseId";
            public const string base_move_speed = "base_move_speed";
            public const string downTime = "downTime";
            public const string flyEffectId = "flyEffectId";
            public const string flyMode = "flyMode";
            public const string fly_offsetPos = "fly_offsetPos";
            public const string targetPos_effectId = "targetPos_effectId";
            public const string targetPos_isBottom = "targetPos_isBottom";
            public const string targetPos_isTop = "targetPos_isTop";
            public const string targetPos_lastTime = "targetPos_lastTime";
            public const string targetPos_waitTime = "targetPos_waitTime";
        }
        //单位包围盒的池键
        public class UnitPoolKeyDefine
        {
            /// <summary>
            /// Pool key for unit bounds. BoundPoolKey.empty_bound is a different string, so the two
            /// pools never share entries.
            /// </summary>
            public const string unit_bound = "unit_bound";
        }
        //空包围盒的池键
        public class BoundPoolKey
        {
            public const string empty_bound = "empty_bound";
        }
        //战斗界面通知的事件名
        public class BATTLE_UI_NOTIFY_EVENT_KEY
        {
            /// <summary>
            /// The value equals the field name and is used as the name of a battle UI notification.
            /// </summary>
            public const string ShowFlyRampartSkillItem = "ShowFlyRampartSkillItem";
        }

        /// <summary>
        /// Each value is "mult_" followed by the field name. For example, phy_def gives
        /// "mult_phy_def".
        /// </summary>
        public class MultAttrName
        {
            public const string phy_def = "mult_phy_def";
            public const string magic_def = "mult_magic_def";
            public const string atk_speed = "mult_atk_speed";
            public const string crit = "mult_crit";
            public const string crit_dmg = "mult_crit_dmg";
            public const string hit = "mult_hit";
            public const string evasion = "mult_evasion";
            public const string obstruct = "mult_obstruct";
            public const string phy_atk = "mult_phy_atk";
            public const string max_hp = "mult_max_hp";
            public const string move_speed = "mult_move_speed";

            /// <summary>
            /// Public and not readonly, so any code can replace the whole table or edit its entries
            /// after it is built.
            /// </summary>
            public static Dictionary<string, string> Dict;
            /// <summary>
            /// Runs once per AppDomain, before the first access to Dict. Reading one of the const
            /// fields does not run it, because const reads do not trigger type initialization. If
            /// it throws, MultAttrName becomes unusable for the rest of the run.
            /// </summary>
            static MultAttrName()
            {
                // ClassUtils.GetAllConstString reflects over this type's const strings. The result
                // is walked as key/value pairs.
                var dict = ClassUtils.GetAllConstString(typeof(MultAttrName));
                Dict = new Dictionary<string, string>();
                // Each pair is copied into Dict with the indexer, so a repeated key overwrites the
                // earlier entry rather than throwing.
                foreach (var it in dict)
                {
                    // string.Intern returns the pooled instance of the string. Equal strings then
                    // share one reference, as string literals already do.
                    var attrname = string.Intern(it.Key);
                    var strMult = string.Intern(it.Value);
                    // Keys and values are both the interned instances, so Dict holds no second
                    // copies of these strings.
                    Dict[attrname] = strMult;
                }
            }
        }

        /// <summary>
        /// Each value is "add_" followed by the field name. This class also has fix_dmg,
        /// fix_boss_dmg and fix_boss_phy, which the mult, base and final tables do not.
        /// </summary>
        public class AddAttrName
        {
            public const string phy_def = "add_phy_def";
            public const string magic_def = "add_magic_def";
            public const string atk_speed = "add_atk_speed";
            public const string crit = "add_crit";
            public const string crit_dmg = "add_crit_dmg";
            public const string hit = "add_hit";
            public const string evasion = "add_evasion";
            public const string obstruct = "add_obstruct";
            public const string phy_atk = "add_phy_atk";
            /// <summary>
            /// One of the three fixed-damage names that only this prefix table holds. A lookup for
            /// these in the other three Dicts finds nothing.
            /// </summary>
            public const string fix_dmg = "add_fix_dmg";
            public const string fix_boss_dmg = "add_fix_boss_dmg";
            public const string fix_boss_phy = "add_fix_boss_phy";
            public const string max_hp = "add_max_hp";
            public const string move_speed = "add_move_speed";

            /// <summary>
            /// Built the same way as MultAttrName.Dict, and also public and replaceable.
            /// </summary>
            public static Dictionary<string, string> Dict;
            /// <summary>
            /// Same build steps as in MultAttrName, over this class's own constants, so only add_
            /// names end up in this Dict.
            /// </summary>
            static AddAttrName()
            {
                var dict = ClassUtils.GetAllConstString(typeof(AddAttrName));
                Dict = new Dictionary<string, string>();
                foreach (var it in dict)
                {
                    // The local variable is named strMult here too, but it holds the add_ values
                    // of this class.
                    var attrname = string.Intern(it.Key);
                    var strMult = string.Intern(it.Value);
                    Dict[attrname] = strMult;
                }
            }
        }
        /// <summary>
        /// Each value is "base_" followed by the field name. Unlike the add and mult tables, this
        /// one has no max_hp entry.
        /// </summary>
        public class BaseAttrName
        {
            public const string phy_def = "base_phy_def";
            public const string magic_def = "base_magic_def";
            public const string atk_speed = "base_atk_speed";
            public const string crit = "base_crit";
            public const string crit_dmg = "base_crit_dmg";
            public const string hit = "base_hit";
            public const string evasion = "base_evasion";
            public const string obstruct = "base_obstruct";
            public const string phy_atk = "base_phy_atk";
            /// <summary>
            /// "base_move_speed" is also EntityAttrName.base_move_speed, so the same string is both
            /// an entity parameter key and a base attribute name.
            /// </summary>
            public const string move_speed = "base_move_speed";

            /// <summary>
            /// Built the same way as the other prefix tables. Any caller must expect attributes
            /// that the add or mult tables hold to be missing here.
            /// </summary>
            public static Dictionary<string, string> Dict;
            /// <summary>
            /// Runs only on first access to Dict. If reflection throws here, BaseAttrName stays
            /// broken for the rest of the run.
            /// </summary>
            static BaseAttrName()
            {
                var dict = ClassUtils.GetAllConstString(typeof(BaseAttrName));
                Dict = new Dictionary<string, string>();
                foreach (var it in dict)
                {
                    // Interned exactly as in the other three tables.
                    var attrname = string.Intern(it.Key);
                    var strMult = string.Intern(it.Value);
                    Dict[attrname] = strMult;
                }
            }
        }

        /// <summary>
        /// Only two attributes have a final-multiplier name: atk_speed gives "final_mult_atk_speed"
        /// and phy_atk gives "final_mult_phy_atk". Lookups for any other attribute find nothing.
        /// </summary>
        public class FinalMultAttrName
        {
            public const string atk_speed = "final_mult_atk_speed";
            public const string phy_atk = "final_mult_phy_atk";

            /// <summary>
            /// Holds at most two entries, one for each const string above.
            /// </summary>
            public static Dictionary<string, string> Dict;
            /// <summary>
            /// Same one-time build as the other prefix tables.
            /// </summary>
            static FinalMultAttrName()
            {
                var dict = ClassUtils.GetAllConstString(typeof(FinalMultAttrName));
                Dict = new Dictionary<string, string>();
                foreach (var it in dict)
                {
                    // Interned like the other prefix tables, so equal strings from different
                    // tables are the same reference.
                    var attrname = string.Intern(it.Key);
                    var strMult = string.Intern(it.Value);
                    Dict[attrname] = strMult;
                }
            }
        }

        /// <summary>
        /// Starts at 1, so default(BinaryType), which is 0, matches no named member. Unset fields
        /// of this type hold no valid kind.
        /// </summary>
        public enum BinaryType
        {
            Integer = 1,
            Float = 2,
            Boolean = 3,
            String = 4,
            Table = 5,
        }

        /// <summary>
        /// Resolves attribute names from KvData.AttrIdToName inside Attr's type initializer. These
        /// fields are static but not readonly. With field initializers and no static constructor,
        /// initialization may run at any point up to the first field read. If any lookup fails,
        /// every later use of Attr throws TypeInitializationException.
        /// </summary>
        public class Attr
        {
            /// <summary>
            /// Plain consts. Reading them does not trigger the KvData lookups below.
            /// </summary>
            public const int per_mil_hp = 0, per_mil_sheild = 1, no_atk = 2; // Echo/gem attribute ids. These values are placeholders; they must be matched to the config tables' ids.

            /// <summary>
            /// Each field holds the name the table gives for its id, here id 1. The ids are not
            /// contiguous (6 and 20 are not named), and the textual order sets the order of the
            /// lookups.
            /// </summary>
            public static string max_hp = KvData.AttrIdToName[1]; // 生命上限 int
            public static string move_speed = KvData.AttrIdToName[2]; //移动速度 int
            public static string fix_dmg = KvData.AttrIdToName[3]; //固定伤害 int
            public static string fix_boss_dmg = KvData.AttrIdToName[4]; //固定boss伤害 int
            public static string fix_boss_phy = KvData.AttrIdToName[5];//固定boss的横向攻打 int
            public static string atk_speed = KvData.AttrIdToName[7]; //攻击速度 int
            public static string crit_mul = KvData.AttrIdToName[8]; //暴击倍数 int
            public static string crit = KvData.AttrIdToName[9]; //暴击值 int
            public static string crit_dmg = KvData.AttrIdToName[10]; //暴击伤害 int
            public static string hit = KvData.AttrIdToName[11]; //命中值 int
            public static string evasion = KvData.AttrIdToName[12]; //闪避值 int
            public static string obstruct = KvData.AttrIdToName[13]; //格挡值 int
            public static string dmg_increase = KvData.AttrIdToName[14]; //伤害提升 int
            public static string dmg_reduce = KvData.AttrIdToName[15]; //伤害减免 int
            public static string crit_resist = KvData.AttrIdToName[16]; //暴击抵抗 int
            public static string crit_dmg_resist = KvData.AttrIdToName[17]; //暴击伤害抵抗 int
            public static string reduce_move_speed_resist = KvData.AttrIdToName[18]; //减速抵抗 int
            public static string phy_atk = KvData.AttrIdToName[19]; //物理攻打 int
            public static string ice_dmg = KvData.AttrIdToName[21]; // 冰冻伤害 int
            public static string poison_dmg = KvData.AttrIdToName[22]; // 毒素伤害 int
            public static string phy_dmg = KvData.AttrIdToName[23]; //物理增伤
            public static string king_atk = KvData.AttrIdToName[24]; // BOSS单位的横向攻打 int(废弃原小怪攻击强化)
            public static string rampart_fix_dmg = KvData.AttrIdToName[25]; //对防线基地固定伤害 int
            public static string rampart_beat_back = KvData.AttrIdToName[26]; //击退效果（防线基地） int
            public static string summon_dmg_reduce = KvData.AttrIdToName[27]; //召唤物伤害减免 int：废弃 暂无功能

            /// <summary>
            /// Ids jump into the 500 range here, then to 1054 and beyond. Each block runs in the
            /// order written, not in numeric order.
            /// </summary>
            public static string ten_thousandth_crit = KvData.AttrIdToName[509]; //万分比暴击 int
            public static string ten_thousandth_dmg_increase = KvData.AttrIdToName[514]; //【 万分比伤害增益 int】
            //不同类型攻打提升
            public static string cop_dmg_increase = KvData.AttrIdToName[1054]; //对单位伤害提升 int
            public static string cop_small_dmg_increase = KvData.AttrIdToName[1055]; //对小怪伤害提升 int
            public static string cop_boss_dmg_increase = KvData.AttrIdToName[1056]; //对BOSS伤害提升 int
            public static string small_dmg_increase = KvData.AttrIdToName[1057]; //对持定类型小怪伤害提升 int
            public static string elite_dmg_increase = KvData.AttrIdToName[1058]; //对持定类型精英怪伤害提升 int
            public static string boss_dmg_increase = KvData.AttrIdToName[1059]; //对特定类型BOSS伤害提升 int
            public static string coin_high_hp_dmg_increase = KvData.AttrIdToName[1060]; //对高血脉的怪：货币场伤害增加万分比 int
            public static string coin_high_speed_dmg_increase = KvData.AttrIdToName[1061]; //对高速的怪：货币场伤害增加万分比 int
            public static string battle_type_dmg_increase = KvData.AttrIdToName[1062]; //战斗类型伤害提升 int
            public static string career_dmg_increase = KvData.AttrIdToName[1063]; //职业伤害提升 int
            public static string two_grid_dmg_increase = KvData.AttrIdToName[1064]; //两格怪伤害单独处理 int
            public static string four_grid_dmg_increase = KvData.AttrIdToName[1065]; //四格怪伤害单独处理 int
            public static string half_hp_dmg_increase = KvData.AttrIdToName[1066]; //对满血怪造成伤害额外提升 int
            public static string not_restrain_dmg_increase = KvData.AttrIdToName[1067]; //对非克制怪伤害提升 int
            public static string four_grid_dmg_battle_increase = KvData.AttrIdToName[1068]; //对四格怪造成伤害提升：只影响战场怪物 int
            public static string miss_prob = KvData.AttrIdToName[1069]; //miss概率万分比 int
            /// <summary>
            /// Written before 1070 and 1071. The order in the source does not change the values,
            /// only the order in which they are looked up.
            /// </summary>
            public static string atk_full_hp_crit = KvData.AttrIdToName[1072];  //攻击满血怪必爆(也就是只要满血怪于10.00秒内被打一次，则必爆) int
            public static string poison_extra_dmg_increase = KvData.AttrIdToName[1070]; //对中毒怪额外伤害增加 int
            public static string sneer_or_frozen_extra_dmg_increase = KvData.AttrIdToName[1071];  //对嘲讽和冻结怪额外伤害增加 int
            //不同类型增伤减伤
            public static string dungeon_dmg_increase = KvData.AttrIdToName[1073]; //对精英副本怪伤害提升 int
            public static string dungeon_dmg_reduce = KvData.AttrIdToName[1074]; //对精英副本怪伤减免 int
            public static string thirty_hp_dmg_increase = KvData.AttrIdToName[1075]; //对低血脉的怪：关卡场伤害增加万分比（怪物的血量<=30）int
            public static string crit_dmg_ratio = KvData.AttrIdToName[1076];  //所有暴击伤害比增加 int
            //特殊关系参数
            public static string total_dmg_amplify = KvData.AttrIdToName[1077]; //相乘关系（此属性已废弃） int（废弃）
            /// <summary>
            /// The two extra-damage factor names, for placed and unplaced heroes, come from ids
            /// 1083 and 1084.
            /// </summary>
            public static string hero_extra_dmg_factor = KvData.AttrIdToName[1083]; //上场英雄额外伤害系数（回合内累积） int
            public static string bnormal_hero_extra_dmg_factor = KvData.AttrIdToName[1084];  //未上场英雄额外伤害系数（回合内累积） int


            //总体伤害相关
            public static string total_dmg_increase = KvData.AttrIdToName[2001]; //【总体伤害增益】 int
            public static string total_dmg_reduce = KvData.AttrIdToName[2002]; //【总体伤害减免】 int
            public static string total_small_dmg_increase = KvData.AttrIdToName[2007]; //对小怪伤害加成 int
            public static string total_elite_dmg_increase = KvData.AttrIdToName[2008]; //对精英怪伤害加成 int
            public static string total_boss_dmg_increase = KvData.AttrIdToName[2009]; //对BOSS伤害加成 int

            //克制目标增伤
            public static string hit_ignore_all_resist = KvData.AttrIdToName[3000]; //克制目标忽视所有抵抗属性（抵抗、免疫） int
            public static string hit_archer_dmg_increase = KvData.AttrIdToName[3001]; //克制目标被神箭手伤害增益【万分比】 int
            public static string hit_mage_dmg_increase = KvData.AttrIdToName[3002]; //克制目标被大法师伤害增益【万分比】 int
            public static string hit_controller_dmg_increase = KvData.AttrIdToName[3003]; //克制目标被结界师伤害增益【万分比】 int
            public static string hit_warrior_dmg_increase = KvData.AttrIdToName[3004]; //克制目标被圣战士伤害增益【万分比】 int
            public static string hit_support_dmg_increase = KvData.AttrIdToName[3005]; //克制目标被铃铛手伤害增益【万分比】 int
            /// <summary>
            /// 3024 and 3025 are written inside the 3001 to 3005 group and have no trailing
            /// comment. They are resolved at this point in the sequence.
            /// </summary>
            public static string hit_summon_dmg_increase = KvData.AttrIdToName[3024];
            public static string hit_warlock_dmg_increase = KvData.AttrIdToName[3025];
            //角色特性属性-抵抗
            public static string fire_resist = KvData.AttrIdToName[3006]; //对火焰属性伤害的抵抗 int
            public static string ice_resist = KvData.AttrIdToName[3007]; //对冰冻属性伤害的抵抗 int
            public static string poison_resist = KvData.AttrIdToName[3008]; //对毒素属性伤害的抵抗 int
            public static string thunder_resist = KvData.AttrIdToName[3009]; //对雷电属性伤害的抵抗 int
            public static string phy_resist = KvData.AttrIdToName[3010]; //对物理属性伤害的抵抗 int
            //角色特性属性-免疫
            public static string immune_knockup = KvData.AttrIdToName[3011]; //免疫击飞状态 int
            public static string immune_freeze = KvData.AttrIdToName[3012]; //免疫冰冻状态 int
            public static string immune_burn = KvData.AttrIdToName[3013]; //免疫灼烧状态 int
            public static string immune_paralyze = KvData.AttrIdToName[3014]; //免疫麻痹状态 int
            public static string immune_poison = KvData.AttrIdToName[3015]; //免疫中毒状态 int
            public static string immune_archer_dmg = KvData.AttrIdToName[3016]; //免疫神箭手攻击 int
            public static string immune_mage_dmg = KvData.AttrIdToName[3017]; //免疫大法师攻击 int
            public static string immune_controller_dmg = KvData.AttrIdToName[3018]; //免疫结界师攻击 int
            public static string immune_warrior_dmg = KvData.AttrIdToName[3019]; //免疫圣战士攻击 int
            public static string immune_support_dmg = KvData.AttrIdToName[3020]; //免疫铃铛手攻击 int
            public static string immune_summon_dmg = KvData.AttrIdToName[3026]; //免疫召唤物攻击 int
            public static string immune_warlock_dmg = KvData.AttrIdToName[3027]; //免疫术士攻击 int
            public static string projectile_resist = KvData.AttrIdToName[3021]; //对所有飞射物类型伤害的抵抗 int
            public static string immune_knockback = KvData.AttrIdToName[3022]; //免疫击退状态 int
            public static string immune_ground_atk = KvData.AttrIdToName[3023]; //免疫地面攻击 int
            public static string change_control_time = KvData.AttrIdToName[3028]; //特定控制状态的时间变化 int
            public static string immune_dizziness = KvData.AttrIdToName[3029]; //免疫黑暗状态 int
            public static string immune_ballistic_dmg = KvData.AttrIdToName[3030]; //免疫弹道飞行 int
            public static string immune_thunder_dmg = KvData.AttrIdToName[3031]; //免疫雷电飞行 int
            public static string immune_ice_dmg = KvData.AttrIdToName[3032]; //免疫寒冰飞行 int
            public static string immune_fire_dmg = KvData.AttrIdToName[3033]; //免疫火焰飞行 int
            public static string immune_poison_dmg = KvData.AttrIdToName[3034]; //免疫剧毒飞行 int
            public static string immune_phy_dmg = KvData.AttrIdToName[3035]; //免疫弓箭飞行 int
            //怪物控制状态抵抗属性-区分机制
            public static string all_resist = KvData.AttrIdToName[3100]; //全控制抵抗（抵抗翻转）【万分比】 int
            public static string dizziness_resist = KvData.AttrIdToName[3101]; //眩晕抵抗（抵抗翻转）【万分比】 int
            public static string frozen_resist = KvData.AttrIdToName[3102]; //冻结抵抗（抵抗翻转）【万分比】 int
            public static string paralysis_resist = KvData.AttrIdToName[3103]; //麻痹抵抗（抵抗翻转）【万分比】 int
            public static string repel_resist = KvData.AttrIdToName[3104]; //击退抵抗（抵抗翻转）【万分比】 int
            public static string levitate_resist = KvData.AttrIdToName[3105]; //击飞抵抗（抵抗翻转）【万分比】 int
            public static string slow_resist = KvData.AttrIdToName[3106]; //减速抵抗（抵抗翻转）【万分比】 int
            public static string follow_move_resist = KvData.AttrIdToName[3107]; //变相抵抗（抵抗翻转）【万分比】 int
            public static string transmit_resist = KvData.AttrIdToName[3108]; //传送抵抗（抵抗翻转）【万分比】 int
            public static string sneer_resist = KvData.AttrIdToName[3109]; //嘲讽抵抗（抵抗翻转）【万分比】 int
            public static string charm_resist = KvData.AttrIdToName[3110]; //魅惑抵抗（抵抗翻转）【万分比】 int
            public static string variant_resist = KvData.AttrIdToName[3111]; //变异抵抗（抵抗翻转）【万分比】 int
            //怪物控制状态抵抗属性-由属性汇总得来
            public static string real_all_resist = KvData.AttrIdToName[3200]; //全控制实际抵抗（汇总翻转）【万分比】 int
            public static string real_dizziness_resist = KvData.AttrIdToName[3201]; //眩晕实际抵抗（汇总翻转）【万分比】 int
            public static string real_frozen_resist = KvData.AttrIdToName[3202]; //冻结实际抵抗（汇总翻转）【万分比】 int
            public static string real_paralysis_resist = KvData.AttrIdToName[3203]; //麻痹实际抵抗（汇总翻转）【万分比】 int
            public static string real_repel_resist = KvData.AttrIdToName[3204]; //击退实际抵抗（汇总翻转）【万分比】 int
            public static string real_levitate_resist = KvData.AttrIdToName[3205]; //击飞实际抵抗（汇总翻转）【万分比】 int
            public static string real_slow_resist = KvData.AttrIdToName[3206]; //减速实际抵抗（汇总翻转）【万分比】 int
            public static string real_follow_move_resist = KvData.AttrIdToName[3207]; //变相实际抵抗（汇总翻转）【万分比】 int
            public static string real_transmit_resist = KvData.AttrIdToName[3208]; //传送实际抵抗（汇总翻转）【万分比】 int
            public static string real_sneer_resist = KvData.AttrIdToName[3209]; //嘲讽实际抵抗（汇总翻转）【万分比】 int
            public static string real_charm_resist = KvData.AttrIdToName[3210]; //魅惑实际抵抗（汇总翻转）【万分比】 int
            public static string real_variant_resist = KvData.AttrIdToName[3211]; //变异实际抵抗（汇总翻转）【万分比】 int
                                                                                  //角色类别伤害增益属性
            public static string archer_dmg_increase = KvData.AttrIdToName[4008]; //被神箭手伤害增益【万分比】 int
            public static string warrior_dmg_increase = KvData.AttrIdToName[4009]; //被圣战士伤害增益【万分比】 int
            public static string summon_dmg_increase = KvData.AttrIdToName[4010]; //被召唤物伤害增益【万分比】 int
            public static string controller_dmg_increase = KvData.AttrIdToName[4011]; //被结界师伤害增益【万分比】 int
            public static string support_dmg_increase = KvData.AttrIdToName[4012]; //被铃铛手伤害增益【万分比】 int
            public static string mage_dmg_increase = KvData.AttrIdToName[4014]; //被大法师伤害增益【万分比】 int
            public static string warlock_dmg_increase = KvData.AttrIdToName[4015]; //被术士伤害增益【万分比】 int
            public static string melee_dmg_reduce = KvData.AttrIdToName[4024]; //近战伤害减免【万分比】 int:废弃
            public static string remote_dmg_reduce = KvData.AttrIdToName[4025]; //远程伤害减免【万分比】 int:废弃
            /// <summary>
            /// The permil variants use ids 4134 and 4135, separate from 4024 and 4025 above. The
            /// two pairs are different attributes.
            /// </summary>
            public static string melee_dmg_reduce_permil = KvData.AttrIdToName[4134]; //近战伤害减免【千分比】 int
            public static string remote_dmg_reduce_permil = KvData.AttrIdToName[4135]; //远程伤害减免【千分比】 int
            public static string fly_dmg_reduce_permil = KvData.AttrIdToName[4137]; //飞行类型伤害减免【千分比】 int
            public static string meat_shield_dmg_reduce_permil = KvData.AttrIdToName[4138]; //免疫终局boss机制伤害减免【千分比】 int
            public static string high_speed_dmg_reduce_permil = KvData.AttrIdToName[4139]; //高速伤害减免【千分比】 int
            public static string rampart_dmg_reduce_permil = KvData.AttrIdToName[4149]; //防线类型伤害减免【千分比】int
            public static string rampart_prob_immune_atk = KvData.AttrIdToName[4153]; //防线类型触发免疫单次攻击概率【万分比】 int （废弃：防线）
            public static string rampart_prob_invincible = KvData.AttrIdToName[4154]; //防线类型触发无敌时间概率【万分比】 int （废弃：防线）

            /// <summary>
            /// Literal strings that do not depend on KvData. They are still assigned in the same
            /// initializer, so they become unusable along with the rest of Attr if any lookup above
            /// fails.
            /// </summary>
            public static string hp = "hp";
            public static string init_max_hp = "init_max_hp";
        }

        ///<summary>公共战略单位Id</summary>
        public class CommonStrategyIds
        {
            ///<summary>通用障碍战略单位</summary>
            public const int barrier = 70000;
            ///<summary>通用放置英雄单位</summary>
            public const int heroPlatform = 70001;
            ///<summary>通用障碍战略单位 - 水坑</summary>
            public const int puddle = 70002;
            ///<summary>通用障碍战略单位 - 阳光</summary>
            public const int grass = 70003;

            /// <summary>
            /// Ids 70004 to 70009 are not named here. stone jumps to 70010.
            /// </summary>
            public const int stone = 70010;
        }
        /// <summary>
        /// Groups 1 and 2 are the two players. BattleDefine.GROUP_ZERO (0) is the value that means
        /// no group.
        /// </summary>
        public class GroupIndex
        {
            ///<summary>本地玩家分组</summary>
            public const int player_1 = 1;
            ///<summary>远程玩家分组</summary>
            public const int player_2 = 2;
        }
        ///<summary>无分组（不是有效的分组）</summary>
        public const int GROUP_ZERO = 0;
        /// <summary>
        /// Starts at 1, so default(BattleGenUnitType) is not a named member.
        /// </summary>
        public enum BattleGenUnitType
        {
            ///<summary>混怪</summary>
            Mix = 1,
            ///<summary>单怪</summary>
            StandAlone = 2
        }
        /// <summary>
        /// Values 1 to 3. A default-valued field (0) is none of these round types.
        /// </summary>
        public enum PvpRoundType
        {
            //普通回合
            normal = 1,
            //boss回合
            boss = 2,
            //休息回合
            rest = 3,
        }
        /// <summary>
        /// Interval is 0, so an uninitialized GenUnitType reads as Interval.
        /// </summary>
        public enum GenUnitType
        {
            Interval = 0,
            Fixed = 1
        }
        /// <summary>
        /// The sign does not separate outcomes: lose is -1, but exception (2) and draw (3) are
        /// positive like win. Compare with the exact members.
        /// </summary>
        public enum BattleResult
        {
            none = 0,
            //失败
            lose = -1,
            //胜利
            win = 1,
            //异常
            exception = 2,
            //平局
            draw = 3,
        }
        /// <summary>
        /// Plain data. All three ids default to 0 until assigned.
        /// </summary>
        public class HeroSummonResourceElement
        {
            public int modelId;
            public int skinId;
            public int animId;
        }

        /// <summary>
        /// range is a reference and stays null until it is set.
        /// </summary>
        public class RedFishPrincessElement
        {
            public int targetEffectId;
            public int lev;
            public RangeInfo range;
        }
        /// <summary>
        /// Three jagged arrays, each null until assigned. Inner rows may differ in length.
        /// </summary>
        public class LineRangeElement
        {
            public int[][] range;
            public int[][] confRange;
            public int[][] sbRange;
        }
        /// <summary>
        /// Dictionaries and the array stay null until assigned. Nothing here makes min stay at or
        /// below max.
        /// </summary>
        public class RougeConfigElement
        {
            public Dictionary<int, DynamicValueInfo> tail;
            public int min;
            public int max;
            public Dictionary<int, int> headGrids;
            public int[] hasPathHeads;
            public Dictionary<int, LineRangeElement> lineRange;
        }
        /// <summary>
        /// Nont (0) is the default, so a fresh state is not locked.
        /// </summary>
        public enum ExitBattleState
        {
            Nont = 0,
            Lock = 1,
        }
        /// <summary>
        /// Values 0 to 3, with None as the default.
        /// </summary>
        public enum BattleStartingPoint
        {
            None = 0,
            Origin = 1,
            Half = 2,
            Full = 3
        }

        /// <summary>
        /// Explicit values leave 4 and 7 unused, and 0 is unnamed. Names differ from later members
        /// only by case (pvp is 1, Pvp is 20; guildPvp is 13, GuildPvp is 22). A case-sensitive
        /// Enum.Parse keeps them apart, but a case-insensitive one does not.
        /// </summary>
        public enum BattleType
        {
            /// <summary>
            /// Starts at 1, so default(BattleType) is 0 and matches no member.
            /// </summary>
            pvp = 1,
            cooperate = 2,
            pk = 3,
            single = 5,
            //防守模式
            train = 6,
            //金币副本
            goldDungeon = 8,
            //经验副本
            expDungeon = 9,
            //公会挑战副本
            guildChallenge = 10,
            //周挑战副本
            weekChallenge = 11,
            //通天塔
            tower = 12,
            //公会战
            guildPvp = 13,
            //矿场战
            minePvp = 14,
            //废弃（2023-12-21开始废弃，现使用subType）
            EasterEgg = 15,
            //跨服段位赛
            crossGradePvp = 16,
            //跨服官方赛
            crossOfficialPvp = 17,
            //圣诞挑战
            christmasChallenge = 18,
            //ConfigToBattleType所用的名字
            Level, Pvp, C_pvp, GuildPvp, Instance, WorldBoss, StageBoss, SafeBoss, MultiBoss, MeiTuanBoss, C_Boss,
            /// <summary>
            /// Implicit numbering carries on from Level = 19 on the line above: NewcomerDungeon is
            /// 30, NewcomerPVP 31, Geometry 32, up to C_TreasureShouZhen at 37.
            /// </summary>
            NewcomerDungeon, NewcomerPVP, Geometry, MemoryCorridor, WarBoard, JadeTrial, PugilisticOrgan, C_TreasureShouZhen,
            /// <summary>
            /// Continues: HiddenWord 38, Arena 39, GhostTown 40, C_TreasureBoss 41, and so on up to
            /// CrossPvp at 45.
            /// </summary>
            HiddenWord, Arena, GhostTown, C_TreasureBoss, C_Treasure_5V5, C_TreasureArena, C_Treasure_ChallengeField, CrossPvp,
            /// <summary>
            /// Ends with ActivityArena 46, WorldBoss_Score 47, ManorBoss 48 and PetArena 49.
            /// Inserting a member anywhere in this implicit run renumbers every member after it.
            /// </summary>
            ActivityArena, WorldBoss_Score, ManorBoss, PetArena,
        }
        /// <summary>
        /// Shares names with BattleType but not values. For example, (int)BattleType.goldDungeon is
        /// 8, which read as a BattleSubType is arenaPvp.
        /// </summary>
        public enum BattleSubType
        {
            //普通关卡副本
            mission = 1,
            //训练关卡副本
            train = 2,
            //金币副本
            goldDungeon = 3,
            //经验副本
            expDungeon = 4,
            //公会挑战副本
            guildChallenge = 5,
            //周挑战副本
            weekChallenge = 6,
            //通天塔
            tower = 7,
            //竞技场
            arenaPvp = 8,
            //公会战
            guildPvp = 9,
            //矿场战
            minePvp = 10,
            //彩蛋
            EasterEgg = 11,
            //跨服段位赛
            crossGradePvp = 12,
            //跨服官方赛
            crossOfficialPvp = 13,
            //圣诞挑战
            christmasChallenge = 14,
        }
        /// <summary>
        /// none is 0, so a fresh state does not pause monster generation.
        /// </summary>
        public enum BattleState
        {
            none = 0,
            pauseGenMonster = 1
        }

        /// <summary>
        /// 生命结束方式
        /// </summary>
        public enum BoxNatureType
        {
            /// <summary>
            /// Ignore is 0, so default(BoxNatureType) is Ignore.
            /// </summary>
            Ignore = 0,    //延续胜利
            Persistent = 1,    //延续失败
            Moment = 2,    //立即胜利
        }
        /// <summary>
        /// 实体状态
        /// </summary>
        public enum EntityState
        {
            /// <summary>
            /// none is -1, and 0 is unnamed, so default(EntityState) is neither none nor any state.
            /// </summary>
            none = -1,
            //关联技能
            rel_skill = 1,
            lock_hp = 2,
            die = 3,
            change_skill_target = 4,
            custom_action = 5,
            /// <summary>
            /// The values skip 6 to 8, 10, 18, 33, 39, 41, 53 to 55 and more. They are not a dense
            /// range.
            /// </summary>
            need_recover_move = 9,
            silence = 11,
            dizziness = 12,
            frozen = 13,
            paralysis = 14,
            move_lineing = 15,
            variant = 16,
            charm = 17,
            immobilize = 19,
            cant_be_select = 20,
            disable_be_atk_select = 21,
            move_play_anim = 22,
            not_attack = 23,
            transmiting = 24,
            ready_move_wait = 25,
            burrow = 26,
            sneer = 27, //嘲讽
            fear = 28, //恐惧
            stealth = 29, //潜行
            diaup = 30,
            last_be_attack_info = 31,  //最后一次被攻击的单位类型和技能类型
            share_dmg = 32, //分摊伤害
            levitate = 34, //击飞
            be_move = 35,
            custom_remove_unit = 36, //自定义删除单位
            target_node_grid = 37,
            morphing = 38, //变形
            move_route_end = 40,//移动路线尽头
            immune = 42,
            last_state_frame = 43,//最后存储的状态
            disable_move = 44,
            storage_power = 45,
            move_rel_skill = 46,
            delay_op = 47,
            merge_skill = 48,
            jump = 49,
            sneak = 50,
            hero_reviving = 51,
            random_change_hero = 52,
            moster_reviving = 56,
            /// <summary>
            /// Gets 57, one after moster_reviving. The names on the next line continue implicitly:
            /// StandBy 58, Move 59, Attack 60, up to Null_State at 73. Frozen (65) is a different
            /// member from frozen (13).
            /// </summary>
            frozen_immobilize,
            //BattleDefine的状态表所用的名字
            StandBy, Move, Attack, Crush, Blind, Smile, Stun, Frozen, Sleep, Pull, Repel, Flash, Merge, Boss_Appear, Sleep_Wait, Null_State,
        }
        /// <summary>
        /// 实体子类
        /// </summary>
        public enum EntitySubType
        {
            /// <summary>
            /// none is 0 and is the default. role_strategy here is 3, while
            /// EntityType.role_strategy is 8.
            /// </summary>
            none = 0,
            base_station = 1,
            place_hero = 2,
            role_strategy = 3,
            place_guide_hero = 4,
            barrier_strategy = 5,
            hero_platform = 6,
            rampart = 7,
            rampart_organ = 8,
        }
        /// <summary>
        /// 实体类型
        /// </summary>
        public enum EntityType
        {
            /// <summary>
            /// none is -1, so default(EntityType) is hero (0), not none.
            /// </summary>
            none = -1,
            hero = 0,
            monster = 1,
            btree = 2,
            strategy_unit = 3,
            summon_unit = 4,
            drop_unit = 5,
            hero_summon = 6,
            guide_hero = 7,
            role_strategy = 8,
        }
        /// <summary>
        /// Starts at 1, with 0 unnamed.
        /// </summary>
        public enum EntityResourceConfigType
        {
            Hero = 1,
            Unit = 2,
            Strategy = 3,
            Params = 4,
        }
        /// <summary>
        /// 方向
        /// </summary>
        public enum Dir
        {
            /// <summary>
            /// Members 1 to 4 are the four straight directions and 5 to 8 the diagonals, so a value
            /// above 4 is diagonal.
            /// </summary>
            none = 0,
            up = 1,
            down = 2,
            left = 3,
            right = 4,
            up_left = 5,
            up_right = 6,
            down_left = 7,
            down_right = 8
        }
        /// <summary>
        /// Shares 0 to 4 with Dir, but 5 and 6 are fixed slots for co-op mode rather than
        /// diagonals. Values above 4 mean different things in the two enums.
        /// </summary>
        public enum EnterDir
        {
            none = 0,
            up = 1,
            down = 2,
            left = 3,
            right = 4,
            fix1 = 5, //合作模式1号位固定朝向
            fix2 = 6, //合作模式2号位固定朝向
        }
        /// <summary>
        /// right is 1 and left is 2, the opposite order from Dir (left 3, right 4). 0 is unnamed.
        /// </summary>
        public enum CancelDir
        {
            right = 1,
            left = 2,
        }
        /// <summary>
        /// ignore is 0 and is the default.
        /// </summary>
        public enum EntityGroup
        {
            ignore = 0,
            friend = 1,
            enemy = 2,
        }

        /// <summary>
        /// Unknow is 0 and is the default source.
        /// </summary>
        public enum HeroSource
        {
            Unknow = 0,
            Draw = 1,
            Change = 2,
            Produce = 3,
            Summon = 4,
            RandomMerge = 5,
            Clone = 6,
            Event = 7,
            RoleChange = 8,
            Virtual = 9,
        }
        /// <summary>
        /// none is -1, so default(HeroChange) is remove (0), not none.
        /// </summary>
        public enum HeroChange
        {
            none = -1,
            remove = 0,
            create = 1,
            fall = 2,
        }

        /// <summary>
        /// none is -1, so an uninitialized GridType reads as normal (0).
        /// </summary>
        public enum GridType
        {
            none = -1,
            normal = 0,
            highland = 1,
            portal = 2,
            target_grid = 3,
            origin_grid = 4,
        }

        /// <summary>
        /// 网格类型
        /// </summary>
        public enum GridAddType
        {
            /// <summary>
            /// none is -1, so default(GridAddType) is block_role (0).
            /// </summary>
            none = -1,
            block_role = 0,
            strategy = 1,
            highland_hero = 2,
            block_summon_unit = 3,
            highland_summon_unit = 4,
            clickable_unit = 5,
        }
        /// <summary>
        /// 网格中偏方向
        /// </summary>
        public enum GridOffsetDir
        {
            /// <summary>
            /// left is -1, mid 0 and right 1, so the sign gives the side. none is -2 and sits
            /// outside that scheme.
            /// </summary>
            none = -2,
            mid = 0,
            right = 1,
            left = -1,
        }
        /// <summary>
        /// 伤害buff类型
        /// </summary>
        public enum DmgType
        {
            /// <summary>
            /// none is -1, so default(DmgType) is phy (0).
            /// </summary>
            none = -1,
            phy = 0,
            magic = 1,
            heal = 2,
            real = 3,
            Fixed = 4, //固定伤害
            empty = 5, //空伤害
        }

        /// <summary>
        /// none is -1, so the default is phy. common takes the implicit value 13, one after
        /// killNumber.
        /// </summary>
        public enum DmgShow
        {
            none = -1,
            phy = 0,
            poison = 1,
            red = 2,
            poisonCrit = 3,
            crit = 4,
            kill = 5,
            ice = 6,
            iceCrit = 7,
            dodge = 8,
            immune = 9,
            fire = 10,
            fireCrit = 11,
            killNumber = 12,
            common, // These values are placeholders; they must be matched to the config tables' ids.
        }

        /// <summary>
        /// normal is implicitly 5. The names on the next line follow as Min 6, Mid 7, Max 8 and
        /// LastMax 9.
        /// </summary>
        public enum HeroDmgType
        {
            none = -1,
            phy = 0,
            ice = 1,
            poison = 2,
            fire = 3,
            thunder = 4,
            normal,
            //HeroDmgNameToType所用的名字
            Min, Mid, Max, LastMax,
        }

        /// <summary>
        /// 攻击范围类型
        /// </summary>
        public enum AtkType
        {
            /// <summary>
            /// none is 0. The names on the next line are implicit: Physic 3, Magic 4, Bullet 5,
            /// PhysicBullet 6.
            /// </summary>
            none = 0,
            floor = 1,
            fly = 2,
            //AtkNameToType所用的名字
            Physic, Magic, Bullet, PhysicBullet,
        }
        /// <summary>
        /// none is -1, so default(PlaceType) is floor.
        /// </summary>
        public enum PlaceType
        {
            none = -1,
            floor = 0,
            highland = 1,
            casual = 2
        }

        //==UI=============
        public enum MergeTipsType
        {
            /// <summary>
            /// Starts at 1, with 0 unnamed.
            /// </summary>
            sp = 1,
            mergeCount = 2,
        }
        /// <summary>
        /// Values 1 to 3, with 0 unnamed.
        /// </summary>
        public enum PlaceEffect
        {
            EnterEffect = 1,
            ReEnterEffect = 2,
            MergeEffect = 3,
        }
        /// <summary>
        /// Levels 1 to 4. A default of 0 is no level.
        /// </summary>
        public enum AI
        {
            Newbie = 1,
            Easy = 2,
            Elite = 3,
            Master = 4,
        }

        /// <summary>
        /// 1 to 6, so a bone index of 0 is unnamed.
        /// </summary>
        public enum BoneNameToIndex
        {
            bp_root = 1,
            bp_chest = 2,
            bp_left_hand = 3,
            bp_right_hand = 4,
            bp_head = 5,
            bp_weapon = 6,
        }
        public enum BoneNameToType
        {
            /// <summary>
            /// Written as base_ because base is a C# keyword. It is 0 and is the default.
            /// </summary>
            base_ = 0,
            head = 1,
            chest = 2,
            foot = 3,
            forward = 4
        }

        /// <summary>
        /// none is -1, so default(HitType) is skill.
        /// </summary>
        public enum HitType
        {
            none = -1,
            skill = 0,
            buff = 1,
            other = 2
        }

        /// <summary>
        /// No member is 0, so default(HitDmgType) is unnamed. none is -1.
        /// </summary>
        public enum HitDmgType
        {
            none = -1,
            knockup = 1,
            freeze = 2,
            burn = 3,
            paralyze = 4,
            poison = 5,
            knockback = 6,
        }

        /// <summary>
        /// blood is 0 and is the default.
        /// </summary>
        public enum FlyingText
        {
            blood = 0,
            absorb = 1,
            cost = 2,
            skill_name = 3,
            level_life = 4,
            buff_text = 5,
            obtain_sp = 6,
        }

        /// <summary>
        /// normal is 0 and is the default scale.
        /// </summary>
        public enum FlyingTextScale
        {
            normal = 0,
            larger1 = 1,
            larger2 = 2,
            larger3 = 3,
        }

        /// <summary>
        /// Explicit values have gaps (3 to 5, 10, 13, 39, 40, 43, 52). The names on the last line
        /// are implicit: click_use_item 63, draw_item 64, place_prop 65, skill_select_target 66.
        /// </summary>
        public enum FrameAction
        {
            place_role = 1,
            recall_hero = 2,
            create_event = 6,
            use_strategy = 7,
            use_rebirth = 8,
            /// <summary>
            /// Spelled cacnel_rebirth. Any code matching it by name must use this exact spelling.
            /// </summary>
            cacnel_rebirth = 9,
            clear_battle_state = 11,
            use_supply = 12,
            place_pk_role = 14,
            create_ext_skill_entity = 15,
            rel_ext_skill = 16,
            use_prop = 17,
            init_skill_info = 18,
            append_init_skill = 19,
            remove_lasting_passives = 20,
            reload_lasting_passives = 21,
            upgrade_skill_level = 22,
            place_hero_moved = 23,
            create_opposite_unit = 24,
            upgrade_hero = 25,
            remove_hero_skill = 26,
            add_hero_skill = 27,
            open_grid = 28,
            make_main_skill_available = 29,
            upgrade_main_skill_level = 30,
            random_change_hero = 31,
            set_battle_state = 32,
            fall_step_hero = 33,
            use_pvp_shop = 34,
            use_pvp_box = 35,
            get_pvp_box = 36,
            place_role_integrate = 37,
            rel_geometry_skill = 38,
            use_pvp_face = 41,
            summon_monster = 42,
            change_sprint = 44,
            replace_hero_global = 45,
            manual_create_monster = 46,
            end_single_prepare = 47,
            assign_change_hero = 48,
            single_merge_up_star = 49,
            use_rogue = 50,
            refresh_rogue = 51,
            single_rogue = 53,
            next_multiple_rogue = 54,
            draw_fetch_hero = 55,
            sync_rogue_refresh_num = 56,
            create_mainui_manual_unit = 57,
            big_lottery = 58,
            use_pvp_rogue = 59,
            skill_random_change_hero = 60,
            use_mount = 61,
            delay_rel_skill = 62,
            click_use_item, draw_item, place_prop, skill_select_target,
        }
        //掉落类型
        public enum LotteryType
        {
            /// <summary>
            /// nothing is 0 and is the default. Values run up to 12 with no gaps.
            /// </summary>
            nothing = 0,
            two_coin = 1,
            three_coin = 2,
            four_coin = 3,
            five_coin = 4,
            two_coin_two_hero = 5,
            two_coin_three_hero = 6,
            three_coin_two_hero = 7,
            two_hero = 8,
            three_hero = 9,
            four_hero = 10,
            five_hero = 11,
            two_hero_three_hero = 12,
        }

        //掉落种类
        public enum LotteryCategory
        {
            /// <summary>
            /// Starts at 1, with 0 unnamed.
            /// </summary>
            hero1 = 1,
            hero2 = 2,
            coin = 3,
            random_hero = 4,
            random_coin = 5,
        }

        //奖品类型
        public enum LotteryRewardType
        {
            /// <summary>
            /// Ranks 1 to 4, in rising order by value.
            /// </summary>
            common = 1,//普通
            middle = 2,//稀有
            big = 3,//特组  大于七个称为特组
            super = 4,//超组
        }
        /// <summary>
        /// Starts at 1, so the default matches neither condition.
        /// </summary>
        public enum LoseCondType
        {
            normal = 1,
            hero_all_die = 2,
        }

        /// <summary>
        /// Starts at 1, with 0 unnamed.
        /// </summary>
        public enum AttrMode
        {
            total = 1,
            level1 = 2,
            level2 = 3,
            cal = 4,
        }
        /// <summary>
        /// One member for each of the four prefixed name classes above (base, add, mult, final
        /// mult). Nothing in this code links a member to its class. None (0) is the default.
        /// </summary>
        public enum AttrType
        {
            None = 0,
            Base = 1,//基准值
            Add = 2,//加法
            Mult = 3,//乘法
            Final_mult = 4//终乘
        }
        /// <summary>
        /// Ids 1001 to 1008 with no gaps. 0 is unnamed.
        /// </summary>
        public enum FacaId
        {
            flyKiss = 1001,
            laugh = 1002,
            cry = 1003,
            praise = 1004,
            trumpet = 1005,
            angry = 1006,
            surrender = 1007,
            tea = 1008
        }

        /// <summary>
        /// Unknow is 0 and is the default.
        /// </summary>
        public enum ErrorReson
        {
            Unknow = 0,
            Exception = 1,
            Timeout = 2
        }

        /// <summary>
        /// Values 1 and 2, with 0 unnamed.
        /// </summary>
        public enum PropOperate
        {
            KillMonsterBonus = 1,//击杀怪物金币
            CareerAddition = 2,//特定英雄增加系数
        }

        /// <summary>
        /// icon is 0 and is the default.
        /// </summary>
        public enum MonsterShowType
        {
            icon = 0,
            view = 1,
        }

        /// <summary>
        /// 怪物传送器模式
        /// </summary>
        public enum MonsterTriggerMode
        {
            ///<summary>空</summary>
            none = 0,
            ///<summary>封冻可以下去粉碎层</summary>
            changeHeightDown = 1,
            ///<summary>冻结不可移动单位</summary>
            frozen = 2,
            ///<summary>火烧灼烧效果</summary>
            firing = 3,
            //ConfigToMonsterTriggerMode所用的名字
            Percent, Time,
        }

        /// <summary>
        /// Values 1 and 2, so a default of 0 is neither preview type.
        /// </summary>
        public enum AtkPreviewType
        {
            PlaceHero = 1,
            ClickHero = 2
        }
    }
    #endregion
}
