/*
 * Carries the data for setting a monster's extra attributes: baseId, unit category, groupIndex,
 * the hero-summon flag, an attribute name, an EntityAttrDataInfo object and an AttrHpData object.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 设置怪物额外属性事件参数
    /// </summary>
    public class BattleEventSetMonsterExtraAttrCallParam : BattleEventCallParam
    {
        #region Data

        private int _baseId;

        private BattleDefine.UnitCategoryType _unitCategoryType;

        private int _groupIndex;

        private bool _isHeroSummon;

        private string _attr;

        /// <summary>
        /// Declared public, so it can be written directly as well as through the attrDict override,
        /// which reads and writes this same field.
        /// </summary>
        public EntityAttrDataInfo _attrDict;

        private AttrHpData _attrHpData;

        #endregion

        #region Property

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

        public override string attr
        {
            get => _attr;
            set => _attr = value;
        }

        public override EntityAttrDataInfo attrDict
        {
            get => _attrDict;
            set => _attrDict = value;
        }

        /// <summary>
        /// Stored as given; no copy is made in this class.
        /// </summary>
        public override AttrHpData attrHpData
        {
            get => _attrHpData;
            set => _attrHpData = value;
        }

        #endregion

        public override void Clear()
        {
            baseId = 0;
            // The category goes back explicitly to boss, not to the enum default; the name and
            // both data objects go to null, so readers after Clear must expect none.
            unitCategoryType = BattleDefine.UnitCategoryType.boss;
            groupIndex = 0;
            isHeroSummon = false;
            attr = null;
            attrDict = null;
            attrHpData = null;
        }
    }
}
