namespace Game.Asset
{
    /// <summary>
    /// How urgent a load asked of AssetManager is.
    /// </summary>
    public enum ETaskPriority
    {
        Critical,
    }
}
