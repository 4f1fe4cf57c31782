using System.Collections.Generic;
using System.Text;
using Game.Bussiness;
using Newtonsoft.Json;

namespace Game.BussinessData
{
    public class LevelEventData : ITableData
    {
        public Dictionary<int, LevelEventInfo> data_event_data;

        /// <summary>
        /// Debug dump: one line per event, listing every param name and value.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var m in data_event_data)
            {
                sb.AppendFormat("key:{0},param:[", m.Key);
                // Throws if any event has a null param, which happens when the table omits that
                // column.
                foreach (var n in m.Value.param)
                {
                    sb.AppendFormat("name:{0}->", n.Key);
                    sb.AppendFormat("value:{0};", n.Value);
                }

                sb.Append("]");

                sb.AppendLine();
            }

            return sb.ToString();
        }
    }

    /// <summary>
    /// 关卡事件信息
    /// </summary>
    public class LevelEventInfo
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int id;
        /// <summary>
        /// 类型
        ///  buff-buff合集
        ///  cmd-脚机命令
        /// </summary>
        public string event_type;
        /// <summary>
        /// 参数
        /// </summary>
        [JsonConverter(typeof(ParamsIntMixArrayConverter))]
        public Dictionary<string, DynamicValueInfo> param;
        /// <summary>
        /// 持续时间
        /// </summary>
        public int last_time;
        /// <summary>
        /// 执行时间间隔
        /// </summary>
        public int[] exec_interval_time;
        /// <summary>
        /// 使用次数
        /// </summary>
        public int max_num;
        /// <summary>
        /// 特效编号
        /// </summary>
        public int effect_id;
        /// <summary>
        /// 关卡任务图标显示
        /// </summary>
        public int icon;
        /// <summary>
        /// 特效播放类型
        /// </summary>
        public int effect_place_type;
        /// <summary>
        /// 附加效果
        /// </summary>
        public int[] appends;
        /// <summary>
        /// 攻击范围 影响范围
        /// </summary>
        [JsonConverter(typeof(RangeInfoConverter))]
        public RangeInfo geometry_range;
        /// <summary>
        /// 事件描述
        /// </summary>
        public string desc;
        /// <summary>
        /// 产生的buffID
        /// </summary>
        public List<int> defense_up_buffIds;

    }
}
