namespace Game.Logic
{
    /// <summary>
    /// FifoSet for primitive items: a set that keeps its items in insertion order.
    /// </summary>
    public class PrimitiveFifoSet<T> : FifoSet<T>
    {
    }
}
