namespace Game.Bussiness
{
    public partial class BattleDefine
    {
        /// <summary>Hero professions used as careers in cross-server PvP.</summary>
        // These values are placeholders; they must be matched to the config tables' ids.
        public enum HeroProfession
        {
            Forwards,
        }
    }
}
