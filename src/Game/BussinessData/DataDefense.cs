/*
 * Plain data rows for the defense card tables, filled by Newtonsoft.Json. DefenseData holds each
 * table as a dictionary of these row types, keyed by int id or by string, plus a flat list of
 * defense ids.
 */
using System.Collections.Generic;
using Game.Bussiness;
using Newtonsoft.Json;

namespace Game.BussinessData
{
    public class DefenseData : ITableData
    {
        public Dictionary<int, DefenseEffectInfo> data_get_defense_effect;
        public Dictionary<int, DefenseInfo> data_get_defense_base;
        public Dictionary<int, DefenseBdIncreaseInfo> data_get_defense_bd_increase;
        /// <summary>
        /// This and data_get_defense_lev_rate are separate tables with the same string-keyed row
        /// type.
        /// </summary>
        public Dictionary<string, DefenseLevelRateInfo> data_get_defense_level_rate;
        public Dictionary<string, DefenseLevelRateInfo> data_get_defense_lev_rate;
        public Dictionary<int, DefenseAttrRateInfo> data_get_defense_attr_rate;
        /// <summary>
        /// Read through IntListConverter instead of Newtonsoft's default list handling.
        /// </summary>
        [JsonConverter(typeof(IntListConverter))]
        public List<int> data_get_defense_ids;
    }

    public class DefenseEffectInfo
    {
        public int effect_id;
        public int lev;
        public int compare_factor;
        public int is_max;
        public int is_active;
        /// <summary>
        /// Each entry is its own int array, so the entries in one list can differ in length.
        /// </summary>
        public List<int[]> skill_attr;
        public List<int[]> enter_attr;
        public int cooling_time;
    }
    public class DefenseInfo
    {
        public int effect_id;
        public int sort_id;
        public int tag; //标签：1是主动 2是被动
        public int quality;
        public int weapon_skin_direct_energy;
        public int weapon_skin_trigger_energy;
        public int weapon_skin_max_trigger_energy;
        /// <summary>
        /// Read from the table through the HeroEnum.Career enum, so the number in the data must
        /// match that enum's values.
        /// </summary>
        public HeroEnum.Career career; // 防御牌职业类型
        public int is_max;
        public int use_limit_num;
        public int shout;//语录
        public int skill_icon;
        public int defense_skill_icon;
        public string skill_name;
    }

    public class DefenseBdIncreaseInfo
    {
        /// <summary>
        /// 牌数
        /// </summary>
        public int count;
        /// <summary>
        /// 隐藏分增幅倍率
        /// </summary>
        public int rate;
    }

    public class DefenseLevelRateInfo
    {
        public string level;

        public long rate;
    }
    public class DefenseAttrRateInfo
    {
        public int id;

        public int rate;
    }
}
