using System.Collections.Generic;

namespace Game.BussinessData
{
    /// <summary>
    /// Table root for effect config. Each dictionary is filled by the JSON loader and keyed by the
    /// effect number.
    /// </summary>
    public class EffectData : ITableData
    {
        public Dictionary<int, EffectInfo> data_effect;
        public Dictionary<int, EffectDirOffsetInfo> data_dir_offset_effect;

    }

    public class EffectInfo
    {

        public int id;//特效编号
        public int effect_id;//特效资源
        public string name;//备注
        public int effect_type;//特效类型
        public int last_time;//保持时间
        public int bone_type;//挂点类型
        public int offset_x;//X偏移
        public int offset_y;//Y偏移
        public int offset_z;//Z偏移
        public float scale;//初始缩放
        public int is_break_bone;//上层断绑点
        public int delay_time;//延时时间（初始时间）
        public int is_top;//显示在顶层
        public int is_bottom;//是否显示在底部
        public int is_not_emptiness;//是否跳过资源为空
        public int is_flip;//支持翻转
        public int is_mirror_flip;//支持镜像翻转
        public int is_check_mode;//是否检测战场模式
        /// <summary>
        /// A value of -1 in any cop_offset field means the entity's own offset is used for that
        /// axis in coop mode.
        /// </summary>
        public int cop_offset_x;  //合作X偏移 传-1表示使用实体X偏移
        public int cop_offset_y;  //合作Y偏移 传-1表示使用实体Y偏移
        public int cop_offset_z;  //合作Z偏移 传-1表示使用实体Z偏移

    }

    public class EffectDirOffsetInfo
    {
        public int effect_id;//特效编号
        public string effect_desc;//备注
        /// <summary>
        /// The string keys and int[] lengths come from the table data. Down, left and up are the
        /// only directions stored here.
        /// </summary>
        public Dictionary<string, int[]> down_param;//下方向参数
        public Dictionary<string, int[]> left_param;//左方向参数
        public Dictionary<string, int[]> up_param;//上方向参数
    }

}
