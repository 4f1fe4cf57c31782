/*
 * Adjusts the trigger count of the passive named by "被动ID" on execute and again on reset, only
 * while the valid condition passes. With "光棱特殊参数", it counts same-group archer heroes at or above
 * a step and folds a capped bonus into the passive's "次数". With "技能完成次数", it overwrites "次数"
 * outright. Both paths write condition.needNum together with the config value so the two stay
 * equal.
 */
using Game.BussinessData;

namespace Game.Bussiness
{
    public class ChangePassiveCommonAttributeBuff : BuffBase
    {
        int changedPassiveId;
        /// <summary>
        /// The bonus folded in last time. It is subtracted before the new one is added, so repeated
        /// resets replace the bonus instead of stacking it.
        /// </summary>
        int appliedArcherFix;

        public override void OnAwake()
        {
        }

        protected override bool OnExecute()
        {
            UpdatePassiveTempAttribute();
            return true;
        }

        protected override void OnReset()
        {
            UpdatePassiveTempAttribute();
        }

        protected override void OnDestroy()
        {
            ClearPassiveTempAttribute();
        }

        void ClearPassiveTempAttribute()
        {
        }

        void UpdatePassiveTempAttribute()
        {
            if (!BuffValid.Instance.IsValid(this, config.valid_cond, BuffValidParam.Null))
            {
                return;
            }

            int paramPassiveId = ConfigUtils.GetParamInt(configParam, "被动ID");
            if(paramPassiveId == 0)
            {
                return;
            }

            Passive passive = bindEntity.GetPassive(paramPassiveId);
            if (passive != null)
            {
                changedPassiveId = paramPassiveId;
                // 光棱城主被动特殊处理
                var specialArgs = GetIntList("光棱特殊参数");
                if (specialArgs != null)
                {
                    // The pooled list is filled with this group's heroes and released after
                    // counting.
                    var entities = FindHeroEntityPool.Get();
                    battleEntityProxy.GetHeroListByGroupIndex(bindEntity.entityData.groupIndex, entities);
                    int archerCnt = 0;
                    foreach (var item in entities)
                    {
                        if (item.IsArcher() && item.entityData.step >= specialArgs[0])
                        {
                            archerCnt++;
                        }
                    }
                    FindHeroEntityPool.Release(entities);
                    // Also runs when the count has dropped to 0 but a bonus was applied earlier,
                    // so that bonus is taken back.
                    if (archerCnt > 0 || appliedArcherFix != 0)
                    {
                        // Adds specialArgs[1] for each archer, capped at specialArgs[2]. For
                        // example 2 archers at 3 with a cap of 5 add 5. Each reset replaces the previous addition.
                        int fix = System.Math.Min(specialArgs[1] * archerCnt, specialArgs[2]);
                        // For example, "次数" 10 with a previous fix of 4 and a new fix of 5 gives
                        // 11.
                        int newTimes = ConfigUtils.GetParamInt(passive.condParam, "次数", 0) - appliedArcherFix + fix;
                        appliedArcherFix = fix;
                        ConfigUtils.SetParamInt(passive.condParam, "次数", newTimes);
                        passive.condition.needNum = newTimes;
                    }
                }

                // 技能完成次数
                int fixActionTimes = ConfigUtils.GetParamInt(configParam, "技能完成次数", 0);
                // Applied after the archer adjustment, so when both are configured this fixed
                // count wins.
                if (fixActionTimes != 0)
                {
                    passive.SetCondParamInt("次数", fixActionTimes);
                    passive.condition.needNum = fixActionTimes;
                }
            }
        }
    }
}
