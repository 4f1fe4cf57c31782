/*
 * Forces one passive's precondition result to Success when "结果" equals the Success value, and to
 * Fail for any other number. On destroy it sets the result to Ignore. A missing passive makes both
 * steps do nothing, and reset changes nothing.
 */
using Game.BussinessData;

namespace Game.Bussiness
{
    public class SetPassivePreConditionResultBuff : BuffBase
    {
        Passive passive;
        public override void OnAwake()
        {
        }

        protected override bool OnExecute()
        {
            int id = ConfigUtils.GetParamInt(configParam, "被动ID");
            int result = ConfigUtils.GetParamInt(configParam, "结果");

            passive = bindEntity.GetPassive(id);
            if (passive != null)
            {
                passive.preConditionResult = result == (int)OptResult.Success ? OptResult.Success : OptResult.Fail;
            }
            return true;
        }

        protected override void OnDestroy()
        {
            if (passive != null)
            {
                passive.preConditionResult = OptResult.Ignore;
            }
        }

        protected override void OnReset()
        {
        }
    }
}
