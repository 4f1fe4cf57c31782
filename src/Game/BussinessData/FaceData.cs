/*
 * Maps integer keys in data_msg_frame to a face entry that holds an icon id and a color string.
 */
using System.Collections.Generic;

namespace Game.BussinessData
{
    public class FaceInfo
    {
        public int icon;//头像ID
        public string color;//头像颜色
    }

    public class FaceData : ITableData
    {
        public Dictionary<int, FaceInfo> data_msg_frame;
    }
}
