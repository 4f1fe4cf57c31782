/*
 * Raises the bound entity's extra crit against targets in given states by "数值". "目标状态附加暴击率" adds
 * crit rate for each state in "状态" and each buff state in "buff状态". "目标状态附加暴击率千分比" adds the
 * per-mille crit ratio for each state in "状态". Any other attribute name does nothing.
 */
using System.Collections.Generic;
using Game.BussinessData;

namespace Game.Bussiness
{
    /// <summary>
    /// 修改额外属性buff
    /// </summary>
    public class ChangeExtraAttrBuff : BuffBase
    {
        private string attrName;
        private int configValue;

        public override void OnAwake()
        {
            attrName = ConfigUtils.GetParamString(configParam, "属性");
            // Read once, so every apply adds the same amount. Execute plus two overlays at 50 adds
            // 150 in total.
            configValue = ConfigUtils.GetParamInt(configParam, "数值");
        }

        protected override bool OnExecute()
        {
            // The valid condition is checked only here; overlays apply without re-checking it.
            if (BuffValid.Instance.IsValid(this, config.valid_cond, new BuffValidParam { entityId = bindEntity.entityData.id}))
            {
                ChangeAttr();
            }
            return true;
        }

        protected override void OnOverlay(Dictionary<string, object> newParam)
        {
            ChangeAttr();
        }

        public void ChangeAttr()
        {
            if (attrName == "目标状态附加暴击率") // 增加英雄对特定状态额外暴击率 
            {
                var stateArray = ConfigUtils.GetParamIntArray(configParam, "状态");
                foreach (var state in stateArray)
                {
                    bindEntity.ChangeTargetEntityStateAppendCrit(state, configValue);
                }

                List<int> list = GetIntList("buff状态");
                // "buff状态" is optional, and a null list skips the buff-state part.
                if (list != null)
                {
                    foreach (var state in list)
                    {
                        bindEntity.ChangeTargetEntityBuffStateAppendCrit(state, configValue);
                    }
                }
            }
            else if (attrName == "目标状态附加暴击率千分比") // 增加英雄对特定状态额外暴击倍率
            {
                var stateArray = ConfigUtils.GetParamIntArray(configParam, "状态");
                foreach (var state in stateArray)
                {
                    bindEntity.ChangeTargetEntityStateAppendCritPermilRatio(state, configValue);
                }
            }
        }

        protected override void OnCancel()
        {
            
        }

        protected override void OnDestroy()
        {
            OnCancel();
        }

        protected override void OnReset()
        {
            OnCancel();
        }
    }
}
