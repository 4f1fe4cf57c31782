/*
 * Carries the value before and after a base attribute change on an entity, along with its baseId.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 设置实体Base属性事件参数
    /// </summary>
    public class BattleEventSetEntityBaseAttrCallParam : BattleEventCallParam
    {
        #region Data

        private long _srcValue;

        private long _curValue;


        private int _baseId;

        #endregion

        #region Property

        /// <summary>
        /// srcValue and curValue are plain longs, e.g. src 100 and cur 120 differ by 20, and both
        /// reset to 0.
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

        #endregion

        public override void Clear()
        {
            srcValue = 0;
            curValue = 0;
            baseId = 0;
        }
    }

}
