using LitJson;



namespace Game.Bussiness
{
    public partial class BattleDefine
    {
        /// <summary>
        /// 目标优先级类型
        /// </summary>
        public enum TargetPriorityType
        {
            /// <summary>
            /// Values -2 and -1 are both negative so they sort apart from the real priorities,
            /// which start at 1; 11 and 12 are never assigned, so no integer stored for this enum
            /// should be 11 or 12.
            /// </summary>
            none = -2,                 //不变
            keep = -1,                 //不变
            floor = 1,                 //地面单位优先
            fly = 2,                   //飞行单位优先
            random = 3,                //随机选择
            hp_pct_low = 4,            //血量百分比-最低
            last_enter = 5,            //最近进入范围
            hp_height = 6,             //血量最高
            self_lately_dis = 7,       //距离自己最近
            self_farthest_dis = 8,     //距离自己最远
            hp_pct_height = 9,         //血量百分比-最高
            hp_low = 10,               //血量最低
            /// <summary>
            /// Numbering jumps from 10 to 13 here, so configs that store the integer must not be
            /// renumbered by collapsing the gap.
            /// </summary>
            target_lately_dis = 13,    //距离目标最近的
            target_farthest_dis = 14,  //距离目标最远的
            max_hp_low = 15,           //最大血量最低
            max_hp_height = 16,        //最大血量最高
            rampart_and_self_lately_dis = 17,  //优先攻击主使防御物
            max_hero_lv = 18,             //如果是英雄，优先攻击血量最高的英雄
            not_slow_down = 19,          //优先攻击没有减速的英雄
            not_poison = 20,             //优先攻击没有中毒的英雄
            not_sign = 21,               //优先攻击没有标记的英雄
            not_control = 22,            //优先攻击没有被控制的英雄
            spec_find_monster = 23,              //强制指定怪物（指定单位ID）
            random_not_sign = 24,                //优先攻击没有标记特效的英雄
            standard_random = 25,                //攻防逻辑分组规则：所有攻击者的攻击目标优先级随机,攻击者的目标攻击目标优先级均衡
            monster_atk_priority = 26,           //敌方基地和怪物
            same_distance = 27,                  //距离自己一样的
            random_max_interval = 28,            //优先攻击中间值  
        }

        /// <summary>
        /// 目标类型
        /// </summary>
        public enum TargetType
        {
            /// <summary>
            /// none is -1 while self is 0, so a default-initialised field of this type reads as
            /// self, not none.
            /// </summary>
            none = -1,                //无
            self = 0,                 //自己
            friend = 1,               //友方
            friend_in_self = 2,       //友方同格
            enemy = 3,                //敌方
            enemy_floor = 4,          //敌方地面
            enemy_fly = 5,            //敌方飞行
            all = 6,                  //全部
            hero_summon = 7,          //英雄的召唤物
            top_enemy = 8,            //最近的距离
            opposite_hero = 9,        //英雄阵营的英雄
            opposite_enemy = 10,      //英雄阵营的怪
            my_strategy = 11,         //战术物
            opposite_strategy = 12,    //敌方战术物
            my_similar = 13,           //友方类同物
            opposite_similar = 14,     //敌方类同物
            all_hero = 15,             //全部英雄
            /// <summary>
            /// Values above 15 are sparse (24, 26, 28, 32–35), so a loop from none up to the
            /// highest value will hit undefined integers.
            /// </summary>
            enemy_unit = 24,           //地面和飞行怪物
            all_monster = 26,          //所有怪物
            hero_platform = 28,        //英雄平台
            rampart = 32,               //防御物 用于蜡屋生成
            output_hero = 33,           //输出英雄
            self_hero = 34,             //自身携带英雄
            hero_rampart = 35,        //我方英雄平台
            param, // These values are placeholders; they must be matched to the config tables' ids.
        }

        /// <summary>
        /// 技能关联方式（主动，被动，触发）
        /// </summary>
        public enum SkillRelType
        {
            initiative = 0,           //主动技能
            pasv = 1,                 //被动技能
            trigger = 2,              //触发技能
        }

        /// <summary>
        /// 技能类型
        /// </summary>
        public enum SkillType
        {
            /// <summary>
            /// normal is 0, so an unset SkillType field defaults to normal.
            /// </summary>
            normal = 0,               //主动
            normal_atk = 1,           //普攻
            big_skill = 2,            //大招
            can_upgrade_skill = 3,    //可升级技能
            draw_skill = 4,           //抽卡技能
            strategy = 10,            //战术技能
            independent = 100,            //独立技能
        }

        /// <summary>
        /// 战术物类型
        /// </summary>
        public enum enum_strategy_type
        {
            normal = 1,               //防守单位
            base_station = 2,         //功能基站
            rampart = 3,              //防御物
            rampart_organ = 4,         //防御部位
            role = 5,                 //角色
            barrier = 6,             //障碍物
            hero_platform = 7,  //英雄平台
            effect_ground = 8,        //地效
            scene_object = 9,        //场景物件
        }

        /// <summary>
        /// 兵种类型
        /// </summary>
        public enum UnitCategoryType
        {
            summon_unit = 0,                    //召唤物
            small_monster = 1,                  //小兵
            summon_monster = 2,                 //不可移动召唤物
            elite = 3,                          //精英
            /// <summary>
            /// A range check against MAX includes boss, because MAX is equal to it and not one past
            /// it.
            /// </summary>
            boss = 4,                           //boss
            /// <summary>
            /// MAX shares the value 4 with boss, so Enum.GetName or ToString on 4 may return either
            /// name, and a switch cannot have separate cases for both.
            /// </summary>
            MAX = 4,
            hole, scDrop, first, // These values are placeholders; they must be matched to the config tables' ids.
        }

        /// <summary>
        /// 兵种特征
        /// </summary>
        public enum UnitCharacter
        {
            /// <summary>
            /// This enum starts at 1, so the default value 0 is not a defined trait.
            /// </summary>
            tank = 1,           //坦克
            speed = 2,          //速度
            ranged = 3,         //远程
            special = 4,        //特殊
            fly = 5             //飞行

        }

        public enum HeroAttr { support = 5 } // hero main_attr_type of a support hero; 5 is assumed (same as HeroEnum.Career.support), no table at hand confirms it

        /// <summary>
        /// 行走类型
        /// </summary>
        public enum WalkType
        {
            /// <summary>
            /// floor is 0, so an unset WalkType field defaults to ground movement.
            /// </summary>
            floor = 0,        // 地面
            fly = 1,          // 飞行
        }

        /// <summary>
        /// 足球、冰球回合制目标相应身份
        /// </summary>
        public enum SingleWinCond
        {
            /// <summary>
            /// none is 0, so an unset win condition reads as none.
            /// </summary>
            none = 0,          // none
            limitTimeDefeat = 1,    // 击败对方射门
            limitTimeSurvival = 2,    // 存活
        }
        
        /// <summary>
        /// 回合制目标值相对应的字段
        /// </summary>
        public enum RoundField
        {
            /// <summary>
            /// Ignore is 0, so an unset field reads as Ignore.
            /// </summary>
            Ignore = 0,
            All = 1,    // 全场
            Current = 2,    // 本场
        }

        /// <summary>
        /// 回合制目标指定的行为
        /// </summary>
        public enum RoundTrigger
        {
            /// <summary>
            /// This enum starts at 1, so a zero value is not a defined trigger.
            /// </summary>
            AddHeroAttack = 1,    //英雄累计攻击
            AddHeroAttackSpeed = 2,    //英雄累计攻速
            AddSp = 3,    //收集能量
            AddPvpStationAtk = 4,    //攻击pvp基站
        }

        /// <summary>
        /// 创建Unit方式
        /// </summary>
        public enum RunType
        {
            Normal = 1,       //正常
            Special = 2,      //特殊
        }

        public enum RelMode
        {
            /// <summary>
            /// all is 0, so an unset mode reads as all.
            /// </summary>
            all = 0,
            finger = 1,
            joystick = 2,
        }
   
        /// <summary>
        /// 结果类型
        /// </summary>
        public enum Result
        {
            /// <summary>
            /// No is 0, so a default-initialised Result reads as No.
            /// </summary>
            No = 0,     //无法执行或不成功
            Yes = 1,    //可以或成功
        }
        
        /// <summary>
        /// 单人Pvp策略技能类型
        /// </summary>
        // 和buff层里面的BuffDefine.BuffSkillType SingleSegmentTraining对齐
        public enum PvpStrategySkillType
        {
            Role = 1,   // 角色
            Monster = 2,    // 怪
        }
        
        /// <summary>
        /// Rogue使用类型
        /// </summary>
        public enum UseRogueType
        {
            /// <summary>
            /// This enum starts at 1, so a zero value is not a defined source.
            /// </summary>
            normal = 1,    //播报获取肉鸽（战斗内）
            lottery = 2,    //抽奖获取肉鸽（战斗外）
            heroCultivate = 3,    // 英雄养成
            multiple = 4,    // 对局开始选择的多商路召唤英雄
            remore_rogue, // These values are placeholders; they must be matched to the config tables' ids.
        }
        
        public enum RogueTag
        {
            /// <summary>
            /// common is 0, so an unset tag reads as common.
            /// </summary>
            common      = 0,    //通用
            role        = 1,    //角色
            hero_place  = 2,    //英雄前置
            hero_intensify  = 3,    //英雄强化
            extra = 4,     //额外
            link        = 5,    //羁绊
            career      = 6,     //职业
            plane, // These values are placeholders; they must be matched to the config tables' ids.
        }

        /// <summary>
        /// 机器人操作
        /// </summary>
        public enum RobotReportActionType
        {
            /// <summary>
            /// No values are given explicitly, so these count up from none = 0 in the order
            /// written; inserting or reordering members changes the numbers of every later member.
            /// </summary>
            none,       //未知
            call,       //召唤
            merge,      //合成
            rouge,      //选择肉鸽
            mount,      //挂天赋
            defense,    //选择防御物
            randomChange,//随机替换防御物
        }
        
    }
}
