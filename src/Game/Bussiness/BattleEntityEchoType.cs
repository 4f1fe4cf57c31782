namespace Game.Bussiness
{
    /// <summary>Team spec-attr ids read through BattleHeroEchoAttributeCtrl.GetSpecAttr.</summary>
    public static class BattleEntityEchoType
    {
        // A SetSpecAttr id: the value is rolled as the chance of one more penetration.
        public const int PopipoDebuffPercent = (int)KvData.AttrNameToId.skill_penetrate_prob;
    }
}
