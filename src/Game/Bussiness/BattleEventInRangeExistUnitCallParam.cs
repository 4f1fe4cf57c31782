/*
 * Carries one entity id as int? over an int field, so it reads zero after Clear and cannot hold
 * null.
 */
namespace Game.Bussiness
{
    public class BattleEventInRangeExistUnitCallParam : BattleEventCallParam
    {
        private int _firstEntityId;

        public override int? firstEntityId { get => _firstEntityId; set => _firstEntityId = (int)value; }

        public override void Clear()
        {
            firstEntityId = 0;
        }
    }
}
