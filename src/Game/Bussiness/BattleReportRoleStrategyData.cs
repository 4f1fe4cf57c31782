/*
 * Records the lord's strategy results for a battle report: talent levels, damage, damage share and
 * skill uses.
 */
using System.Collections.Generic;
using LitJson;

namespace Game.Bussiness
{
    /// <summary>
    /// 君主战略
    /// </summary>
    public class BattleReportRoleStrategyData
    {
        public int smallTalentLevel;
        public int bigTalentLevel;
        /// <summary>搞到得伤害值</summary>
        public long damageValue;

        /// <summary>占比<br/>只能获取到数字，不能计算占比，伤害为0时不计算伤害值百分百<br/>记得x100</summary>
        public float damageRatio;
        /// <summary>
        /// Keyed by skill id, with that skill's use count as the value.
        /// </summary>
        public Dictionary<int, int> dicSkillIdUseNum;
    }
}
