namespace Game.Bussiness
{
    /// <summary>
    /// Outcome of comparing two entities for target sorting; FindEntitySort.ReturnSortResult maps it
    /// to a List.Sort result.
    /// </summary>
    public enum SortResult
    {
        False = 0,
        True = 1,
        Equal = 2,
    }
}
