using System;
using System.Collections.Generic;
using Game.Bussiness;
using Newtonsoft.Json;

namespace Game.BussinessData
{
    public class LevelData : ITableData
    {
        /// <summary>
        /// ConstIntKeyConverter turns the constant table into int keys mapped to values of varying
        /// type.
        /// </summary>
        [JsonConverter(typeof(ConstIntKeyConverter))]
        public Dictionary<int, DynamicValueInfo> data_const;
        public Dictionary<int, LevelInfo> data_level_data;
        /// <summary>
        /// Each level id maps to an ordered array of counters or barriers, not to a single record.
        /// </summary>
        public Dictionary<int, LevelCounterInfo[]> data_counters;
        public Dictionary<int, LevelBarrierInfo[]> data_barriers;

    }

    public class LevelInfo
    {
        /// <summary>
        /// 关卡ID.
        /// </summary>
        public int id;
        /// <summary>
        /// 关卡名称.
        /// </summary>
        public string level_name;
        /// <summary>
        /// 关卡编辑器ID.
        /// </summary>
        public int editor_id;
        /// <summary>
        /// 关卡长短ID.
        /// </summary>
        public int level_gate_id;
        /// <summary>
        /// 随机障碍ID.
        /// </summary>
        public int[] rand_barrier_id;
        /// <summary>
        /// 场景资源ID.
        /// </summary>
        public int scene_resource_id;
        /// <summary>
        /// 怪物替换 1.小怪 2，小怪危险物 3.大怪 4大怪注意物.
        /// </summary>
        public int[][] monster_replace_resource;
        /// <summary>
        /// PVE关卡类型.
        /// </summary>
        public int level_type;
        /// <summary>
        /// 关卡子类型.
        /// </summary>
        public int level_sub_type;
        /// <summary>
        /// 生命值.
        /// </summary>
        public int life;
        /// <summary>
        /// 特殊事件组 id.
        /// </summary>
        public int[] event_list;
        /// <summary>
        /// 怪物掉落sp.
        /// </summary>
        public int total_sp;


    }
    public class LevelCounterInfo : ICloneable
    {
        /// <summary>
        /// 读条时间.
        /// </summary>
        public int max_time;
        /// <summary>
        /// 回合数.
        /// </summary>
        public int round;
        /// <summary>
        /// 回合类型.
        /// </summary>
        public int round_type;
        /// <summary>
        /// Shallow copy of the three ints. Callers can change round or time on the copy without
        /// touching the shared table row.
        /// </summary>
        public object Clone()
        {
            return new LevelCounterInfo()
            {
                max_time = this.max_time,
                round = this.round,
                round_type = this.round_type,
            };
        }
    }
    public class LevelBarrierInfo
    {
        /// <summary>
        /// 障碍物ID.
        /// </summary>
        public int[] barriers = new int[0];
        /// <summary>
        /// 格子数.
        /// </summary>
        public int grid;
        /// <summary>
        /// 组号.
        /// </summary>
        public int groupIndex;
    }

}
