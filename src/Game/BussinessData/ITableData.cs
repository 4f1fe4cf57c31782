namespace Game.BussinessData
{
    /// <summary>
    /// Marks a config table class that DT reads from Lua (or a JSON file) and parses whole.
    /// </summary>
    public interface ITableData
    {
    }
}
