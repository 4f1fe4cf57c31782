namespace Game.Bussiness
{
    /// <summary>
    /// 充能检测时，触发充能的数据。
    /// </summary>
    public class BattleEnergyAtkData
    {
        /// <summary>
        /// 充能时附加的伤害量
        /// </summary>
        public int dmgIncrease;

        /// <summary>
        /// 充能的暴击伤害
        /// </summary>
        public int critDmg;

        /// <summary>
        /// 充能时的最终暴击数值
        /// </summary>
        public int crit;

        /// <summary>
        /// 充能的伤害数字显示类型
        /// </summary>
        public BattleDefine.DmgShow dmgShow;

        /// <summary>
        /// 缩放系数等级
        /// </summary>
        public int dmgScaleLevel;
    }
}
