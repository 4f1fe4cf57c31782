/*
 * Pairs a baseId with the new kill count for a kill count change event.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 改变击杀数事件调用参数
    /// </summary>
    public class BattleEventChangeKillNumCallParam : BattleEventCallParam
    {
        #region Define

        private int _baseId;

        private int _killNum;

        #endregion

        #region Property

        public override int baseId
        {
            get => _baseId;
            set => _baseId = value;
        }
        /// <summary>
        /// The kill count is stored as an int behind an int? override; the getter never returns
        /// null, and a null assignment throws InvalidOperationException.
        /// </summary>
        public override int? killNum
        {
            get => _killNum;
            set => _killNum = value.Value;
        }

        #endregion

        public override void Clear()
        {
            baseId = 0;
            killNum = 0;
        }
    }
}
