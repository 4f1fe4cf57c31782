namespace Game.BussinessData
{
    /// <summary>
    /// Marks one part of the level gate table (LevelShortGateData1.., LevelLongGateData1..), each
    /// holding its own data_level_gate rows.
    /// </summary>
    public interface ITableLevelData
    {
    }
}
