namespace Coffee.UIExtensions
{
    /// <summary>
    /// Base of the UI extensions' mesh effects: the UI's own mesh effect, under this namespace.
    /// </summary>
    public abstract class BaseMeshEffect : UnityEngine.UI.BaseMeshEffect
    {
    }
}
