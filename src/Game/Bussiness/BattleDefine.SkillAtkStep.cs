namespace Game.Bussiness
{
    public partial class BattleDefine
    {
        /// <summary>Attack step kinds written into SkillRelTransInfo.atkStep.</summary>
        // The tree holds no ids for these; values must be matched to the config tables' ids.
        public enum SkillAtkStep
        {
            trap,
        }
    }
}
