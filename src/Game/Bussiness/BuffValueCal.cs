/*
 * Computes numeric values for buffs in two ways. GetAttrValue and GetAttrValueByConfig read config
 * keys to return either a fixed number or an attribute total from the bound or triggering entity.
 * GetValue instead dispatches on a ValueCalType through a static table of calculation functions.
 * The static constructor fills that table once. Initialize must run before any trigger lookup,
 * because it stores the shared entity proxy used to resolve the triggering entity.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;

namespace Game.Bussiness
{
    public class BuffValueCal
    {
        /// <summary>
        /// Maps each calculation type to the function that computes it; only the static constructor
        /// adds entries.
        /// </summary>
        static FifoMap<BuffDefine.ValueCalType, Func<BattleBaseEntity, string, Dictionary<string, object>, long>> getFunDict;
        static BattleEntityProxy battleEntityProxy;

        private BuffValueCal()
        {
        }

        static BuffValueCal()
        {
            getFunDict = new FifoMap<BuffDefine.ValueCalType, Func<BattleBaseEntity, string, Dictionary<string, object>, long>>();
            // Only Fixed and pct are registered here; GetValue asserts that a function was found
            // for the requested type.
            getFunDict.PushBack(BuffDefine.ValueCalType.Fixed, FixedValue);
            getFunDict.PushBack(BuffDefine.ValueCalType.pct, PctValue);
        }

        public static void Initialize()
        {
            // The ?? keeps the first proxy obtained, so repeated calls do not fetch it again.
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
        }

        #region GetValue

        public static long GetAttrValue(BuffBase buff)
        {
            var objName = ConfigUtils.GetParamString(buff.configParam, "数值对象");

            var valueType = BuffDefine.GetValueObjectType(objName, buff.buffId);
            // A none value object returns 0 before the attribute keys are even read.
            if (valueType == BuffDefine.ValueObjectType.none)
                return 0;

            var attrName = ConfigUtils.GetParamString(buff.configParam, "数值属性");
            // A fixed attribute name short-circuits: the configured number is returned without
            // touching any entity.
            if (attrName == "固定")
            {
                return ConfigUtils.GetParamInt(buff.configParam, "数值");
            }

            var attr = BuffDefine.GetConfigAttrName(attrName, buff.buffId);
            if (valueType == BuffDefine.ValueObjectType.trigger)
            {
                // For trigger values the attribute comes from the entity whose id is stored under
                // entityId in the buff's runtime param, not from the entity the buff is bound to.
                int triggerId = ConfigUtils.GetParamInt(buff.param, "entityId");
                return battleEntityProxy.GetEntity(triggerId).GetTotalAttr(attr, buff.config.defense_id);
            }

            return buff.bindEntity.GetTotalAttr(attr, buff.config.defense_id);
        }

        /// <summary>
        /// Same steps as GetAttrValue, but the keys come from the given configParam; the buff still
        /// supplies its id, runtime param, defense id and bound entity. A null configParam returns
        /// 0.
        /// </summary>
        public static long GetAttrValueByConfig(BuffBase buff, Dictionary<string, object> configParam)
        {
            if (configParam == null)
                return 0;


            var valueType = BuffDefine.GetValueObjectType(ConfigUtils.GetParamString(configParam, "数值对象"), buff.buffId);
            if (valueType == BuffDefine.ValueObjectType.none)
                return 0;

            var attrName = ConfigUtils.GetParamString(configParam, "数值属性");
            if (attrName == "固定")
            {
                return ConfigUtils.GetParamInt(configParam, "数值");
            }

            var attr = BuffDefine.GetConfigAttrName(ConfigUtils.GetParamString(configParam, "数值属性"), buff.buffId);
            if (valueType == BuffDefine.ValueObjectType.trigger)
            {
                int triggerId = ConfigUtils.GetParamInt(buff.param, "entityId");
                return battleEntityProxy.GetEntity(triggerId).GetTotalAttr(attr, buff.config.defense_id);
            }

            return buff.bindEntity.GetTotalAttr(attr, buff.config.defense_id);
        }

        #endregion

        #region 指定属性计算

        /// <summary>
        /// 计算数值
        /// </summary>
        /// <returns>计算后的结果</returns>
        public static long GetValue(BattleBaseEntity entity,string attrName, BuffDefine.ValueCalType calType, Dictionary<string, object> param)
        {
            var func = getFunDict.Get(calType);
            AssertExUtils.IsNotNull(func, "获取数据模型映射错误[方式.{0}]", calType);
            return func(entity, attrName, param);
        }

        /// <summary>
        /// 数值计算-方式：固定
        /// </summary>
        public static long FixedValue(BattleBaseEntity entity, string attrName, Dictionary<string, object> param)
        {
            // Ignores entity and attrName; the result is the configured number itself.
            return ConfigUtils.GetParamInt(param, "数值");
        }

        /// <summary>
        /// 数值计算-方式：目标百分比
        /// </summary>
        /// <param name="param">值为百分比的 千分值</param>
        public static long PctValue(BattleBaseEntity entity, string attrName, Dictionary<string, object> param)
        {
            // For example, an attribute total of 2000 and a configured 150 give 2000 multiplied by
            // the factor 150 over BattleDefine.DEF_SCALE.
            var value = entity.GetTotalAttr(attrName, 0, 0);
            var pctValue = ConfigUtils.GetParamInt(param, "数值");
            return value * new VFactor(pctValue, BattleDefine.DEF_SCALE);
        }

        #endregion
    }
}
