namespace Game.Bussiness
{
    /// <summary>
    /// Which wait queue of TposeManager a tpose request came from.
    /// </summary>
    public enum TposeType
    {
        hero,
        unit,
    }
}
