namespace Game.Bussiness
{
    /// <summary>
    /// Which of Unity's frame calls a CSUpdater handler runs in.
    /// </summary>
    public enum CSUpdateType
    {
        Update,
        LateUpdate,
        FixedUpdate,
    }
}
