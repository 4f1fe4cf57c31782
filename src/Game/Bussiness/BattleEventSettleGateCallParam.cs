/*
 * Holds only the gate id for gate settlement; Clear sets it to 0.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 关卡结束结算事件调用参数
    /// </summary>
    public class BattleEventSettleGateCallParam : BattleEventCallParam
    {
        #region Define

        private int _gateId;
        #endregion

        #region Property

        /// <summary>
        /// Never reads null; a null write throws InvalidOperationException.
        /// </summary>
        public override int? gateId
        {
            get => _gateId;
            set => _gateId = value.Value;
        }

        #endregion

        public override void Clear()
        {
            gateId = 0;
        }
    }
}
