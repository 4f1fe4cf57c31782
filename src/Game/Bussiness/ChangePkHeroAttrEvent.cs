

/*
 * Replaces the base value of the configured attribute through the set_entity_base_attr event.
 * OnEvent returns 数值 as the new value when 类型 is unset, or when it is 新手 and the guide controller
 * reports PK hero attack as limited. In every other case it returns the source value unchanged.
 */
namespace Game.Bussiness
{
    //更改PK中玩家阵容英雄属性
    public class ChangePkHeroAttrEvent : EventBase
    {
        private PlayerGuideCtrl playerGuideCtrl;

        /// <summary>
        /// Caches the guide controller on reload; OnEvent reads it only when 类型 is 新手.
        /// </summary>
        protected override void OnLuaReload()
        {
            base.OnLuaReload();
            if (playerGuideCtrl == null)
            {
                playerGuideCtrl = Facade.GetCtrl<PlayerGuideCtrl>();
            }
        }

        public override void OnAwake()
        {
            var eventParams = new BattleEventParam();

            string stringAttr = GetString("属性");
            // When 属性 is 全部, attr stays null and the assertion lets it through.
            BattleDefine.ConfigAttrName.TryGetValue(stringAttr, out eventParams.attr);
            AssertExUtils.IsTrue(eventParams.attr != null || stringAttr == "全部", "[修改基础属性]不存在属性映射[属性:{0}]", stringAttr);

            eventParams.callParam = OnEvent;
            AddEvent(BattleDefine.Event.set_entity_base_attr, eventParams);
        }

        private long OnEvent(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventSetEntityBaseAttrCallParam)_param;

            int resultValue = 0;
            string methodType = GetString("类型");
            if (methodType == null || (methodType == "新手" && playerGuideCtrl.IsLimitPKHeroAtk()))
            {
                int targetValue = GetInt("数值",0);
                // Inside this branch 类型 is absent or 新手, so the configured value is used as is.
                if (methodType != "百分比")
                {
                    resultValue = targetValue;
                }
                else if (methodType == "百分比")
                {
                    resultValue = BattleHelper.CalPctValue((int)param.srcValue, targetValue);
                }
            }
            else
            {
                resultValue = (int)param.srcValue;
            }
            return resultValue;
        }
    }
}
