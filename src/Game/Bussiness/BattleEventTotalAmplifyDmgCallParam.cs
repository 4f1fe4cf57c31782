/*
 * Carries relId, target id, addNum, fixValue, a long damage amount and skill id for a total damage
 * change, a subset of the fields the skill damage parameter holds.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 改变总伤害事件调用参数
    /// </summary>
    public class BattleEventTotalAmplifyDmgCallParam : BattleEventCallParam
    {
        #region Property

        private int _relId;

        private int _targetId;

        private int _addNum;

        private int _fixValue;

        private long _dmgValue;

        private int _skillId;

        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }

        public override int? targetId
        {
            get => _targetId;
            set => _targetId = value.Value;
        }
        /// <summary>
        /// addNum, fixValue and dmgValue are nullable overrides over plain fields: e.g. addNum 10
        /// reads back as 10, never null, and assigning null throws InvalidOperationException.
        /// </summary>
        public override int? addNum
        {
            get => _addNum;
            set => _addNum = value.Value;
        }
        public override int? fixValue
        {
            get => _fixValue;
            set => _fixValue = value.Value;
        }
        public override long? dmgValue
        {
            get => _dmgValue;
            set => _dmgValue = value.Value;
        }
        public override int skillId
        {
            get => _skillId;
            set => _skillId = value;
        }
        #endregion

        /// <summary>
        /// All six fields return to 0.
        /// </summary>
        public override void Clear()
        {
            relId = 0;
            targetId = 0;
            addNum = 0;
            fixValue = 0;
            dmgValue = 0;
            skillId = 0;
        }
    }
}
