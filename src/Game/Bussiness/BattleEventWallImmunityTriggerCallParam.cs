/*
 * Carries an attacker id and a target id for one battle event. Both are int? over int fields that
 * never read null, and Clear zeroes both.
 */
namespace Game.Bussiness
{
    public class BattleEventWallImmunityTriggerCallParam : BattleEventCallParam
    {

        private int _atkId;

        private int _targetId;

        public override int? atkId { get => _atkId; set => _atkId = (int)value; }
        public override int? targetId { get => _targetId; set => _targetId = (int)value; }

        public override void Clear()
        {
            atkId = 0;

            targetId = 0;
        }
    }
}
