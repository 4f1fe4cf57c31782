/*
 * Holds the value before and after a skill cooldown change as two longs, both zeroed by Clear.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 改变技能CD事件调用参数
    /// </summary>
    public class BattleEventChangeSkillCDCallParam : BattleEventCallParam
    {

        #region Define

        private long _srcValue;

        private long _curValue;
        #endregion

        #region Property

        /// <summary>
        /// These are plain long overrides, so no null case exists; e.g. src 5000 and cur 4000
        /// differ by 1000.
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
        #endregion

        public override void Clear()
        {
            srcValue = 0;
            curValue = 0;
        }
    }
}
