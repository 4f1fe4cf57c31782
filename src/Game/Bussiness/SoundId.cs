namespace Game.Bussiness
{
    /// <summary>Sound ids played through CSSoundManager.</summary>
    // These values are placeholders; they must be matched to the config tables' ids.
    public enum SoundId
    {
        venom_jushaisai_huoqiu,
    }
}
