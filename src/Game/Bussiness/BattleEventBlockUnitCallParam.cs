/*
 * Holds only the id of the unit whose block is triggered; Clear sets it back to 0.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 格挡单位(只是触发)事件调用参数
    /// </summary>
    public class BattleEventBlockUnitCallParam : BattleEventCallParam
    {
        #region Define

        private int _targetId;

        #endregion

        #region Property

        /// <summary>
        /// Reading never returns null; setting null throws InvalidOperationException.
        /// </summary>
        public override int? targetId
        {
            get => _targetId;
            set => _targetId = value.Value;
        }

        #endregion

        public override void Clear()
        {
            targetId = 0;
        }
    }
}
