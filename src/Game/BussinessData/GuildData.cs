/*
 * Holds guild boss reward rows keyed by int, and each row pairs a damage band with rewards and
 * boss tuning values.
 */
using System.Collections.Generic;
using Game.Bussiness;
using Newtonsoft.Json;

namespace Game.BussinessData
{
    public class GuildData : ITableData
    {
        public Dictionary<int, GuildBossRewardInfo> data_get_box_reward;
    }

    public class GuildBossRewardInfo
    {
        public long dmg_min;
        /// <summary>
        /// Only dmg_max is read through MaxLongConverter, while dmg_min uses default long handling.
        /// </summary>
        [JsonConverter(typeof(MaxLongConverter))]
        public long dmg_max;
        public int lev;
        public int season;
        public List<List<int>> reward;
        public List<List<int>> kill_reward;
        public long hp_fix;
        public int lifebar_num;
        public int atk_fix;
    }
}
