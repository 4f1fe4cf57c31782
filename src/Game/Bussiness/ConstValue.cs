namespace Game.Bussiness
{
    /// <summary>Special rogue ids (BattleDefine.SpecialRogueId2Career).</summary>
    // The tree holds no ids for these; values must be matched to the config tables' ids.
    public static class ConstValue
    {
        public const int RogueIdSpecial3 = 0;
        public const int RogueIdSpecial4 = 1;
    }
}
