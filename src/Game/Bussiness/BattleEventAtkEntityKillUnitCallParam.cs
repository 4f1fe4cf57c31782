/*
 * Names the attacker, the killed target's id and the relId for an attacker kill event.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 攻击者击杀目标事件调用参数
    /// </summary>
    public class BattleEventAtkEntityKillUnitCallParam : BattleEventCallParam
    {
        #region Define

        private int _relId;

        private int _targetId;

        private IEntityAble _atkEntity;

        #endregion

        #region Property

        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }
        /// <summary>
        /// Non-nullable backing field: the getter always yields a value, and setting null throws
        /// InvalidOperationException.
        /// </summary>
        public override int? targetId
        {
            get => _targetId;
            set => _targetId = value.Value;
        }
        public override IEntityAble atkEntity
        {
            get => _atkEntity;
            set => _atkEntity = value;
        }

        #endregion

        public override void Clear()
        {
            // Both ids go back to 0 and the attacker to null.
            relId = 0;
            targetId = 0;
            atkEntity = default;
        }
    }
}
