/*
 * Adjusts monster and hero-summon attributes during battle from the event's config. OnAwake may
 * drop the event when too few team heroes share the configured career. Otherwise it subscribes
 * exactly one attribute callback (base, total or extra, chosen by 类型), optionally a hero-merge
 * callback, and can apply the bonus at once to units already on the field. The base and total
 * callbacks go through ChangeEntityAttrInner, which picks the amount (merge-scaled, per-round or
 * flat) and adds it as a flat, percent or per-mille value. The callbacks stay inert until
 * OnExecute sets running, but the immediate on-field passes in OnAwake do not check that flag.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
using Game.BussinessData;


namespace Game.Bussiness
{
    //更改怪物属性
    public class ChangeMonsterAttrEvent : EventBase
    {
        /// <summary>
        /// Gates OnEvent, OnTotalEvent and OnExtraEvent. It is false from OnAwake until OnExecute;
        /// meanwhile the base and total callbacks return the incoming value unchanged and the extra
        /// callback adds nothing.
        /// </summary>
        private bool running = false;
        /// <summary>
        /// Number of hero merges seen since OnAwake; it is only counted when 条件 is 合成.
        /// </summary>
        private int mergerCount = 0;
        /// <summary>
        /// When nonzero, this replaces the configured 数值 in ChangeEntityAttrInner; OnHeroMergeEvent
        /// sets it to merges × 数值.
        /// </summary>
        private int mergerChangeValue = 0;

        static Type typeOfInt = typeof(int);
        /// <summary>
        /// The configured 单位类型, compared as a string in ChangeEntityAttrInner and OnExtraEvent to
        /// decide which units are affected.
        /// </summary>
        private string unitType;
        public override void OnAwake()
        {
            //战斗开始触发一次
            if (GetString("有效条件") == "同职业英雄个数")
            {
                // Counts the team's heroes whose career tag matches 职业. With fewer than 个数
                // (default 0) the event removes itself before subscribing to anything; e.g. 个数 3
                // with two matching heroes removes it.
                int tag = HeroEnum.ConfigCareerName[GetString("职业")];
                Dictionary<int, BattleHeroAttr> heroAttrs = battlePvpProxy.GetTeamHeroes(groupIndex);
                int career_count = 0;
                foreach (var heroAttr in heroAttrs)
                {
                    if (heroAttr.Value.config.career == tag)
                    {
                        career_count++;
                    }
                }
                if (career_count < GetInt("个数",0))
                {
                    SetRemove(true);
                    return;
                }
            }

            // Keeps the callbacks registered below inert until OnExecute.
            running = false;
            string attrEventType;
            string stringAttr = GetString("属性");

            // attrEventType stays null when 属性 is 全部; the assertion accepts that case, and the
            // on-field passes below then return early.
            AssertExUtils.IsTrue(BattleDefine.ConfigAttrName.TryGetValue(stringAttr, out attrEventType) || stringAttr == "全部",
                                 "[修改基础属性]不存在属性映射[属性.{0}]", stringAttr);
            unitType = GetString("单位类型");
            string type = GetString("类型");
            // 类型 picks the attribute pipeline to hook: 最终 hooks the total-attribute event, 额外 the
            // extra-attribute event, and any other value, including an absent one, the
            // base-attribute event.
            if (type == "最终")
            {
                var eventParams = new BattleEventParam();
                eventParams.attr = attrEventType;
                eventParams.callParam = OnTotalEvent;
                AddEvent(BattleDefine.Event.set_monster_total_attr, eventParams);
            }
            else if (type == "额外")
            {
                var eventParams = new BattleEventParam();
                eventParams.attr = attrEventType;
                eventParams.callParam = OnExtraEvent;
                AddEvent(BattleDefine.Event.set_monster_extra_attr, eventParams);
            }
            else
            {
                var eventParams = new BattleEventParam();
                eventParams.attr = attrEventType;
                eventParams.callParam = OnEvent;
                AddEvent(BattleDefine.Event.set_monster_base_attr, eventParams);
            }

            if (GetString("条件") == "合成")
            {
                // With 条件 合成, each hero merge raises the amount used by ChangeEntityAttrInner; the
                // counters start at zero so the configured 数值 applies until the first merge.
                var eventParams = new BattleEventParam();
                eventParams.callParam = OnHeroMergeEvent;
                AddEvent(BattleDefine.Event.hero_merge, eventParams);

                mergerCount = 0;
                mergerChangeValue = 0;
            }

            if (GetString("场上") == "是")
            {
                //场上存在的小怪立刻设置
                if (groupIndex == 0) return;
                if (attrEventType == null) return;
                // Applies the bonus once to living monsters of this group already on the field,
                // skipping PvE hero summons. ChangeEntityAttr gets a current value of 0, so it
                // returns only the delta, which is then added; e.g. 固定值 50 with no fixValue adds
                // 50.
                List<BattleNpcEntity> entities = FindNpcEntityPool.Get();
                battleEntityProxy.GetMonsterListByGroupIndex(groupIndex, entities);
                foreach (var entity in entities)
                {
                    if (entity.IsState(BattleDefine.EntityState.die)) continue;
                    if (entity.GetEntityData().isPveHeroSummon == true) continue;
                    long attrValue = entity.GetBaseAttr(BattleDefine.ConfigAttrName[stringAttr]);
                    var newValue = ChangeEntityAttr(0L, (BattleDefine.UnitCategoryType)entity.GetConfigData().unit_category_type, attrValue);
                    if (newValue != 0)
                        entity.ChangeAttr(BattleDefine.ConfigAttrName[stringAttr], newValue, BattleDefine.AttrType.Add);
                }
                FindNpcEntityPool.Release(entities);
            }
            else if ((unitType == "双方英雄召唤物") && GetString("条件") == "召唤")
            {
                if (groupIndex == 0) return;
                if (attrEventType == null) return;
                //双方英雄召唤物立刻设置(BOSS)
                int groupIndex_1 = (groupIndex == 1) ? 2 : 1;
                // Targets the opposing group (1 becomes 2, 2 becomes 1) and only its PvE hero
                // summons. The percent base is each summon's max_hp, isHeroSummon true sends it
                // through the 双方英雄召唤物 branch, and the result is written to the configured
                // attribute with AttrType.None rather than Add.
                List<BattleNpcEntity> entities_1 = FindNpcEntityPool.Get();
                battleEntityProxy.GetHeroSummonListByGroupIndex(groupIndex_1, entities_1);
                foreach (var entity in entities_1)
                {
                    if (entity.IsState(BattleDefine.EntityState.die)) continue;
                    if (entity.GetEntityData().isPveHeroSummon != true) continue;
                    long attrValuee = entity.GetAttr(BattleDefine.Attr.max_hp);
                    var newValuee = ChangeEntityAttr(0L, (BattleDefine.UnitCategoryType)entity.GetConfigData().unit_category_type, attrValuee, true);
                    if (newValuee != 0)
                        entity.ChangeAttr(BattleDefine.ConfigAttrName[stringAttr], newValuee, BattleDefine.AttrType.None);
                }
                FindNpcEntityPool.Release(entities_1);
            }
        }

        /// <summary>
        /// Callback for the base-attribute event: returns curValue, adjusted by
        /// ChangeEntityAttrInner once running; srcValue is the base for percent and per-mille
        /// amounts.
        /// </summary>
        private long OnEvent(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventSetMonsterAttrCallParam)_param;
            var curValue = param.curValue;
            var unitCategoryType = param.unitCategoryType;
            var srcValue = param.srcValue;
            var isHeroSummon = param.isHeroSummon;

            if (!running) return curValue;

            return Convert.ToInt64(ChangeEntityAttr(curValue, unitCategoryType, srcValue, isHeroSummon));
        }

        /// <summary>
        /// Callback for the total-attribute event; handled the same way as OnEvent.
        /// </summary>
        private long OnTotalEvent(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventSetMonsterAttrCallParam)_param;
            var curValue = param.curValue;
            var unitCategoryType = param.unitCategoryType;
            var srcValue = param.srcValue;
            var isHeroSummon = param.isHeroSummon;

            if (!running) return curValue;

            return ChangeEntityAttr(curValue, unitCategoryType, srcValue, isHeroSummon);
        }

        /// <summary>
        /// Callback for the extra-attribute event. Its return value is always 0; instead it adds
        /// into param.attrHpData or param.attrDict, and only for hero summons of another group when
        /// 单位类型 is 英雄召唤物.
        /// </summary>
        private long OnExtraEvent(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventSetMonsterExtraAttrCallParam)_param;
            //是否是己方的英雄召唤物
            var isHeroSummon = param.isHeroSummon;

            if (!running) return 0;
            string method = GetString("方式");
            if (unitType == "英雄召唤物" && isHeroSummon)
            {
                if (groupIndex == param.groupIndex) return 0;

                int value = GetInt("数值",0);
                if (param.attr == BattleDefine.Attr.max_hp)
                {
                    var hpData = param.attrHpData;
                    if (method == "固定值")
                    {
                        hpData.addValue += value;
                    }
                    else if (method == "百分比")
                    {
                        hpData.multValue += value;
                    }
                    else if (method == "千分比")
                    {
                        // Per-mille goes into the percent field by dividing by 10, e.g. 150
                        // becomes 15.
                        hpData.multValue += IntMath.Divide(value, 10);
                    }
                }
                else
                {
                    var valueDict = param.attrDict;
                    string dictKey = null;
                    string method2 = GetString("方式");
                    if (method2 == "固定值")
                    {
                        dictKey = BattleDefine.AddAttrName.Dict[param.attr];
                    }
                    else if (method2 == "百分比")
                    {
                        dictKey = BattleDefine.MultAttrName.Dict[param.attr];
                    }
                    else if (method2 == "千分比")
                    {
                        dictKey = BattleDefine.MultAttrName.Dict[param.attr];
                        value = IntMath.Divide(value, 10);
                    }

                    // The configured value is multiplied by attrDict's encryptMultNum entry before
                    // being added to the chosen key.
                    valueDict[dictKey] += value * valueDict["encryptMultNum"];
                }
            }
            return 0;
        }

        private int ChangeEntityAttr(int curValue, BattleDefine.UnitCategoryType unitCategoryType, int srcValue, bool isHeroSummon = false)
        {
            return (int)ChangeEntityAttrInner(isInt: true, curValue, unitCategoryType, srcValue, isHeroSummon);
        }

        /// <summary>
        /// Used by the callbacks and the on-field passes; Convert.ToInt64 accepts whichever numeric
        /// type the inner method returns boxed.
        /// </summary>
        private long ChangeEntityAttr(long curValue, BattleDefine.UnitCategoryType unitCategoryType, long srcValue, bool isHeroSummon = false)
        {
            return Convert.ToInt64(ChangeEntityAttrInner(isInt: true, curValue, unitCategoryType, srcValue, isHeroSummon));
        }

        /// <summary>
        /// isInt false selects the float additions in the inner method.
        /// </summary>
        private float ChangeEntityAttr(float curValue, BattleDefine.UnitCategoryType unitCategoryType, float srcValue, bool isHeroSummon = false)
        {
            return (float)ChangeEntityAttrInner(isInt: false, curValue, unitCategoryType, srcValue, isHeroSummon);
        }

        /// <summary>
        /// Returns curValue plus a bonus when 单位类型 matches the unit, otherwise curValue unchanged.
        /// 怪物, 小怪, 精英怪物 and Boss怪物 filter on unitCategoryType and skip hero summons; 全部怪物 accepts
        /// every unit; 双方英雄召唤物 accepts only hero summons. Percent and per-mille bonuses come from
        /// srcValue, not curValue, so several events on one attribute each add a share of the same
        /// base.
        /// </summary>
        private object ChangeEntityAttrInner(bool isInt, object curValue, BattleDefine.UnitCategoryType unitCategoryType, object srcValue, bool isHeroSummon = false)
        {
            Func<object, long> convertToLong = (v) => Convert.ToInt64(v);
            Func<object, float> convertToFloat = (v) => (float)v;
            Func<object, long, long> addLong = (v1, v2) => Convert.ToInt64(v1) + v2;
            Func<object, float, float> addFloat = (v1, v2) => (float)v1 + v2;

            object result = curValue;
            // 怪物 means any category except summon_monster.
            if ((unitType == "怪物" && unitCategoryType != BattleDefine.UnitCategoryType.summon_monster)
                ||
                (unitType == "小怪" && (unitCategoryType == BattleDefine.UnitCategoryType.small_monster))
                ||
                (unitType == "精英怪物" && unitCategoryType == BattleDefine.UnitCategoryType.elite)
                ||
                (unitType == "Boss怪物" && unitCategoryType == BattleDefine.UnitCategoryType.boss))
            {
                if (!isHeroSummon)
                {
                    configParam.TryGetValue("数值", out DynamicValueInfo value);
                    long actualValue = 0;
                    // A nonzero merge-scaled value wins. Otherwise an array 数值 is read as [round,
                    // value] pairs and the pair for the current PvP round is used, with 0 if none
                    // matches; otherwise 数值 is a single int. Example: [[1,100],[3,300]] gives 300
                    // in round 3 and 0 in round 2.
                    if (mergerChangeValue != 0)
                    {
                        actualValue = mergerChangeValue;
                    }
                    else if (value.IsArray())
                    {
                        foreach (List<int> datum in value.GetArrayArrayInt())
                        {
                            if (datum[0] == battlePvpProxy.round)
                            {
                                actualValue = datum[1];
                                break;
                            }
                        }
                    }
                    else
                    {
                        actualValue = value.GetInt();
                    }
                    string method = GetString("方式");
                    if (method == "固定值")
                    {
                        // 固定值 adds the amount and then the inherited fixValue when that is
                        // nonzero.
                        result = isInt ? addLong(result, actualValue) : addFloat(result, actualValue);
                        if (fixValue != 0)
                        {
                            result = isInt ? addLong(result, fixValue) : addFloat(result, fixValue);
                        }
                    }
                    else if (method == "百分比")
                    {
                        if (isInt)
                        {
                            result = (long)result + BattleHelper.CalPctValue(convertToLong(srcValue), actualValue);
                        }
                        else
                        {
                            // In the float path the source is truncated to int before the percent
                            // is taken; the per-mille path below does the same.
                            result = (float)result + BattleHelper.CalPctValue((int)convertToFloat(srcValue), actualValue);
                        }
                    }
                    else if (method == "千分比")
                    {
                        if (isInt)
                        {
                            result = (long)result + BattleHelper.CalPerMilValue(convertToLong(srcValue), actualValue);
                        }
                        else
                        {
                            result = (float)result + BattleHelper.CalPerMilValue((int)convertToFloat(srcValue), actualValue);
                        }
                    }
                }
            }
            else if (unitType == "全部怪物")
            {
                // This branch checks neither isHeroSummon nor the category, so it also covers hero
                // summons.
                configParam.TryGetValue("数值", out DynamicValueInfo value);
                long actualValue = 0;
                if (mergerChangeValue != 0)
                {
                    actualValue = mergerChangeValue;
                }
                else if (value.IsArray())
                {
                    foreach (List<int> datum in value.GetArrayArrayInt())
                    {
                        if (datum[0] == battlePvpProxy.round)
                        {
                            actualValue = datum[1];
                            break;
                        }
                    }
                }
                else
                {
                    actualValue = value.GetInt();
                }
                string method = GetString("方式");
                if (method == "固定值")
                {
                    result = isInt ? addLong(result, actualValue) : addFloat(result, actualValue);
                    if (fixValue != 0)
                    {
                        result = isInt ? addLong(result, fixValue) : addFloat(result, fixValue);
                    }
                }
                else if (method == "百分比")
                {
                    if (isInt)
                    {
                        result = (long)result + BattleHelper.CalPctValue(convertToLong(srcValue), actualValue);
                    }
                    else
                    {
                        result = (float)result + BattleHelper.CalPctValue((int)convertToFloat(srcValue), actualValue);
                    }
                }
                else if (method == "千分比")
                {
                    if (isInt)
                    {
                        result = (long)result + BattleHelper.CalPerMilValue(convertToLong(srcValue), actualValue);
                    }
                    else
                    {
                        result = (float)result + BattleHelper.CalPerMilValue((int)convertToFloat(srcValue), actualValue);
                    }
                }
            }
            else if ((unitType == "双方英雄召唤物") && (isHeroSummon == true))
            {
                // Same amount and method handling as above, except that the float path here passes
                // the source without truncating it.
                configParam.TryGetValue("数值", out DynamicValueInfo value);
                int actualValue = 0;
                if (mergerChangeValue != 0)
                {
                    actualValue = mergerChangeValue;
                }
                else if (value.IsArray())
                {
                    foreach (List<int> datum in value.GetArrayArrayInt())
                    {
                        if (datum[0] == battlePvpProxy.round)
                        {
                            actualValue = datum[1];
                            break;
                        }
                    }
                }
                else
                {
                    actualValue = value.GetInt();
                }
                string method = GetString("方式");
                if (method == "固定值")
                {
                    result = isInt ? addLong(result, actualValue) : addFloat(result, actualValue);
                    if (fixValue != 0)
                    {
                        result = isInt ? addLong(result, fixValue) : addFloat(result, fixValue);
                    }
                }
                else if (method == "百分比")
                {
                    if (isInt)
                    {
                        result = (long)result + BattleHelper.CalPctValue(convertToLong(srcValue), actualValue);
                    }
                    else
                    {
                        result = (float)result + BattleHelper.CalPctValue(convertToFloat(srcValue), actualValue);
                    }
                }
                else if (method == "千分比")
                {
                    if (isInt)
                    {
                        result = (long)result + BattleHelper.CalPerMilValue(convertToLong(srcValue), actualValue);
                    }
                    else
                    {
                        result = (float)result + BattleHelper.CalPerMilValue(convertToFloat(srcValue), actualValue);
                    }
                }
            }

            // When rogue earnings are counted, the whole resulting value, not only the bonus, is
            // reported under the key value on every call.
            if (isCountRogueEarning)
            {
                battleRogueCtrl.UpdateRogueEventEarning(rogueId, new System.Collections.Generic.Dictionary<string, object> {
                    { "value", result },
                });
            }

            return result;
        }

        /// <summary>
        /// Each merge raises the multiplier by one: with 数值 50, the third merge sets
        /// mergerChangeValue to 150.
        /// </summary>
        private long OnHeroMergeEvent(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventHeroMergeCallParam)_param;
            ++mergerCount;
            mergerChangeValue = mergerCount * GetInt("数值",0);
            return 0;
        }

        /// <summary>
        /// Only turns the attribute callbacks on, then returns OptResult.False.
        /// </summary>
        protected override OptResult OnExecute()
        {
            running = true;
            return OptResult.False;
        }

    }
}
