/*
 * Holds only the round number for a non-competition round start; Clear sets it to 0.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 非竞赛,Round回合开始事件调用参数
    /// </summary>
    public class BattleEventRoundStartCallParam : BattleEventCallParam
    {

        #region Define

        private int _round;
        #endregion

        #region Property

        /// <summary>
        /// A plain int, so no null case exists.
        /// </summary>
        public override int round
        {
            get => _round;
            set => _round = value;
        }
        #endregion

        public override void Clear()
        {
            round = 0;
        }
    }
}
