namespace Game.Bussiness
{
    /// <summary>Buff ids created by code.</summary>
    // These values are placeholders; they must be matched to the config tables' ids.
    public enum BuffId
    {
        public_cd_huntress_constrainsa_of_poison,
    }
}
