using LitJson;

namespace Game.Bussiness
{
    /// <summary>
    /// Damage ranges used to score total damage. Each metric is kept as a min and max pair, and the
    /// function range excludes attribute bonuses, so it cannot be derived from the attribute range.
    /// </summary>
    public class BattleReportUnitHpData
    {
        #region 总伤害分段计算属性

        /// <summary>
        /// 总伤害最大值
        /// </summary>
        public long maxHp;
        /// <summary>
        /// 总伤害最小值
        /// </summary>
        public long minHp;

        #endregion

        #region 属性伤害

        /// <summary>
        /// 属性最大伤害
        /// </summary>
        public long maxAttrHp;
        /// <summary>
        /// 属性最小伤害
        /// </summary>
        public long minAttrHp;

        #endregion

        #region 功能伤害

        /// <summary>
        /// 功能最大伤害不计算属性增益
        /// </summary>
        public long maxFunctionHp;
        /// <summary>
        /// 功能最小伤害不计算属性增益
        /// </summary>
        public long minFunctionHp;

        #endregion
    }
}
