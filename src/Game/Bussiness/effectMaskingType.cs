namespace Game.Bussiness
{
    /// <summary>
    /// How a UI effect's particles interact with sprite masks; other than None, the value is the
    /// type number CustomUnityUtils.SetEffectMasking takes (1 none, 2 inside, 3 outside the mask).
    /// </summary>
    public enum effectMaskingType
    {
        None = 0,
    }
}
