/*
 * Carries the skill id and relId when a skill is triggered; Clear zeroes both.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 触发技能事件调用参数
    /// </summary>
    public class BattleEventTriggerSkillCallParam : BattleEventCallParam
    {
        #region Data

        private int _skillId;

        private int _relId;

        #endregion

        #region Property

        /// <summary>
        /// These are plain int overrides, so neither has a null case.
        /// </summary>
        public override int skillId
        {
            get => _skillId;
            set => _skillId = value;
        }
        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }

        #endregion

        public override void Clear()
        {
            skillId = 0;
            relId = 0;
        }
    }
}
