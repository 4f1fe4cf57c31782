/*
 * Declares PVE mission config: MissionData holds MissionInfo rows in two dictionaries, one
 * int-keyed and one string-keyed. Small row types for reward conditions, buffs, suppression, drops
 * and reward item lists are declared alongside them.
 */
using System.Collections.Generic;
using Game.Bussiness;
using Newtonsoft.Json;

namespace Game.BussinessData
{
    public class MissionData : ITableData
    {
        public Dictionary<int, MissionInfo> data_mission_data;
        /// <summary>
        /// The string-keyed dictionary is read through IntKeyDictionaryConverter&lt;MissionInfo&gt;
        /// instead of default dictionary handling.
        /// </summary>
        [JsonConverter(typeof(IntKeyDictionaryConverter<MissionInfo>))]
        public Dictionary<string, MissionInfo> data_mission_data_by_chapter;
    }

    /// <summary>
    /// PVE任务配置
    /// </summary>
    public class MissionInfo
    {
        /// <summary>
        /// 章节ID.
        /// </summary>
        public int chapter_id;
        /// <summary>
        /// 任务类型.
        /// </summary>
        public int mission_type;
        /// <summary>
        /// 任务ID.
        /// </summary>
        public int mission_id;
        /// <summary>
        /// 怪物物理伤害系数.
        /// </summary>
        public float monster_phy_fix;
        /// <summary>
        /// 怪物血量系数.
        /// 不同章节使用的机制不一样
        /// </summary>
        public float monster_hp_fix;
        /// <summary>
        /// These two sit beside monster_hp_fix as further float hp factors; the summary above says
        /// chapters use different mechanisms, so check which factor a consumer reads before
        /// changing any of them.
        /// </summary>
        public float new_monster_hp_fix2;
        public float new_monster_hp_fix;
        /// <summary>
        /// 章节名.
        /// </summary>
        public string chapter_name;
        /// <summary>
        /// 刷新怪物.
        /// </summary>
        public int[] mainui_monster;
    }
    public class MissionRewardCondInfo
    {
        public int condition;
        public int val;
    }
    public class MissionBuffInfo
    {
        public int buff_id;
        public int buff_type;
        public int buff_icon;
        public string buff_desc;
    }
    public class MissionSuppressInfo
    {
        public int fail_event;
        public string desc;
        public int value;
        public int[][] pass_factor;
    }
    /// <summary>
    /// exp is an int while coin and eqm_piece are floats, so only the latter two can carry
    /// fractional amounts.
    /// </summary>
    public class MissionDropInfo
    {
        public int exp;
        public float coin;
        public float eqm_piece;
    }
    /// <summary>
    /// MissionTargetRewardInfo and MissionDropRewardInfo have identical fields: id, level_max and a
    /// jagged item_list.
    /// </summary>
    public class MissionTargetRewardInfo
    {
        public int id;
        public int level_max;
        public int[][] item_list;
    }

    public class MissionDropRewardInfo
    {
        public int id;
        public int level_max;
        public int[][] item_list;
    }
}
