/*
 * For hero entities, sets the "appearanceId" appearance parameter to the configured "外观ID" when
 * "是否显示" is "是". Otherwise it sets the parameter to 0. Nothing is restored on removal.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class ShowEntityAppearanceBuff : BuffBase
    {
        private List<AppearanceParam> appearanceParams = new List<AppearanceParam>();

        public override void OnAwake()
        {
        }

        protected override bool OnExecute()
        {
            if (!bindEntity.IsHero())
                return true;
            
            int value = ConfigUtils.GetParamInt(configParam, "外观ID", 0);
            // Any value other than "是", including a missing one, clears the appearance to 0.
            if (ConfigUtils.GetParamString(configParam, "是否显示") == "是")
            {
                ((BattleHeroEntity)bindEntity).SetAppearanceParamsInt("appearanceId", value);
            }
            else
            {
                ((BattleHeroEntity)bindEntity).SetAppearanceParamsInt("appearanceId", 0);
            }
            return true;
        }

        protected override void OnDestroy()
        {
        }
    }
}
