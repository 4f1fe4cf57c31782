namespace Game.Logic
{
    /// <summary>The loaders of the client; GameContext hands out its one instance to the scripts.</summary>
    public class LoaderManager
    {
    }
}
