/// <summary>
/// 单例类
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class Singleton<T> where T : new()
{
    /// <summary>
    ///  类实例
    /// </summary>
    private static T instance;

    /// <summary>
    /// 获取类实例
    /// </summary>
    public static T Instance
    {
        get
        {
            // Built lazily on first read with the parameterless constructor that the new()
            // constraint guarantees.
            if (instance == null)
            {
                instance = new T();
            }

            return instance;
        }
    }
}
