/*
 * Carries the target id and relId for the event raised when damage or healing is actually applied.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 真实造成伤害/治疗事件调用参数
    /// </summary>
    public class BattleEventRealDmgCallParam : BattleEventCallParam
    {
        #region Define

        private int _targetId;

        private int _relId;

        #endregion

        #region Property

        /// <summary>
        /// Never reads null; setting null throws InvalidOperationException.
        /// </summary>
        public override int? targetId
        {
            get => _targetId;
            set => _targetId = value.Value;
        }
        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }

        #endregion

        public override void Clear()
        {
            targetId = 0;
            relId = 0;
        }
    }
}
