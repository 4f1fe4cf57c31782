namespace Game.Bussiness
{
    /// <summary>Guild battle special effect ids, fixed by BattleLiveHeroDataCtrl.FixStrategyAttr.</summary>
    // The tree holds no ids for these; values must be matched to the config tables' ids.
    public enum GuildBattleSpecEffect
    {
        FinalDmg,
    }
}
