/*
 * Runs the effect a passive ability is configured to perform when it fires. A single shared
 * instance fills a string-keyed table of handler methods in its constructor and caches battle
 * proxies and controllers from the Facade. Execute resolves the target entity, reads the 效果 value
 * from the config and calls the matching handler, returning that handler's bool. Handlers change
 * skills, buffs, passives, entities and per-group battle counters through the cached services.
 * They read their arguments from the same config dictionary, mostly through the small ConfigUtils
 * wrappers at the end.
 */
using Game.BussinessData;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness {
    public class PassiveAction {


        /// <summary>
        /// Shared instance built by the static field initializer, so the constructor runs before
        /// the first use of Instance. Its OnLuaReload call caches the services at that point.
        /// </summary>
        public static PassiveAction Instance = new PassiveAction();

        /// <summary>
        /// Service references cached by OnLuaReload. Execute and the handlers dereference them
        /// without null checks, so they must be filled before any passive fires.
        /// </summary>
        BattleEntityProxy battleEntityProxy;
        BattleConfigProxy battleConfigProxy;
        BattlePvpProxy battlePvpProxy;
        BattleLevelProxy battleLevelProxy;
        BattleProxy battleProxy;
        BattleCtrl battleCtrl;
        BattleEventCtrl battleEventCtrl;
        BattleHeroEchoAttributeCtrl battleHeroEchoAttributeCtrl;
        BattleDataProxy battleDataProxy;

        /// <summary>
        /// Skill ids for which TriggerSkill scales finalDmgRatio by the attacker's remaining
        /// penetrations. A static HashSet gives a constant-time Contains check on every trigger.
        /// </summary>
        static HashSet<int> dicPenetrateNumDmgRatioSkillId = new HashSet<int> { 40201, 40204, 40206, 40207, 40208 };

        /// <summary>
        /// Every handler takes the same arguments: the passive that fired, the entity Execute
        /// resolved, this effect's config entries and the event data. Its bool result is passed
        /// straight back to Execute's caller.
        /// </summary>
        Dictionary<string, Func<Passive, BattleBaseEntity, Dictionary<string, DynamicValueInfo>, BattleEventCallParam, bool>> actionHandles = new Dictionary<string, Func<Passive, BattleBaseEntity, Dictionary<string, DynamicValueInfo>, BattleEventCallParam, bool>>();
        /// <summary>
        /// Keyed by the same effect names as actionHandles, but mapped to the handler that undoes
        /// each effect: 添加Buff maps to RemoveBuff and 添加被动 maps to RemovePassive.
        /// </summary>
        Dictionary<string, Func<Passive, BattleBaseEntity, Dictionary<string, DynamicValueInfo>, BattleEventCallParam, bool>> clearActionHandles = new Dictionary<string, Func<Passive, BattleBaseEntity, Dictionary<string, DynamicValueInfo>, BattleEventCallParam, bool>>();

        /// <summary>
        /// Keys must match the configured 效果 string exactly. Any value not registered here is
        /// logged by Execute, which then returns false, so a new effect needs both a handler method
        /// and an entry in this table.
        /// </summary>
        public PassiveAction() {
            actionHandles["触发技能"] = TriggerSkill;
            actionHandles["取消触发技能"] = CancelTriggerSkill;
            actionHandles["添加Buff"] = AddBuff;
            actionHandles["移除Buff"] = RemoveBuff;
            actionHandles["添加被动"] = AddPassive;
            actionHandles["移除被动"] = RemovePassive;
            actionHandles["移除单位"] = RemoveEntity;
            actionHandles["移除技能"] = RemoveSkill;
            actionHandles["立即触发技能"] = ImmediatelyTriggerSkill;
            actionHandles["随机添加Buff"] = RandomAddBuff;
            actionHandles["移除攻击者"] = RemoveAtkEntity;
            actionHandles["重置技能冷却"] = ResetSkillCoolingTime;
            actionHandles["技能连发"] = RepeatSkill;
            actionHandles["计算技能冷却"] = ComputeSkillCoolingTime;
            actionHandles["停止技能"] = StopSkill;
            actionHandles["恢复能量"] = EnergyRestore;
            actionHandles["修改受击帧数"] = ChangeDmgTypeHitFrame;
            actionHandles["修改技能触发帧数"] = ChangeSkillTriggerFrame;
            actionHandles["修改攻击段数"] = ChangeAtkStep;
            actionHandles["修改技能冷却"] = ChangeSkillCD;
            actionHandles["添加事件"] = AddEvent;
            actionHandles["修改击杀次数"] = ChangeKillNum;  
            actionHandles["质感小顿"] = ImmobilizeState;  
            actionHandles["添加技能"] = AddSkill;            
            actionHandles["设置技能冷却"] = SetSkillCoolingTime;
            actionHandles["能量攻击"] = EnergyAtk;
            actionHandles["修改触发次数"] = ChangeTriggerCount;
            actionHandles["添加护盾"] = ChangeShield;
            actionHandles["毒液吞噬"] = VenomDevour;

            clearActionHandles["添加Buff"] = RemoveBuff;
            clearActionHandles["添加被动"] = RemovePassive;

            // Runs last so the handlers registered above can reach their services as soon as
            // construction ends.
            OnLuaReload();
        }

        /// <summary>
        /// Each reference is fetched only while it is still null. Calling this again keeps the
        /// existing references and fills only the missing ones. The ?? form and the if-null form
        /// behave identically.
        /// </summary>
        private void OnLuaReload() {
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
            battleConfigProxy = battleConfigProxy ?? Facade.GetProxy<BattleConfigProxy>();
            if (battlePvpProxy == null) {
                battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            }
            if (battleLevelProxy == null) {
                battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();
            }
            battleCtrl = battleCtrl ?? Facade.GetCtrl<BattleCtrl>();
            if (battleProxy == null) {
                battleProxy = Facade.GetProxy<BattleProxy>();
            }
            battleEventCtrl = battleEventCtrl ?? Facade.GetCtrl<BattleEventCtrl>();
            if (battleHeroEchoAttributeCtrl == null) {
                battleHeroEchoAttributeCtrl = Facade.GetCtrl<BattleHeroEchoAttributeCtrl>();
            }
            battleDataProxy = battleDataProxy ?? Facade.GetProxy<BattleDataProxy>();
        }

        /// <summary>
        /// Returns false without reading the config when entityId no longer resolves to an entity.
        /// Otherwise the handler's own result is returned.
        /// </summary>
        public bool Execute(Passive passive, int entityId, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam param) {
            var entity = battleEntityProxy.GetEntity(entityId);
            if (entity == null) {
                return false;
            }
            // A non-zero 联动英雄ID redirects the effect to a combo hero in the bound entity's group.
            // heroId is the bound entity's baseId, or the configured 联动英雄ID value itself when the
            // bound entity is not a hero.
            int comboHeroId = ConfigUtils.GetParamInt(configParam, "联动英雄ID");
            if (comboHeroId != 0) {
                int groupIndex = passive.bindEntity.entityData.groupIndex;
                int heroId = passive.bindEntity.entityData.baseId;
                if (!passive.bindEntity.IsHero()) {
                    heroId = ConfigUtils.GetParamInt(configParam, "联动英雄ID");
                }
                entity = battlePvpProxy.GetComboHero(groupIndex, heroId, comboHeroId);
                // The assertion reports both ids when the PvP proxy finds no combo hero for this
                // pair.
                AssertExUtils.IsNotNull(entity, "联动异常[主英雄ID.{0}][联动英雄ID.{1}]", heroId, comboHeroId);
            }
            // The handler is chosen from the 效果 string only after the target entity has been
            // settled above.
            string eff = ConfigUtils.GetParamString(configParam, "效果");

            if (!actionHandles.TryGetValue(eff, out var actionHandle)) {
                PrintUtils.LogFormat("未实现的被动效果[被动ID.{0}][效果.{1}]", passive.passiveId, eff);
                return false;
            }
            return actionHandle(passive, entity, configParam, param);
        }

        /// <summary>
        /// Raises the skill's fixSkillCD parameter by 千分比, capped at 最大值, and grants the amount
        /// actually added as extra attack speed. Example: with fixSkillCD at 100, 千分比 at 50 and 最大值
        /// at 120, the value becomes 120 and addSpeed is 20. At or above the cap the handler
        /// returns false and changes nothing.
        /// </summary>
        bool ChangeSkillCD(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            int skillId = GetIntSkillId(configParam);
            var skill = entity.GetSkillById(skillId);
            if (skill == null) {
                return false;
            }

            //修改技能的副本冷却时间
            var oriSkillCD = skill.GetSkillParamsInt("fixSkillCD");
            int skillCDMax = ConfigUtils.GetParamInt(configParam, "最大值");
            if (oriSkillCD >= skillCDMax) {
                return false;
            }

            int skillCD = Math.Min(oriSkillCD + ConfigUtils.GetParamInt(configParam, "千分比"), skillCDMax);
            skill.SetSkillParamsInt("fixSkillCD", skillCD);

            // 加攻速 
            int addSpeed = skillCD - oriSkillCD;
            // Only the increase applied in this call is passed (20 in the example), not the new
            // fixSkillCD total.
            skill.bindEntity.ChangeSkillExtraAtkSpeed(skill.skillId, 0, 0, addSpeed);
            return true;
        }

        /// <summary>
        /// Adds one to the skill's atkStep, never past 最大值. Example: with 最大值 3, a step of 2
        /// becomes 3, and a step of 3 stays at 3. The handler returns true even when the cap stops
        /// the increase.
        /// </summary>
        bool ChangeAtkStep(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            int skillId = GetIntSkillId(configParam);
            var skill = entity.GetSkillById(skillId);
            if (skill == null) {
                return false;
            }
            var stepNum = skill.GetSkillParamsInt("atkStep");
            stepNum = Math.Min(ConfigUtils.GetParamInt(configParam, "最大值"), stepNum + 1);
            skill.SetSkillParamsInt("atkStep", stepNum);
            return true;
        }

        /// <summary>
        /// Converts the configured 时间 to frames by ceiling division by 66, so any remainder adds a
        /// whole frame. Example: 时间 100 gives DivideCeil(100, 66) = 2, and the entity's immobilize
        /// frame is set to the current logicFrame plus 2.
        /// </summary>
        bool ImmobilizeState(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            int immobilizeTime = ConfigUtils.GetParamInt(configParam, "时间");
            int frame = BattleDefine.logicFrame + IntMath.DivideCeil(immobilizeTime, 66);
            entity.SetImmobilizeFrame(frame);
            return true;
        }

        /// <summary>
        /// Reports one extra kill under the target entity's baseId through the battle event
        /// controller.
        /// </summary>
        bool ChangeKillNum(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            battleEventCtrl.OnChangeKillNum(entity.entityData.baseId, 1);
            return true;
        }
        /// <summary>
        /// Looks up the 伤害类型 name in BattleDefine.HeroDmgNameToType and passes the resulting damage
        /// type to the entity.
        /// </summary>
        bool ChangeDmgTypeHitFrame(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            BattleDefine.HeroDmgType fireBoomCount = BattleDefine.HeroDmgNameToType[ConfigUtils.GetParamString(configParam, "伤害类型")];

            entity.SetDmgTypeHitFrame(fireBoomCount);
            return true;
        }
        /// <summary>
        /// Reads 技能ID directly rather than through GetIntSkillId; both read the same key as an int.
        /// </summary>
        bool ChangeSkillTriggerFrame(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            int skillId = ConfigUtils.GetParamInt(configParam, "技能ID");
            entity.SetSkillTriggerFrame(skillId);
            return true;
        }


        /// <summary>
        /// Ignores the resolved entity. It increments portalCount on the passive's own bound entity
        /// by one on every call.
        /// </summary>
        bool ChangeTriggerCount(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            BattleBaseEntity summonEntity = passive.bindEntity;
            summonEntity.entityData.portalCount = summonEntity.entityData.portalCount + 1;
            return true;
        }

        /// <summary>
        /// Places, aims and releases a configured skill on the entity, creating the skill or
        /// changing its level as needed. It returns false when the target is redirected to parent
        /// strategies, the skill's rel_type is not 2, or the fixed-target path releases early.
        /// Otherwise it returns true, even if nothing is released.
        /// </summary>
        bool TriggerSkill(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            // With 目标 set to 父类 on a rampart strategy entity that has parents, the skill is
            // triggered on each parent instead, and the call returns false without triggering on
            // the entity itself. Any other entity falls through to the normal path.
            if (ConfigUtils.ExistsParam(configParam, "目标") && ConfigUtils.GetParamString(configParam, "目标") == "父类") {
                var strategy = entity as BattleRampartStrategyEntity;
                if (strategy != null && strategy.parentStrategys != null) {
                    foreach (BattleRampartStrategyEntity item in strategy.parentStrategys) {
                        TriggerSkill(passive, item, configParam, condParam);
                        continue;
                    }
                    return false;
                }
            }
            // The level is the entity's step when 技能等级 is the string 星级; otherwise it is the
            // configured integer.
            int skillId = GetIntSkillId(configParam);
            int skillLevel = 0;
            //目前只有利刃技能配星级，其他的都固定配达时这个配置
            if (IsStringSkillLev(configParam)) {
                skillLevel = entity.entityData.step;
            } else {
                skillLevel = GetIntSkillLev(configParam);
            }

            //如果存在技能Id数组,则读取技能Id数组中的随机技能Id
            var skillArr = ConfigUtils.GetParamIntArray(configParam, "技能IDS");
            // For skill 40104, an event carrying a split id fires at most once per split id per
            // passive. The call returns false when passive.isEndSplit reports the id, and
            // otherwise records the id before the skill is released.
            if(skillId == 40104 && condParam.splitId.HasValue) {
                if (passive.isEndSplit(condParam.splitId.Value)) {
                    return false;
                }
                passive.AddSplitId(condParam.splitId.Value);
            }
            // When 技能IDS is configured, a random entry picked by index replaces 技能ID.
            if (skillArr != null) {
                skillId = skillArr[BattleHelper.Random(0, skillArr.Count - 1)];
            }
            //如果存在概率，则以概率进行判定
            int probPctValue = ConfigUtils.GetParamInt(configParam, "概率");
            // This runs after the random pick, so a successful 概率 roll overrides both 技能ID and any
            // 技能IDS choice with 概率技能ID.
            if (ConfigUtils.ExistsParam(configParam, "概率") && BattleHelper.ProbPctValue(probPctValue)) {
                skillId = ConfigUtils.GetParamInt(configParam, "概率技能ID");
            }

            Game.BussinessData.SkillInfo skillInfo = battleConfigProxy.Get_SkillData_data_skill_base(skillId);
            AssertExUtils.IsNotNull(skillInfo, "技能配置不存在[触发被动.{0}][技能ID.{1}]", passive.passiveId, skillId);

            // Only skills whose base config has rel_type 2 are triggered by this path. Any other
            // value returns false before the entity's skills are touched.
            if (skillInfo.rel_type != 2) {
                return false;
            }
            var skill = entity.GetSkillById(skillId);
            var atkEntity = condParam.atkEntity;
            // Skill 40204 is skipped when the attacker's group has rogue data 4000251 and the
            // attacking entity's penetrateNum is still 0.
            if(skillId == 40204 && atkEntity != null && MultiPlayerOp.Instance.GetHeroUseRogueData(atkEntity.GetBaseEntityData().groupIndex, 4000251) != null && ((BattleBaseAtkEntity)atkEntity).penetrateNum == 0) {
                return false;
            }
            bool isReplaceSkill = false;
            if (skill == null) {
                isReplaceSkill = true;
            }
            // An existing skill at a different level is upgraded in place. ImmediatelyTriggerSkill
            // instead removes the skill and creates a new one.
            if (skill != null && skill.GetSkillLevel() != skillLevel) {
                skill.UpgradeSkillLevel(skillLevel);
            }

            //如果没有技能，则创建
            if (isReplaceSkill) {
                // A new skill is added, then the entity's skill list is sorted again.
                skill = new GeometryEntitySkill(skillId, skillLevel, entity);
                entity.AddSkill(skill);
                entity.SortSkills();
            }

            // 标记被哪个被动触发的
            skill.SetTriggerPassiveId(passive.passiveId);

            // The skill's own extra_param 类型 decides how it is anchored: 攻击衍生 derives from the
            // attacking entity, and 攻击跟随 follows it.
            var extra_param = skillInfo.extra_param;
            var atkType = ConfigUtils.GetParamString(extra_param, "类型");
            var isAtkDerive = atkType == "攻击衍生";
            var isAtkFollow = atkType == "攻击跟随";
            if (isAtkDerive || isAtkFollow) {
                // The start position is the attacker's position, except for the listed skill ids
                // or when there is no attacker. In that case the first available source is used,
                // in order: targetId entity, targetPos, the rel entity when isRel is set, then
                // transInfo.
                if (atkEntity != null && skillId != 12703 && skillId != 40305 && skillId != 40502 && skillId != 40510 && skillId != 40511) {
                    skill.SetBeginPos(CloneUtils.Copytab(condParam.atkEntity.GetPos()));
                } else {
                    if (condParam.targetId != null && condParam.targetId != 0) {
                        var target = battleEntityProxy.GetEntity((int)condParam.targetId);
                        if (target != null) {
                            // With 起点 set, the target's chest position is used instead of its
                            // ground position.
                            if (extra_param.ContainsKey("起点")) {
                                //传送带用起点位置
                                skill.SetBeginPos(CloneUtils.Copytab(target.GetChestPos()));
                            } else {
                                skill.SetBeginPos(CloneUtils.Copytab(target.GetPos()));
                            }
                            // Unless 不过滤 is set, the source target is added to the skill's target
                            // filter. The target is still recorded as the last attacked entity.
                            if (!extra_param.ContainsKey("不过滤")) {
                                skill.AddTargetFilterByEntityId(target.entityData.id);
                            }
                            skill.SetLastAtkEntityId(target.entityData.id);
                        }
                    } else if (condParam.targetPos != null) {
                        skill.SetBeginPos(CloneUtils.Copytab(condParam.targetPos));
                    } else if (condParam.isRel && condParam.relId != 0) {
                        BattleBaseEntity relEntity = battleEntityProxy.GetEntity(condParam.relId);
                        if (relEntity != null) {
                            skill.SetBeginPos(CloneUtils.Copytab(relEntity.GetPos()));
                        }
                    } else if(condParam.transInfo != null) {
                        skill.SetBeginPos(global::VInt3.Pop(condParam.transInfo.posX, 0, condParam.transInfo.posZ));
                    }
                }
            }
            if (atkEntity != null) {
                // A derived skill takes the attacker's facing direction, its derive entity and its
                // trigger count. A following skill only records the attacker to follow.
                if (isAtkDerive) {
                    skill.SetBeginDir(global::VInt3.Pop(atkEntity.GetBaseEntityData().transInfo.dirX, 0, atkEntity.GetBaseEntityData().transInfo.dirZ));
                    skill.SetDeriveEntity(atkEntity);
                    skill.SetSkillParamsInt("atkEntityTriggerNum", condParam.atkEntityTriggerNum);
                } else if (isAtkFollow) {
                    skill.SetFollowEntity(atkEntity as BattleBaseAtkEntity);
                }
                if (ConfigUtils.GetParamString(skillInfo.extra_param, "朝向") == "保持") {
                    skill.SetBeginDir(global::VInt3.Pop(atkEntity.GetBaseEntityData().transInfo.dirX, 0, atkEntity.GetBaseEntityData().transInfo.dirZ));
                }
            }
            //设置朝向
            if (ConfigUtils.GetParamString(extra_param, "朝向") == "保持") {
                if (atkEntity != null) {
                    skill.SetBeginDir(new global::VInt3(atkEntity.GetBaseEntityData().transInfo.dirX, 0, atkEntity.GetBaseEntityData().transInfo.dirZ));
                } else if (condParam.transInfo != null) {
                    skill.SetBeginDir(new global::VInt3(condParam.transInfo.dirX, 0, condParam.transInfo.dirZ));
                }
            }
            // Carries event data into the release; a missing splitId becomes 0.
            SkillRelTransParam skillRelTransParam = new SkillRelTransParam() {
                isEnergyAtk = condParam.isEnergyAtk,
                splitId = condParam.splitId ?? 0,
                triggerSkillId = condParam.skillId,
                venomCrit = condParam.venomCrit,
                fixRangeSize = condParam.fixRangeSize,
                delayShowTime = condParam.delayShowTime,
                fireBoomCount = condParam.fireBoomCount
            };
            if (atkEntity != null) {
                // 记录传递技能Id
                skillRelTransParam.triggerSkillId = ((SkillEntityData)atkEntity.GetBaseEntityData()).skillId;

                // For the penetration skills, finalDmgRatio becomes 1000 + attr × remaining
                // penetrations. Example: attr 50, penetrateMaxNum 5 and penetrateNum 2 give 1000 +
                // 50 × 3 = 1150. When attr is 0 the field keeps its default.
                if (dicPenetrateNumDmgRatioSkillId.Contains(skillId)) {
                    var attr = battleHeroEchoAttributeCtrl.GetSpecAttr(987675, atkEntity.GetBaseEntityData().groupIndex);
                    if (attr != 0) {
                        var remianPenetrateNum = ((BattleBaseAtkEntity)atkEntity).penetrateMaxNum - ((BattleBaseAtkEntity)atkEntity).penetrateNum;
                        skillRelTransParam.finalDmgRatio = 1000 + attr * remianPenetrateNum;
                    }
                }

            }
            //攻击衍生类型为攻击目标固定
            if (ConfigUtils.GetParamString(extra_param, "类型") == "攻击目标固定") {
                // Target id comes from targetId, then firstEntityId. A living target receives the
                // skill at once and the call returns false whether or not a release happened.
                // Without an id, targetPos becomes the skill's target position; with neither, the
                // call returns false.
                int targetId = condParam.targetId ?? condParam.firstEntityId ?? 0;
                if (targetId != 0) {
                    var target = battleEntityProxy.GetEntity(targetId);
                    if (target != null && !target.IsState(BattleDefine.EntityState.die)) {
                        if (skillId == 40507) {
                            //金属炸弹的爆炸位置是目标位置
                            skill.SetBeginPos(CloneUtils.Copytab(target.GetPos()));
                        }
                        skill.Release(new List<int> { targetId }, null, skillRelTransParam);
                    }
                    return false;
                }
                if (condParam.targetPos != null) {
                    skill.SetTargetPos(CloneUtils.Copytab(condParam.targetPos));
                } else {
                    return false;
                }
            }

            // If the bound entity is a monster currently in the rel_skill state, the skill it is
            // releasing is broken first, but only when that skill's do_break is 1.
            if (passive.bindEntity.IsState(BattleDefine.EntityState.rel_skill) && passive.bindEntity.IsMonster()) {
                int oriSkillId = passive.bindEntity.GetStateInt(BattleDefine.EntityState.rel_skill);
                GeometryEntitySkill oriSkill = passive.bindEntity.GetSkillById(oriSkillId);
                //小怪正在释放的原技能可被打断时，打断该技能
                if (
                    oriSkill.GetBaseConfig().do_break == 1
                ) {
                    oriSkill.RelBreak();
                }
            }
            //不被禁止时才可以释放
            skill.SetCanRel(true, 0);

            // Release happens only for skill_type 100 or skill 142003, and only when CanRelease
            // allows it. Other skills are only prepared above.
            if (skill.GetBaseConfig().skill_type == 100 || skillId == 142003) {
                if (skill.CanRelease()) {
                    if (skill.IsNotTargetRelease()) {
                        List<int> targetEntityIdList = new List<int> { };
                        //新的爆炸弹目标位置为自身
                        if (skillId == 40305) {
                            targetEntityIdList.Add(entity.entityData.id);
                        }
                        skill.Release(targetEntityIdList, null, skillRelTransParam);
                    } else {
                        // The target search uses pooled find data that starts from the entity.
                        // Derived or following skills with an attacker search from the attacker
                        // instead.
                        var findData = FindDataPool.Get();
                        findData.rangeParam = skill.GetAtkRange();
                        findData.baseConfig = skill.GetBaseConfig();
                        findData.levConfig = skill.GetConfig();
                        findData.SetEntity(entity);
                        if ((isAtkDerive || isAtkFollow) && atkEntity != null) {
                            findData.SetEntity(atkEntity);
                        }

                        findData.dmgRange = skill.GetDmgRange();
                        findData.skill = skill;
                        findData.targetNum = skill.GetTargetNum();
                        // The search centres on the begin position set above, or the entity's own
                        // position. A position that maps to grid 0 returns the find data to the
                        // pool and ends with false.
                        var targetPos = skill.GetBeginPos() ?? entity.GetPos();
                        findData.centerGrid = battleLevelProxy.PosToGrid(targetPos.x, targetPos.z);
                        if (findData.centerGrid == 0) {
                            FindDataPool.Release(findData);
                            return false;
                        }

                        if (skill.GetBeginPos() != null) {
                            // For these skill ids with a begin position, the position is also sent
                            // as transInfo to the search.
                            if (skillId == 40404 || skillId == 12806 || skillId == 12813 || skillId == 40501 || skillId == 40502 || skillId == 40510 || skillId == 40511 || skillId == 40504 || skillId == 40508) {
                                findData.transInfo = new SkillRelTransInfo();
                                findData.transInfo.posX = targetPos.x;
                                findData.transInfo.posY = targetPos.y;
                                findData.transInfo.posZ = targetPos.z;
                            }
                        }
                        // 排除自身 excludes the searching entity. Otherwise 排除目标 excludes the event
                        // target, but only while the group has more than one monster, so a lone
                        // monster can still be chosen.
                        if (ConfigUtils.ExistsParam(extra_param, "排除自身")) {
                            findData.excludeEntityId = ((BattleNpcEntity)findData.GetFindEntity()).entityData.id;
                        } else if (ConfigUtils.ExistsParam(extra_param, "排除目标") && condParam.targetId != null && condParam.targetId != 0 && battleEntityProxy.GetMonsterCountByGroupIndex(entity.entityData.groupIndex) > 1) {
                            findData.excludeEntityId = (int)condParam.targetId;
                        }
                        var targetIds = GeometrySkillSelector.SkillFirstFindEntity(findData);

                        if (targetIds.Count > 0) {
                            //分支选的不是最近,做个判断防止技能朝向不对
                            if (skillId == 12806 || skillId == 12701 || skillId == 12813) {
                                var mosPos = battleEntityProxy.GetEntity(targetIds[0]).GetPos();
                                int offsetX = mosPos.x - targetPos.x;
                                int offsetZ = mosPos.z - targetPos.z;
                                if (offsetX == offsetZ && offsetX == 0) {
                                    offsetX = 1;
                                }
                                skill.SetBeginDir(global::VInt3.Pop(offsetX, 0, offsetZ));
                            }
                        }
                        if (targetIds.Count > 0) {
                            skill.Release(targetIds, null, skillRelTransParam);
                        } else {
                            // With no target found, the skill is marked as unable to release.
                            skill.SetCanRel(false, 0);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Breaks the skill's current release if the entity has it. The call returns true whether
        /// or not the skill exists.
        /// </summary>
        bool CancelTriggerSkill(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            int skillId = GetIntSkillId(configParam);
            var skill = entity.GetSkillById(skillId);
            if (skill != null) {
                skill.RelBreak();
            }
            return true;
        }

        /// <summary>
        /// Unlike TriggerSkill, this does no placement, probability or interrupt handling and does
        /// not check CanRelease. It searches from the entity and releases as soon as targets are
        /// found.
        /// </summary>
        bool ImmediatelyTriggerSkill(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            //触发Skill
            int skillId = GetIntSkillId(configParam);
            int skillLevel = 0;
            if (IsStringSkillLev(configParam)) {
                skillLevel = entity.entityData.step;
            } else {
                skillLevel = GetIntSkillLev(configParam);
            }

            Game.BussinessData.SkillInfo skillInfo = battleConfigProxy.Get_SkillData_data_skill_base(skillId);
            AssertExUtils.IsNotNull(skillInfo, "技能配置不存在[触发被动.{0}][技能ID.{1}]", passive.passiveId, skillId);

            if (skillInfo.rel_type != 2) {
                return false;
            }
            GeometryEntitySkill skill = entity.GetSkillById(skillId);

            bool isReplaceSkill = false;
            if (skill == null) {
                isReplaceSkill = true;
            }
            // A skill at the wrong level is removed and replaced by a new instance at skillLevel,
            // and the skill list is not re-sorted.
            if (skill != null && skill.GetSkillLevel() != skillLevel) {
                entity.RemoveSkill(skillId);
                isReplaceSkill = true;
            }

            //如果没有技能，则创建
            if (isReplaceSkill) {
                skill = new GeometryEntitySkill(skillId, skillLevel, entity);
                entity.AddSkill(skill);
            }


            //会根据这个转向
            SkillRelTransInfo transInfo = null;
            // Only effects tagged 衍生 pass the event's transInfo to the search, which turns the
            // skill toward it.
            if (ConfigUtils.GetParamString(configParam, "标识") == "衍生") {
                transInfo = condParam.transInfo;
            }
            var findData = FindDataPool.Get();
            findData.rangeParam = skill.GetAtkRange();
            findData.targetNum = skill.GetTargetNum();
            // A positive 目标数 overrides the skill's own target count.
            if (ConfigUtils.GetParamInt(configParam, "目标数") > 0) {
                findData.targetNum = ConfigUtils.GetParamInt(configParam, "目标数");
            }
            findData.baseConfig = skill.GetBaseConfig();
            findData.levConfig = skill.GetConfig();
            findData.SetEntity(entity);
            findData.dmgRange = skill.GetDmgRange();
            findData.skill = skill;
            findData.transInfo = transInfo;
            var targetIds = GeometrySkillSelector.SkillFirstFindEntity(findData);
            // The call still returns true when no target is found and nothing is released.
            if (targetIds.Count > 0) {
                skill.Release(targetIds);
            }
            return true;
        }

        /// <summary>
        /// Picks one buff id at random from the BuffID array and creates it with the passive's
        /// range, owner and rogue details.
        /// </summary>
        bool RandomAddBuff(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            var buffIdArr = GetIntArrayBuffId(configParam);
            var idx = BattleHelper.Random(0, buffIdArr.Count - 1);
            var buffId = buffIdArr[idx];
            Dictionary<string, object> extraParams = new Dictionary<string, object>()
            {
                { "range", passive.range },
                { "entityId", passive.bindEntity.entityData.id },
                { "rogueId", passive.rogueId },
                { "isCountRogueEarning", passive.isCountRogueEarning },

            };
            // targetId and centerGrid are stored as the nullable values, and only when the event
            // carries them.
            if (condParam.targetId != null) {
                extraParams["targetId"] = condParam.targetId;
            }
            if (condParam.centerGrid != null) {
                extraParams["centerGrid"] = condParam.centerGrid;
            }
            BuffBase.Create(buffId,entity, extraParams);
            return true;
        }

        /// <summary>
        /// Creates the configured buff on the entity, one or more times. A 0 buff id is logged as
        /// an error and returns false. That check comes after the 城墙受击BuffID buff, which is still
        /// created when BuffID is 0.
        /// </summary>
        bool AddBuff(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            int buffId = GetIntBuffId(configParam);

            // On a critical event, 暴击BuffID replaces BuffID when it is configured.
            if (ConfigUtils.ExistsParam(configParam, "暴击BuffID") && condParam.isCrit) {
                buffId = ConfigUtils.GetParamInt(configParam, "暴击BuffID");
            }
            bool isCopFriend = false;
            // isCopFriend is true only in cooperative battles when a hero's passive targets an
            // entity from another group.
            if (battleProxy.IsCooperate() && passive.bindEntity.IsHero()) {
                isCopFriend = entity.entityData.groupIndex != passive.bindEntity.entityData.groupIndex;
            }

            if (ConfigUtils.ExistsParam(configParam, "城墙受击BuffID")) {
                // The extra 城墙受击BuffID buff goes on the event's target entity, not on the entity
                // this effect applies to.
                if (condParam.targetId != null) {
                    var target = battleEntityProxy.GetEntity(condParam.targetId ?? 0);
                    BuffBase.Create(ConfigUtils.GetParamInt(configParam, "城墙受击BuffID"), target);
                }

            }


            // heroId starts as the bound entity's id and is overwritten below when the passive's
            // own params carry heroId.
            var extraParams = new Dictionary<string, object>()
            {
                { "range", passive.range },
                { "entityId", passive.bindEntity.entityData.id },
                { "rogueId", passive.rogueId },
                { "isCountRogueEarning", passive.isCountRogueEarning },
                { "isCopFriend", isCopFriend },
                { "heroId", passive.bindEntity.entityData.id },
                { "isEnergyAtk", condParam.isEnergyAtk },
                { "addBuffSkillId", passive.attachSkillId },
                { "relGroupIndex", passive.bindEntity.entityData.groupIndex }
            };
            if (condParam.targetId != null) {
                extraParams["targetId"] = condParam.targetId ?? 0;
            }
            if (condParam.centerGrid != null) {
                extraParams["centerGrid"] = condParam.centerGrid ?? 0;
            }
            if (ConfigUtils.ExistsParam(passive.param, "heroId")) {
                extraParams["heroId"] = ConfigUtils.GetParamInt(passive.param, "heroId");
            }
            if (ConfigUtils.ExistsParam(configParam, "Buff数值倍率")) {
                extraParams["addNum"] = ConfigUtils.GetParamInt(configParam, "Buff数值倍率");
            }
            if (ConfigUtils.ExistsParam(passive.param, "overlayMul")) {
                extraParams["overlayMul"] = ConfigUtils.GetParamInt(passive.param, "overlayMul");
            }
            if (condParam.posX != null) {
                extraParams["posX"] = condParam.posX ?? 0;
            }
            if (condParam.posZ != null) {
                extraParams["posZ"] = condParam.posZ ?? 0;
            }
            if (condParam.dmgValue != null) {
                extraParams["dmgValue"] = condParam.dmgValue ?? 0;
            }
            if (condParam.atkEntity != null) {
                extraParams["atkEntity"] = condParam.atkEntity;
            }
            if (condParam.atkId != null) {
                extraParams["atkId"] = condParam.atkId ?? 0;
            }
            if (ConfigUtils.ExistsParam(configParam, "设置位置")) {
                if(condParam.transInfo != null) {
                    extraParams["transInfo"] = CloneUtils.Copytab(condParam.transInfo);
                }
                
            }
            //叠加次数
            var overlayCount = condParam.数量 ?? 0;
            // A non-zero fixOverNum on the passive's attached skill is forwarded to the buff.
            if(passive.attachSkillId != 0 ) {
                GeometryEntitySkill skill = passive.bindEntity.GetSkillById(passive.attachSkillId);
                if(skill != null && skill.fixOverNum != 0){
                    extraParams["fixOverNum"] = skill.fixOverNum;
                } 
            }
            var cnt = overlayCount > 0 ? overlayCount : 1;
            if (buffId == 0) {
                PrintUtils.LogErrorFormat("passive[{0}],[baseId:{1}]的buffId不能为空", passive.passiveId, passive.bindEntity.entityData.baseId);
                return false;
            }
            for(int ei = 1; ei <= cnt; ++ei){
                BuffBase.Create(buffId, entity, extraParams, false);
            }     
            return true;
        }

        /// <summary>
        /// Flags the buff for removal with SetRemove instead of removing it from the entity
        /// directly. The call returns false when the entity has no buff with that id.
        /// </summary>
        bool RemoveBuff(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            int buffId = GetIntBuffId(configParam);
            var buff = entity.GetBuffById(buffId);
            if (buff == null) {
                return false;
            }
            buff.SetRemove(true);
            return true;
        }

        /// <summary>
        /// The new passive records the firing passive's bound entity as its heroId.
        /// </summary>
        bool AddPassive(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            int passiveId = ConfigUtils.GetParamInt(configParam, "被动ID");
            Passive.Create(passiveId, entity, new Dictionary<string, object>() { { "heroId", passive.bindEntity.entityData.id } });
            return true;
        }

        /// <summary>
        /// Flags the named passive for removal. A null entity is logged, and both a null entity and
        /// a missing passive return false.
        /// </summary>
        bool RemovePassive(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            int passiveId = ConfigUtils.GetParamInt(configParam, "被动ID");
            if (entity == null) {
                PrintUtils.LogErrorFormat("RemovePassive[{0}]", passiveId);
                return false;
            }
            var target = entity.GetPassive(passiveId);
            if (target == null) {
                return false;
            }
            target.SetRemove(true);
            return true;
        }

        /// <summary>
        /// Removes the skill if present. When the skill is absent and 攻打城墙技 is configured, it sets
        /// isAddAtkRampart on the entity instead.
        /// </summary>
        bool RemoveSkill(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            int skillId = GetIntSkillId(configParam);
            if (entity == null) {
                return false;
            }
            if ( entity.GetSkillById(skillId) != null) {
                entity.RemoveSkill(skillId);
            }
            else if(ConfigUtils.ExistsParam(configParam, "攻打城墙技")) {
                entity.isAddAtkRampart = true;
            }
            return true;
        }

        /// <summary>
        /// With 死亡 configured, only the lifetime is set to 0. Otherwise the die effect is shown at
        /// the render position and the battle controller's DieHandle runs at once.
        /// </summary>
        bool RemoveEntity(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            if (ConfigUtils.ExistsParam(configParam, "死亡")) {
                entity.SetLifeTime(0);
                return true;
            }
            MapEffect.Instance.ShowDieEffect(entity.entityData.groupIndex, entity.GetRenderPos(), null);
            battleCtrl.DieHandle(entity);
            return true;
        }

        /// <summary>
        /// The attack entity is looked up by the event's directRelId. Only entities of type btree
        /// are flagged for removal; all others return false.
        /// </summary>
        bool RemoveAtkEntity(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            int entityId = condParam.directRelId;
            var target = battleEntityProxy.GetAtkEntity(entityId);
            if (target == null) {
                return false;
            }
            if (target.entityData.entityType != BattleDefine.EntityType.btree) {
                return false;
            }
            target.SetRemove(true);
            return true;
        }

        /// <summary>
        /// A non-zero 百分比 is passed to SetNextCoolingTime. Otherwise a full reset is throttled by
        /// 间隔: elapsed frames × 66 must reach it. Example: 间隔 1000 with the last reset at frame 100
        /// skips frame 110 (660) and resets at frame 116 (1056). The first reset, with
        /// lastResetCDFrame at 0, always passes.
        /// </summary>
        bool ResetSkillCoolingTime(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            int skillId = GetIntSkillId(configParam);
            //配置了技能ID时设置
            if (skillId != 0) {
                int intervalTime = ConfigUtils.GetParamInt(configParam, "间隔");
                var skill = entity.GetSkillById(skillId);
                if (skill != null) {
                    int param = ConfigUtils.GetParamInt(configParam, "百分比");
                    if(param != 0){
                        skill.SetNextCoolingTime(param);
                    } else {
                        bool checkResetCD = true;
                        if (intervalTime != 0 && skill.lastResetCDFrame != 0) {
                            checkResetCD = (((BattleDefine.logicFrame - skill.lastResetCDFrame) * 66) >= intervalTime);
                        }
                        if (checkResetCD) {
                            // The frame is recorded before the reset so the next interval check
                            // measures from here, and isResetCD marks the skill as reset.
                            skill.lastResetCDFrame = BattleDefine.logicFrame;
                            
                            skill.ResetCoolingTime();
                            skill.SetSkillParamsBool("isResetCD",true);
                        }
                    }
                }
            }

            // Independently of 技能ID, resets every skill whose first pre_condition 条件 is 没召唤 on
            // summoning heroes in the entity's group. The pooled list is returned to the pool
            // after the loop.
            if (ConfigUtils.ExistsParam(configParam, "重置召唤英雄冷却")) {
                // 重置召唤英雄冷却
                // 几乎所有召唤类技能都在尹花魂身上, 所以放技管里处理重置 召唤技
                List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(entity.entityData.groupIndex,heroList,0);
                foreach (BattleHeroEntity heroEntity in heroList) {
                    if(heroEntity.IsSummon()) {
                        foreach (var skillObj in heroEntity.GetSkills())
                        {
                            var preList = skillObj.GetConfig().pre_condition;
                            var preInfo = preList != null && preList.Count > 0 ? preList[0] : null;
                            if (preInfo != null && ConfigUtils.GetParamString(preInfo, "条件") == "没召唤")
                            {
                                skillObj.ResetCoolingTime();
                            }
                        }
                    }
                }
                FindHeroEntityPool.Release(heroList);
            }
            return true;
        }

        /// <summary>
        /// Writes 冷却时间 directly as the skill's current cooling time, and does nothing if the skill
        /// is missing.
        /// </summary>
        bool SetSkillCoolingTime(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            int skillId = ConfigUtils.GetParamInt(configParam, "技能ID");
            int coolingTime = ConfigUtils.GetParamInt(configParam, "冷却时间");
            var skill = entity.GetSkillById(skillId);
            if (skill != null) {
                skill.SetCurrentCoolingTime(coolingTime);
            }
            return true;
        }

        /// <summary>
        /// Asks the skill to recompute its cooling time; a missing skill is ignored.
        /// </summary>
        bool ComputeSkillCoolingTime(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            int skillId = GetIntSkillId(configParam);
            var skill = entity.GetSkillById(skillId);
            if (skill != null) {
                skill.ComputeCoolingTime();
            }
            return true;
        }

        /// <summary>
        /// Passes 数值 to the skill's ChangeOnceRepeatNum.
        /// </summary>
        bool RepeatSkill(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            int skillId = GetIntSkillId(configParam);
            var skill = entity.GetSkillById(skillId);
            if (skill != null) {
                skill.ChangeOnceRepeatNum(ConfigUtils.GetParamInt(configParam, "数值"));
            }
            return true;
        }

        /// <summary>
        /// Zeroes the trigger count and breaks the release. With 目标 set to 父类 and parent strategies
        /// present, this is done only on each parent's skill and the call returns false.
        /// </summary>
        bool StopSkill(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            int skillId = GetIntSkillId(configParam);
            if (ConfigUtils.GetParamString(configParam, "目标") == "父类" && entity.parentStrategys != null) {
                foreach (BattleRampartStrategyEntity item in entity.parentStrategys) {
                    GeometryEntitySkill skill1 = item.GetSkillById(skillId);
                    if (skill1 != null) {
                        skill1.SetTriggerNum(0);
                        skill1.RelBreak();
                    }
                }
                return false;
            }
            var skill = entity.GetSkillById(skillId);
            if (skill != null) {
                skill.SetTriggerNum(0);
                skill.RelBreak();
            }
            return true;
        }
        /// <summary>
        /// Sets the skill's totalEnergy straight to 100 rather than adding to it.
        /// </summary>
        bool EnergyRestore(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            int skillId = GetIntSkillId(configParam);
            var skill = entity.GetSkillById(skillId);
            if (skill != null) {
                skill.totalEnergy = 100;
            }
            return true;
        }

        /// <summary>
        /// Only sets the entity's isEnergyAtk flag, which stays set after this call returns.
        /// </summary>
        bool EnergyAtk(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            entity.entityData.isEnergyAtk = true;
            return true;
        }

        /// <summary>
        /// Creates a battle event for the passive's group, passing defenseId from the passive's
        /// params, the attached skill id and 时长修正百分比.
        /// </summary>
        bool AddEvent(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            int eventId = ConfigUtils.GetParamInt(configParam, "事件ID");
            Dictionary<string, object> extraParams = new Dictionary<string, object> { };
            extraParams["groupIndex"] = passive.bindEntity.entityData.groupIndex;
            extraParams["defenseId"] = ConfigUtils.GetParamInt(passive.param, "defenseId");
            extraParams["attachSkillId"] = passive.attachSkillId;
            extraParams["fixLastingTimePer"] = ConfigUtils.GetParamInt(configParam, "时长修正百分比");
            EventBase.Create(eventId, extraParams);
            return true;
        }
        /// <summary>
        /// Adds the skill to the passive's bound entity, not the resolved entity. A new instance is
        /// created on every call, followed by a re-sort.
        /// </summary>
        bool AddSkill(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            int newSkillId = ConfigUtils.GetParamInt(configParam, "技能ID");
            int skillLevel = ConfigUtils.GetParamInt(configParam, "等级");
            var bindEntity = passive.bindEntity;
            var skill = new GeometryEntitySkill(newSkillId, skillLevel, bindEntity);
            bindEntity.AddSkill(skill);
            bindEntity.SortSkills();
            return true;
        }

        /// <summary>
        /// Passes 数值 to ChangeStationShield for station 4001 in the bound entity's group, with the
        /// battle's cooperative flag.
        /// </summary>
        bool ChangeShield(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            int chainNum = ConfigUtils.GetParamInt(configParam, "数值");
            int groupIndex = passive.bindEntity.entityData.groupIndex;
            var isCooperate = battleProxy.IsCooperate();
            battleHeroEchoAttributeCtrl.ChangeStationShield(4001, chainNum, groupIndex, isCooperate);
            return true;
        }

        /// <summary>
        /// Adds one to the group's venom count and raises the devour event until the count reaches
        /// 数值. Example: with 数值 3, counts 0, 1 and 2 rise, and at 3 the call returns true with no
        /// change.
        /// </summary>
        bool VenomDevour(Passive passive, BattleBaseEntity entity, Dictionary<string, DynamicValueInfo> configParam, BattleEventCallParam condParam) {
            int maxNum = ConfigUtils.GetParamInt(configParam, "数值");
            int groupIndex = passive.bindEntity.entityData.groupIndex;
            if (battleDataProxy.GetVenomOverNum(groupIndex) >= maxNum) {
                return true;
            }
            battleDataProxy.ChangeVenomOverNum(groupIndex, 1);
            battleEventCtrl.OnVenomDevour(groupIndex, 1);
            return true;
        }

        /// <summary>
        /// True only when 技能等级 holds the string 星级; callers then use the entity's step as the
        /// level.
        /// </summary>
        bool IsStringSkillLev(Dictionary<string, DynamicValueInfo> configParam) {
            return ConfigUtils.TryGetString(configParam, "技能等级") == "星级";
        }

        int GetIntSkillLev(Dictionary<string, DynamicValueInfo> configParam) {
            return ConfigUtils.GetParamInt(configParam, "技能等级");
        }

        /// <summary>
        /// True only when 技能ID exists and holds a nested int array.
        /// </summary>
        bool IsArraySkillId(Dictionary<string, DynamicValueInfo> configParam) {
            DynamicValueInfo skillValue;
            if (!configParam.TryGetValue("技能ID", out skillValue)) {
                return false;
            }
            return skillValue.IsArrayArrayInt();
        }
        int GetIntSkillId(Dictionary<string, DynamicValueInfo> configParam) {
            return ConfigUtils.GetParamInt(configParam, "技能ID");
        }
        List<List<int>> GetIntArraySkillId(Dictionary<string, DynamicValueInfo> configParam) {
            return ConfigUtils.GetParamIntArrayArray(configParam, "技能ID");
        }
        /// <summary>
        /// BuffID read as a single int; RandomAddBuff reads the same key as an array through the
        /// next helper.
        /// </summary>
        int GetIntBuffId(Dictionary<string, DynamicValueInfo> configParam) {
            return ConfigUtils.GetParamInt(configParam, "BuffID");
        }
        List<int> GetIntArrayBuffId(Dictionary<string, DynamicValueInfo> configParam) {
            return ConfigUtils.GetParamIntArray(configParam, "BuffID");
        }
    }
}
