using System.Collections.Generic;

namespace Game.BussinessData
{
    public class LevelLongGateData : ITableData
    {
        /// <summary>
        /// Only the count of gate tables is stored here. The rows live in the numbered
        /// LevelLongGateData1..5 classes, which are identical apart from the name.
        /// </summary>
        public int data_level_gate_length;
    }

    /// <summary>
    /// Gate rows are split over several types that share ITableLevelData, so each part can be
    /// loaded on its own.
    /// </summary>
    public class LevelLongGateData1 : ITableData, ITableLevelData
    {
        public Dictionary<int, LevelGateInfo[]> data_level_gate;
    }

    public class LevelLongGateData2 : ITableData, ITableLevelData
    {
        public Dictionary<int, LevelGateInfo[]> data_level_gate;
    }

    public class LevelLongGateData3 : ITableData, ITableLevelData
    {
        public Dictionary<int, LevelGateInfo[]> data_level_gate;
    }

    public class LevelLongGateData4 : ITableData, ITableLevelData
    {
        public Dictionary<int, LevelGateInfo[]> data_level_gate;
    }

    public class LevelLongGateData5 : ITableData, ITableLevelData
    {
        public Dictionary<int, LevelGateInfo[]> data_level_gate;
    }

    public class LevelGateInfo
    {
        /// <summary>
        /// 闯关ID
        /// </summary>
        public int gate_id;
        /// <summary>
        /// 持续时间（单位秒）
        /// </summary>
        public int time;
        /// <summary>
        /// 刷怪列表
        /// npc_id,num,is_boss
        /// </summary>
        public int[][] npc_list;
        /// <summary>
        /// 是否是BOSS关
        /// </summary>
        public int is_boss_gate;
        /// <summary>
        /// 建议兵种提示ID
        /// </summary>
        public int unit_tips_id;
        /// <summary>
        /// 怪物掉落sp
        /// </summary>
        public int total_sp;
        /// <summary>
        /// 章节-波数-车-车刷怪详情
        /// </summary>
        public int[][][] carriage_npc_list;
        /// <summary>
        /// 结算条件id,不配置则默认使用爆炸
        /// </summary>
        public int settle_gate_id = -1;
        /// <summary>
        /// 关卡开始波 
        /// </summary>
        public int startRound = 1;
        /// <summary>
        /// 出怪口 （为了兼容之前的，增加2个兵营默认值）
        /// </summary>
        public int[] lineIds = new int[] { 2, 3, 4 };
        /// <summary>
        /// 怪物等级 （读表机制玩法地图）
        /// </summary>
        public int lev = -1;
        /// <summary>
        /// 怪物出怪频率 怪物发送间隔
        /// </summary>
        public int monster_interval = 2000;
        /// <summary>
        /// 怪物生成技能
        /// </summary>
        public int[] skill_list = new int[] { };
        /// <summary>
        /// 技能点加成
        /// </summary>
        public int sp_factor = 1;
        /// <summary>
        /// PVP技能点加成
        /// </summary>
        public float pvp_sp_factor = 1;
        /// <summary>
        /// 物理伤害系数
        /// </summary>
        public float phy_factor = 1;
        /// <summary>
        /// 怪物血量系数
        /// </summary>
        public float hp_factor = 1;
        /// <summary>
        /// 车刷怪间隔时间
        /// </summary>
        public int carriage_interval = 2000;
    }

}
