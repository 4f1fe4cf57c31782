/*
 * Lets monster deaths reset a hero's big-skill cooldown. OnAwake subscribes to monster removal and
 * to skill start and end only when 怪物死亡 is 是 and the team has a hero of career 职业 with a
 * controller big skill. A qualifying death is a non-boss, non-elite monster that was slowed or in
 * a configured state and passes a 概率 roll. It resets the cooldown of the highest-step hero of that
 * career, or is queued while a big skill is being cast and paid out when one completes. Each reset
 * starts this event's own cooldown, adds the BUFFID buffs and counts toward 最大次数, after which the
 * event removes itself.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class UnitDieEvent : EventBase
    {
        private List<int> buffIds;
        /// <summary>
        /// Maps the 状态 config names to entity states; names not in this table are ignored.
        /// </summary>
        private static readonly Dictionary<string, BattleDefine.EntityState> configStateNames = new Dictionary<string, BattleDefine.EntityState>()
        {
            { "沉默", BattleDefine.EntityState.silence },
            { "眩晕", BattleDefine.EntityState.dizziness },
            { "冻结", BattleDefine.EntityState.frozen },
            { "麻痹", BattleDefine.EntityState.paralysis },
            { "移动", BattleDefine.EntityState.move_lineing },
            { "变形", BattleDefine.EntityState.variant },
            { "魅惑", BattleDefine.EntityState.charm },
            { "定身", BattleDefine.EntityState.immobilize },
        };
        /// <summary>
        /// 最大次数: the number of resets allowed before the event removes itself.
        /// </summary>
        private int time;
        /// <summary>
        /// Resets done so far; it is raised only in OnEventAddBuffFun and OnSkillAddBuffFun.
        /// </summary>
        private int curTime;
        /// <summary>
        /// Deaths queued while a big skill was being cast, capped at maxEventCount and paid out one
        /// per big-skill completion.
        /// </summary>
        private int eventCount;
        private int maxEventCount;
        /// <summary>
        /// True from the start of a controller big skill until its completion; each reset also sets
        /// it.
        /// </summary>
        private bool isBeingBigSkill;
        public override void OnAwake()
        {
            buffIds = GetIntList("BUFFID");
            // With 最大次数 absent, time is 0, so the first death that gets to the end of
            // ResetHeroBigSkillByEvent removes the event, and nothing can be queued.
            time = GetInt("最大次数", 0);
            curTime = 0;
            eventCount = 0;
            maxEventCount = time;
            isBeingBigSkill = false;
            cd = GetInt("冷却时间", 0);
            curDelta = 0;
            isBeingCD = false;

            // fixBuffIds in the raw params overrides BUFFID when present.
            var fixData = ConfigUtils.GetParamIntList(param, "fixBuffIds");
            if (fixData != null)
            {
                this.buffIds = fixData;
            }

            if (buffIds != null)
            {
                AssertExUtils.IsTrue(buffIds != null, "(单位移除)事件,不存在(BuffId)参数[{0}]", eventId);
            }

            if (GetString("怪物死亡") == "是")
            {
                //存在
                Dictionary<int, BattleHeroAttr> heroAttrs = battlePvpProxy.GetTeamHeroes(groupIndex);
                // Only heroes of career 职业 whose config id is a key of dicControllerHeroBigSkillId
                // count. For each one that already has an entry, this group's big-skill event id
                // slot is cleared to 0. The three subscriptions are made only if at least one such
                // hero exists.
                bool includeHero = false;
                foreach (var heroAttr in heroAttrs)
                {
                    BattleHeroAttr attr = heroAttr.Value;
                    if (attr.config.career != HeroEnum.CareerNameToTag[GetString("职业")]) continue;
                    foreach (var skill in BattleDefine.dicControllerHeroBigSkillId)
                    {
                        int skillId = skill.Key;
                        if (attr.config.id == skillId)
                        {
                            includeHero = true;
                            //设置ID和Entity关系
                            if (battleDataProxy.dicGroupbigSkillEventIds.ContainsKey(attr.config.id))
                            {
                                battleDataProxy.dicGroupbigSkillEventIds[attr.config.id][groupIndex] = 0;
                            }
                        }
                    }
                }

                if (includeHero)
                {
                    AddEvent(BattleDefine.Event.remove_entity, new BattleEventParam() {  callParam = OnMonsterDieEventCallBack, entityType = BattleDefine.EntityType.none });
                    AddEvent(BattleDefine.Event.rel_skill_complete, new BattleEventParam() { callParam = OnSkillEndCallBack });
                    AddEvent(BattleDefine.Event.rel_skill, new BattleEventParam() { callParam = OnSkillStartCallBack });
                }
            }
        }

        protected override void OnDestroy()
        {
        }

        /// <summary>
        /// 冷却时间, in the same units as the update delta; while isBeingCD is set, death and
        /// completion triggers are ignored.
        /// </summary>
        private int cd;
        private int curDelta;
        private bool isBeingCD;
        /// <summary>
        /// The event cooldown only runs while isBeingCD is set. With a cooldown of 0 it
        /// clears on the next update.
        /// </summary>
        protected override void OnUpdate(int delta)
        {
            if (isBeingCD)
            {
                curDelta += delta;
                if (curDelta >= cd)
                {
                    isBeingCD = false;
                    curDelta = 0;
                }
            }
        }

        private void CreateBuffs(BattleBaseEntity entity, List<int> buffIds)
        {
            foreach (var buffId in buffIds)
            {
                BuffBase.Create(buffId, entity);
            }
        }
        /// <summary>
        /// True only when heroEntity is the target hero. The target is the hero of career 职业 in
        /// this group whose big-skill event still exists and whose step is highest, with the first
        /// in list order winning ties. Steps of 0 or below are never chosen because targetStep
        /// starts at 0; e.g. steps 2, 3, 3 pick the first step-3 hero.
        /// </summary>
        private bool DecideTargetHero(BattleEventRelSkillCompleteCallParam param, BattleHeroEntity heroEntity)
        {
            //判断位置
            if (heroEntity.entityData.entityType != BattleDefine.EntityType.hero) return false;
            int career = HeroEnum.CareerNameToTag[GetString("职业")];
            if (heroEntity.GetConfigData().career != career) return false;

            //不需要排序
            List<BattleHeroEntity> heroEntities = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heroEntities);
            int? targetEntityId = null;
            int targetStep = 0;
            foreach (var item in heroEntities)
            {
                if (item.GetConfigData().career != career) continue;
                if (!battleDataProxy.dicGroupbigSkillEventIds.ContainsKey(item.GetConfigData().id)) continue;
                var bsEvt = battleEntityProxy.GetEvent(battleDataProxy.dicGroupbigSkillEventIds[item.GetConfigData().id][groupIndex]);
                if (bsEvt == null) continue;
                if (targetStep >= item.entityData.step) continue;
                targetStep = item.entityData.step;
                targetEntityId = item.entityData.id;
            }
            FindHeroEntityPool.Release(heroEntities);
            if (targetEntityId == null) return false;

            var unSkillEntity = battleEntityProxy.GetHeroByUnionId((int)targetEntityId);
            if (unSkillEntity == null) return false;
            if (heroEntity.entityData.id != unSkillEntity.entityData.id) return false;
            return true;
        }

        /// <summary>
        /// Gives up during cooldown, for a non-monster, for a boss or elite, or on a failed 概率
        /// roll.
        /// </summary>
        private void ResetHeroBigSkillByEvent(BattleEventRemoveEntityCallParam param)
        {
            if (isBeingCD) return;
            if (param.entityType != BattleDefine.EntityType.monster)
                return;

            var entity = battleEntityProxy.GetEntity(param.id);
            if (FindEntityUtils.IsBossOrElite(entity))
            {
                return;
            }

            var decidePro = GetInt("概率", 0);
            if (!Condition.Prob(decidePro))
            {
                return;
            }

            var configStates = GetStringList("状态");

            // A slowDown sign buff qualifies on its own; otherwise any listed state the monster is
            // currently in qualifies.
            bool needSlowdown = false;
            if (entity.ExistSignBuff(BuffDefine.SpecType.slowDown))
            {
                needSlowdown = true;
            }
            else if (configStates != null)
            {
                foreach (var state in configStates)
                {
                    if (configStateNames.TryGetValue(state, out BattleDefine.EntityState eState) && entity.IsState(eState))
                    {
                        needSlowdown = true;
                        break;
                    }
                }
            }

            if (!needSlowdown)
            {
                return;
            }

            // Same target choice as DecideTargetHero.
            List<BattleHeroEntity> heroEntities = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heroEntities);
            int daJiHeroId = BattleDefine.dicHeroIdByName["妲己"];
            int targetStep = 0;
            int? targetEntityId = null;
            var career = HeroEnum.CareerNameToTag[GetString("职业")];
            foreach (var item in heroEntities)
            {
                if (item.GetConfigData().career != career) continue;
                if (!battleDataProxy.dicGroupbigSkillEventIds.ContainsKey(item.GetConfigData().id)) continue;
                var bsEvt = battleEntityProxy.GetEvent(battleDataProxy.dicGroupbigSkillEventIds[item.GetConfigData().id][groupIndex]);
                if (bsEvt == null) continue;
                if (targetStep >= item.entityData.step) continue;
                targetStep = item.entityData.step;
                targetEntityId = item.entityData.id;
            }
            FindHeroEntityPool.Release(heroEntities);
            if (targetEntityId == null)
                return;

            var unSkillEntity = battleEntityProxy.GetHeroByUnionId((int)targetEntityId);
            if (unSkillEntity == null)
                return;

            if (!battleDataProxy.dicGroupbigSkillEventIds.ContainsKey(unSkillEntity.GetConfigData().id))
                return;
            var evt = battleEntityProxy.GetEvent(battleDataProxy.dicGroupbigSkillEventIds[unSkillEntity.GetConfigData().id][groupIndex]);
            if (evt == null)
                return;


            int skillId = 0;
            // A hero config id maps to its big-skill id; with no entry skillId stays 0 and is
            // looked up as is.
            bool getBigSkillId = BattleDefine.dicControllerHeroBigSkillId.TryGetValue(unSkillEntity.GetConfigData().id, out skillId);

            var skill = unSkillEntity.GetSkillById(skillId);
            if (skill == null)
                return;
            // While a big skill is being cast, the death is queued instead of applied, up to
            // maxEventCount; deaths beyond that are dropped.
            if (isBeingBigSkill)
            {
                if (eventCount < maxEventCount)
                {
                    eventCount++;
                }
            }
            else
            {
                //满足条件，增加特效，重置事件CD，大招CD设置为0
                if (unSkillEntity.GetConfigData().id == daJiHeroId)
                {
                    // For the hero named 妲己 the cooldown reset goes to the big-skill event; for
                    // other heroes it goes to the skill object.
                    OnEventAddBuffFun(unSkillEntity, evt);
                }
                else
                {
                    OnSkillAddBuffFun(unSkillEntity, skill);
                }
            }
            // Checked on every path that gets this far, whether the death was queued or applied.
            if (curTime >= time)
            {
                this.SetRemove(true);
            }
        }

        /// <summary>
        /// Runs when a skill of this group completes. A completed controller big skill clears
        /// isBeingBigSkill; any other completion while a big skill is still in progress stops here.
        /// </summary>
        private void ResetHeroBigSkillByCallBack(BattleEventRelSkillCompleteCallParam param)
        {
            //触发
            foreach (var bigSkill in BattleDefine.dicControllerHeroBigSkillId)
            {
                if (bigSkill.Value == param.skillId)
                {
                    isBeingBigSkill = false;
                    break;
                }
            }
            if (isBeingBigSkill)
                return;

            if (isBeingCD) return;
            BattleHeroEntity heroEntity = battleEntityProxy.GetEntity(param.relId) as BattleHeroEntity;
            if (heroEntity == null) return;
            if (!DecideTargetHero(param, heroEntity)) return;
            if (!battleDataProxy.dicGroupbigSkillEventIds.ContainsKey(heroEntity.GetConfigData().id))
                return;
            var evt = battleEntityProxy.GetEvent(battleDataProxy.dicGroupbigSkillEventIds[heroEntity.GetConfigData().id][groupIndex]);
            if (evt == null)
                return;
            // Uses the completed skill's id, not the controller table, to find the skill whose
            // cooldown is reset.
            var skill = heroEntity.GetSkillById(param.skillId);
            if (skill == null) return;
            int daJiHeroId = BattleDefine.dicHeroIdByName["妲己"];
            //判断关联ID
            //满足条件，增加特效，重置事件CD，大招CD设置为0
            if (eventCount > 0)
            {
                // Pays out one queued death. Applying it sets isBeingBigSkill and the cooldown
                // again, so at most one queued reset is paid per completion.
                if (heroEntity.GetConfigData().id == daJiHeroId)
                {
                    OnEventAddBuffFun(heroEntity, evt);
                }
                else
                {
                    OnSkillAddBuffFun(heroEntity, skill);
                }
                eventCount--;
            }

            if (curTime >= time)
            {
                this.SetRemove(true);
            }
        }
        /// <summary>
        /// 如果是管理技能的控制器，进行重置CD处理
        /// </summary>
        private void OnEventAddBuffFun(BattleHeroEntity hero, EventBase evt)
        {
            // Marks a reset as in progress, counts it toward 最大次数 and starts this event's
            // cooldown, then resets the event's cooldown and adds the buffs.
            isBeingBigSkill = true;
            curTime++;
            isBeingCD = true;
            evt.ResetCoolingTime();

            if (buffIds != null)
            {
                this.CreateBuffs(hero, buffIds);
            }
        }
        /// <summary>
        /// Same bookkeeping as OnEventAddBuffFun, but resets the skill's own cooldown.
        /// </summary>
        private void OnSkillAddBuffFun(BattleHeroEntity hero, GeometryEntitySkill bigSkill)
        {
            isBeingBigSkill = true;
            curTime++;
            isBeingCD = true;
            bigSkill.ResetCoolingTime();

            if (buffIds != null)
            {
                this.CreateBuffs(hero, buffIds);
            }
        }
        private long OnMonsterDieEventCallBack(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventRemoveEntityCallParam)_param;
            //触发
            ResetHeroBigSkillByEvent(param);
            return 1;
        }
        private long OnSkillEndCallBack(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventRelSkillCompleteCallParam)_param;
            // Completions by units of other groups are ignored.
            if (battleEntityProxy.GetEntity(param.relId).entityData.groupIndex != groupIndex)
            {
                return 0;
            }
            ResetHeroBigSkillByCallBack(param);
            return 1;
        }

        private long OnSkillStartCallBack(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventRelSkillCallParam)_param;
            if (battleEntityProxy.GetEntity(param.relId).entityData.groupIndex != groupIndex)
            {
                return 0;
            }
            // Only the start of a controller big skill sets isBeingBigSkill; other skill starts
            // change nothing.
            foreach (var skill in BattleDefine.dicControllerHeroBigSkillId)
            {
                if (skill.Value == param.skillId)
                {
                    isBeingBigSkill = true;
                    break;
                }
            }
            return 1;
        }
    }
}
