/*
 * Carries the attacking entity, a rel id, a target id and an energy-attack flag for one battle
 * event, and Clear puts each back to null, zero or false.
 */
namespace Game.Bussiness
{
    public class BattleEventAtkEntityAllTargetFirstAtkCallParam : BattleEventCallParam
    {
        private IEntityAble _atkEntity;

        private int _relId;

        private int _targetId;

        private bool _isEnergyAtk;

        public override IEntityAble atkEntity { get => _atkEntity; set => _atkEntity = value; }
        public override int relId { get => _relId; set => _relId = value; }
        /// <summary>
        /// The override is int? but the field is a plain int, so the getter never returns null and
        /// assigning null throws InvalidOperationException at the cast.
        /// </summary>
        public override int? targetId { get => _targetId; set => _targetId = (int)value; }
        public override bool isEnergyAtk { get => _isEnergyAtk; set => _isEnergyAtk = value; }

        public override void Clear()
        {
            atkEntity = null;

            relId = 0;

            targetId = 0;

            isEnergyAtk = false;
        }

    }
}
