/*
 * Gathers the skill id, damage type, target id, buff id, relCareer and atkId for a damage miss
 * check, each kept in a non-nullable field.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 检测伤害是否未命中事件调用参数
    /// </summary>
    public class BattleEventCheckMissDmgCallParam : BattleEventCallParam
    {

        #region Data

        private int _skillId;

        private BattleDefine.DmgType _dmgType;

        private int _targetId;

        private int _buffId;

        private HeroEnum.Career _relCareer;

        private int _atkId;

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

        /// <summary>
        /// buffId and atkId follow the same rule as targetId: they are int? overrides over int
        /// fields, so they never read null and throw InvalidOperationException if set to null.
        /// </summary>
        public override int? buffId
        {
            get => _buffId;
            set => _buffId = value.Value;
        }

        public override HeroEnum.Career? relCareer
        {
            get => _relCareer;
            set => _relCareer = value.Value;
        }
        public override int? atkId
        {
            get => _atkId;
            set => _atkId = value.Value;
        }

        #endregion

        /// <summary>
        /// The enum fields return to their default, the value 0 of DmgType and Career, whether or
        /// not a named member has that value; the ids go to 0.
        /// </summary>
        public override void Clear()
        {
            skillId = 0;
            dmgType = default(BattleDefine.DmgType);
            targetId = 0;
            buffId = 0;
            relCareer = default(HeroEnum.Career);
            atkId = 0;
        }
    }
}
