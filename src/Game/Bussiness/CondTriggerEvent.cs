/*
 * Configured battle trigger that, on awake, reads its "方式" setting and subscribes to one set of
 * battle events, each with its own handler and its own private fields. Each handler reads further
 * settings through GetInt, GetString and GetIntList, and most of them ignore events from other
 * groups. Depending on the mode, a handler grants sp, scales hero placement prices, adds grid
 * openings, summons heroes, shortens rampart skill cooldowns, or changes a rampart organ skill's
 * target count or double-attack probability. Several handlers count this group's heroes of one
 * kind at or above a star threshold and turn that count into a capped bonus. OnUpdate runs a
 * countdown for the rogue tips progress bar, and OnDestroy can spawn a follow-up event.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Game.Bussiness
{
    public class CondTriggerEvent : EventBase
    {
        /// <summary>
        /// Maps each star threshold from "星级" to how often it has been rewarded. HandleDmgType
        /// rewards a threshold only while its entry is below 1, so each threshold pays once per
        /// event even if the star total later drops and rises again.
        /// </summary>
        private Dictionary<int, int> dicStep = new Dictionary<int, int>();

        /// <summary>
        /// Gates OnHeroPlaceSp. It is set true at awake for "修改英雄价格". For "主线波数后" it becomes true
        /// only when OnGateStartEvent first sees a wave at or past "波数".
        /// </summary>
        private bool running = false;
        /// <summary>
        /// Countdown in the same units as OnUpdate's delta. OnPlaceHero restarts it at "时间", and
        /// OnUpdate reports progressTime / progressMaxTime to the rogue tips item.
        /// </summary>
        private int progressTime = 0;
        private int progressMaxTime = 0;
        //*************************英雄星级***************************
        private List<int> steps;
        /// <summary>
        /// HandleDmgType sums only heroes whose config main_attr_type equals this value cast to
        /// int.
        /// </summary>
        private BattleDefine.HeroDmgType dmgType;
        // 职业类型
        private int checkCareer;
        // 修改冷却时间
        private int changeCoolingTime;
        // 4星重置
        private bool canResetCoolingTime;
        // 每次增加的冷却时间上限
        private int changeUpperLimit;
        // 改变上限时间
        private int changeUpperLimitMax;
        // 每n控制星级可增加x时间上限
        private int starControllerMin;
        // 当前已经改变上限
        private int curChangeUpperLimit;
        // 已经合成了三星
        private bool addStar3;
        //*************************传送门***************************
        // 每次增加银币
        private int addOneSp = 0;
        // 最多增加银币
        private int addSpMax;
        // 当前已增加银币
        private int addSp = 0;
        // 每n战士星级增加
        private int starWarriorMin;
        // 增加概率
        private int addProb;
        // 增加概率最大值
        private int addProbMax;
        // 增加概率倍率
        private int addProbMul;
        // 生命值限制
        private int lifeLimit;
        //****************************修改光棱塔参数*********************
        // 修改技能ID
        private int changeSkillId;
        // 每n射手星级增加
        private int starArcherMin;
        // 普攻目标数增加
        private int addCount;
        // 最大增加值
        private int addCountMax;
        // 当前增加值
        private int curAddValue;
        
        public override void OnAwake()
        {
            // Only the first matching branch runs. A mode that matches no branch subscribes to
            // nothing, so the event never reacts.
            string type = GetString("方式");
            if (type == "上阵英雄")
            {
                BattleEventParam bEvent = new BattleEventParam {groupIndex = this.groupIndex, callParam = OnPlaceHero};
                this.AddEvent(BattleDefine.Event.place_hero, bEvent);
                
                if (isCountRogueEarning)
                {
                    // In summon mode the rogue display shows the remaining execution count and
                    // greys out once the maximum is reached.
                    if (GetString("额外效果") == "召唤")
                    {
                        battleRogueCtrl.UpdateRogueEventEarning(rogueId, new Dictionary<string, object>()
                        {
                            {"prefix", ""}, 
                            {"countValue", GetRemainNum()}, 
                            {"grey", IsMaxNum()}
                        });
                    }
                    int time = GetInt("时间", 0);
                    if (time != 0)
                    {
                        // progressTime starts at 0, so OnUpdate sends nothing until the first
                        // drawn hero restarts the countdown in OnPlaceHero.
                        progressMaxTime = time;
                        this.progressTime = 0;
                        battleFacade.NotifyEvent("UpdateRogueTipsItem", rogueId, new RogueTipsItem()
                        {
                            progress = 0, 
                            grey = true
                        });
                    }
                }
            }
            else if (type == "修改英雄价格") 
            {
                BattleEventParam bEvent = new BattleEventParam
                {
                    groupIndex = groupIndex,
                    callParam = OnHeroPlaceSp
                };
                AddEvent(BattleDefine.Event.change_hero_place_sp, bEvent);
                // In this mode the price change is active from the start.
                this.running = true;
            }
            else if (type == "主线波数后") 
            {
                BattleEventParam bevent = new BattleEventParam
                {
                    groupIndex = groupIndex,
                    callParam = OnGateStartEvent
                };
                AddEvent(BattleDefine.Event.gate_start, bevent);

                bevent = new BattleEventParam
                {
                    groupIndex = groupIndex,
                    callParam = OnHeroPlaceSp
                };
                AddEvent(BattleDefine.Event.change_hero_place_sp, bevent);
                // Prices stay untouched until OnGateStartEvent sees the configured wave.
                this.running = false;
            }
            else if (type == "开格子") 
            {
                BattleEventParam bevent = new BattleEventParam
                {
                    groupIndex = groupIndex,
                    callParam = OnOpenGridEvent
                };
                AddEvent(BattleDefine.Event.open_grid, bevent);
                
                int hammerNum = GetInt("锤子", 0);
                if (hammerNum != 0)
                {
                    // The "锤子" grid openings are granted once, immediately at awake.
                    battleLevelProxy.ChangeCanOpenGridNum(groupIndex, hammerNum, false, true);
                }
            }
            else if (type == "英雄星级")
            {
                // No groupIndex is set on this subscription, but HandleDmgType always sums heroes
                // of this event's own group.
                BattleEventParam bevent = new BattleEventParam();
                bevent.callParam = OnChangeHeroStepEvent;
                AddEvent(BattleDefine.Event.change_hero_step, bevent);
                steps = GetIntList("星级");
                dmgType = BattleDefine.HeroDmgNameToType[GetString("英雄类型")];
                
                //先清空
                dicStep.Clear();
                // Duplicate thresholds share one key. The loop in HandleDmgType still visits every
                // list entry, but a duplicate pays only once.
                foreach (int step in steps)
                {
                    dicStep[step] = 0;
                }
                
                // Evaluated once at awake so that heroes already on the board count toward the
                // thresholds.
                HandleDmgType();
            }
            else if (type == "敲地形")
            {
                BattleEventParam bevent = new BattleEventParam
                {
                    callParam = OnHitBarrierEvent,
                    groupIndex = groupIndex
                };
                AddEvent(BattleDefine.Event.hit_barrier, bevent);
            }
            else if (type == "合成出英雄") 
            {
                checkCareer = HeroEnum.ConfigCareerName[GetString("职业")];
                changeCoolingTime = GetInt("冷却时间", 0);
                // Only the exact value "是" enables the one-time cooldown reset on the first 3-star
                // merge.
                canResetCoolingTime = GetString("首次4星刷新冷却") == "是";
                changeUpperLimit = GetInt("冷却时间上限", 0);
                changeUpperLimitMax = GetInt("上限最大值", 0);
                starControllerMin = GetInt("每控制星级", 0);
                curChangeUpperLimit = 0;
                // The star-scaled cap bonus is wired only when a per-controller star threshold is
                // configured. The merge handler below is wired in either case.
                if (starControllerMin != 0)
                {
                    BattleEventParam bevent;
                    bevent = new BattleEventParam
                    {
                        groupIndex = groupIndex,
                        defenseId = ConfigUtils.GetParamInt(param, "defenseId"),
                        callParam = OnRampartStrategyRelEvent
                    };
                    // When the rampart strategy is rebuilt, this reloads curChangeUpperLimit from
                    // the stored skill info, so the accumulated bonus carries over.
                    AddEvent(BattleDefine.Event.rampart_strategy_rel, bevent);

                    // This subscription has no groupIndex; the handler checks the group itself.
                    bevent = new BattleEventParam
                    {
                        callParam = OnChangeHeroStepClockEvent
                    };
                    AddEvent(BattleDefine.Event.change_hero_step, bevent);
                }
                // Cleared at awake so that the first 3-star merge after awake can reset the
                // cooldown.
                addStar3 = false;
                BattleEventParam bEvent = new BattleEventParam {groupIndex = this.groupIndex, callParam = OnMergeToHeroEvent};
                this.AddEvent(BattleDefine.Event.place_hero, bEvent);
            }
            else if (type == "传送门") 
            {
                addOneSp = GetInt("银币数量", 0);
                addSpMax = GetInt("最大值", 0);
                addSp = 0;

                starWarriorMin = GetInt("每战士星级", 0);
                addProb = GetInt("增加概率", 0);
                addProbMax = GetInt("概率最大值", 0);
                addProbMul = GetInt("概率倍率", 0);
                // The life threshold is computed once at awake as a percentage ("城墙血量比低于") of the
                // group's max life, using BattleHelper.CalPctValue. A later change in max life
                // does not update it.
                if (addProbMul != 0)
                {
                    int lifeLimitPct = GetInt("城墙血量比低于", 0);
                    int maxLife = (int)battlePvpProxy.GetMaxLife(this.groupIndex);
                    this.lifeLimit = BattleHelper.CalPctValue(maxLife, lifeLimitPct);
                }
                
                // Each time a buff with this fixed id is created, OnAddBuffEvent pays addOneSp
                // until addSp reaches addSpMax.
                if (addOneSp != 0)
                {
                    BattleEventParam bevent;
                    // 创建buff
                    bevent = new BattleEventParam
                    {
                        buffId = 6020001,
                        groupIndex = groupIndex,
                        callParam = OnAddBuffEvent
                    };
                    AddEvent(BattleDefine.Event.add_buff, bevent);
                }
                // The probability handler is wired if either bonus source, warrior stars or the
                // low-life multiplier, is configured.
                if (starWarriorMin != 0 || addProbMul != 0)
                {
                    // 获取被动概率
                    BattleEventParam bevent = new BattleEventParam
                    {
                        entityId = 606401,
                        groupIndex = groupIndex,
                        callParam = OnChangePassivePreProbEvent
                    };
                    AddEvent(BattleDefine.Event.change_passive_pre_prob, bevent);
                }
            }
            else if (type == "修改机关技能参数")
            {
                changeSkillId = GetInt("技能ID", 0);
                starArcherMin = GetInt("每射手星级", 0);
                addCount = GetInt("普攻目标数增加", 0);
                addCountMax = GetInt("最大增加值", 0);
                curAddValue = 0;

                // Two handlers are wired. One recomputes the capped target-count bonus on star
                // changes, and the other re-applies the current bonus when the organ's rampart
                // strategy is rebuilt.
                BattleEventParam bevent;
                bevent = new BattleEventParam
                {
                    groupIndex = groupIndex,
                    defenseId = ConfigUtils.GetParamInt(param, "defenseId"),
                    callParam = OnLightTowerRelEvent
                };
                AddEvent(BattleDefine.Event.rampart_strategy_rel, bevent);

                bevent = new BattleEventParam
                {
                    callParam = OnChangeHeroStepLightTowerEvent
                };
                AddEvent(BattleDefine.Event.change_hero_step, bevent);
            }
            else if (GetString("方式") == "修改光棱塔参数") 
            {
                changeSkillId = GetInt("技能ID", 0);
                starArcherMin = GetInt("每射手星级", 0);
                addCount = GetInt("概率修改", 0);
                
                BattleEventParam bevent = new BattleEventParam
                {
                    callParam = OnChangeHeroStepLightTowerProbEvent
                };
                AddEvent(BattleDefine.Event.change_hero_step, bevent);
            }
        }

        /// <summary>
        /// Counts this group's archers at or above starArcherMin and sets "doubleAtkProb" on the
        /// configured skill of every matching rampart organ to count * addCount. For example, 3
        /// qualifying archers and addCount 5 give 15. When the product is 0 or less, nothing is
        /// written, so an earlier value stays on the skill.
        /// </summary>
        private long OnChangeHeroStepLightTowerProbEvent(BattleEventCallParam _params, int eventtype)
        {
            BattleEventChangeHeroStepCallParam param = (BattleEventChangeHeroStepCallParam)_params;
            if (param.groupIndex != this.groupIndex)
            {
                return 0;
            }

            // The organ is identified by the "defenseId" in this event's own param, which is read
            // again on each call.
            int defenseId = ConfigUtils.GetParamInt(this.param, "defenseId");
            // The list comes from a pool and is released right after counting. It must not be used
            // after the Release call.
            List<BattleHeroEntity> list = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(this.groupIndex, list, 0, false);
            int count = 0;
            foreach (BattleHeroEntity hero in list)
            {
                if (!hero.IsArcher())
                {
                    continue;
                }
                if (hero.entityData.step >= this.starArcherMin)
                {
                    count += 1;
                }
            }
            FindHeroEntityPool.Release(list);
            
            int newValue = count * this.addCount;
            if (newValue > 0)
            {
                // A fresh list is used here, not a pooled one.
                List<BattleBaseEntity> entityList = new List<BattleBaseEntity>();
                battleEntityProxy.GetStrategyListByGroupIndex(this.groupIndex, entityList);
                foreach (BattleBaseEntity entity in entityList)
                {
                    if(entity.GetEntitySubType() != BattleDefine.EntitySubType.rampart_organ || entity.entityData.defenseId != defenseId)
                    {
                        continue;
                    }
                    GeometryEntitySkill skill = entity.GetSkillById(this.changeSkillId);
                    // An organ that does not have the configured skill id returns null and is
                    // skipped.
                    skill?.SetSkillParamsInt("doubleAtkProb", newValue);
                }
            }

            return 0;
        }

        /// <summary>
        /// Re-applies the bonus already earned to organs matching the event's defenseId. This
        /// event's own defenseId is not checked here. The bonus is added on top of the skill's
        /// current GetTargetNum, and nothing happens while no bonus has been earned.
        /// </summary>
        private long OnLightTowerRelEvent(BattleEventCallParam _params, int eventtype)
        {
            BattleEventRampartStrategyRelCallParam param = (BattleEventRampartStrategyRelCallParam)_params;
            if (this.curAddValue <= 0)
            {
                return 0;
            }
            List<BattleBaseEntity> entityList = new List<BattleBaseEntity>();
            battleEntityProxy.GetStrategyListByGroupIndex(this.groupIndex, entityList);
            foreach (BattleBaseEntity entity in entityList)
            {
                if(entity.GetEntitySubType() != BattleDefine.EntitySubType.rampart_organ || entity.entityData.defenseId != param.defenseId)
                {
                    continue;
                }
                GeometryEntitySkill skill = entity.GetSkillById(this.changeSkillId);
                skill?.SetTempTargetNum(skill.GetTargetNum() + this.curAddValue);
            }

            return 0;
        }
        /// <summary>
        /// Recomputes the capped target-count bonus and applies only the difference from the last
        /// value. For example, with addCount 1 and addCountMax 3, 5 qualifying archers give 3. If
        /// curAddValue was 2, each matching skill gets +1. A lower count gives a negative
        /// difference and lowers the target number again.
        /// </summary>
        private long OnChangeHeroStepLightTowerEvent(BattleEventCallParam _params, int eventtype)
        {
            BattleEventChangeHeroStepCallParam param = (BattleEventChangeHeroStepCallParam)_params;
            if (param.groupIndex != this.groupIndex)
            {
                return 0;
            }
            
            int defenseId = ConfigUtils.GetParamInt(this.param, "defenseId");
            List<BattleHeroEntity> list = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(this.groupIndex, list, 0, false);
            int count = 0;
            foreach (BattleHeroEntity hero in list)
            {
                if (!hero.IsArcher())
                {
                    continue;
                }
                if (hero.entityData.step >= this.starArcherMin)
                {
                    count += 1;
                }
            }
            FindHeroEntityPool.Release(list);
            
            // The cap is applied before the difference is taken, so archers beyond the cap change
            // nothing.
            int newValue = Mathf.Min(count * this.addCount, this.addCountMax);
            if (newValue != this.curAddValue)
            {
                int addValue = newValue - this.curAddValue;
                
                List<BattleBaseEntity> entityList = new List<BattleBaseEntity>();
                battleEntityProxy.GetStrategyListByGroupIndex(this.groupIndex, entityList);
                foreach (BattleBaseEntity entity in entityList)
                {
                    if(entity.GetEntitySubType() != BattleDefine.EntitySubType.rampart_organ || entity.entityData.defenseId != defenseId)
                    {
                        continue;
                    }
                    GeometryEntitySkill skill = entity.GetSkillById(this.changeSkillId);
                    skill?.SetTempTargetNum(skill.GetTargetNum() + addValue);
                }
            }
            // The new value is stored even if no matching organ was found, so the next difference
            // is taken from it.
            this.curAddValue = newValue;

            return 1;
        }

        /// <summary>
        /// Finds the RampartSkillInfo with the event's defenseId and copies its changeCoolingTime
        /// into curChangeUpperLimit. If no entry matches, the old value is kept.
        /// </summary>
        private long OnRampartStrategyRelEvent(BattleEventCallParam _params, int eventtype)
        {
            BattleEventRampartStrategyRelCallParam param = (BattleEventRampartStrategyRelCallParam)_params;

            foreach (RampartSkillInfo info in battlePvpProxy.dicGroupIndexRampartSkillDatas[this.groupIndex])
            {
                if (info.defenseId == param.defenseId)
                {
                    curChangeUpperLimit = info.changeCoolingTime;
                    break;
                }
            }

            return 1;
        }

        /// <summary>
        /// Computes two separate effects of a star change. First, newValue is the capped total from
        /// every controller of this group at or above starControllerMin, and it is stored on the
        /// skill info as changeCoolingTime. Second, if the changed hero has checkCareer, reached
        /// the threshold and newStep is not 0, the skill's current cooling is cut by
        /// changeUpperLimit, as long as curChangeUpperLimit is still below its max.
        /// </summary>
        private long OnChangeHeroStepClockEvent(BattleEventCallParam _params, int eventtype)
        {
            BattleEventChangeHeroStepCallParam param = (BattleEventChangeHeroStepCallParam)_params;
            if (param.groupIndex != this.groupIndex)
            {
                return 0;
            }
            
            // The organ is taken from this event's own "defenseId" setting.
            int defenseId = ConfigUtils.GetParamInt(this.param, "defenseId");
            
            // 先计算上限
            List<BattleHeroEntity> list = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(this.groupIndex, list, 0, false);
            int count = 0;
            foreach (BattleHeroEntity hero in list)
            {
                if (!hero.IsController())
                {
                    continue;
                }
                if (hero.entityData.step >= this.starControllerMin)
                {
                    count += 1;
                }
            }
            FindHeroEntityPool.Release(list);
            
            // For example, changeUpperLimit 2, changeUpperLimitMax 6 and 4 qualifying controllers
            // give min(8, 6) = 6.
            int newValue = Mathf.Min(count * this.changeUpperLimit, this.changeUpperLimitMax);
            int curAddValue = 0;
            BattleHeroEntity hero1 = (BattleHeroEntity) battleEntityProxy.GetEntity(param.heroUnionId);
            // The check happens before adding. With a step of 2 and a max of 5, the counter goes
            // 0, 2, 4, 6 and then stops.
            if (param.newStep != 0 && hero1 != null
                                   && hero1.GetConfigData().career == checkCareer
                                   && hero1.entityData.step >= this.starControllerMin
                                   && curChangeUpperLimit < this.changeUpperLimitMax)
            {
                curAddValue = this.changeUpperLimit;
                curChangeUpperLimit += this.changeUpperLimit;
            }
            
            PrintUtils.LogColorFormat("curChangeUpperLimit {0} newValue {1}", curChangeUpperLimit, newValue);
      
            // Only the first info with this defenseId is touched.
            foreach (RampartSkillInfo info in battlePvpProxy.dicGroupIndexRampartSkillDatas[this.groupIndex])
            {
                if (info.defenseId == defenseId)
                {
                    if (curAddValue > 0 && info.coolingTime > 0)
                    {
                        // Cooling is clamped at 0 and changed only while the skill is cooling. The
                        // UI refresh goes out only for the local player's group.
                        info.coolingTime = Mathf.Max(0, info.coolingTime - curAddValue);
                        if (battlePvpProxy.IsMe(this.groupIndex))
                        {
                            battlePvpProxy.NotifyEvent("UpdateRampartSkillItems");
                        }
                    }
                    // This is written on every star change of this group, including when no
                    // cooling was cut.
                    info.changeCoolingTime = newValue;
                    break;
                }
            }

            return 1;
        }

        /// <summary>
        /// Returns an amount to add to the passive's probability, not the new total. For example, 2
        /// qualifying warriors with addProb 5 and addProbMax 20 give 10. If life is at or below
        /// lifeLimit with addProbMul 2 and a source value of 30, it adds (30 + 10) * 2 = 80 and
        /// returns 90.
        /// </summary>
        private long OnChangePassivePreProbEvent(BattleEventCallParam _params, int eventtype)
        {
            BattleEventChangePassivePreProbCallParam param = (BattleEventChangePassivePreProbCallParam)_params;
            int srcVal = param.prob;
            int newValue = 0;

            if (starWarriorMin != 0)
            {
                List<BattleHeroEntity> list = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(this.groupIndex, list, 0, false);
                int count = 0;
                foreach (BattleHeroEntity hero in list)
                {
                    if (!hero.IsWarrior())
                    {
                        continue;
                    }
                    if (hero.entityData.step >= this.starWarriorMin)
                    {
                        count += 1;
                    }
                }
                FindHeroEntityPool.Release(list);
                newValue += Mathf.Min(count * this.addProb, this.addProbMax);
            }
            
            // lifeLimit is set at awake only when addProbMul is not 0, which is the same condition
            // checked here.
            if (addProbMul != 0 && battlePvpProxy.GetLife(this.groupIndex) <= this.lifeLimit)
            {
                newValue += (srcVal + newValue) * addProbMul;
            }

            return newValue;
        }

        /// <summary>
        /// Pays addOneSp for each creation of the watched buff. The limit is checked before paying,
        /// so with addOneSp 3 and addSpMax 10 the payments total 3, 6, 9 and then 12 before they
        /// stop.
        /// </summary>
        private long OnAddBuffEvent(BattleEventCallParam _params, int eventtype)
        {
            BattleEventCreateBuffCallParam param = (BattleEventCreateBuffCallParam)_params;
            if (this.addSp >= this.addSpMax)
            {
                return 0L;
            }
            // The local player's group gets sp through battleProxy and a popup at the buffed
            // entity. Any other group is paid through the AI controller for pkGroupIndex.
            if (this.groupIndex == battlePvpProxy.groupIndex)
            {
                battleProxy.ChangeExistSp(this.addOneSp);
                BattleUtils.ShowGetSp(battleEntityProxy.GetEntity(param.entityId), this.addOneSp);
            }
            else
            {
                battleAiCtrl.ChangeSp(battlePvpProxy.pkGroupIndex, addOneSp);
            }
            this.addSp += this.addOneSp;
            
            return 1;
        }

        /// <summary>
        /// Reacts only to this group's heroes of checkCareer that came from a random merge. If
        /// canResetCoolingTime is set and this is the first 3-star merge, the skill's cooling is
        /// set to 0. Otherwise the cooling is cut by changeCoolingTime. Once addStar3 is set, later
        /// 3-star merges take the reduction branch.
        /// </summary>
        private long OnMergeToHeroEvent(BattleEventCallParam _params, int eventtype)
        {
            BattleEventPlaceHeroCallParam param = (BattleEventPlaceHeroCallParam)_params;
            if (param.groupIndex != this.groupIndex)
            {
                return 0L;
            }
            BattleHeroEntity hero = (BattleHeroEntity) battleEntityProxy.GetEntity(param.id);
            if (hero == null || hero.GetConfigData().career != this.checkCareer)
            {
                return 0L;
            }
            if (param.drawSource != BattleDefine.HeroSource.RandomMerge)
            {
                return 0L;
            }
            int defenseId = ConfigUtils.GetParamInt(this.param, "defenseId");
            if (this.canResetCoolingTime && (!this.addStar3) && hero.entityData.step == 3)
            {
                // The flag is set before the skill lookup, so the reset is used up even if the
                // skill is not cooling at that moment.
                this.addStar3 = true;

                foreach (RampartSkillInfo info in battlePvpProxy.dicGroupIndexRampartSkillDatas[this.groupIndex])
                {
                    if (info.defenseId == defenseId)
                    {
                        // Only skills that are currently cooling are changed and refreshed in the
                        // UI.
                        if (info.coolingTime > 0)
                        {
                            info.coolingTime = 0;
                            if (battlePvpProxy.IsMe(this.groupIndex))
                            {
                                battlePvpProxy.NotifyEvent("UpdateRampartSkillItems");
                            }
                        }
                        break;
                    }
                }
            }
            else if (this.changeCoolingTime != 0)
            {
                foreach (RampartSkillInfo info in battlePvpProxy.dicGroupIndexRampartSkillDatas[this.groupIndex])
                {
                    if (info.defenseId == defenseId)
                    {
                        if (info.coolingTime > 0)
                        {
                            info.coolingTime = Mathf.Max(info.coolingTime - this.changeCoolingTime, 0);
                            if (battlePvpProxy.IsMe(this.groupIndex))
                            {
                                battlePvpProxy.NotifyEvent("UpdateRampartSkillItems");
                            }
                        }
                        break;
                    }
                }
            }
            
            return 1;
        }

        /// <summary>
        /// For this group only, grants the "银币" amount through battleProxy.ChangeExistSp each time
        /// terrain is hit.
        /// </summary>
        protected long OnHitBarrierEvent(BattleEventCallParam _params, int eventtype)
        {
            BattleEventHitBarrierCallParam param = (BattleEventHitBarrierCallParam)_params;

            if (param.groupIndex != this.groupIndex)
            {
                return 0L;
            }

            int giveSp = GetInt("银币");
            if (giveSp != 0)
            {
                battleProxy.ChangeExistSp(giveSp);
            }

            return 1L;
        }

        /// <summary>
        /// Recomputes thresholds only when the hero whose step changed has the tracked
        /// main_attr_type.
        /// </summary>
        protected long OnChangeHeroStepEvent(BattleEventCallParam _params, int eventtype)
        {
            BattleEventChangeHeroStepCallParam param = (BattleEventChangeHeroStepCallParam) _params;
            BattleHeroEntity entity = battleEntityProxy.GetEntity(param.heroUnionId) as BattleHeroEntity;
            if ((int) dmgType == entity.GetConfigData().main_attr_type)
            {
                HandleDmgType();
            }
            return 1L;
        }

        /// <summary>
        /// Sums the star levels of the group's valid heroes of dmgType. Each threshold reached for
        /// the first time grants "锤子" grid openings, shows the popup and counts one execution. For
        /// example, with steps [5, 10] and heroes at 3 + 3 = 6, only threshold 5 pays. Reaching 10
        /// later pays threshold 10.
        /// </summary>
        protected void HandleDmgType()
        {
            int allStep = 0;
            // The pooled list is released before the threshold loop and is not used after that.
            List<BattleHeroEntity> list = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(this.groupIndex, list, 0, false);
            foreach (BattleHeroEntity hero in list)
            {
                if (battleChessProxy.IsVaildHero(hero.entityData.id) 
                    && (int) dmgType == hero.GetConfigData().main_attr_type)
                {
                    allStep += hero.entityData.step;
                }
            }
            FindHeroEntityPool.Release(list);
            int hammerNum = GetInt("锤子", 0);
            foreach (int step in steps)
            {
                if (allStep >= step)
                {
                    // Every threshold has an entry here because OnAwake fills dicStep before the
                    // first call.
                    if (dicStep[step] < 1)
                    {
                        dicStep[step] += 1;
                        battleLevelProxy.ChangeCanOpenGridNum(groupIndex, hammerNum, false, true);
                        battleFacade.NotifyEvent("ShowAddUnlockGridNum", Vector3.zero, hammerNum, 0.5f, true);
                        AddExecNum();
                    }
                }
                // This runs once per threshold entry, with the same star total each time.
                if (this.isCountRogueEarning)
                {
                    // 计算进度
                    battleRogueCtrl.UpdateRogueEventEarning(rogueId, new Dictionary<string, object>()
                    {
                        {"prefix", ""}, 
                        {"countValue", allStep}, 
                        {"grey", IsMaxNum()}
                    });
                }
            }
        }

        /// <summary>
        /// In summon mode, places a 1-star copy of the group's most numerous live hero type on the
        /// grid that was just opened. On a tie, the first hero in the dictionary's enumeration
        /// order wins. If the dictionary is empty or every count is 0, maxHeroId stays 0 and
        /// nothing is placed.
        /// </summary>
        protected long OnOpenGridEvent(BattleEventCallParam _params, int eventtype)
        {
            BattleEventOpenGridCallParam param = (BattleEventOpenGridCallParam) _params;
            if (param.groupIndex != this.groupIndex)
            {
                return 0L;
            }
            
            if (GetString("额外效果") == "召唤")
            {
                // 取出数量最多的英雄
                Dictionary<int, BattleLiveHeroElement> dictionary = battleLiveHeroDataCtrl.GetGroupIndexHeroData(groupIndex);
                int maxCount = 0;
                int maxHeroId = 0;
                foreach (KeyValuePair<int, BattleLiveHeroElement> keyValuePair in dictionary)
                {
                    BattleLiveHeroElement element = keyValuePair.Value;
                    if (element.heroCount > maxCount)
                    {
                        maxCount = element.heroCount;
                        maxHeroId = element.heroId;
                    }
                }

                if (maxHeroId != 0)
                {
                    PlaceRoleIntegrateFrameAction action = new PlaceRoleIntegrateFrameAction();
                    action.groupIndex = groupIndex;
                    action.heroId = maxHeroId;
                    action.grid = param.grid;
                    action.isPlaceBattleing = true;
                    action.step = 1;
                    action.drawSource = (int)BattleDefine.HeroSource.Summon;
                    battleFrameActionCtrl.PlaceRoleIntegrate(action);
                }
            }
            
            return 1L;
        }

        /// <summary>
        /// The first gate start with gateId at or above "波数" grants "银币" once and sets running,
        /// which turns on the price change in OnHeroPlaceSp. For example, with "波数" 5, waves 1 to 4
        /// do nothing. A null gateId never matches.
        /// </summary>
        protected long OnGateStartEvent(BattleEventCallParam _params, int eventtype)
        {
            BattleEventGateStartCallParam param = (BattleEventGateStartCallParam)_params;
            int? gateId = param.gateId;
            int value = GetInt("波数", 0);

            if ((gateId != null && gateId >= value))
            {
                if (this.running == false)
                {
                    int giveSp = GetInt("银币", 0);
                    if (giveSp != 0)
                    {
                        battleProxy.ChangeExistSp(giveSp);
                    }
                    this.running = true;
                }
            }
            return 1L;
        }

        /// <summary>
        /// Returns CalPctValue of the source price with the "价格" percentage while running.
        /// Otherwise it returns 0, and also when "价格" is unset. The source price is cast to int
        /// before the calculation.
        /// </summary>
        protected long OnHeroPlaceSp(BattleEventCallParam _params, int eventtype)
        {
            BattleEventChangeHeroPlaceSpCallParam param = (BattleEventChangeHeroPlaceSpCallParam)_params;
            long srcVal = param.srcValue;
            int newVal = GetInt("价格", 0);

            int val = 0;
            if (this.running == true)
            {
                if (newVal != 0)
                {
                    val = BattleHelper.CalPctValue((int)srcVal, newVal);
                }
            }
            
            return val;
        }

        /// <summary>
        /// Reacts only to heroes that were drawn. Because the summons placed here are tagged
        /// Summon, they fail this check if they raise place_hero.
        /// </summary>
        protected long OnPlaceHero(BattleEventCallParam _params, int eventtype)
        {
            BattleEventPlaceHeroCallParam param = (BattleEventPlaceHeroCallParam)_params;

            if (param.drawSource != BattleDefine.HeroSource.Draw)
            {
                return 0L;
            }
            
            // The placing group's index is used here, not this event's field.
            int groupIndex = param.groupIndex;
            if (GetString("额外效果") == "召唤")
            {
                // In summon mode, picks a random free grid and a random hero from that group's
                // role list, and places it at 1 star.
                List<int> grids = battleLevelProxy.GetAvailablePlaceGrid(groupIndex);
                // 随机取出格子来
                int srcId = 0;
                if (grids.Count > 0)
                {
                    // The random result is used as a 1-based position, which is why 1 is
                    // subtracted.
                    int index = BattleHelper.RandomHero(1, grids.Count);
                    srcId = grids[index - 1];
                }

                // 获取到的目标格子
                if (srcId != 0)
                {
                    // Reached only when a free grid was found. A grid id of 0 is treated as none
                    // found.
                    PrintUtils.LogFormat("获取到的目标格子[{0}]", srcId);
                    // 随机出一个上场的英雄来
                    List<int> heroList = null;
                    // The local player's group draws from enterRoleList, and the other group draws
                    // from pkRoleList.
                    if (groupIndex == battlePvpProxy.groupIndex)
                    {
                        heroList = battleProxy.enterRoleList;
                    }
                    else
                    {
                        heroList = battlePvpProxy.pkRoleList;
                    }
                    int index1 = BattleHelper.RandomHero(1, heroList.Count);
                    int herid = heroList[index1 - 1];
                    
                    PlaceRoleIntegrateFrameAction action = new PlaceRoleIntegrateFrameAction();
                    action.groupIndex = groupIndex;
                    action.heroId = herid;
                    action.grid = srcId;
                    action.isPlaceBattleing = true;
                    action.step = 1;
                    action.drawSource = (int)BattleDefine.HeroSource.Summon;
                    battleFrameActionCtrl.PlaceRoleIntegrate(action);
                    
                    // One execution is counted per summon, which moves GetRemainNum and IsMaxNum.
                    AddExecNum();
                }
            }

            if (this.isCountRogueEarning)
            {
                battleRogueCtrl.UpdateRogueEventEarning(rogueId, new Dictionary<string, object>()
                {
                    {"prefix", ""}, 
                    {"countValue", GetRemainNum()}, 
                    {"grey", IsMaxNum()}
                });
            }

            // With "BUFFID" set, every buff id is created on every hero of the placing group on
            // each draw, tagged with rogueId.
            List<int> buffIdList = GetIntList("BUFFID");
            if (buffIdList != null)
            {
                // 给全部英雄添加buff
                List<BattleHeroEntity> list = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(param.groupIndex, list, 0, false);
                foreach (BattleHeroEntity hero in list)
                {
                    foreach (int buffId in buffIdList)
                    {
                        BuffBase.Create(buffId, hero, new Dictionary<string, object>()
                        {
                            {"rogueId", rogueId}
                        }, false);
                    }
                }
                FindHeroEntityPool.Release(list);
            }

            if (this.isCountRogueEarning)
            {
                // Each draw restarts the countdown at full length, so the bar shows 1.0 and
                // OnUpdate counts it down from there.
                int time = GetInt("时间", 0);
                if (time != 0)
                {
                    progressMaxTime = time;
                    progressTime = progressMaxTime;
                    float progress = 0f;
                    if (progressTime > 0)
                    {
                        progress = 1f * progressTime / progressMaxTime;
                    }
                    
                    battleFacade.NotifyEvent("UpdateRogueTipsItem", rogueId, new RogueTipsItem()
                    {
                        progress = progress, 
                        grey = progressTime <= 0
                    });
                }
            }
            
            return 1L;
        }

        /// <summary>
        /// Lowers progressTime by delta on each update. The tick that takes it to 0 or below sends
        /// one last update with progress 0 and grey set, and after that the outer check stops
        /// further updates.
        /// </summary>
        protected override void OnUpdate(int delta)
        {
	        if (isCountRogueEarning)
	        {
		        if (progressTime > 0)
		        {
			        progressTime -= delta;
			        float progress = 0f;
			        if (progressTime > 0)
			        {
				        progress = 1f * progressTime / progressMaxTime;
			        }
                    
			        battleFacade.NotifyEvent("UpdateRogueTipsItem", rogueId, new RogueTipsItem()
			        {
				        progress = progress, 
				        grey = progressTime <= 0
			        });
		        }
	        }
	        
        }

        /// <summary>
        /// If "移除事件" is set, creating that event with this groupIndex is the last thing this event
        /// does.
        /// </summary>
        protected override void OnDestroy()
        {
            int event_id = GetInt("移除事件", 0);
            if (event_id != 0)
            {
                EventBase.Create(event_id, new Dictionary<string, object> {{"groupIndex", this.groupIndex}});
            }
        }
    }
}
