/*
 * Grants configured passive skills to battle units, either to units already on the field or to
 * each unit as it is created. OnAwake reads the params, subscribes OnEvent to unit creation, and
 * can sweep the current field at once. OnEvent filters each new unit by base ID, group and the
 * configured unit type before calling CreatePassive. When a related entity is given, the running
 * flag stays false, so creation events are ignored and only OnExecute sweeps the field, raising
 * the flag just for that sweep. For friendly heroes with a defense ID it also applies defense
 * buffs and arms a one-shot add_buff listener that tells the UI to show the rampart skill item.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    /// <summary>
    /// 单位添加被动事件
    /// </summary>
    public class UnitAddPassiveEvent : EventBase
    {
        /// <summary>
        /// Gates both AllUnitAddPassive and OnEvent; it is true only without a related entity, or
        /// briefly during an OnExecute sweep.
        /// </summary>
        private bool running = false;
        /// <summary>
        /// When set, passives are granted only through OnExecute, never on unit creation.
        /// </summary>
        private BattleBaseEntity relEntity;
        /// <summary>
        /// A value of 0 disables the base ID filter in OnEvent.
        /// </summary>
        private int baseId;
        /// 是否协作
        private bool isCooperate;
        /// 是否需要显示护盾技能
        private bool isNeedFirstShowShoutSkill;
        public override void OnAwake()
        {
            running = true;
            relEntity = ConfigUtils.GetParamEntity(param, "relEntity");
            // Turning running off here makes the creation listener below inert and stops the
            // initial sweep.
            if (relEntity != null)
                running = false;

            var eventParam = new BattleEventParam();
            eventParam.callParam = OnEvent;
            // The listener is registered in both modes, but OnEvent returns at once unless running
            // is true.
            AddEvent(BattleDefine.Event.create_unit, eventParam);

            baseId = GetInt("单位ID");

            // The initial sweep only takes effect without a related entity, because
            // AllUnitAddPassive checks running first.
            if (GetString("场上") == "是")
                AllUnitAddPassive();

            this.isCooperate = battleProxy.IsCooperate();
        }
        protected override OptResult OnExecute()
        {
            // Succeeds only while the related entity exists and is alive; a dead or missing one
            // yields False and grants nothing.
            if (relEntity != null)
            {
                if (!relEntity.IsState(BattleDefine.EntityState.die))
                {
                    running = true;
                    // The related entity itself is left out of the sweep, and running is reset
                    // right after so creation events stay ignored.
                    AllUnitAddPassive(relEntity.entityData.id);
                    running = false;
                    return OptResult.True;
                }
            }
            return OptResult.False;
        }
        void AllUnitAddPassive(int excludeId = 0)
        {
            // A group index of 0 also grants nothing. Only the 敌方怪物 and 英雄 unit types are handled
            // here; any other type leaves the field untouched.
            if (!running)
                return;

            if (groupIndex == 0)
                return;

            bool isRepeat = GetString("重复选择") == "是";
            string unitType = GetString("单位类型");
            var passiveIds = GetIntList("被动ID");

            if (unitType == "敌方怪物")
            {
                // The list comes from a pool and goes back to it after the loop. Monsters that are
                // alive, not excluded and not hero summons get passives without the repeat flag.
                var monsters = FindNpcEntityPool.Get();
                battleEntityProxy.GetMonsterListByGroupIndex(groupIndex, monsters);
                foreach (var monster in monsters)
                {
                    bool die = monster.IsState(BattleDefine.EntityState.die);
                    // An excludeId of 0 turns exclusion off; ids are compared only when it is
                    // nonzero.
                    bool exclude = excludeId == 0 ? false : monster.entityData.id == excludeId;
                    var isHero = monster.GetEntityData().isPveHeroSummon;

                    if (!die && !exclude && !isHero)
                    {
                        foreach (var passiveId in passiveIds)
                            CreatePassive(passiveId, monster);
                    }
                }
                FindNpcEntityPool.Release(monsters);
            }
            else if (unitType == "英雄")
            {
                var heros = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heros);
                foreach (var hero in heros)
                {
                    // Unlike monsters, heroes are not checked for death and receive the configured
                    // repeat flag.
                    foreach (var passiveId in passiveIds)
                        CreatePassive(passiveId, hero, isRepeat);
                }
                FindHeroEntityPool.Release(heros);
            }
        }

        protected long OnEvent(BattleEventCallParam _param, int eventType)
        {
            // Returns 0 when the unit is rejected by running, base ID, group or career checks, and
            // 1 otherwise, even when no unit-type branch matches.
            if (!running)
                return 0;

            BattleEventCreateUnitCallParam param = (BattleEventCreateUnitCallParam)_param;

            var entity = battleEntityProxy.GetEntity(param.id);

            if (baseId != 0)
            {
                if (entity.entityData.baseId != baseId)
                    return 0;
            }
            // The group check applies only when rogueId is nonzero; otherwise units of any group
            // pass.
            if (rogueId != 0)
            {
                if (entity.entityData.groupIndex != groupIndex)
                    return 0;
            }

            bool isRepeat = GetString("重复选择") == "是";
            string unitType = GetString("单位类型");
            var passiveIds = GetIntList("被动ID");
            // The branches are tried in order and at most one runs; only the 英雄 and 友方英雄 branches
            // pass isRepeat.
            if (unitType == "召唤物" && param.entityType == BattleDefine.EntityType.monster)
            {
                // Uses the group index from the event param, not the entity's, and only units with
                // unit_category_type 2 get passives.
                if (IsMySummon(param.groupIndex))
                {
                    //== 召唤物本身类型（比如泰坦类）不符合则不召唤
                    BattleNpcEntity battleNpcEntity = entity as BattleNpcEntity;
                    if (battleNpcEntity.GetConfigData().unit_category_type == 2)
                    {
                        foreach (var passiveId in passiveIds)
                            CreatePassive(passiveId, entity);
                    }
                }
            }
            else if (unitType == "双方英雄召唤物" && param.entityType == BattleDefine.EntityType.monster)
            {
                //双方召唤物
                BattleNpcEntity battleNpcEntity = entity as BattleNpcEntity;
                if (battleNpcEntity.GetEntityData().isPveHeroSummon)
                {
                    foreach (var passiveId in passiveIds)
                        CreatePassive(passiveId, entity);
                }
            }
            else if (unitType == "双方Boss" && FindEntityUtils.IsBoss(entity))
            {
                foreach (var passiveId in passiveIds)
                    CreatePassive(passiveId, entity);
            }
            else if (unitType == "精英怪物" && param.entityType == BattleDefine.EntityType.monster)
            {
                if (FindEntityUtils.IsElite(entity))
                {
                    foreach (var passiveId in passiveIds)
                        CreatePassive(passiveId, entity);
                }
            }
            else if (unitType == "敌方怪物" && param.entityType == BattleDefine.EntityType.monster)
            {
                BattleNpcEntity battleNpcEntity = entity as BattleNpcEntity;
                if (!battleNpcEntity.GetEntityData().isPveHeroSummon)
                {
                    foreach (var passiveId in passiveIds)
                        CreatePassive(passiveId, entity);
                }
            }
            else if (unitType == "英雄" && param.entityType == BattleDefine.EntityType.hero)
            {
                // The 职业 string is mapped through HeroEnum.ConfigCareerName and compared with the
                // hero's career; a mismatch returns 0 before any passive is created.
                if (ExistsParams("职业"))
                {
                    BattleHeroEntity battleHeroEntity = entity as BattleHeroEntity;
                    if (battleHeroEntity.GetConfigData().career != HeroEnum.ConfigCareerName[GetString("职业")])
                        return 0;
                }
                foreach (var passiveId in passiveIds)
                    CreatePassive(passiveId, entity, isRepeat);
            }
            else if (GetString("单位类型") == "非精英BOSS")
            {
                if (!FindEntityUtils.IsBossOrElite(entity) && param.entityType == BattleDefine.EntityType.monster)
                {
                    foreach (var passiveId in passiveIds)
                        CreatePassive(passiveId, entity);
                }
            }
            else if (GetString("单位类型") == "友方英雄")
            {
                if (param.entityType == BattleDefine.EntityType.hero)
                {
                    //== 非协作玩法不是友军不触发
                    if (!this.isCooperate && entity.entityData.groupIndex != this.groupIndex)
                        return 0;

                    if (ExistsParams("职业"))
                    {
                        BattleHeroEntity battleHeroEntity = entity as BattleHeroEntity;
                        if (battleHeroEntity.GetConfigData().career != HeroEnum.ConfigCareerName[GetString("职业")])
                            return 0;
                    }

                    // Each qualifying hero gets every buff in config.defense_up_buffIds, and each
                    // time the flag is raised again and a new add_buff listener, filtered by buff
                    // ID and group, is registered.
                    if (ConfigUtils.GetParamInt(this.param, "defenseId", 0) != 0)
                    {
                        foreach (var buffId in this.config.defense_up_buffIds)
                        {
                            BuffBase.Create(buffId, entity);
                        }

                        this.isNeedFirstShowShoutSkill = true;

                        {
                            var battleEvent = new BattleEventParam();
                            battleEvent.buffId = 6020001;
                            battleEvent.groupIndex = this.groupIndex;
                            battleEvent.callParam = OnAddBuffEvent;
                            AddEvent(BattleDefine.Event.add_buff, battleEvent);
                        }
                    }

                    foreach (var passiveId in GetIntList("被动ID"))
                        CreatePassive(passiveId, entity, isRepeat);
                }
            }

            return 1;
        }
        private long OnAddBuffEvent(BattleEventCallParam _param, int eventType)
        {
            if (this.isNeedFirstShowShoutSkill)
            {
                // Clearing the flag and removing the add_buff listener make the notification fire
                // once; calls while the flag is false return 0.
                this.isNeedFirstShowShoutSkill = false;
                FlyRampartSkillData flyRampartSkillData = new FlyRampartSkillData
                {
                    groupIndex = this.groupIndex,
                    defenseId = ConfigUtils.GetParamInt(this.param, "defenseId", 0)
                };
                battleFacade.NotifyEvent("ShowFlyRampartSkillItem", flyRampartSkillData);

                RemoveEvent(BattleDefine.Event.add_buff);
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// 怪物是否是召唤师召唤出来的
        /// </summary>
        public bool IsMySummon(int monsterGroupIndex)
        {
            //== 队伍1与怪物队伍2(召唤物)是一伙
            if (groupIndex == 1 && monsterGroupIndex == 2)
                return true;
            //== 队伍2与怪物队伍1(召唤物)是一伙
            else if (groupIndex == 2 && monsterGroupIndex == 1)
                return true;
            // Groups 1 and 2 mirror each other: group 2 with monster group 1 is true. Any other
            // pairing, such as equal groups or a group index of 0, is false.
            return false;
        }
        private void CreatePassive(int pasvId, BattleBaseEntity entity, bool isRepeat = false)
        {
            // Every passive receives the repeat flag plus this event's rogueId and
            // isCountRogueEarning in its parameter dictionary.
            Passive.Create(pasvId, entity, new Dictionary<string, object>
            {
                { "isRepeat", isRepeat},
                { "rogueId", this.rogueId},
                { "isCountRogueEarning", this.isCountRogueEarning}
            });
        }
    }
}
