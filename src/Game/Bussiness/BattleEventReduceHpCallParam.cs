/*
 * Describes an hp loss through the skill id, damage type, target id, relId, lost amount and hit
 * type. It has the same layout as the hp gain parameter, with reduceHp in place of increaseHp.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 减少hp事件调用参数
    /// </summary>
    public class BattleEventReduceHpCallParam : BattleEventCallParam
    {

        #region Data

        private int _skillId;

        private BattleDefine.DmgType _dmgType;

        private int _targetId;

        private int _relId;

        private long _reduceHp;

        private BattleDefine.HitType _hitType;

        #endregion

        #region Property

        public override int skillId
        {
            get => _skillId;
            set => _skillId = value;
        }
        public override BattleDefine.DmgType? dmgType
        {
            get => _dmgType;
            set => _dmgType = value.Value;
        }
        public override int? targetId
        {
            get => _targetId;
            set => _targetId = value.Value;
        }
        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }
        /// <summary>
        /// The amount is a plain long with no null case, whereas the int? and enum? overrides throw
        /// on null through value.Value.
        /// </summary>
        public override long reduceHp
        {
            get => _reduceHp;
            set => _reduceHp = value;
        }
        public override BattleDefine.HitType? hitType
        {
            get => _hitType;
            set => _hitType = value.Value;
        }

        #endregion

        public override void Clear()
        {
            skillId = 0;
            dmgType = default(BattleDefine.DmgType);
            targetId = 0;
            relId = 0;
            reduceHp = 0;
            // The enum fields return to default, the value 0 of DmgType and HitType.
            hitType = default(BattleDefine.HitType);
        }
    }
}
