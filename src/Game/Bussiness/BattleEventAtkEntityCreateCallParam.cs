/*
 * Pairs a relId with the attacker entity for the attacker creation event, each held in a private
 * field behind a base-class override.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 攻击者创建事件调用参数
    /// </summary>
    public class BattleEventAtkEntityCreateCallParam : BattleEventCallParam
    {
        #region Define

        private int _relId;

        private IEntityAble _atkEntity;

        #endregion

        #region Property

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
            relId = 0;
            // Sets the attacker reference to null, so the cleared instance holds no entity.
            atkEntity = default;
        }
    }
}
