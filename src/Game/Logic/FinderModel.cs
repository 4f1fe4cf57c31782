namespace Game.Logic
{
    /// <summary>Which steps the Finder takes: to the four cells beside, or also to the four diagonal ones.</summary>
    public enum FinderModel
    {
        FourDirections,
        EightDirections,
    }
}
