/*
 * Carries a skill release through the skill id, relId, centerGrid, an isRel flag, a
 * SkillRelTransInfo object and firstEntityId.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 释放技能事件调用参数
    /// </summary>
    public class BattleEventRelSkillCallParam : BattleEventCallParam
    {

        #region Define

        private int _skillId;

        private int _relId;

        private int _centerGrid;

        private bool _isRel;

        /// <summary>
        /// Stored as given, with no copy made in this class; Clear sets it to null, so readers
        /// after Clear must expect none.
        /// </summary>
        private SkillRelTransInfo _transInfo;

        private int _firstEntityId;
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
        /// <summary>
        /// centerGrid and firstEntityId are int? over int fields: they never read null and throw on
        /// a null write, so a 0 after Clear cannot be told apart from a grid or entity of 0.
        /// </summary>
        public override int? centerGrid
        {
            get => _centerGrid;
            set => _centerGrid = value.Value;
        }
        public override bool isRel
        {
            get => _isRel;
            set => _isRel = value;
        }
        public override SkillRelTransInfo transInfo
        {
            get => _transInfo;
            set => _transInfo = value;
        }
        public override int? firstEntityId
        {
            get => _firstEntityId;
            set => _firstEntityId = value.Value;
        }

        #endregion

        public override void Clear()
        {
            skillId = 0;
            relId = 0;
            centerGrid = 0;
            isRel = false;
            transInfo = null;
            firstEntityId = 0;
        }
    }
}
