/*
 * Carries the relId and skill id once a skill finishes triggering, and Clear resets both to 0.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 技能触发完后事件通知
    /// </summary>
    public class BattleEventRelSkillCompleteCallParam : BattleEventCallParam
    {

        #region Define

        private int _relId;

        private int _skillId;
        #endregion

        #region Property

        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }
        /// <summary>
        /// These are plain int overrides, so neither field has a null case.
        /// </summary>
        public override int skillId
        {
            get => _skillId;
            set => _skillId = value;
        }
        #endregion

        public override void Clear()
        {
            relId = 0;
            skillId = 0;
        }
    }
}
