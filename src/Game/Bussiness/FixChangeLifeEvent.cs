/*
 * Adjusts incoming life changes for a group's rampart through a fix_change_life handler registered
 * in OnAwake, and sets up one of two modes read from "方式". In "扭转乾坤" mode OnAwake sets the lasting
 * time, records tower inheritance and shows a central UI effect and sound. When a heal percentage
 * is set, the handler turns hits into heals; it grants sp per hit up to a cap, and OnUpdate counts
 * the UI effect down and plays its closing action once. In "快速重建" mode OnAwake only buffs the
 * rampart center and reports the strategy release. Without a heal percentage the handler
 * accumulates damage and can reduce it by a percentage. OnDestroy spawns the configured end
 * events, applies end buffs with skill cooldown resets when configured, and hides the UI effect.
 */
using Game.BussinessData;
using static Game.BussinessData.DT;
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;

namespace Game.Bussiness
{
    public class FixChangeLifeEvent : EventBase
    {
        /// <summary>
        /// Mode name read from "方式"; it selects the setup branch in OnAwake.
        /// </summary>
        private string way;
        
        private int dmgReducePercent;
        /// <summary>
        /// Running sum of life changes from attackers that are null or neither boss nor elite,
        /// gathered only when no heal percentage is set.
        /// </summary>
        private long allChangeLife;
        /// <summary>
        /// When non-zero, the handler works in heal mode and skips both damage accumulation and
        /// reduction.
        /// </summary>
        private int healPercent;
        
        private BattleBaseEntity startShowEntity;
        private BattleBaseEntity endShowEntity;
        
        /// <summary>
        /// Sp granted per hit taken; beHitCount counts the grants, and they stop once it reaches
        /// beHitCountMax.
        /// </summary>
        private int beHitAddSp;
        private int beHitCountMax;
        private int beHitCount;
        private int curUIEffectId;
        /// <summary>
        /// Time left before the UI effect's closing action; null means no countdown is running.
        /// </summary>
        private int? uiEffectLastTime;
        
        public override void OnAwake()
        {
            way = GetString("方式");
            dmgReducePercent = GetInt("减伤百分比");
            allChangeLife = 0;
            var rampartStrategyId = ConfigUtils.GetParamInt(param, "defenseId");
            var triggerEnergy = ConfigUtils.GetParamInt(param, "triggerEnergy");
            BattleEventParam ev = new BattleEventParam()
            {
                callParam = OnFixLifeEvent,
                groupIndex = groupIndex
            };
            // In cooperative battles the handler is registered under group 0 rather than this
            // event's group.
            if (battleProxy.IsCooperate())
            {
                ev.groupIndex = 0;
            }
            AddEvent(BattleDefine.Event.fix_change_life, ev);

            if (way == "扭转乾坤")
            {
                //计算技能生效是否依赖战略武器
                if (rampartStrategyId != 0)
                {
                    // A non-zero defenseId marks the skill as tied to a strategy weapon. It also
                    // replaces the configured trigger energy with the value from the defense
                    // table, so the id must be present there.
                    this.isRampartStrategyRel = true;
                    triggerEnergy = DT.DefenseData.data_get_defense_base[rampartStrategyId].weapon_skin_trigger_energy;
                }

                healPercent = GetInt("回血百分比");
                beHitAddSp = GetInt("每被攻击加钱");
                beHitCountMax = GetInt("最大次数");
                beHitCount = 0;

                var stepCond = GetInt("每辅助英雄");
                // A zero "每辅助英雄" step threshold turns off the support-hero time bonus.
                if (0 != stepCond)
                {
                    var supportHeroCount = 0;
                    var fixtime = 0;
                    var fixtimePerSec = GetInt("持续时间修正");
                    var maxFixTime = GetInt("最大修正值");
                    List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
                    battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heroList);
                    // Counts support heroes at or above the step threshold; the pooled list is
                    // released right after counting.
                    foreach (var heroEntity in heroList)
                    {
                        if (heroEntity.IsSupport() && heroEntity.entityData.step >= stepCond)
                        {
                            supportHeroCount++;
                        }
                    }
                    FindHeroEntityPool.Release(heroList);

                    if (supportHeroCount > 0)
                    {
                        // The bonus grows per qualifying hero and is capped: 3 heroes at 2000 each
                        // with a cap of 5000 gives min(6000, 5000) = 5000.
                        fixtime = math.min(supportHeroCount * fixtimePerSec, maxFixTime);
                        ChangeLastTime(fixtime);
                    }
                }

                // A non-zero fixLastingTimePer rescales lastTimeMax by that percentage through
                // CalPctValue.
                var fixtimePer = ConfigUtils.GetParamInt(param, "fixLastingTimePer");
                if (0 != fixtimePer)
                {
                    lastTimeMax = BattleHelper.CalPctValue(lastTimeMax, fixtimePer);
                }
                if (battleProxy.IsSingleTower() && rampartStrategyId == 3002) //单人故事爬塔 只有守卫扩容到场区增加
                {
                    Dictionary<int, DynamicValueInfo> strengthenInfo = battleTowerCtrl.towerInheritData;
                    DynamicValueInfo info;
                    if (!strengthenInfo.TryGetValue(rampartStrategyId, out info))
                    {
                        info = new DynamicValueInfo(new Dictionary<int, long>());
                    }
                    // The value dictionary records which variant was active: key 2 when a
                    // lasting-time percentage is set, key 1 otherwise. Writing info back stores a
                    // newly created entry in the inherit data.
                    Dictionary<int, long> valueDic = info.GetIntLongDictionary();
                    if (0 != fixtimePer)
                    {
                        valueDic[2] = 1;
                    }
                    else
                    {
                        valueDic[1] = 1;
                    }
                    strengthenInfo[rampartStrategyId] = info;
                }

                var uiId = GetInt("中间机关特效ID");
                curUIEffectId = uiId;
                Vector3 position = Vector3.zero;
                var posArrayList = GetIntList("特效位置");
                if (posArrayList != null)
                {
                    // The position list is read as x, y, z and needs at least three entries.
                    position = new Vector3(posArrayList[0], posArrayList[1], posArrayList[2]);
                }

                // A non-positive lastTimeMax leaves no countdown, so OnUpdate never plays the
                // closing action for this effect.
                uiEffectLastTime = lastTimeMax <= 0 ? (int?)null : lastTimeMax;

                // When this group is not the local player's in PvP, the effect is shown 400 units
                // lower and with the last notify flag set to true.
                if (battleProxy.IsPvp() && !battlePvpProxy.IsMe(groupIndex))
                {
                    //对面的展示特殊处理
                    position.y = position.y - 400;
                    battleFacade.NotifyEvent("ShowRampartUIEffect", curUIEffectId, position, false, groupIndex, true);
                }
                else
                {
                    battleFacade.NotifyEvent("ShowRampartUIEffect", curUIEffectId, position, false, groupIndex, false);
                }

                //触发战略武器技能生效
                battleEventCtrl.OnRampartStrategyRel(rampartStrategyId, groupIndex, triggerEnergy);


                //战略武器技能的飘字
                var skillSoundId = GetInt("音效id");
                // Plays only when a sound id is set and the PvP proxy allows that sound for this
                // group.
                if (0 != skillSoundId && battlePvpProxy.IsPlaySound(groupIndex, skillSoundId))
                {
                    CSSoundManager.Instance.PlaySkill(skillSoundId);
                }

                var data = new FlyRampartSkillData();
                data.groupIndex = groupIndex;
                data.defenseId = rampartStrategyId;
                battleFacade.NotifyEvent("ShowFlyRampartSkillItem", data);
            }
            else if (way == "快速重建")
            {
                var buff = GetInt("中间机关BUFFID");
                var entity = battlePvpProxy.GetRampartCenterEntity(groupIndex);
                if (0 != buff && entity != null)
                {
                    BuffBase.Create(buff, entity);
                }

                // This mode reports the strategy release and returns with no UI effect or
                // countdown set up.
                battleEventCtrl.OnRampartStrategyRel(rampartStrategyId, groupIndex, triggerEnergy);
                return;
            }
        }

        /// <summary>
        /// Zeroes any positive cooling or waiting time on the role entity's skill 50001 and on each
        /// hero's main skill, so these skills are ready at once. Values at or below zero and skills
        /// not found are left as they are.
        /// </summary>
        private void ResetSkillCD(BattleRoleStrategyEntity roleEntity, List<BattleHeroEntity> heroEntityList)
        {
            var toolSkill = roleEntity.GetSkillById(50001);
            if (toolSkill != null)
            {
                if (toolSkill.coolingTime > 0)
                {
                    toolSkill.coolingTime = 0;
                }

                if (toolSkill.waitTime > 0)
                {
                    toolSkill.waitTime = 0;
                }
            }

            foreach (var heroEntity in heroEntityList)
            {
                var mainSkill = heroEntity.GetSkillById(heroEntity.GetConfigData().main_skillId);
                if (mainSkill != null)
                {
                    if (mainSkill.coolingTime > 0)
                    {
                        mainSkill.coolingTime = 0;
                    }

                    if (mainSkill.waitTime > 0)
                    {
                        mainSkill.waitTime = 0;
                    }
                }
            }
        }

        private void ExcuteBuffIds()
        {
            // When no end buffs are configured, nothing happens here, not even the cooldown reset.
            var buffIds = GetIntList("结束BuffID");
            if (buffIds != null)
            {
                var hostEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex);
                List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heroList);
                this.ResetSkillCD(hostEntity, heroList);
                // Each buff goes to every hero and then to the role entity, so N buffs and H
                // heroes create N × (H + 1) buffs per group.
                foreach (var buffId in buffIds)
                {
                    foreach (var heroEntity in heroList)
                    {
                        BuffBase.Create(buffId, heroEntity);
                    }

                    BuffBase.Create(buffId, hostEntity);
                }

                // In cooperative battles the same pooled list is cleared and refilled with the
                // opposite group's heroes, who receive the same reset and buffs. The list is
                // released once at the end.
                if (battleProxy.IsCooperate())
                {
                    heroList.Clear();
                    var otherGroupIndex = battleEntityProxy.GetOppositeGroupIndex(groupIndex);
                    var otherHostEntity = battleChessProxy.GetRoleStrategyEntity(otherGroupIndex);
                    battleEntityProxy.GetHeroListByGroupIndex(otherGroupIndex, heroList);
                    this.ResetSkillCD(otherHostEntity, heroList);
                    foreach (var buffId in buffIds)
                    {
                        foreach (var heroEntity in heroList)
                        {
                            BuffBase.Create(buffId, heroEntity);
                        }

                        BuffBase.Create(buffId, otherHostEntity);
                    }
                }

                FindHeroEntityPool.Release(heroList);
            }
        }

        protected override void OnUpdate(int delta)
        {
            // Counts down by frame delta. Starting from 8000, the frame on which it drops below
            // 1000 plays the closing action once; the countdown is then cleared so the action
            // never repeats.
            if (this.uiEffectLastTime.HasValue)
            {
                this.uiEffectLastTime -= delta;
                if (this.uiEffectLastTime < 1000)
                {
                    if (this.curUIEffectId != 0)
                    {
                        battleFacade.NotifyEvent("PlayRampartUIEffectAction", curUIEffectId, "", 0, groupIndex);
                        this.curUIEffectId = 0;
                    }

                    this.uiEffectLastTime = null;
                }
            }
        }

        ////伤害生成之前触发的修改伤害事件
        private long OnFixLifeEvent(BattleEventCallParam _param, int eventType)
        {
            // Negative result values are life loss; sp grants and healing react only to those.
            BattleEventFixChangeLifeCallParam param = (BattleEventFixChangeLifeCallParam)_param;
            var damage = (int)param.resultValue;
            if (damage < 0)
            {
                if (beHitAddSp != 0 && beHitCount < beHitCountMax)
                {
                    beHitCount++;
                    // In cooperative battles sp goes to the shared pool and the same amount goes
                    // to the opposite group's AI. In other modes sp is granted only when this
                    // group is the local player's group.
                    if (battleProxy.IsCooperate())
                    {
                        battleProxy.ChangeExistSp(beHitAddSp);
                        BattleUtils.ShowGetSp((BattleBaseEntity)param.atkEntity, beHitAddSp);
                        var otherGroupIndex = battleEntityProxy.GetOppositeGroupIndex(groupIndex);
                        battleAiCtrl.ChangeSp(otherGroupIndex, beHitAddSp);
                    }
                    else if (groupIndex == battlePvpProxy.groupIndex)
                    {
                        battleProxy.ChangeExistSp(beHitAddSp);
                        BattleUtils.ShowGetSp((BattleBaseEntity)param.atkEntity, beHitAddSp);
                    }
                }
            }

            var fixVal = (long)0;

            // Heal mode returns early, so hits are neither accumulated nor reduced; a non-negative
            // change returns 0.
            if (healPercent != 0)
            {
                if (damage < 0)
                {
                    fixVal = -BattleHelper.CalPctValue(damage, healPercent);
                    var roleEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex);
                    fixVal = battleEventCtrl.OnIncreaseHp(0, roleEntity.entityData.id, fixVal);
                    // The returned fix cancels the damage and adds the heal: damage -1000 with 200
                    // left after OnIncreaseHp returns 1000 + 200 = 1200.
                    fixVal = -damage + fixVal;
                }
                
                return fixVal;
            }
            
            if (param.atkEntity == null || !FindEntityUtils.IsBossOrElite(param.atkEntity))
            {
                allChangeLife += damage;
            }

            // Without a reduction percentage the change is left as it is (fix 0); with one, the
            // negated percentage of the damage is returned.
            if (dmgReducePercent != 0)
            {
                fixVal = -BattleHelper.CalPctValue(damage, dmgReducePercent);
            }

            return fixVal;
        }

        protected override void OnDestroy()
        {
            // End events are spawned with this group's index as their parameter. In cooperative
            // battles they are spawned again for the opposite group, except event 60011101.
            var endEvents = GetIntList("结束事件ID");
            if (endEvents != null)
            {
                Dictionary<string, object> param = new Dictionary<string, object>();
                param["groupIndex"] = groupIndex;
                foreach (var eventId in endEvents)
                {
                    Create(eventId, param);
                }
                
                if (battleProxy.IsCooperate()) //trigger other group ramport center event
                {
                    var otherGroupIndex = battleEntityProxy.GetOppositeGroupIndex(groupIndex);
                    Dictionary<string, object> param2 = new Dictionary<string, object>();
                    param2["groupIndex"] = otherGroupIndex;
                    foreach (var eventId in endEvents)
                    {
                        if(eventId != 60011101)
                            Create(eventId, param2);
                    }
                }
            }

            // Buffs and cooldown resets run after the end events have been created.
            ExcuteBuffIds();
            if (this.curUIEffectId != 0)
            {
                // Clearing the id and the countdown keeps OnUpdate from later playing the closing
                // action for an effect that is already hidden.
                battleFacade.NotifyEvent("HideRampartUIEffect", curUIEffectId, 0);
                
                this.curUIEffectId = 0;
                this.uiEffectLastTime = null;
            }
        }
    }
}
