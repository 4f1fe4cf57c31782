namespace Game.Bussiness
{
    /// <summary>
    /// The edge of a LoopScrollView its items start from; top and bottom lay them out in rows,
    /// left and right in columns. zero means no start edge is set.
    /// </summary>
    public enum StartCorner
    {
        zero,
        top,
        bottom,
        left,
        right,
    }
}
