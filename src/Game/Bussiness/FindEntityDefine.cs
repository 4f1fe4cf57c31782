namespace Game.Bussiness
{
    /// <summary>
    /// Shared enums used when finding battle targets.
    /// </summary>
    public class FindEntityDefine
    {
        /// <summary>
        /// 查找精英或boss的规则。
        /// </summary>
        public enum FindEliteAndBossRule
        {
            /// <summary>
            /// none is the default value and means no elite or boss rule applies.
            /// </summary>
            none,
            /// <summary>
            /// 只查找boss.
            /// </summary>
            onlyBoss,
            /// <summary>
            /// 只查找精英。
            /// </summary>
            onlyElite,
            /// <summary>
            /// 查找boss和精英。
            /// </summary>
            bossAndElite
        }


        /// <summary>
        /// 攻击还是治疗
        /// </summary>
        public enum OperateType
        {
            /// <summary>
            /// none is the default value and means neither attack nor heal is selected.
            /// </summary>
            none,
            /// <summary>
            /// 攻击。
            /// </summary>
            atk,
            /// <summary>
            /// 治疗
            /// </summary>
            heal
        }
    }
}
