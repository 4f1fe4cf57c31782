/*
 * Computes combat attribute totals for a career-strategy battle unit that has no body, movement or
 * per-frame logic of its own; Create, UpdateMoveRender and UpdateLogic are empty overrides. The
 * constructor resolves the unit's config row from baseId and shares one strategy proxy across all
 * instances. A per-skill spend-crit tally builds up through ChangeSkillSpendCrit and is read back
 * through GetSkillSpendCrit. GetTotalAttr layers base plus added value, a per-mille multiplier, a
 * percentage multiplier and min/max clamps, and for physical attack it replaces that result with
 * one built from defense tables, defense skill level, rogue count and mission level.
 */
using Game.BussinessData;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using Unity.Mathematics;

namespace Game.Bussiness
{
    public class BattleCareerStrategyEntity : BattleBaseEntity
    {
        /// <summary>
        /// Static, so the first instance constructed fetches it from the facade and every later
        /// instance reuses it.
        /// </summary>
        private static BattleStrategyProxy battleStrategyProxy;
        CareerStrategyEntityData currentEntityData;
        public StrategyUnitInfo config;
        /// <summary>
        /// Accumulated spend-crit per skill id; a skill with no entry counts as 0.
        /// </summary>
        private Dictionary<int, int> dicSkillSpendCrit = new Dictionary<int, int>();
        public BattleCareerStrategyEntity(EntityData entityData) : base(entityData)
        {
            boundPoolKey = "unit_bound";
            // The as-cast leaves this null when the data is not a CareerStrategyEntityData.
            currentEntityData = entityData as CareerStrategyEntityData;
            config = battleConfigProxy.Get_StrategyUnit_data_strategy_unit(entityData.baseId);
            if (battleStrategyProxy == null)
                battleStrategyProxy = Facade.GetProxy<BattleStrategyProxy>();
        }

        protected override void __delete()
        {
            base.__delete();
        }

        public override void OnCompleteClean()
        {
            base.OnCompleteClean();
            // From here on GetEntityData returns null.
            currentEntityData = null;
        }

        public override void Create()
        {
        }

        public override void UpdateMoveRender(float delta, float frameLerp, int intDelta = 0, bool immediate = false)
        {
        }

        public override void UpdateLogic(int delta)
        {
        }

        /// <summary>
        /// Adds value, which may be negative, onto the current tally; for example +5 then -2 on a
        /// fresh skill leaves 3.
        /// </summary>
        public override void ChangeSkillSpendCrit(int skillId, int value)
        {
            var spendCrit = GetSkillSpendCrit(skillId);
            spendCrit += value;
            dicSkillSpendCrit[skillId] = spendCrit;
        }

        public int GetSkillSpendCrit(int skillId)
        {
            if (!dicSkillSpendCrit.TryGetValue(skillId, out int skillCrit))
            {
                return 0;
            }
            return skillCrit;
        }

        public CareerStrategyEntityData GetEntityData()
        {
            return currentEntityData;
        }

        /// <summary>
        /// defenseId selects the defense_base row that the physical-attack branch reads; it is
        /// looked up up front for every attribute, not only physical attack.
        /// </summary>
        public override long GetTotalAttr(string attrName, int defenseId = 0, int skillId = 0)
        {
            var defenseInfo = DT.DefenseData.data_get_defense_base[defenseId];
            if (BattleDefine.GetBaseAttrName.Contains(attrName))
            {
                //攻击力防御力的属性公式是影响后按照最终结果区算，所以不走下面的算法
                return GetAttr(attrName);
            }
            //攻防属性的取值方法
            //攻防属性也是属于一种特殊的百分比模型，按照基础值+增加值之后得到一个结果叫做中间值，再基础中间至上乘区得到最终值
            //基础  中间值=基础值+增加值
            long baseSum = GetBaseAttr(attrName);
            long addSum = GetAddAttr(attrName);
            // The multiplier is scaled by 10 before joining the 1000 baseline, so attrMiPer 20
            // passes a factor of 1200 to CalPerMilValue; the final multiplier joins a 100 baseline
            // instead, so attrFinalPer 15 passes 115 to CalPctValue.
            long attrMiPer = GetMultAttr(attrName);
            long attrFinalPer = GetFinalMultAttr(attrName);
            //中间计算
            long middleValue = BattleHelper.CalPerMilValue(baseSum + addSum, 1000 + attrMiPer * 10);
            //最终计算
            middleValue = BattleHelper.CalPctValue(middleValue, 100 + attrFinalPer);
            // A stored limit of 0 counts as no limit: the cap applies only for a non-zero max, and
            // the floor only for a non-zero min.
            bool haveAttrMax = attrMaxValue.TryGetValue(attrName, out var attrMax);
            bool haveAttrMin = attrMinValue.TryGetValue(attrName, out var attrMin);
            if (haveAttrMax && attrMax != 0)
            {
                middleValue = math.min(middleValue, attrMax);
            }
            if (haveAttrMin && attrMin != 0)
            {
                // With canReduceMoveSpeed set the floor drops to 0 instead of attrMin, for
                // whichever attribute has a min registered.
                if (entityData.canReduceMoveSpeed)
                {
                    middleValue = math.max(middleValue, 0);
                }
                else
                {
                    middleValue = math.max(middleValue, attrMin);
                }
            }

            // For physical attack everything computed above, clamps included, is discarded and
            // rebuilt from the defense tables.
            if (attrName == BattleDefine.Attr.phy_atk)
            {
                int quality = defenseInfo.quality;
                // Quality 4 maps to index 0 of the second dimension of chess constant 142, quality
                // 5 to index 1, and so on; the third element of that row is the base attack.
                int id = quality - 4; //物攻基础值公式变那么久复杂
                var baseAtk = DT.BattleData.data_chess_const[142].GetArrayArrayArrayFloat()[0][id][2];

                int multInt = 0;
                int groupIndex = entityData.groupIndex;
                // The defense skill level comes from this group's defense-skill parameter entry
                // keyed by defenseId; 0 means the group has none.
                int defLevel = ConfigUtils.GetParamInt(battlePvpProxy.dicGroupIndexDefSkill[groupIndex], defenseId);
                int skillGroup = groupIndex;

                // In cooperative battles a max-flagged defense can take the partner group's level,
                // with groups 1 and 2 swapping. If the partner's level is non-zero and higher, or
                // this group has none, the partner's level wins, and the partner's group is also
                // used for the rogue count. For example, own 0 and partner 3 gives level 3 taken
                // from the partner.
                if (defenseInfo.is_max == 1 && battleProxy.IsCooperate())
                {
                    var newGroup = groupIndex == 1 ? 2 : 1;
                    var otherSkillLv = ConfigUtils.GetParamInt(battlePvpProxy.dicGroupIndexDefSkill[newGroup], defenseId);
                    if (otherSkillLv != 0)
                    {
                        if (defLevel == 0 || defLevel < otherSkillLv)
                        {
                            defLevel = otherSkillLv;
                            skillGroup = newGroup;
                        }
                    }
                }

                // A missing row in the increase table leaves the per-mille bonus at 0.
                var rogueCount = MultiPlayerOp.Instance.GetRogueCount(skillGroup);
                var bdIncreaseInfo = DT.DefenseData.data_get_defense_bd_increase[rogueCount];
                if (bdIncreaseInfo != null)
                {
                    multInt = bdIncreaseInfo.rate;
                }

                long singRate = 0L;
                // Only single missions add a level rate, keyed by quality and level id, e.g.
                // "5_12" for quality 5 on level 12; otherwise it stays 0.
                if (battleProxy.IsSingleMission())
                {
                    string key = quality.ToString() + "_" + battleProxy.levelId.ToString();
                    var singInfo = DT.DefenseData.data_get_defense_level_rate[key];
                    if (singInfo != null)
                    {
                        singRate = singInfo.rate;
                    }
                }

                // The level bonus row is keyed by quality and defense level, e.g. "5_3". Its rate
                // is applied in ten-thousandths to the base attack and added on, then the rogue
                // and mission rates are applied in turn as per-mille factors over 1000.
                string lvKey = quality.ToString() + "_" + defLevel.ToString();
                var levelAdd = DT.DefenseData.data_get_defense_lev_rate[lvKey];
                //基础
                middleValue = (long)(baseAtk +
                                           BattleHelper.CalPerTenThousandthValue((int)baseAtk, levelAdd.rate));
                //中间
                middleValue = BattleHelper.CalPerMilValue(middleValue, 1000 + multInt);
                //叠加乘
                middleValue = BattleHelper.CalPerMilValue(middleValue, 1000 + singRate);
            }
            return middleValue;
        }

        /// <summary>
        /// Exposes the strategy unit config row as an untyped object through the base-class
        /// override.
        /// </summary>
        public override object GetConfig()
        {
            return config;
        }
    }
}
