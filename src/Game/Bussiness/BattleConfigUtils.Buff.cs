/*
 * Holds the static lookup tables and enums that turn battle config data into runtime values. They
 * map integer buff ids to buff class names, Chinese config labels to spec, calculation, damage,
 * display, target and value-object enums, and named buff ids in the nested CommonBuff. The
 * dictionaries are filled by collection initializers when BuffDefine is first used, and all of
 * them except NameToSpecType are assignable public fields. GetValueObjectType and
 * GetConfigAttrName look up a config string and assert through AssertExUtils, with the buff id in
 * the message, when the lookup fails. BuffFactory.CreateBuff reads Index when it builds buffs by
 * class name rather than through its switch.
 */
using System.Collections.Generic;
using Game.Logic;

namespace Game.Bussiness
{
    /// <summary>
    /// 配置缓存工具类
    /// </summary>
    public class BuffDefine
    {
        /// <summary>
        /// Maps a buff's integer type id to the simple name of its buff class. The ids are not
        /// contiguous (26, 27, 36, 41 and others are absent), so the [] indexer throws
        /// KeyNotFoundException on a missing id instead of returning null. BuffFactory.CreateBuff's
        /// reflective branch prefixes each name with the Game.Bussiness namespace, so every value
        /// must match a class name there exactly. Every id here also has a case in
        /// BuffFactory.Build that creates the same class. Ids 41, 54, 109 and 110 exist only in
        /// that switch.
        /// </summary>
        public static Dictionary<int, string> Index = new Dictionary<int, string>()
        {
            { 0, "AttrChangeBuff" },
            { 1, "DmgEntityBuff" },
            { 2, "ChangeModelBuff" },
            { 3, "DmgAbsorbBuff" },
            { 4, "DieBuff" },
            { 5, "RangeDmgBuff" },
            { 6, "MissDmgBuff" },
            { 7, "ThornsDmgBuff" },
            { 8, "ImmuneDmgBuff" },
            { 9, "ReduceDmgBuff" },
            { 10, "AmplifyDmgBuff" },
            { 11, "DizzinessStateBuff" },
            { 12, "ParalysisStateBuff" },
            { 13, "FrozenStateBuff" },
            { 14, "TeleportEntityBuff" },
            { 15, "TriggerSkillBuff" },
            { 16, "VariantStateBuff" },
            { 17, "SoundBuff" },
            { 18, "DieExplodeBuff" },
            { 19, "ImmobilizeStateBuff" },
            { 20, "FollowMoveBuff" },
            { 21, "SetStateBuff" },
            { 22, "ChangeExtraAttrBuff" },
            { 23, "DisableBeAtkSelectBuff" },
            { 24, "CustomPerformBuff" },
            { 25, "ChangeHitDmgBuff" },
            { 28, "UnitClonedBuff" },
            { 29, "CharmStateBuff" },
            { 30, "SneerStateBuff" },
            { 31, "FearStateBuff" },
            { 32, "RangeAddBuffBuff" },
            { 33, "InRangeAddBuffBuff" },
            { 34, "HpMinValueBuff" },
            { 35, "ResetSkillCoolingTimeBuff" },
            { 37, "ChangeAnimBuff" },
            { 38, "DisableSkillBuff" },
            { 39, "EnableSkillBuff" },
            { 40, "MoveDmgBuff" },
            { 42, "EffectBuff" },
            { 44, "LevitateStateBuff" },
            { 45, "ChangeModelScaleBuff" },
            { 46, "ChangeStationHpBuff" },
            { 47, "MoveTransmitBuff" },
            { 48, "MonsterTriggerModeBuff" },
            { 50, "ReplaceModelPictureBuff" },
            { 51, "ChangeSkillTargetBuff" },
            { 52, "SkillDirectionRotateBuff" },
            { 55, "ManualSummonUnitBuff" },
            { 56, "AddPassiveBuff" },
            { 67, "ChangeSkillCommonAttributeBuff" },
            { 71, "DisableMoveAndAttackBuff" },
            { 72, "HeroFallStepBuff" },
            { 73, "SingleHeroFallStepBuff" },
            { 74, "RandomChangeHeroBuff" },
            { 75, "SingleRandomChangeHeroBuff" },
            { 77, "ImmuneBuff" },
            { 78, "CleansingBuff" },
            { 79, "StarReallocateBuff" },
            { 80, "HideModelBuff" },
            { 81, "DisappearModelBuff" },
            { 82, "DrawHeroBuff" },
            { 83, "ChangeGoldBuff" },
            { 84, "ImmuneTypeBuff" },
            { 85, "ChangePassiveProbabilityBuff" },
            { 86, "InDynamicRangeAddBuffBuff" },
            { 87, "DisableMoveBuff" },
            { 88, "HideEntityBuff" },
            { 91, "StoragePowerBuff" },
            { 94, "CalMergeCountBuff" },
            { 95, "InDynamicRangeDesperateBuff" },
            { 96, "DelayOpBuff" },
            { 97, "ShowProgressBuff" },
            { 98, "EntityDelayShowBuff" },
            { 99, "CondEffectBuff" },
            { 101, "ReplaceSkillBuff" },
            { 102, "SetPassivePreConditionResultBuff" },
            { 105, "ReplaceMergeSkillBuff" },
            { 106, "ConditionAddBuffBuff" },
            { 107, "DieAddBuffBuff" },
            { 108, "ConditionRemoveBuffBuff" },
            { 111, "SneakBuff" },
            { 113, "JumpBuff" },
            { 114, "ReviveHeroBuff" },
            { 115, "BeAttackAddBuffBuff" },
            { 116, "ChangeMountBuff" },
            { 117, "RemoveMonsterBuff" },
            { 118, "OpenGridBuff" },
            { 119, "AddOpenGridCountBuff" },
            { 120, "BeAttackFlyDieBuff" },
            { 121, "RemainHpAddBuffBuff" },
            { 122, "ChangeSkillTreeBuff" },
            { 123, "ChangeLevelHpBuff" },
            { 124, "TotalAmplifyDmgBuff" },
            { 125, "ShoutBuff" },
            { 126, "ChangeTotalHitDmgBuff" },
            { 127, "ChangePassiveCommonAttributeBuff" },
            { 128, "SpecChangeAttrBuff" },
            { 129, "ChangeEntityAppearanceBuff" },
            { 130, "UnlockHeroPlatformBuff" },
            { 131, "TopLayerShowBuff" },
            { 132, "StealthBuff" },
            { 133, "BurrowBuff" },
            { 134, "AddHeroSpecialAttributeBuff" },
            { 135, "ReducedTherapyBuff" },
            { 136, "CalPoisonDmgBuff" },
            { 137, "ChangeDmgAttrTypeBuff" },
            { 138, "HeroCauseDmgBuff" },
            { 139, "ShowEntityAppearanceBuff" },
            { 140, "AddMonsterSpecialAttributeBuff" },
            { 141, "ChangeLineBuff" },
            { 142, "BlackHoleBuff" },
            { 143, "SkillRandomChangeHeroBuff" },
            { 144, "OverlayAttenuationBuff" },
            { 145, "SummonHeroUnitBuff" },
            { 146, "AngelOpBuff" },
            { 147, "ReviveMonsterBuff" },
        };
        /// <summary>
        /// The Chinese comment on each member is the same text NameToSpecType uses as that member's
        /// key.
        /// </summary>
        public enum SpecType
        {
            /// <summary>
            /// none is 0, so default(SpecType) and an unset SpecType field read as none.
            /// </summary>
            none = 0,
            poison = 1, //中毒
            slowDown = 2, //减速
            firing = 3, //燃烧
            vulnerability = 4, //易伤
            frozen = 5, //冰冻
            paralysis = 6,//麻痹
            dizziness = 7,//眩晕
            charm = 8,//魅惑
            /// <summary>
            /// With no explicit values, accelerate takes 9 (one past charm = 8) and inspire takes
            /// 10. Neither has a label in NameToSpecType, and neither is in DicControlBuffSpecType.
            /// </summary>
            accelerate, inspire, // These values are placeholders; they must be matched to the config tables' ids.
        }
        /// <summary>
        /// The SpecType members treated as control effects, tested with Contains. Contains returns
        /// false for poison, firing, vulnerability, none, accelerate and inspire. As a HashSet it
        /// holds each member once, and a repeated entry in this initializer would be ignored rather
        /// than throw, unlike the dictionaries here.
        /// </summary>
        public static HashSet<SpecType> DicControlBuffSpecType = new HashSet<SpecType>(){
            SpecType.slowDown,
            SpecType.frozen,
            SpecType.paralysis,
            SpecType.dizziness,
            SpecType.charm,
        };

        /// <summary>
        /// Turns a Chinese spec label from config into a SpecType. Only the eight effects poison
        /// through charm have entries, so none, accelerate and inspire cannot be reached by label,
        /// and TryGetValue fails for any other text. readonly stops the field from being
        /// reassigned, but the dictionary's contents can still be changed.
        /// </summary>
        public static readonly Dictionary<string, SpecType> NameToSpecType = new Dictionary<string, SpecType>
        {
            {"中毒", SpecType.poison},
            {"减速", SpecType.slowDown},
            {"燃烧", SpecType.firing},
            {"易伤", SpecType.vulnerability},
            {"冰冻", SpecType.frozen},
            {"麻痹", SpecType.paralysis},
            {"眩晕", SpecType.dizziness},
            {"魅惑", SpecType.charm},
        };

        /// <summary>
        /// 计算类型
        /// </summary>
        public enum ValueCalType
        {
            /// <summary>
            /// Fixed is pinned to 1 and the rest count up from it: pct 2, random 3, perMil 4,
            /// pctMultiplication 5, pctOverlayValue 6, totalPct 7. No member is 0, so
            /// default(ValueCalType) is not a named value.
            /// </summary>
            Fixed = 1,              //固定值
            pct,                    //百分比
            random,                 //随机正负值
            perMil,                 //千分比
            pctMultiplication,      //百分比乘算
            pctOverlayValue,        //百分比叠层数乘算
            totalPct,               //每段伤害共乘
        }
        
        /// <summary>
        /// Maps the Chinese calculation label from config to ValueCalType, with one entry for each
        /// of the seven members. This map and DmgTypeIndex, DmgShowIndex, TargetTypeIndex and
        /// ConfigValueObjectType are filled by collection initializers, which call Add. A repeated
        /// key would throw ArgumentException during BuffDefine's static initialization, and that
        /// surfaces as a TypeInitializationException on first use of the class. The same label,
        /// such as 物理, can still appear in two different maps.
        /// </summary>
        public static Dictionary<string, ValueCalType> ConfigValueCalType = new Dictionary<string, ValueCalType>()
        {
            { "固定值",ValueCalType.Fixed },
            { "百分比", ValueCalType.pct },
            { "千分比", ValueCalType.perMil },
            { "随机", ValueCalType.random },
            { "百分比成倍叠加", ValueCalType.pctMultiplication },
            { "百分比层数数值",ValueCalType.pctOverlayValue },
            {"最终百分比",ValueCalType.totalPct },
        };
        
        /// <summary>
        /// 伤害类型
        /// </summary>
        public static Dictionary<string, BattleDefine.DmgType> DmgTypeIndex = new Dictionary<string, BattleDefine.DmgType>()
        {
            { "物理",BattleDefine.DmgType.phy },
            { "魔法",BattleDefine.DmgType.magic },
            { "治疗",BattleDefine.DmgType.heal },
            { "真伤",BattleDefine.DmgType.real},
            { "固定",BattleDefine.DmgType.Fixed},
        };

        /// <summary>
        /// 展示伤害类型
        /// </summary>
        public static Dictionary<string, BattleDefine.DmgShow> DmgShowIndex = new Dictionary<string, BattleDefine.DmgShow>()
        {
            { "无",BattleDefine.DmgShow.none },
            { "物理",BattleDefine.DmgShow.phy },
            { "毒",BattleDefine.DmgShow.poison },
            { "红色",BattleDefine.DmgShow.red },
            { "毒爆",BattleDefine.DmgShow.poisonCrit},
            { "暴击",BattleDefine.DmgShow.crit},
            { "斩杀",BattleDefine.DmgShow.kill},
            { "斩杀数字",BattleDefine.DmgShow.killNumber},
            { "冰",BattleDefine.DmgShow.ice},
            { "冰爆",BattleDefine.DmgShow.iceCrit},
            { "闪避",BattleDefine.DmgShow.dodge},
            { "免疫",BattleDefine.DmgShow.immune},
            { "火",BattleDefine.DmgShow.fire},
            { "火爆",BattleDefine.DmgShow.fireCrit},
        };

        /// <summary>
        /// 目标类型
        /// </summary>
        public static Dictionary<string, BattleDefine.TargetType> TargetTypeIndex = new Dictionary<string, BattleDefine.TargetType>()
        {
            { "自身",BattleDefine.TargetType.self },
            { "友方",BattleDefine.TargetType.friend },
            { "友方(包含自己)",BattleDefine.TargetType.friend_in_self},
            { "敌方",BattleDefine.TargetType.enemy},
            { "敌方地面",BattleDefine.TargetType.enemy_floor},
            { "敌方空中",BattleDefine.TargetType.enemy_fly},
            { "全部",BattleDefine.TargetType.all},
            { "英雄派遣单位", BattleDefine.TargetType.hero_summon},
            { "对面英雄", BattleDefine.TargetType.opposite_hero},
            { "对面怪物", BattleDefine.TargetType.opposite_enemy},
            { "双方英雄", BattleDefine.TargetType.all_hero},
            { "双方怪物", BattleDefine.TargetType.all_monster},
            { "城墙", BattleDefine.TargetType.rampart},
        };
        /// <summary>
        /// 数值取值对象
        /// </summary>
        public enum ValueObjectType
        {
            /// <summary>
            /// none is 0 and has no label in ConfigValueObjectType. GetValueObjectType returns it
            /// for empty or unknown config text.
            /// </summary>
            none,
            trigger,      //触发者
            binder,       //绑定者
            target,       //目标
        }
        
        /// <summary>
        /// The keys are the Chinese labels written beside trigger, binder and target. Lookups are
        /// exact ordinal string matches, so surrounding spaces in config text make a lookup miss.
        /// </summary>
        public static Dictionary<string, ValueObjectType> ConfigValueObjectType = new Dictionary<string, ValueObjectType>()
        {
            { "触发者" , ValueObjectType.trigger },
            { "绑定者",ValueObjectType.binder },
            { "目标",ValueObjectType.target},
        };

        /// <summary>
        /// 获取数值对象类型
        /// </summary>
        /// <param name="configType"></param>
        /// <param name="buffId"></param>
        public static ValueObjectType GetValueObjectType(string configType, int buffId = 0)
        {
            // Blank config means no value object was set, and that is not treated as an error: the
            // method returns none without asserting.
            if (string.IsNullOrEmpty(configType))
            {
                return ValueObjectType.none;
            }
            
            bool res = ConfigValueObjectType.TryGetValue(configType, out var type);
            // Unknown non-empty text is reported through AssertExUtils with buffId and the raw
            // text in the message. buffId is used only here, so callers that omit it report 0.
            AssertExUtils.IsTrue(res, "Buff参数(数值对象)映射失败[BuffId:{0}][伤害类型:{1}]", buffId, configType);
            // If execution continues past the assertion, an unmatched label yields none. The out
            // value TryGetValue leaves on failure is default, which is also none (0), so returning
            // type would give the same result.
            if (!res)
            {
                return ValueObjectType.none;
            }

            // Reached only after a successful lookup, so the result is trigger, binder or target.
            return type;
        }
        


        /// <summary>
        /// 英雄升战力对应的属性buff
        /// </summary>
        public static Dictionary<int, int> HeroMaxStepQualityBuff = new Dictionary<int, int>
        {
            { 1, CommonBuff.hero_max_step_blue},
            { 3, CommonBuff.hero_max_step_blue},
            { 4, CommonBuff.hero_max_step_purple},
            { 5, CommonBuff.hero_max_step_orange},
            { 6, CommonBuff.hero_max_step_red},
            { 7, CommonBuff.hero_max_step_pink },
            { 8, CommonBuff.hero_max_step_pink },
        };

        /// <summary>
        /// Pairs one int id with another, five entries in all. Any other id misses, so callers need
        /// TryGetValue or ContainsKey rather than the [] indexer.
        /// </summary>
        public static Dictionary<int, int> WingSpecEffectId = new Dictionary<int, int>
        {
            {921076,921086},
            {921077,921087},
            {921078,921088},
            {921079,921089},
            {921090,921091},
        };

        /// <summary>
        /// 获取属性名称
        /// </summary>
        /// <param name="configAttrType"></param>
        /// <param name="buffId"></param>
        /// <returns></returns>
        public static string GetConfigAttrName(string configAttrType, int buffId)
        {
            // The label-to-attribute mapping lives in BattleUtils.GetConfigAttrName. This wrapper
            // only adds the non-null assertion with the buff id for context.
            string attr = BattleUtils.GetConfigAttrName(configAttrType);
            AssertExUtils.IsNotNull(attr, "Buff参数(属性)映射失败[BuffId:{0}][伤害类型:{1}]", buffId, configAttrType);
            // The value is returned as is, so if the assertion does not stop execution, a failed
            // mapping reaches the caller as null.
            return attr;
        }
        
        /// <summary>
        /// Named ids of buffs the battle code refers to directly, each with a distinct value. Being
        /// const, they are compile-time values, so HeroMaxStepQualityBuff above can use them
        /// without depending on static initialization order. In that map, keys 1 and 3 both give
        /// hero_max_step_blue, keys 7 and 8 both give hero_max_step_pink, and key 2 has no entry.
        /// </summary>
        public class CommonBuff
        {
            /// <summary>
            /// 击退且定身buff
            /// </summary>
            public const int repel_be_role_frozen = 200001;

            /// <summary>
            /// 死亡buff
            /// </summary>
            public const int die = 210000;
            /// <summary>
            /// 狂暴
            /// </summary>
            public const int desperate = 210001;
            /// <summary>
            /// 跳跃Buff ID(跳到某个地方跳到某个点)
            /// </summary>
            public const int jump = 210002;
            
            /// <summary>
            /// 受击击飞死亡魔怪
            /// </summary>
            public const int be_attack_fly_die = 210003;
            /// <summary>
            /// 带有改变武魂底座值的buff   切换武魂奖励时带有，移除时需要移除
            /// </summary>
            public const int change_sp = 210004;

            /// <summary>
            /// 蓝色英雄突破 属性buff
            /// </summary>
            public const int hero_max_step_blue = 210005;
            /// <summary>
            /// 紫色英雄突破 属性buff
            /// </summary>
            public const int hero_max_step_purple = 210006;
            /// <summary>
            /// 橙色英雄突破 属性buff
            /// </summary>
            public const int hero_max_step_orange = 210007;
            /// <summary>
            /// 开启平台
            /// </summary>
            public const int unlock_hero_platform = 210008;
            /// <summary>
            /// 提层显示
            /// </summary>
            public const int top_layer_show = 210009;
            /// <summary>
            /// 根据英雄配置模型参数播放动画
            /// </summary>
            public const int change_model_by_param = 210010;
            /// <summary>
            /// 英雄突破 属性buff
            /// </summary>
            public const int hero_max_step_red = 210013;
            /// <summary>
            /// 怪物出生时定身眩晕
            /// </summary>
            public const int levitate_dizziness_buff = 210014;
            /// <summary>
            /// 可更改技能目标
            /// </summary>
            public const int change_skill_target_buff = 210016;
            /// <summary>
            /// 被击眩晕和冰冻衰减移速
            /// </summary>
            public const int move_speed_decay_buff = 210019;
            /// <summary>
            /// 被控叠加抵抗buff
            /// </summary>
            public const int be_control_add_resist_buff = 210020;
            /// <summary>
            /// 连击被控叠加减速降低概率
            /// </summary>
            public const int cooperate_be_control_add_resist_buff = 210021;
            /// <summary>
            /// 粉色品质英雄突破属性
            /// </summary>
            public const int hero_max_step_pink = 210022;
            /// <summary>
            /// 小眩晕buff
            /// </summary>
            public const int small_dizzy = 210040;
            /// <summary>
            /// pvp双方移速提升
            /// </summary>
            public const int pvp_speed_up = 210041;
            /// <summary>
            /// 淡出
            /// </summary>
            public const int disappear = 210042;
            /// <summary>
            /// 启用技能
            /// </summary>
            public const int enable_skill = 210043;
            /// <summary>
            /// pvp双方第一击移速提升
            /// </summary>
            public const int pvp_first_speed_up = 210045;
            /// <summary>
            /// 打监狱速度提升
            /// </summary>
            public const int cop_speed_up = 210046;
            /// <summary>
            /// 打监狱第一击速度提升
            /// </summary>
            public const int cop_first_speed_up = 210047;
            /// <summary>
            /// 全双倍x1.5速
            /// </summary>
            public const int double_speed_up = 210048;
            /// <summary>
            /// 合成封印buff
            /// </summary>
            public const int hero_cant_merge = 210049;
            /// <summary>
            /// 英雄复活buff
            /// </summary>
            public const int hero_revive = 210053;
            /// <summary>
            /// 被控扣减减伤buff
            /// </summary>
            public const int amplify_dmg_by_reduce_speed = 220001;
            /// <summary>
            /// 持续添加城墙血量
            /// </summary>
            public const int continue_change_station_hp = 220002;
            /// <summary>
            /// 改变金币数量
            /// </summary>
            public const int change_gold = 220003;
            /// <summary>
            /// 一次性改变城墙血量
            /// </summary>
            public const int once_change_station_hp = 220004;
            /// <summary>
            /// 开启抽奖权限
            /// </summary>
            public const int open_lottery = 210072;
            /// <summary>
            /// pvp单回合领先buff
            /// </summary>
            public const int pvp_round_lead_win = 210073;
            /// <summary>
            /// 主界面演示法术减速
            /// </summary>
            public const int mainui_battle_initial_reduce_speed = 210074;
            /// <summary>
            /// 主界面演示加速
            /// </summary>
            public const int mainui_battle_continue_add_speed = 210075;
            
            /// <summary>
            /// 试炼之塔BOSSbuff亮屏延迟延迟
            /// </summary>
            public const int tower_boss_delay_destroy = 15000182;
            /// <summary>
            /// 切换坐骑
            /// </summary>
            public const int role_change_mount = 5050000;
            /// <summary>
            /// 马氏轮羁绊buff
            /// </summary>
            public const int wheel_mars = 7100017;


            /// <summary>
            /// Built once, in CommonBuff's static initializer, by passing this class's own Type to
            /// ClassUtils.GetAllConstInt. The result is held in an assignable public field.
            /// </summary>
            public static Dictionary<string, int> Dict = ClassUtils.GetAllConstInt(typeof(CommonBuff));
        }

        /// <summary>
        /// 类别互斥类型
        /// </summary>
        public enum ClassifyMutexType
        {
            /// <summary>
            /// cancel is 0, so an unset ClassifyMutexType reads as cancel; priority takes 1.
            /// </summary>
            cancel = 0,     //取消
            priority,       //优先级
        }

        /// <summary>
        /// BuffType
        /// </summary>
        public enum BuffType
        {
            /// <summary>
            /// buffer is 0 and so is the default value.
            /// </summary>
            buffer = 0,     //增益
            debuffer = 1,   //减益
            boss_debuffer = 2,//boss减益
            /// <summary>
            /// Takes 3 by implicit numbering after boss_debuffer = 2.
            /// </summary>
            chg_targer, // These values are placeholders; they must be matched to the config tables' ids.
        }

        /// <summary>
        /// 叠加类型
        /// </summary>
        public enum Overlay
        {
            /// <summary>
            /// none is -1, so default(Overlay) is keep (0), not none. A field left unset therefore
            /// means keep, and none has to be assigned explicitly.
            /// </summary>
            none = -1,          //不触发叠加
            keep = 0,           //无影响
            reset = 1,          //重置至初始数值
            overlay = 2,        //计算新的数值进行叠加展示
            overlay_result = 3, //叠加结果展示
            overlay_time = 4,   //叠加时间
            reset_time = 5,     //重置时间
        }
    }
}
