/*
 * Builds a generic event-driven condition from its parameters. The "条件" name is mapped to a battle
 * event index. A BattleEventParam filter is filled from the optional keys, and a listener is
 * registered for that event on the bound entity. Each delivered event completes the condition at
 * once or, when "次数" is set, on every needNum-th event. Weapon-skin passives first pass events
 * through a check on skill 50001 of the related entity.
 */
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    public class EventCondition : PassiveCondBase
    {
        private BattleEventParam eventParam;
        private int eventName;

        public override void OnAwake()
        {
            var conditionName = GetString("条件");
            // If the lookup fails, eventName stays 0 from TryGetValue, and OnDestroy and Reset
            // skip removal for 0.
            AssertExUtils.IsTrue(PassiveDefine.ConditionEventIndex.TryGetValue(conditionName, out eventName), "无法根据[{0}]找到ConditionEvent", conditionName);
            needNum = GetInt("次数", 0);
            eventParam = new BattleEventParam()
            {
                entityId = bindPassive.bindEntity.entityData.id,
            };
            // "主目标", "开始坐标", "是否相反", "索敌载体", "循环结束", "是否暴击" and "静止头部" act as presence flags: only
            // their existence is tested, never their value.
            if (ExistsParam("主目标"))
            {
                eventParam.isMainTarget = true;
            }
            if (ExistsParam("开始坐标"))
            {
                eventParam.isStartPos = true;
            }
            if (ExistsParam("小偏移"))
            {
                eventParam.randDelta = GetInt("小偏移", 0);
            }
            // Skill IDs to exclude are put into a HashSet, so duplicates collapse; without the
            // key, dicNotSkillID stays unset.
            var freeSkillIDArr = GetIntArray("非技能ID");
            if (freeSkillIDArr != null)
            {
                eventParam.dicNotSkillID = new HashSet<int>();
                foreach (var item in freeSkillIDArr)
                {
                    eventParam.dicNotSkillID.Add(item);
                }
            }
            if (ExistsParam("技能IDS"))
            {
                // Included skill IDs are stored as dictionary keys with value true.
                eventParam.dicSkillID = new Dictionary<int, bool>();
                var skillIDArr = GetIntArray("技能IDS");
                foreach (var skillID in skillIDArr)
                {
                    eventParam.dicSkillID[skillID] = true;
                }
            }
            if (ExistsParam("总个数"))
            {
                eventParam.attackCount = GetInt("总个数", 0);
            }
            if (ExistsParam("是否相反"))
            {
                eventParam.isOpposite = true;
            }
            if (ExistsParam("触发次数"))
            {
                // Setting a trigger count also creates an empty dicTriggerNum map alongside it.
                eventParam.triggerNum = GetInt("触发次数", 0);
                eventParam.dicTriggerNum = new Dictionary<int, int>();
            }
            if (ExistsParam("触发概率"))
            {
                eventParam.triggerProb = GetInt("触发概率", 0);
            }
            if (ExistsParam("动态触发概率"))
            {
                eventParam.updateTriggerProb = GetInt("动态触发概率", 0);
            }
            if (ExistsParam("索敌载体"))
            {
                eventParam.isFirstFindEntity = true;
            }
            if (ExistsParam("循环结束"))
            {
                eventParam.isLoopEnd = true;
            }
            if (ExistsParam("是否暴击"))
            {
                eventParam.isCheckCrit = true;
            }
            if (ExistsParam("伤害类型"))
            {
                // These name-to-type lookups index the dictionaries directly, so a configured name
                // that is not in them throws KeyNotFoundException.
                eventParam.dmgType = BattleDefine.HeroDmgNameToType[GetString("伤害类型")];
            }
            if (ExistsParam("攻击类型"))
            {
                eventParam.atkType = BattleDefine.AtkNameToType[GetString("攻击类型")];
            }
            if (ExistsParam("职业类型"))
            {
                eventParam.careerType = (HeroEnum.Career)HeroEnum.ConfigCareerName[GetString("职业类型")];
            }
            if (ExistsParam("静止头部"))
            {
                eventParam.isTopAttack = true;
            }

            // Any parameter whose key appears in EventToParamName is also copied by reflection
            // onto the named BattleEventParam field, as an int or a string. Other value types are
            // logged as errors. This runs after the explicit keys above, so a key mapped here
            // overwrites whatever was set for that field earlier.
            foreach (var one in param)
            {
                if (PassiveDefine.EventToParamName.TryGetValue(one.Key, out string fieldName))
                {
                    if (one.Value.IsInt())
                    {
                        one.Value.GetInt().ToString();
                    }
                    else if (one.Value.IsString())
                    {
                        one.Value.GetString();
                    }
                    else
                    {
                        PrintUtils.LogErrorFormat("未知类型[type:{0}][value:{1}]", one.Value.type, one.Value.GetValue());
                    }

                    if (one.Value.IsInt())
                    {
                        ClassUtils.SetFieldValue(eventParam, fieldName, one.Value.GetInt());
                    }
                    else if (one.Value.IsString())
                    {
                        ClassUtils.SetFieldValue(eventParam, fieldName, one.Value.GetString());
                    }
                    else
                    {
                        PrintUtils.LogErrorFormat("未知类型[type:{0}][value:{1}]", one.Value.type, one.Value.GetValue());
                    }
                }
            }
            // The callback is chosen last, after all filters are set, and the listener is
            // registered only after that.
            if (bindPassive.isWeaponSkinPassive)
            {
                eventParam.callParam = OnRoleWeaponSkillEvent;
            }
            else
            {
                eventParam.callParam = OnEvent;
            }
            battleEventCtrl.AddListener(eventName, eventParam);
        }



        public override void OnDestroy()
        {
            // eventParam is nulled after removal, so a second call does nothing.
            if (eventName != 0 && eventParam != null)
            {
                battleEventCtrl.RemoveListener(eventName, eventParam);
                eventParam = null;
            }
        }

        /// <summary>
        /// The old listener is removed before OnAwake runs, because OnAwake always builds a new
        /// BattleEventParam and adds another listener; all filter state is rebuilt from config.
        /// </summary>
        public override void Reset()
        {
            if (eventName != 0 && eventParam != null)
            {
                battleEventCtrl.RemoveListener(eventName, eventParam);
                eventParam = null;
            }
            OnAwake();
        }

        public override void OnUpdate(int delta)
        {
        }

        /// <summary>
        /// An event name missing from ConditionEventClassIndex logs an error and returns 0 without
        /// counting. With 次数 = 3, the first two events return 0, and the third completes, resets
        /// count and returns 1. With 次数 0, every event completes.
        /// </summary>
        public long OnEvent(BattleEventCallParam param, int eventType)
        {
            if (!PassiveDefine.ConditionEventClassIndex.TryGetValue(eventName, out var type))
            {
                PrintUtils.LogErrorFormat("无法根据[eventName:{0}]找到Type，请去ConditionEventClassIndex手动添加", eventName);
                return 0;
            }

            if (needNum != 0)
            {
                count++;

                if (count < needNum)
                {
                    return 0;
                }
                count = 0;
                CondComplete(param);
            }
            else
            {
                CondComplete(param);
            }
            return 1;
        }

        /// <summary>
        /// Forwards to OnEvent only when the entity given by relId exists and has skill 50001 with
        /// isIgnoreWeaponSkill unset. It returns 1 in every case, including when nothing is
        /// forwarded.
        /// </summary>
        private long OnRoleWeaponSkillEvent(BattleEventCallParam _param, int eventType)
        {
            var entity = battleEntityProxy.GetEntity(_param.relId);
            if (entity != null)
            {
                var skill = entity.GetSkillById(50001);
                if (skill != null && !skill.isIgnoreWeaponSkill)
                {
                    OnEvent(_param, eventType);
                }
            }
            return 1;
        }
    }
}
