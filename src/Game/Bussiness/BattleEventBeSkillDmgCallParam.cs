/*
 * Carries the damage amount, relId and skill id of a hit taken from a skill, with Clear zeroing
 * all three.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 被技能攻击事件通知
    /// </summary>
    public class BattleEventBeSkillDmgCallParam : BattleEventCallParam
    {

        #region Define

        private long _dmgValue;

        private int _relId;

        private int _skillId;
        #endregion

        #region Property

        /// <summary>
        /// Damage is stored as a long; the long? override never yields null and rejects null with
        /// InvalidOperationException.
        /// </summary>
        public override long? dmgValue
        {
            get => _dmgValue;
            set => _dmgValue = value.Value;
        }
        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }
        public override int skillId
        {
            get => _skillId;
            set => _skillId = value;
        }
        #endregion

        public override void Clear()
        {
            dmgValue = 0;
            relId = 0;
            skillId = 0;
        }
    }
}
