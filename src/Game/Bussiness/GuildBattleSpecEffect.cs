namespace Game.Bussiness
{
    /// <summary>Guild battle special effect ids, fixed by BattleLiveHeroDataCtrl.FixStrategyAttr.</summary>
    // These values are placeholders; they must be matched to the config tables' ids.
    public enum GuildBattleSpecEffect
    {
        FinalDmg,
    }
}
