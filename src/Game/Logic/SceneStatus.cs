namespace Game.Logic
{
    /// <summary>Where the scene manager stands: no scene, a scene being loaded, or a scene running.</summary>
    public enum SceneStatus
    {
        None,
        Loading,
        Running,
    }
}
