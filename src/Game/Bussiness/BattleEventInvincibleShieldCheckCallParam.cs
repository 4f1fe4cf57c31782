/*
 * Carries a target entity reference and a group index for one battle event, and Clear sets the
 * target reference to null.
 */
namespace Game.Bussiness
{
    public class BattleEventInvincibleShieldCheckCallParam : BattleEventCallParam
    {
        private IEntityAble _targetEntity;

        private int _groupIndex;

        public override IEntityAble targetEntity { get => _targetEntity; set => _targetEntity = value; }
        public override int groupIndex { get => _groupIndex; set => _groupIndex = value; }

        public override void Clear()
        {
            targetEntity = null;
        }
    }
}
