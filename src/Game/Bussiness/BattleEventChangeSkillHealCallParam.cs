/*
 * Carries the heal target's id, the heal amount and the relId for a skill heal change event.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 改变技能治疗量事件调用参数
    /// </summary>
    public class BattleEventChangeSkillHealCallParam : BattleEventCallParam
    {
        #region Define

        private int _targetId;

        private int _healValue;

        private int _relId;

        #endregion

        #region Property

        public override int? targetId
        {
            get => _targetId;
            set => _targetId = value.Value;
        }
        /// <summary>
        /// The heal amount is an int behind int?; the getter always yields a value, and setting
        /// null throws InvalidOperationException.
        /// </summary>
        public override int? healValue
        {
            get => _healValue;
            set => _healValue = value.Value;
        }
        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }

        #endregion

        /// <summary>
        /// Zeroes all three fields.
        /// </summary>
        public override void Clear()
        {
            targetId = 0;
            healValue = 0;
            relId = 0;
        }

    }
}
