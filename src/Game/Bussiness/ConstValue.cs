namespace Game.Bussiness
{
    /// <summary>Special rogue ids (BattleDefine.SpecialRogueId2Career).</summary>
    // These values are placeholders; they must be matched to the config tables' ids.
    public static class ConstValue
    {
        public const int RogueIdSpecial3 = 0;
        public const int RogueIdSpecial4 = 1;
    }
}
