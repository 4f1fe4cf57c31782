/*
 * Carries an attacker id, a target id, an attribute name and a current long value for one battle
 * event. Clear zeroes the ids and the value and sets attr to null.
 */
namespace Game.Bussiness
{
    public class BattleEventGetTargetCalAttrCallParam : BattleEventCallParam
    {
        private int _atkId;

        private int _targetId;

        private string _attr;

        private long _curValue;
        public override int? atkId { get => _atkId; set => _atkId = (int)value; }
        public override int? targetId { get => _targetId; set => _targetId = (int)value; }
        /// <summary>
        /// attr is the only reference-typed field here, so after Clear it is null rather than an
        /// empty string, and readers must check for null.
        /// </summary>
        public override string attr { get => _attr; set => _attr = value; }

        public override long curValue { get => _curValue; set => _curValue = value; }

        public override void Clear()
        {
            atkId = 0;

            targetId = 0;

            attr = null;

            curValue = 0;
        }
    }
}
