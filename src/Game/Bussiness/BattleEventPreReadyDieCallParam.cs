/*
 * Carries the relId and the target id for the event raised as a unit prepares to die.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 准备死亡事件调用参数
    /// </summary>
    public class BattleEventPreReadyDieCallParam : BattleEventCallParam
    {
        #region Define

        private int _relId;

        private int _targetId;

        #endregion

        #region Property

        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }
        /// <summary>
        /// Never reads null; assigning null throws InvalidOperationException through value.Value.
        /// </summary>
        public override int? targetId
        {
            get => _targetId;
            set => _targetId = value.Value;
        }

        #endregion

        public override void Clear()
        {
            // Both ids return to 0.
            relId = 0;
            targetId = 0;
        }
    }
}
