namespace Game.Bussiness
{
    public partial class BattleDefine
    {
        /// <summary>Skill ids of the role strategy's fixed (trump card) skill.</summary>
        // These values are placeholders; they must be matched to the config tables' ids.
        public enum STRATEGY_SKILL
        {
            fixed_skillId,
            play_fixed_skillId,
        }
    }
}
