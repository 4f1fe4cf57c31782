/*
 * Carries the gate id and round number for a gate start event.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 关卡开始事件调用参数
    /// </summary>
    public class BattleEventGateStartCallParam : BattleEventCallParam
    {
        #region Define

        private int _gateId;

        private int _round;
        #endregion

        #region Property

        /// <summary>
        /// gateId is an int? over an int field while round is a plain int; both reset to 0 in
        /// Clear, and a null gateId assignment throws.
        /// </summary>
        public override int? gateId
        {
            get => _gateId;
            set => _gateId = value.Value;
        }
        public override int round
        {
            get => _round;
            set => _round = value;
        }
        #endregion

        public override void Clear()
        {
            gateId = 0;
            round = 0;
        }
    }
}
