/*
 * Static lookup tables and enums for heroes: config strings and numeric codes for natures,
 * careers, qualities and career specialties, plus UI sprite names for those codes. The tables are
 * built once, when HeroEnum is first used. Readonly only fixes each reference, so entries can
 * still be changed at run time. Several tables line up with an enum by number, so a code taken
 * from one can index the other.
 */
using System.Collections.Generic;
using Game.Logic;
using Game.BussinessData;

namespace Game.Bussiness
{
    public class HeroEnum
    {
        /// <summary>
        /// Keys are the config names, and values 0 to 9 line up with the Nature enum below, so a
        /// parsed value can be cast to Nature.
        /// </summary>
        public static readonly Dictionary<string, int> NameToNature = new Dictionary<string, int>
        {
            {"忽略", 0},
            {"克隆", 1},
            {"合并前释放", 2},
            {"合并后释放", 3},
            {"有星级上限销毁自身", 4},
            {"无条件销毁自身", 5},
            {"无星级上限销毁自身", 6},
            {"换位", 7},
            {"换空位开格子", 8},
            {"同英雄不同星级销毁自身", 9}
        };

        // 羁绊触发等级
        public static readonly Dictionary<int, int> HeroInitLevel = new Dictionary<int, int>
        {
            {3, 1},
            {4, 3},
            {5, 5}
        };

        /// <summary>
        /// There is no entry for quality 2; indexing with an unlisted quality throws
        /// KeyNotFoundException, so use TryGetValue for such codes.
        /// </summary>
        public static readonly Dictionary<int, string> DicQualityImageName = new Dictionary<int, string>
        {
            {1, "hero_quality_1"},
            {3, "hero_quality_3"},
            {4, "hero_quality_4"},
            {5, "hero_quality_5"},
            {6, "hero_quality_6"},
            {7, "hero_quality_7"},
            {8, "hero_quality_8"}
        };

        /// <summary>
        /// Only careers 1 to 5 have an image here, while CareerIconName covers 1 to 7.
        /// </summary>
        public static readonly Dictionary<int, string> DicCareerImageName = new Dictionary<int, string>
        {
            {1, "hero_33"},
            {2, "hero_65"},
            {3, "hero_66"},
            {4, "hero_34"},
            {5, "hero_35"}
        };
        /// <summary>
        /// Covers 1 to 9 only, so 0 or anything from 10 up is not found.
        /// </summary>
        public static readonly Dictionary<int, string> Number2Roma = new Dictionary<int, string>()
        {
            {1, "Ⅰ"},
            {2, "Ⅱ"},
            {3, "Ⅲ"},
            {4, "Ⅳ"},
            {5, "Ⅴ"},
            {6, "Ⅵ"},
            {7, "Ⅶ"},
            {8, "Ⅷ"},
            {9, "Ⅸ"},
        };
        public static readonly Dictionary<string, string> Prefix2Image = new Dictionary<string, string>()
        {
            {"攻击", "hero_awake_3"},
            {"挑战", "hero_awake_4"},
            {"友军", "hero_awake_5"}
        };

        /// <summary>
        /// Values 1 to 7 match the keys of CareerName, ConfigCareerName, TagToCareerName and
        /// CareerIconName; max is one past the last real career.
        /// </summary>
        public enum Career
        {
            none = 0,
            archer = 1,
            mage = 2,
            controller = 3,
            warrior = 4,
            support = 5,
            summon = 6,
            warlock = 7,
            max = 8
        }
        /// <summary>
        /// Only careers 1 to 4 have an item id; careers 5 to 7 are absent.
        /// </summary>
        public static readonly Dictionary<int, int> career2ItemId = new Dictionary<int, int>()
        {
            {1, 31000},
            {2, 32000},
            {3, 33000},
            {4, 34000}
        };

        public static readonly Dictionary<int, string> CareerName = new Dictionary<int, string>()
        {
            {1, "射手"},
            {2, "法师" },
            {3, "掌控者"},
            {4, "战士" },
            {5, "辅助" },
            {6, "召唤" },
            {7, "毒系"}
        };


        /// <summary>
        /// Exact reverse of CareerName: the same seven strings map back to the same numbers.
        /// </summary>
        public static readonly Dictionary<string, int> ConfigCareerName = new Dictionary<string, int>()
        {
            {"射手", 1},
            {"法师", 2 },
            {"掌控者", 3},
            {"战士", 4 },
            {"辅助", 5 },
            {"召唤", 6 },
            {"毒系", 7}
        };

        /// <summary>
        /// Values come from T.TI18N, run once during static initialization; the name for 3 differs
        /// from the one in CareerName.
        /// </summary>
        public static readonly Dictionary<int, string> TagToCareerName = new Dictionary<int, string>()
        {
            {1, T.TI18N("射手")},
            {2, T.TI18N("法师")},
            {3, T.TI18N("控制手")},
            {4, T.TI18N("战士")},
            {5, T.TI18N("辅助")},
            {6, T.TI18N("召唤师")},
            {7, T.TI18N("毒系")}
        };

        /// <summary>
        /// The key for career 3 is a different string from the one in ConfigCareerName, so these
        /// two tables do not accept the same names.
        /// </summary>
        public static readonly Dictionary<string, int> CareerNameToTag = new Dictionary<string, int>()
        {
             {"射手", 1},
             {"法师", 2 },
             {"控制", 3},
             {"战士", 4 },
             {"辅助", 5 },
             {"召唤", 6 },
             {"毒系", 7}
        };

        public static readonly Dictionary<int, string> CareerIconName = new Dictionary<int, string>()
        {
            {1, "base_21"},
            {2, "base_22"},
            {3, "base_23"},
            {4, "base_24"},
            {5, "base_25"},
            {6, "base_26"},
            {7, "base_72"},
        };

        /// <summary>
        /// Keys 5 and 6 share one name, and there is no entry for 1.
        /// </summary>
        public static readonly Dictionary<int, string> InternalQualityToName = new Dictionary<int, string>()
        {
            { 2, "常见"},
            { 3, "普通" },
            { 4, "珍稀" },
            { 5, "传说" },
            { 6, "传说" },
            {7, "稀有传说" },
        };

        /// <summary>
        /// Keys 0 to 6 match the values of the CareerSpec enum.
        /// </summary>
        public static readonly Dictionary<int, string> CareerSpecName = new Dictionary<int, string>()
        {
             {0, "无"},
             {1, "单体攻击"},
             {2, "范围攻击" },
             {3, "攻击特效"},
             {4, "单个召唤" },
             {5, "群体召唤" },
             {6, "经济大师" },
        };

        /// <summary>
        /// Uses a different key set from InternalQualityToName: 1 and 4 to 8, with no 2 or 3.
        /// </summary>
        public static readonly Dictionary<int, string> QualityName = new Dictionary<int, string>()
        {
            { 1,  "常见"},
            { 4,  "精锐"},
            { 5,  "史诗"},
            { 6,  "传说"},
            { 7,  "神话"},
            { 8,  "不朽"}
        };

        public enum Sorter
        {
            Fc = 1,
            Level = 2,
            Quality = 3,
            Star = 4,
            Likablity = 5,
            SimpleFc = 6,
            FcFlip = 7,
        }
        
        public enum DetailsShowType
        {
            Details = 1,        //英雄详情
            Book = 2,           //英雄图鉴
            OtherDetails = 3,   //好友详情
            NewHero = 4,        //抽卡英雄详情
        }
        /// <summary>
        /// Numbering matches the values in NameToNature, with None for 0.
        /// </summary>
        public enum Nature
        {
            None = 0,
            CloneTarget = 1,
            TriggerSkillBefore = 2,
            TriggerSkillAfter = 3,
            DestroySelf = 4,
            DestroySelfIgnoreStar = 5,
            DestroySelfIgnoreMaxStar = 6,
            ExchangePos = 7,
            ExchangePosToOpenGrid = 8,
            DestroySelfSameHeroIgnoreStar = 9,
        }
        
        public enum CareerSpec
        {
            None = 0,
            SingleAttack = 1,
            AOE = 2,
            OnHitEffect = 3,
            SingleSummon = 4,
            GroupSummon = 5,
            MoneyMaster = 6,
        }
    }
}
