/*
 * Holds main UI config: constants, per-level scripted troop AI, font styles and transition monster
 * placements, all keyed by int. ToString walks data_level and prints the troop_ai entries of each
 * level, and those entries format their params through MainuiAiParamsInfo.ToString.
 */
using System.Collections.Generic;
using System.Text;
using Game.Bussiness;
using Newtonsoft.Json;

namespace Game.BussinessData
{
    public class MainuiData : ITableData
    {
        [JsonConverter(typeof(ConstIntKeyConverter))]
        public Dictionary<int, DynamicValueInfo> data_const;
        public Dictionary<int, MainuiLevelInfo> data_level;
        public Dictionary<int, MainuiFontInfo> data_font;
        public Dictionary<int, MainuiTransitionMonsterInfo> data_transition_monster;

        /// <summary>
        /// Requires data_level and each troop_ai to be non-null, and every 时间 array to have at
        /// least one element, because MainuiAiInfo.ToString reads 时间[0].
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var keyvalue in data_level)
            {
                sb.AppendFormat("key:{0},", keyvalue.Key);
                sb.Append("ai:[");
                foreach (MainuiAiInfo info in keyvalue.Value.troop_ai)
                {
                    sb.AppendFormat("{0},", info);
                }
                sb.Append("]");
                sb.AppendLine();
            }
            return sb.ToString();
        }

    }

    public class MainuiLevelInfo
    {
        public int level_id;
        public string name;
        public MainuiAiInfo[] troop_ai;
        /// <summary>
        /// JsonIgnore keeps level_ai out of deserialization, so it stays null unless code assigns
        /// it.
        /// </summary>
        [JsonIgnore]
        public MainuiAiInfo[] level_ai;
    }

    public class MainuiAiInfo
    {
        public MainuiAiParamsInfo 参数;
        public int[] 时间;
        public string 操作;

        public override string ToString()
        {
            // Only the first 时间 value is printed; for example, 时间 {1500, 3000} with hero "7" on
            // grid "2" gives 参数:英雄Id:7,格子:2,时间:1500,操作: followed by 操作.
            return string.Format("参数:{0},时间:{1},操作:{2}",参数,时间[0],操作);
        }
    }

    public class MainuiAiParamsInfo
    {
        public string 英雄ID;
        public string 格子;

        public override string ToString()
        {
            return string.Format("英雄Id:{0},格子:{1}", 英雄ID,格子);
        }
    }

    public class MainuiFontInfo
    {
        public int font_id;
        public string font_color;
        public string shadow_color;
        public float shadow_len;
        public string projection_color;
        public int projection_len;
        public int ambiguity;
    }

    public class MainuiTransitionMonsterInfo
    {
        public int id;
        public int base_id;
        public int pos_x;
        public int pos_y;
    }

}
