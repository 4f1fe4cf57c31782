/*
 * Declares the short gate tables: LevelShortGateData carries a length value, co-op hp factor rows
 * and its own gate dictionary, while LevelShortGateData1 through LevelShortGateData11 each hold
 * only a gate dictionary. Every gate dictionary maps an int key to a LevelGateInfo array, the same
 * row type the long gate tables use, so gate defaults such as startRound 1 and monster_interval
 * 2000 apply here too.
 */
using System.Collections.Generic;

namespace Game.BussinessData
{
    /// <summary>
    /// Rows of data_cop_hp_factor; all three factors are floats, so fractional multipliers such as
    /// 1.25 are kept.
    /// </summary>
    public class LevelCopHpFactor
    {
        public float hp_factor;
        public float new_hp_factor;
        public float new_hp_factor2;
    }
    public class LevelShortGateData : ITableData
    {
        public int data_level_gate_length;
        public Dictionary<int, LevelCopHpFactor> data_cop_hp_factor;
        public Dictionary<int, LevelGateInfo[]> data_level_gate;
    }

    /// <summary>
    /// Unlike LevelShortGateData, each numbered class also implements ITableLevelData.
    /// </summary>
    public class LevelShortGateData1 : ITableData, ITableLevelData
    {
        public Dictionary<int, LevelGateInfo[]> data_level_gate;
    }

    public class LevelShortGateData2 : ITableData, ITableLevelData
    {
        public Dictionary<int, LevelGateInfo[]> data_level_gate;
    }

    public class LevelShortGateData3 : ITableData, ITableLevelData
    {
        public Dictionary<int, LevelGateInfo[]> data_level_gate;
    }

    public class LevelShortGateData4 : ITableData, ITableLevelData
    {
        public Dictionary<int, LevelGateInfo[]> data_level_gate;
    }

    public class LevelShortGateData5 : ITableData, ITableLevelData
    {
        public Dictionary<int, LevelGateInfo[]> data_level_gate;
    }

    public class LevelShortGateData6 : ITableData, ITableLevelData
    {
        public Dictionary<int, LevelGateInfo[]> data_level_gate;
    }

    public class LevelShortGateData7 : ITableData, ITableLevelData
    {
        public Dictionary<int, LevelGateInfo[]> data_level_gate;
    }

    public class LevelShortGateData8 : ITableData, ITableLevelData
    {
        public Dictionary<int, LevelGateInfo[]> data_level_gate;
    }

    public class LevelShortGateData9 : ITableData, ITableLevelData
    {
        public Dictionary<int, LevelGateInfo[]> data_level_gate;
    }

    public class LevelShortGateData10 : ITableData, ITableLevelData
    {
        public Dictionary<int, LevelGateInfo[]> data_level_gate;
    }

    public class LevelShortGateData11 : ITableData, ITableLevelData
    {
        public Dictionary<int, LevelGateInfo[]> data_level_gate;
    }

}
