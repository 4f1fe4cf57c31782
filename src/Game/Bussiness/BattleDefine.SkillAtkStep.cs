namespace Game.Bussiness
{
    public partial class BattleDefine
    {
        /// <summary>Attack step kinds written into SkillRelTransInfo.atkStep.</summary>
        // These values are placeholders; they must be matched to the config tables' ids.
        public enum SkillAtkStep
        {
            trap,
        }
    }
}
