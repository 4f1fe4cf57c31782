namespace Game.Bussiness
{
    /// <summary>Sound ids played through CSSoundManager.</summary>
    // The tree holds no ids for these; values must be matched to the config tables' ids.
    public enum SoundId
    {
        venom_jushaisai_huoqiu,
    }
}
