/*
 * Adds an amount to "概率" on every probability precondition of one passive and takes the same
 * amount back on reset or destroy. The amount is "初始数值" plus "数值" times the caller's addNum; for
 * example, 10 + 5 × 3 = 25.
 */
using Game.BussinessData;

namespace Game.Bussiness
{
    public class ChangePassiveProbabilityBuff : BuffBase
    {
        private Passive passive;
        private int value;
        public override void OnAwake()
        {
        }

        protected override bool OnExecute()
        {
            int id = ConfigUtils.GetParamInt(configParam, "被动ID");
            int addNum = ConfigUtils.GetParamInt(param, "addNum");
            value = ConfigUtils.GetParamInt(configParam, "初始数值") + (ConfigUtils.GetParamInt(configParam, "数值") * addNum);
            // Kept so reset can undo the change. When the passive is absent, nothing is added and
            // reset does nothing.
            passive = bindEntity.GetPassive(id);
            if (passive != null)
            {
                // Every precondition whose "条件" is "概率" receives the same amount, so two such
                // conditions each gain 25.
                foreach (var cond in passive.preConds.list)
                {
                    if (ConfigUtils.GetParamString(cond, "条件") == "概率")
                    {
                        cond["概率"].SetInt(ConfigUtils.GetParamInt(cond, "概率") + value);
                    }
                }
            }
            return true;
        }

        protected override void OnDestroy()
        {
            OnReset();
        }

        protected override void OnReset()
        {
            if (passive != null)
            {
                foreach (var cond in passive.preConds.list)
                {
                    if (ConfigUtils.GetParamString(cond, "条件") == "概率")
                    {
                        // Subtracts the same stored value. The passive is cleared afterwards so a
                        // later destroy does not subtract it again.
                        cond["概率"].SetInt(ConfigUtils.GetParamInt(cond, "概率") - value);
                    }
                }
                passive = null;
            }
        }
    }
}
