/*
 * Carries a monster attribute change: the attribute name, the value before and after as longs,
 * baseId, unit category, groupIndex and whether the unit is a hero summon.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 设置怪物属性事件参数
    /// </summary>
    public class BattleEventSetMonsterAttrCallParam : BattleEventCallParam
    {
        #region Data

        /// <summary>
        /// The attribute name is held as a string; Clear sets it to null, so a cleared instance
        /// names no attribute.
        /// </summary>
        private string _attr;

        private long _srcValue;

        private long _curValue;

        private int _baseId;

        private BattleDefine.UnitCategoryType _unitCategoryType;

        private int _groupIndex;

        private bool _isHeroSummon;

        #endregion

        #region Property

        public override string attr
        {
            get => _attr;
            set => _attr = value;
        }
        /// <summary>
        /// srcValue and curValue are plain longs with no null case.
        /// </summary>
        public override long srcValue
        {
            get => _srcValue;
            set => _srcValue = value;
        }
        public override long curValue
        {
            get => _curValue;
            set => _curValue = value;
        }
        public override int baseId
        {
            get => _baseId;
            set => _baseId = value;
        }
        public override BattleDefine.UnitCategoryType unitCategoryType
        {
            get => _unitCategoryType;
            set => _unitCategoryType = value;
        }

        public override int groupIndex
        {
            get => _groupIndex;
            set => _groupIndex = value;
        }

        public override bool isHeroSummon
        {
            get => _isHeroSummon;
            set => _isHeroSummon = value;
        }
        #endregion

        public override void Clear()
        {
            attr = null;
            srcValue = 0;
            curValue = 0;
            baseId = 0;
            // unitCategoryType is reset explicitly to boss rather than to default, so a cleared
            // instance reads as the boss category; the extra attribute parameter resets the same
            // way.
            unitCategoryType = BattleDefine.UnitCategoryType.boss;
            groupIndex = 0;
            isHeroSummon = false;
        }
    }
}
