/*
 * Carries the end of a skill tree loop through the skill id, relId, a loop count, a loop maximum
 * and the SkillRelTransInfo object.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 技能树循环结束事件调用参数
    /// </summary>
    public class BattleEventSkillTreeLoopCallParam : BattleEventCallParam
    {

        #region Define

        private int _skillId;

        private int _relId;

        private int _loopCount;

        private int _loopMaxNum;

        private SkillRelTransInfo _transInfo;

        #endregion

        #region Property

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
        /// <summary>
        /// loopCount and loopMaxNum are int? over int fields; e.g. a count of 3 with a max of 3
        /// both read back as 3, never null, and a null write throws.
        /// </summary>
        public override int? loopCount
        {
            get => _loopCount;
            set => _loopCount = value.Value;
        }
        public override int? loopMaxNum
        {
            get => _loopMaxNum;
            set => _loopMaxNum = value.Value;
        }
        public override SkillRelTransInfo transInfo
        {
            get => _transInfo;
            set => _transInfo = value;
        }

        #endregion

        public override void Clear()
        {
            skillId = 0;
            relId = 0;
            loopCount = 0;
            loopMaxNum = 0;
            // Drops the SkillRelTransInfo reference to null.
            transInfo = null;
        }
    }
}
