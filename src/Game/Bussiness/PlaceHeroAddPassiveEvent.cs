/*
 * Grants the configured passives and buffs to qualifying battle entities of this group. OnAwake
 * reads the condition and the passive and buff id lists. It subscribes to exactly one event:
 * create_unit for hero summons, or place_hero for placed heroes. It then fills dicHero and,
 * through HandleFieldHero, covers entities already present. Later entities arrive through
 * OnCreateUnit or OnEvent, and every path ends in AddPassive.
 */
using System;
using System.Collections.Generic;


namespace Game.Bussiness
{
    public class PlaceHeroAddPassiveEvent : EventBase
    {
 // 属性列表
        private string condition;             
        /// <summary>
        /// Either list may be null; AddPassive skips a null list.
        /// </summary>
        private List<int> passiveIds;    
        private List<int> buffIds; 
        
        
        /// <summary>
        /// Set only on the 英雄派遣物 path; OnCreateUnit uses it to skip king summons.
        /// </summary>
        private bool isRealHeroSummon;
        /// <summary>
        /// Qualifying hero ids; stays empty under 无条件 and 英雄派遣物, which apply no id filter.
        /// </summary>
        private HashSet<int> dicHero;

        
 // awake函数，触发器开始前的准备工作。
        public override void OnAwake()
        {
            condition  = GetString("条件");
            passiveIds = GetIntList("被动ID");
            buffIds    = GetIntList("BUFFID");
            
            if (condition == "英雄派遣物")
            {                
                AddEvent(BattleDefine.Event.create_unit, new BattleEventParam
                {
                    entityType = BattleDefine.EntityType.hero_summon, 
                    callParam  = OnCreateUnit
                });
                isRealHeroSummon = true;
            }
            else
            {
                AddEvent(BattleDefine.Event.place_hero, new BattleEventParam
                {
                    groupIndex = groupIndex, 
                    callParam  = OnEvent
                }); 
            }

            // Must be filled before HandleFieldHero, which filters against it.
            dicHero = new HashSet<int>();
            // A 英雄ID parameter takes precedence over the condition here, and later filters also
            // accept ExistsParams("英雄ID").
            if(ExistsParams("英雄ID"))
            {
                dicHero.Add(GetInt("英雄ID", 0)); 
            }
            else if (condition == "英雄职业")
            {
                // 遍历团队所有英雄，检查是否符合上场条件
                var career = HeroEnum.ConfigCareerName[GetString("职业")];
                // Duplicate ids collapse in the set, so two matching heroes with one config id add
                // one entry.
                foreach (var kvp in battlePvpProxy.GetTeamHeroes(groupIndex))
                {
                    var hero = kvp.Value;
                    if (hero.config.career == career)
                    {
                        dicHero.Add(hero.config.id);
                    }
                }
            }
            else if (condition == "肉鸽英雄ID")
            {
                // If rogueId has no entry, the set stays empty and no hero qualifies.
                if(BussinessData.DT.RogueData.data_hero_rogue_id_to_data.TryGetValue(rogueId, out var item))
                {
                    dicHero.Add(item.hero_id);    
                }
            }
            
            HandleFieldHero();
        }
        
        // 处理已上场的英雄   
        private void HandleFieldHero()
        {
            // Checked first, so 无条件 applies to all heroes even when 英雄ID is set.
            if(condition == "无条件"){
                var list = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, list, 0, false);
                foreach (var hero in list)
                {
                    AddPassive(hero);
                }
                // The pooled list goes back after the loop, so no reference to it may be kept.
                FindHeroEntityPool.Release(list);
                
            }
            else if (condition == "英雄职业" || condition == "肉鸽英雄ID" || ExistsParams("英雄ID"))
            {
                var list = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, list, 0, true);
                foreach(var hero in list)
                {
                    // Example: dicHero {101}; a hero with baseId 101 gets the passives, and one
                    // with 102 is skipped.
                    if(dicHero.Contains(hero.entityData.baseId))
                    {
                        AddPassive(hero);
                    }
                }
                FindHeroEntityPool.Release(list);
            }
            else if (condition == "英雄派遣物")
            {
                // Summons get no id filter; every one in the group is granted.
                var list = FindNpcEntityPool.Get();
                battleEntityProxy.GetHeroSummonListByGroupIndex(groupIndex, list);
                foreach(var npc in list)
                {
                    AddPassive(npc);
                }   
                FindNpcEntityPool.Release(list);
            }
        }
        protected override void __delete()
        {
            base.__delete();
        }
        
        private long OnCreateUnit(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventCreateUnitCallParam)_param;
            // create_unit is broadcast to every group, so the other side's summons are skipped.
            if (param.groupIndex != groupIndex)
            {
                return 0;
            }
            // The group check above must come first, so other groups' units are never granted.
            int uuid = param.id;
            var entity = battleEntityProxy.GetEntity(uuid);

            if(isRealHeroSummon && BattleDefine.IsKingSummon.ContainsKey(param.baseId))
            {
                return 0; // BOSS造物
            }
            AddPassive(entity);
            // Counts only summons actually granted; king summons return before this.
            AddExecNum();
            return 0;
        }

        private long OnEvent(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventPlaceHeroCallParam)_param;
            int uuid = param.id;
            var entity = battleEntityProxy.GetEntity(uuid);
            // Unrecognised conditions without 英雄ID leave cond false, so nothing is applied.
            bool cond = false;
          
            if(condition == "无条件"){
                cond = true;
            }
            else if (condition == "英雄职业" ||condition == "肉鸽英雄ID" || ExistsParams("英雄ID"))
            {
                cond = dicHero.Contains(entity.entityData.baseId);
            }
            if (cond)
            {
                AddPassive(entity);
            }
            
            return 0;
        }

        // 添加被动和BUFF
        void AddPassive(BattleBaseEntity entity)
        {
            if (passiveIds != null)
            {
                // Each id creates a new passive, so an id listed twice is created twice.
                foreach (var id in passiveIds)
                {
                    Passive.Create(id, entity, null);
                }
            }
            if (buffIds != null)
            {
                foreach (var id in buffIds)
                {
                    BuffBase.Create(id, entity, null, false);
                }
            }
        }
    }
}
