namespace Game.Asset
{
    /// <summary>
    /// A component that holds references to loaded assets for as long as its GameObject lives.
    /// OnClone is called on the source after its GameObject was copied, so the copy's references
    /// are counted too.
    /// </summary>
    public interface IAutoReleaser
    {
        bool RemovePath(string path);

        void OnDestroy();

        void OnClone();
    }
}
