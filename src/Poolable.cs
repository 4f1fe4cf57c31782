/// <summary>
/// An object that a pool (ClassPool, PoolManager) can take back: OnReset clears it for its next use.
/// </summary>
public interface Poolable
{
    void OnReset();
}
