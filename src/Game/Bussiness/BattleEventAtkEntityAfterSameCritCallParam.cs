/*
 * Records the skill id, the relId and the attacking entity object for the same-skill crit event;
 * Clear zeroes both ids and drops the entity reference.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 攻击者相同技能暴击后事件调用参数
    /// </summary>
    public class BattleEventAtkEntityAfterSameCritCallParam : BattleEventCallParam
    {
        #region Data

        private int _skillId;

        private int _relId;

        private IEntityAble _atkEntity;
        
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
        public override IEntityAble atkEntity
        {
            get => _atkEntity;
            set => _atkEntity = value;
        }

        #endregion

        public override void Clear()
        {
            skillId = 0;
            relId = 0;
            // For the IEntityAble reference, default is null, so readers after Clear must expect
            // no attacker.
            atkEntity = default;
        }

    }
}
